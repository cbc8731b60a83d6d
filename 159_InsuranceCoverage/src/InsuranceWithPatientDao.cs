using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Insurance;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep.Practice;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using CarrierRecord = Rallato.PORep.InsCarrierRecord;

namespace InsuranceCoverage
{
    /// <summary>
    /// A patient's insurance at both positions (the patient's insureds, their plans), one subscriber
    /// (the insured row) and one carrier (the plan row and its note), read and written on the
    /// caller's connection.
    /// </summary>
    public class InsuranceWithPatientDao : IInsuranceWithPatientDao, ICarrierDao
    {
        public InsurancePatient LoadPatient(IConnection connection, int patientId)
        {
            var pat = connection.GetEntity<PatRecord>(patientId);
            if (pat == null || pat.PatId == 0)
                return null;
            var name = connection.GetEntity<PatientRecord>(patientId);
            var primary = LoadInsured(connection, pat.PrInsuredId);
            var secondary = LoadInsured(connection, pat.ScInsuredId);
            return new InsurancePatient
            {
                PatientId = pat.PatId,
                GuarId = pat.GuarId,
                PatientName = name == null ? string.Empty : $"{name.LastName}, {name.FirstName}".Trim(),
                PrimaryInsuredId = pat.PrInsuredId,
                SecondaryInsuredId = pat.ScInsuredId,
                PrimaryCarrierId = primary?.CarrierId ?? 0,
                SecondaryCarrierId = secondary?.CarrierId ?? 0,
                PrimaryBenefitBeginDate = BeginDate(primary),
                SecondaryBenefitBeginDate = BeginDate(secondary),
                PrimaryBenefitBeginDateIsChecked = BeginDate(primary).HasValue,
                SecondaryBenefitsBeginDateIsChecked = BeginDate(secondary).HasValue,
                EmployerId = name?.EmployerId ?? 0,
                SecondarySubscriberIdNumber = secondary?.IdNum,
                SecondaryInsuredPartyId = secondary?.InsPartyId ?? 0,
                SigValue = primary?.SignatureOnFile ?? 0
            };
        }

        public InsuranceSubscriber LoadSubscriber(IConnection connection, int subscriberId)
        {
            var insured = LoadInsured(connection, subscriberId);
            if (insured == null)
                return null;
            var party = insured.InsPartyId == 0 ? null : connection.GetEntity<PatientRecord>(insured.InsPartyId);
            return new InsuranceSubscriber
            {
                InsuredId = insured.InsuredId,
                CarrierId = insured.CarrierId,
                InsPartyId = insured.InsPartyId,
                EmployerId = party?.EmployerId ?? 0,
                SubscriberIdNum = insured.IdNum,
                SubscriberName = party == null ? string.Empty : $"{party.LastName}, {party.FirstName} {party.MiddleName}".Trim(),
                SubscriberBenefitBeginDate = BeginDate(insured),
                SubscriberBenefitBeginDateIsChecked = BeginDate(insured).HasValue,
                AssignmentOfBenefitsChecked = (insured.SignatureOnFile & 1) != 0,
                ReleaseOfInformationChecked = (insured.SignatureOnFile & 2) != 0
            };
        }

        public InsuranceCarrier LoadCarrier(IConnection connection, int carrierId)
        {
            if (carrierId == 0)
                return null;
            var rec = connection.GetEntity<CarrierRecord>(carrierId);
            if (rec == null || rec.CarrierId == 0)
                return null;
            var note = connection.GetEntity<CarrierRecord.InsCarrierNoteRecord>(carrierId);
            return new InsuranceCarrier
            {
                CarrierId = rec.CarrierId,
                CarrierName = Text(rec.CompanyName),
                Group = Text(rec.GroupName),
                GroupNum = Text(rec.GroupNum),
                Phone = Text(rec.Phone),
                Ext = Text(rec.Extension),
                Contact = Text(rec.Contact),
                WebPage = Text(rec.WebURL),
                ContactBy = Text(rec.StaffId),
                Representative = Text(rec.InsuranceRepresentative),
                CoverageLevel = (EligibilityCoverageLevel)rec.EligibilityCoverageLevel,
                RenewalMonth = (RenewalMonths)rec.RenewMonth,
                PlanType = rec.InsurancePlanType,
                OONBenefits = rec.OONBenefits,
                COB = rec.CoordinationOfBenefitsType,
                WaitingPeriod = rec.WaitingPeriodMonths,
                MaxAge = rec.DependentMaxAge,
                MissingToothClause = rec.MissingToothClause,
                PaidOn = rec.CrownsBridgesPaidOn,
                ProviderParticipation = rec.ProviderParticipation != 0,
                DeadlineInDays = rec.TimeLimit,
                PayerId = Text(rec.PayerId),
                Address = Text(rec.Street),
                FaxNumber = Text(rec.Fax),
                Email = Text(rec.EMailAddress),
                FeeScheduleId = rec.FeeSchedule,
                EmployerId = rec.EmployerId,
                CoPayCalulationOption = (CoPayCalcOptions)rec.InsuranceCoverage,
                OONCoPayCalulationOption = (CoPayCalcOptions)rec.OutOfNetworkCoPay,
                Note = note?.Text ?? string.Empty,
                OrigTimestamp = rec.LastUpdate,
                ContactedDate = rec.LastUpdate > new DateTime(1900, 1, 1) ? rec.LastUpdate : (DateTime?)null,
                LastContactedOnIsChecked = rec.LastUpdate > new DateTime(1900, 1, 1),
                ProvStaffList = GetProvStaffList(connection)
            };
        }

