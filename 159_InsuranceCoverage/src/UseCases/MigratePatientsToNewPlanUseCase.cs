/*
 * Moves insurance subscribers from one plan to another, and moves a single patient's coverage,
 * carrying custom deductible and maximum amounts across. ExecutePlanJoin opens a transactional
 * connection, loads both carriers and filters the origin plan's subscribers, then hands them to
 * Migrate. Migrate may ask the presenter how to map custom definitions, and MigratePatients then
 * rewrites the subscribers, moves their amounts and commits. ExecutePatientMigrate handles one
 * patient and branches on whether the new subscriber exists and whether the insured or the carrier
 * changed; a commit flag passed by ref decides between commit and rollback. In both paths the
 * settings list filled by the dialog is shared, and HandleNewDefinitions turns New targets into
 * CustomDefinition targets before any record is moved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Common.Forms;
using Rallato.Common.Insurance;
using Rallato.Persist.Common;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.ViewModels;
// ReSharper disable TooManyChainedReferences
// ReSharper disable CognitiveComplexity

namespace InsuranceCoverage.UseCases
{
    /// <summary>
    /// Each public call gets its own connection from connectionDao and disposes it through a using
    /// block; every DAO call in between runs on that one connection.
    /// </summary>
    public class MigratePatientsToNewPlanUseCase
    {
        private readonly IConnectionDao connectionDao;
        private readonly IInsuranceBenefitMigratorDao benefitMigratorDao;
        /// <summary>
        /// The presenter fills the settings list it is given and returns a DialogResult; anything
        /// other than OK makes the callers roll back.
        /// </summary>
        private readonly ICustomDefinitionMigratePresenter presenter;
        private readonly IMessageProvider messagePresenter;

        public MigratePatientsToNewPlanUseCase(IConnectionDao connectionDao, IInsuranceBenefitMigratorDao benefitMigratorDao, ICustomDefinitionMigratePresenter presenter, IMessageProvider messagePresenter)
        {
            this.connectionDao = connectionDao;
            this.benefitMigratorDao = benefitMigratorDao;
            this.presenter = presenter;
            this.messagePresenter = messagePresenter;
        }

        /// <summary>
        /// All work runs on a single connection opened with Open(true) and ended by Commit or
        /// Rollback. Any exception shows an error message, rolls back and is rethrown to the
        /// caller.
        /// </summary>
        public void ExecutePlanJoin(int originPlanId, int destinationPlanId, bool forceEmployerMatch)
        {
            // Joining a plan into itself, or passing an unset id of 0, returns without any message
            // or database access.
            if (originPlanId == destinationPlanId || originPlanId == 0 || destinationPlanId == 0)
                return;
            using (IConnection con = connectionDao.Get())
            {
                try
                {
                    con.Open(true);
                    var originPlan = benefitMigratorDao.LoadCarrier(con, originPlanId);
                    var destinationPlan = benefitMigratorDao.LoadCarrier(con, destinationPlanId);
                    // Both carriers are loaded before either is checked, so a missing plan leaves
                    // through the catch block with the parameter name as the exception message.
                    if (originPlan == null)
                        throw new DatabaseException("originPlanId");
                    if (destinationPlan == null)
                        throw new DatabaseException("destinationPlanId");
                    List<InsuranceSubscriber> subscribers = benefitMigratorDao.GetAllSubscribersForPlan(con, originPlanId);
                    subscribers = FilterSubscribers(forceEmployerMatch, originPlan, subscribers);
                    // The lifted comparison is false for a null list, so only a non-null empty
                    // list stops here with a warning.
                    if (subscribers?.Count < 1)
                    {
                        this.messagePresenter.Show(new MessageDetails
                        {
                            Text = "No subscribers are currently associated with the Original Insurance Plan:" + Environment.NewLine +
                                    originPlan.CarrierName + "." + Environment.NewLine + Environment.NewLine + "No Patients have been changed.",
                            Icon = MessageBoxIcon.Exclamation
                        });
                        con.Rollback();
                        return;
                    }
                    Migrate(con, originPlan, destinationPlan, subscribers);
                }
                catch (Exception e)
                {
                    this.messagePresenter.Show(new MessageDetails
                    {
                        Text = "An error occured migrating patients to destination plan." + Environment.NewLine + e.Message,
                        Icon = MessageBoxIcon.Error
                    });
                    Console.WriteLine($@"An error occured migrating subscribers of {originPlanId} to {destinationPlanId}: {e.Message}");
                    con.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// A mapping dialog appears only when the origin plan has custom definitions. With none,
        /// migrateResult stays OK and settings stays empty, so subscribers move without a prompt
        /// and only standard records are carried. Cancelling the dialog rolls back. The same list
        /// instance is returned.
        /// </summary>
        private List<InsuranceSubscriber> Migrate(IConnection con, InsuranceCarrier originPlan, InsuranceCarrier destinationPlan, List<InsuranceSubscriber> subscribers)
        {
            var currentRecords = benefitMigratorDao.GetDexMaxDefinitions(con, originPlan.CarrierId);
            var destinationRecords = benefitMigratorDao.GetDexMaxDefinitions(con, destinationPlan.CarrierId);
            var migrateResult = DialogResult.OK;
            var settings = new List<InsMigrationSetting>();
            if (currentRecords?.Count > 0)
            {
                // Join mode passes null for the per-patient amounts, and subscribers.Count tells
                // the dialog how many subscribers are affected.
                migrateResult = presenter.Show(subscribers.Count, EInsuranceMigrateMode.Join, null, currentRecords, destinationRecords, settings);
            }
            if (migrateResult == DialogResult.OK)
            {
                MigratePatients(con, originPlan, destinationPlan, subscribers, settings);
                // MigratePatients has already committed by the time the audit entry is written.
                WriteAudit(con, originPlan, destinationPlan, subscribers);
            }
            else
                con.Rollback();
            return subscribers;
        }

        /// <summary>
        /// Names are padded to 50 characters (longer names are not cut) and joined two per line
        /// with '\r'. For example, three names A, B and C give "A…B…\rC…\rSUBSCRIBERS CHANGED:
        /// [3]": the pair closes a line at count 2, and the trailing check closes the odd third
        /// name.
        /// </summary>
        private void WriteAudit(IConnection con, InsuranceCarrier originPlan, InsuranceCarrier destinationPlan, List<InsuranceSubscriber> subscribers)
        {
            var toBePrinted = subscribers
                .Select(s => $"{s.SubscriberName,-50}");
            var sb = new StringBuilder();
            int count = 0;
            foreach(var p in toBePrinted)
            {
                sb.Append(p);
                if( ++count % 2 == 0)
                    sb.Append('\r');
            }
            if (count % 2 != 0)
                sb.Append('\r');
            // Count() enumerates the Select query again, so it yields the same subscriber count as
            // the loop.
            sb.Append($"SUBSCRIBERS CHANGED: [{toBePrinted.Count()}]");

            string title = "The following patients have been changed from being associated with Insurance\r"+
                            $"Plan[{originPlan.CarrierName}] to Insurance Plan[{destinationPlan.CarrierName}].";
            con.WriteAuditLog((int)Rallato.Common.EAuditType.AuditTypeInsEmpJoin, title, sb.ToString(), false);
        }

        /// <summary>
        /// familyRecords is loaded once for the origin plan before any subscriber is changed.
        /// HandleNewDefinitions runs first so that New targets become CustomDefinition targets; the
        /// switch below has no New case, so records for an unconverted setting would be left
        /// untouched.
        /// </summary>
        private void MigratePatients(IConnection con, InsuranceCarrier originPlan, InsuranceCarrier destinationPlan, List<InsuranceSubscriber> subscribers, List<InsMigrationSetting> settings)
        {
            var familyRecords = benefitMigratorDao.LoadAmountsForPlan(con, originPlan.CarrierId);
            if (settings.Count > 0)
            {
                HandleNewDefinitions(destinationPlan.CarrierId, con, settings, familyRecords);
            }

            foreach (var sub in subscribers)
            {
                sub.CarrierId = destinationPlan.CarrierId;
                //set new effective date
                sub.SubscriberBenefitBeginDate = DateTime.MinValue;
                benefitMigratorDao.SaveSubscriberRecord(con, sub);
                benefitMigratorDao.ClearInsuredForBenefitBeginDate(con, 0, sub.InsuredId);

                // Only amounts whose InsPartyId matches this subscriber's InsuredId are moved with
                // it.
                var recipients = familyRecords.Where(r => r.InsPartyId == sub.InsuredId).ToList();
                // Standard records are moved to the destination plan for every subscriber,
                // whatever the settings say.
                MigrateStandardRecords(destinationPlan.CarrierId, con, recipients);

                if (settings.Count > 0)
                {
                    foreach (var setting in settings)
                    {
                        // Each setting picks the records of its SourceId definition. DoNotTransfer
                        // only deletes them, while Other and CustomDefinition copy them to the
                        // destination and then delete the originals.
                        var thisSettings = recipients.Where(r => r.Descriptionid == setting.SourceId).ToList();
                        switch (setting.TargetType)
                        {
                            case InsMigrationSetting.EDestinationTarget.DoNotTransfer:
                                benefitMigratorDao.CleanUpOldRecords(con, thisSettings);
                                break;
                            case InsMigrationSetting.EDestinationTarget.Other:
                                benefitMigratorDao.MoveToOther(con, thisSettings, originPlan.CarrierId, destinationPlan.CarrierId, setting.Name);
                                benefitMigratorDao.CleanUpOldRecords(con, thisSettings);
                                break;
                            case InsMigrationSetting.EDestinationTarget.CustomDefinition:
                                benefitMigratorDao.MoveToCustom(con, thisSettings, setting.TargetId, destinationPlan.CarrierId);
                                benefitMigratorDao.CleanUpOldRecords(con, thisSettings);
                                break;
                        }
                    }
                }
            }
            // There is one commit after every subscriber has been processed, so a failure part way
            // through rolls back the whole join in ExecutePlanJoin.
            con.Commit();
            messagePresenter.Show(new MessageDetails()
            {
                Text = "Insurance Plans have been successfully joined.",
                Title = "Complete"
            });
        }
        /// <summary>
        /// Standard records have Descriptionid 0 and are moved with a target definition id of 0,
        /// then removed from the origin.
        /// </summary>
        private void MigrateStandardRecords(int destinationPlanId, IConnection con, List<DedMaxAmount> familyRecords)
        {
            var standardRecords = familyRecords.Where(r => r.Descriptionid == 0).ToList();
            benefitMigratorDao.MoveToCustom(con, standardRecords, 0, destinationPlanId);
            benefitMigratorDao.CleanUpOldRecords(con, standardRecords);
        }
        /// <summary>
        /// For each New setting, a custom definition is created on the destination carrier. It is
        /// seeded with the plan-level rows for its source, meaning rows where PatientId and
        /// InsPartyId are both 0. That setting, and every other setting with the same Name and
        /// IsDeductible, is then retargeted to newDefinition.Id as it stands after the insert. For
        /// example, two New "Ortho" deductible settings produce one definition: the second is
        /// already CustomDefinition when the loop reaches it, so it is skipped.
        /// </summary>
        private void HandleNewDefinitions(int destinationPlanId, IConnection con, List<InsMigrationSetting> settings, List<DedMaxAmount> currentRecords)
        {
            foreach (var setting in settings)
            {
                if (setting.TargetType == InsMigrationSetting.EDestinationTarget.New)
                {
                    var newDefinition = new CustomDeductibleMaxDefintion() {Description = setting.Name, IsDeductible = setting.IsDeductible};
                    var records = currentRecords.Where(r => r.PatientId == 0 && r.InsPartyId == 0 && r.Descriptionid == setting.SourceId).ToList();
                    benefitMigratorDao.InsertCustomDefintion(con, destinationPlanId, newDefinition, records);

                    setting.TargetType = InsMigrationSetting.EDestinationTarget.CustomDefinition;
                    setting.TargetId = newDefinition.Id;
                    foreach (var s in settings.Where(s => s.Name == setting.Name && s.IsDeductible == setting.IsDeductible && !ReferenceEquals(s, setting)))
                    {
                        s.TargetType = InsMigrationSetting.EDestinationTarget.CustomDefinition;
                        s.TargetId = newDefinition.Id;
                    }
                }
            }
        }

        /// <summary>
        /// With forceEmployerMatch set, only subscribers whose EmployerId equals the origin plan's
        /// are kept. Otherwise the same list instance is returned.
        /// </summary>
        private List<InsuranceSubscriber> FilterSubscribers(bool forceEmployerMatch, InsuranceCarrier originPlan, List<InsuranceSubscriber> subscribers)
        {
            if (forceEmployerMatch)
            {
                return subscribers.Where(s => s.EmployerId == originPlan.EmployerId).ToList();
            }
            return subscribers;
        }

        /// <summary>
        /// Returns false only when an exception occurs; the error goes to the console and is not
        /// rethrown. A rollback caused by commit being set to false, from a no-change case or a
        /// cancelled dialog, still returns true.
        /// </summary>
        public bool ExecutePatientMigrate(int patid, EInsurancePosition position, int oldInsuredId, int oldCarrierId, bool wasSub, int newInsuredId, bool resetBenefits)
        {
            var success = true;
            var commit = true;

            using (var con = connectionDao.Get())
            {
                try
                {
                    con.Open(true);
                    var patient = benefitMigratorDao.GetPatientRecord(con, patid);
                    var amounts = benefitMigratorDao.LoadAmountsForSubscriber(con, oldInsuredId);
                    var newSubscriber = benefitMigratorDao.GetSubscriberRecord(con, newInsuredId);
                    var oldSubscriber = benefitMigratorDao.GetSubscriberRecord(con, oldInsuredId);

                    // A null new subscriber means the coverage was removed. Benefits are reset and
                    // saved. If the old subscriber record is also missing, every amount and begin
                    // date for the old insured is cleared (patient id 0); otherwise only this
                    // patient's amounts and dates are cleared.
                    if (newSubscriber == null)//subscriber removed
                    {
                        ResetPatientBenefits(position, con, patient);

                        if (oldSubscriber == null)//patient not sub
                        {
                            CleanAllCustomRecords(con, amounts);
                            benefitMigratorDao.ClearInsuredForBenefitBeginDate(con, 0, oldInsuredId);
                        }
                        else
                        {
                            CleanPatientCustomRecords(patid, con, amounts);
                            benefitMigratorDao.ClearInsuredForBenefitBeginDate(con, patid, oldInsuredId);
                        }
                    }
                    else
                    {
                        // amounts is passed by ref so that the filtering in SubOrInsuredChange
                        // replaces this list.
                        ProcessInsuranceHasChanged(patid, position, oldInsuredId,
                                                    oldCarrierId, newInsuredId,
                                                    resetBenefits, ref commit,
                                                    con, patient, ref amounts, newSubscriber);
                    }

                    if (commit)
                        con.Commit();
                    else
                        con.Rollback();
                }
                catch (Exception e)
                {
                    Console.Write($@"Failed to migrate patient[{patid}] insurance custom deductibles/maximums: {e.Message}{Environment.NewLine}{e.StackTrace}");
                    con.Rollback();
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// With the same insured and the same carrier, the method only resets benefits when asked;
        /// otherwise it sets commit to false so that nothing is persisted. The else-if condition is
        /// the exact complement of the first, so every other case reaches SubOrInsuredChange.
        /// </summary>
        private void ProcessInsuranceHasChanged(int patid, EInsurancePosition position, int oldInsuredId, int oldCarrierId, int newInsuredId, bool resetBenefits, ref bool commit, IConnection con, InsurancePatientBenefits patient, ref List<DedMaxAmount> amounts, InsuranceSubscriber newSubscriber)
        {
            if (oldInsuredId == newInsuredId && oldCarrierId == newSubscriber.CarrierId)//no change do nothing
            {
                if (resetBenefits)
                {
                    ResetPatientBenefits(position, con, patient);
                    benefitMigratorDao.ClearInsuredForBenefitBeginDate(con, patid, oldInsuredId);
                }
                else 
                    commit = false;
            }
            else  if (oldInsuredId != newInsuredId || oldCarrierId != newSubscriber.CarrierId)
            {
                SubOrInsuredChange(patid, position, oldInsuredId, oldCarrierId, newInsuredId, resetBenefits, ref commit, con, patient, ref amounts, newSubscriber);
            }
        }

        /// <summary>
        /// When resetBenefits is true, benefits are zeroed without saving and the patient's custom
        /// amounts are deleted. The list is then emptied, so no dialog appears and MigateRecords
        /// only saves the patient.
        /// </summary>
        private void SubOrInsuredChange(int patid, EInsurancePosition position, int oldInsuredId, int oldCarrierId, int newInsuredId, bool resetBenefits, ref bool commit, IConnection con, InsurancePatientBenefits patient, ref List<DedMaxAmount> amounts, InsuranceSubscriber newSubscriber)
        {
            // new benefit start date
            ClearPatientBenefitDates(patid, oldInsuredId, newInsuredId, con);

            if (resetBenefits)
            {
                ResetPatientBenefits(position, con, patient, false);
                CleanPatientCustomRecords(patid, con, amounts);//must clean custom amounts(part of custom ded/max)
                amounts.Clear();//clear amounts
            }
            var settings = new List<InsMigrationSetting>();
            if (amounts.Count > 0 && !resetBenefits)//prompt user to decide on custom amounts - easier not to ask user on the patients with reset benefits
            {
                var currentRecords = benefitMigratorDao.GetDexMaxDefinitions(con, oldCarrierId);
                var destinationRecords = benefitMigratorDao.GetDexMaxDefinitions(con, newSubscriber.CarrierId);
                // For example, insured 5 staying on 5 while the carrier goes from 10 to 12 gives
                // CarrierChange, and insured 5 changing to 7 gives SubscriberChange.
                var mode = oldInsuredId == newInsuredId && oldCarrierId != newSubscriber.CarrierId ? EInsuranceMigrateMode.CarrierChange : EInsuranceMigrateMode.SubscriberChange;

                // In SubscriberChange mode the other family members' rows under the old insured
                // stay where they are.
                if (mode == EInsuranceMigrateMode.SubscriberChange) //filter familias f subscriber with deps
                    amounts = amounts.Where(a => a.PatientId == patid).ToList();//remaining are dep/insured records
                var dialogResult = presenter.Show(1, mode, amounts, currentRecords, destinationRecords, settings);

                if (dialogResult != DialogResult.OK)
                    commit = false;
            }
            // commit can only be false here after a cancelled dialog. All writes are then skipped
            // and ExecutePatientMigrate rolls back.
            if (commit) 
                MigateRecords(oldInsuredId, oldCarrierId, newInsuredId, con, patient, amounts, newSubscriber, settings);
        }

        /// <summary>
        /// With the same insured, dates are cleared with patient id 0 across that insured; with a
        /// different insured, only this patient's dates are cleared.
        /// </summary>
        private void ClearPatientBenefitDates(int patid, int oldInsuredId, int newInsuredId, IConnection con)
        {
            if (oldInsuredId == newInsuredId)//if two subscribers switch sports, keep date patient date
            {
                benefitMigratorDao.ClearInsuredForBenefitBeginDate(con, 0, oldInsuredId);
            }
            else
            {
                benefitMigratorDao.ClearInsuredForBenefitBeginDate(con, patid, oldInsuredId);
            }
        }

        /// <summary>
        /// The patient record is saved first, which persists a reset done with doSave set to false.
        /// New targets are seeded from the old carrier's plan-level records before each setting is
        /// applied.
        /// </summary>
        private void MigateRecords(int oldInsuredId, int oldCarrierId, int newInsuredId, IConnection con, InsurancePatientBenefits patient, List<DedMaxAmount> amounts, InsuranceSubscriber newSubscriber, List<InsMigrationSetting> settings)
        {
            benefitMigratorDao.SavePatientRecord(con, patient);
            if (settings.Count > 0)
            {
                if(settings.Any(s=>s.TargetType == InsMigrationSetting.EDestinationTarget.New))
                {
                    var currentRecords = benefitMigratorDao.LoadAmountsForPlan(con, oldCarrierId);
                    HandleNewDefinitions(newSubscriber.CarrierId, con, settings, currentRecords);
                }
                foreach (var setting in settings)
                {
                    MigrateSetting(oldInsuredId, oldCarrierId, newInsuredId, con, amounts, newSubscriber, setting);
                }
            }
        }

        /// <summary>
        /// Old records are deleted before the switch for every target type, and Other and
        /// CustomDefinition then move the already loaded list. A changed insured moves to the new
        /// subscriber object, while the same insured moves by the new carrier id.
        /// </summary>
        private void MigrateSetting(int oldInsuredId, int oldCarrierId, int newInsuredId, IConnection con, List<DedMaxAmount> amounts, InsuranceSubscriber newSubscriber, InsMigrationSetting setting)
        {
            var thisSettings = amounts.Where(r => r.Descriptionid == setting.SourceId).ToList();
            benefitMigratorDao.CleanUpOldRecords(con, thisSettings);
            switch (setting.TargetType)
            {
                case InsMigrationSetting.EDestinationTarget.DoNotTransfer:
                    break;//do nothing
                case InsMigrationSetting.EDestinationTarget.Other:
                    if (oldInsuredId != newInsuredId)//subscriber change
                        benefitMigratorDao.MoveToOther(con, thisSettings, oldCarrierId, newSubscriber, setting.Name);
                    else//insured changed in same job
                        benefitMigratorDao.MoveToOther(con, thisSettings, oldCarrierId, newSubscriber.CarrierId, setting.Name);

                    break;
                case InsMigrationSetting.EDestinationTarget.CustomDefinition:
                    if (oldInsuredId != newInsuredId)//subscriber change
                        benefitMigratorDao.MoveToCustom(con, thisSettings, setting.TargetId, newSubscriber);
                    else//insured changed in same job
                        benefitMigratorDao.MoveToCustom(con, thisSettings, setting.TargetId, newSubscriber.CarrierId);

                    break;
            }
        }

        private void CleanAllCustomRecords(IConnection con, List<DedMaxAmount> amounts)
        {
            benefitMigratorDao.CleanUpOldRecords(con, amounts);
        }

        /// <summary>
        /// Deletes only the rows whose PatientId equals patid.
        /// </summary>
        private void CleanPatientCustomRecords(int patid, IConnection con, List<DedMaxAmount> amounts)
        {
            benefitMigratorDao.CleanUpOldRecords(con, amounts.Where(a => a.PatientId == patid).ToList());
        }

        /// <summary>
        /// Zeroes the annual and lifetime met amounts in both the current-year and the
        /// previous-year deductibles at the given position. The record is saved unless doSave is
        /// false.
        /// </summary>
        private void ResetPatientBenefits(EInsurancePosition position, IConnection con, InsurancePatientBenefits patient, bool doSave = true)
        {
            foreach (var curd in patient.DentalDeductibles[position].CurrentYearDeductibles)
            {
                curd.IndividualAnnualMet = 0;
                curd.IndividualLifetimeMet = 0;
            }
            foreach (var curd in patient.DentalDeductibles[position].PreviousYearDeductibles)
            {
                curd.IndividualAnnualMet = 0;
                curd.IndividualLifetimeMet = 0;
            }
            if (doSave)
                benefitMigratorDao.SavePatientRecord(con, patient);
        }
    }
}