        /// <summary>
        /// Every carrier, for the carrier selection list (name, group and plan details; no note).
        /// </summary>
        public List<InsuranceCarrier> LoadCarriers(IConnection connection)
        {
            // The selection view model hands in no connection: the list then reads on one of its own.
            using (var own = connection == null ? new Pelnero.DataAccess.Faircom.ConnectionDao().Get() : null)
                return (connection ?? own).GetEntities<CarrierRecord>().Select(rec => new InsuranceCarrier
            {
                CarrierId = rec.CarrierId,
                CarrierName = rec.CompanyName,
                Group = rec.GroupName,
                GroupNum = rec.GroupNum,
                Phone = rec.Phone,
                Address = rec.Street,
                PayerId = rec.PayerId,
                EmployerId = rec.EmployerId
            }).OrderBy(c => c.CarrierName, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        public List<string> GetProvStaffList(IConnection connection)
        {
            return connection.GetEntities<ProviderRecord>().Where(p => !p.Inactive).Select(p => p.ProviderId).ToList();
        }

        public CoPayCalcOptions GetCopaymentOptionsForCarrier(IConnection connection, int carrierId)
        {
            var rec = connection.GetEntity<CarrierRecord>(carrierId);
            return rec == null ? CoPayCalcOptions.NoCopayCalculation : (CoPayCalcOptions)rec.InsuranceCoverage;
        }

        public void SaveCopaymentOptions(IConnection connection, CoPayCalcOptions currentInsuranceCopayCalculations, int carrierId)
        {
            var rec = connection.GetEntity<CarrierRecord>(carrierId);
            if (rec == null)
                return;
            rec.InsuranceCoverage = (short)currentInsuranceCopayCalculations;
            rec.Update(connection);
        }

        /// <summary>
        /// The patient's benefit begin date at its position and the subscriber's id number and
        /// benefit begin date are written to the insured rows.
        /// </summary>
        public void SaveData(IConnection connection, InsurancePatient insurancePatient, InsuranceSubscriber insuranceSubscriber)
        {
            if (insuranceSubscriber != null)
            {
                var insured = LoadInsured(connection, insuranceSubscriber.InsuredId);
                if (insured != null)
                {
                    insured.IdNum = insuranceSubscriber.SubscriberIdNum;
                    insured.BenefitBeginDate = insuranceSubscriber.SubscriberBenefitBeginDate ?? DateTime.MinValue;
                    insured.Update(connection);
                }
            }
            if (insurancePatient != null && insurancePatient.HasValidPatient && insuranceSubscriber == null)
            {
                int insuredId = insurancePatient.Position == EInsurancePosition.Secondary ? insurancePatient.SecondaryInsuredId : insurancePatient.PrimaryInsuredId;
                var insured = LoadInsured(connection, insuredId);
                if (insured != null)
                {
                    insured.BenefitBeginDate = insurancePatient.PatientBenefitBeginDate ?? DateTime.MinValue;
                    insured.Update(connection);
                }
            }
        }

        public void SaveCarrier(IConnection connection, InsuranceCarrier carrier)
        {
            var rec = connection.GetEntity<CarrierRecord>(carrier.CarrierId);
            if (rec == null)
                return;
            rec.Contact = carrier.Contact;
            if (carrier.LastContactedOnIsChecked && carrier.ContactedDate.HasValue)
                rec.LastUpdate = carrier.ContactedDate.Value;
            rec.WebURL = carrier.WebPage;
            rec.StaffId = carrier.ContactBy;
            rec.InsuranceRepresentative = carrier.Representative;
            rec.EligibilityCoverageLevel = (byte)carrier.CoverageLevel;
            rec.RenewMonth = (short)carrier.RenewalMonth;
            rec.InsurancePlanType = carrier.PlanType;
            rec.OONBenefits = carrier.OONBenefits;
            rec.CoordinationOfBenefitsType = carrier.COB;
            rec.WaitingPeriodMonths = (byte)carrier.WaitingPeriod;
            rec.DependentMaxAge = (byte)carrier.MaxAge;
            rec.MissingToothClause = carrier.MissingToothClause;
            rec.CrownsBridgesPaidOn = carrier.PaidOn;
            rec.ProviderParticipation = (byte)(carrier.ProviderParticipation ? 1 : 0);
            rec.TimeLimit = carrier.GetTimeLimitFromDeadline();
            rec.InsuranceCoverage = (short)carrier.CoPayCalulationOption;
            rec.OutOfNetworkCoPay = (byte)carrier.OONCoPayCalulationOption;
            rec.Update(connection);
        }

        /// <summary>
        /// The carrier's note is the note row keyed by the carrier's id (note type 5).
        /// </summary>
        public void SaveCarrierNote(IConnection connection, InsuranceCarrier carrier)
        {
            var note = connection.GetEntity<CarrierRecord.InsCarrierNoteRecord>(carrier.CarrierId);
            if (note == null || note.NoteId == 0)
            {
                note = new CarrierRecord.InsCarrierNoteRecord { NoteId = carrier.CarrierId, Text = carrier.Note };
                note.Insert(connection);
                return;
            }
            note.Text = carrier.Note;
            note.Update(connection);
        }

        private static InsuredRecord LoadInsured(IConnection connection, int insuredId)
        {
            if (insuredId == 0)
                return null;
            var insured = connection.GetEntity<InsuredRecord>(insuredId);
            return insured == null || insured.InsuredId == 0 ? null : insured;
        }

        /// <summary>The practice database keeps blank text as empty strings; the stand-in may hand back null.</summary>
        private static string Text(string value) => value ?? string.Empty;

        private static DateTime? BeginDate(InsuredRecord insured)
        {
            return insured == null || insured.BenefitBeginDate <= new DateTime(1900, 1, 1) ? (DateTime?)null : insured.BenefitBeginDate;
        }
    }
}
