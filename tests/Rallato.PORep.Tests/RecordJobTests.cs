using System;
using System.Linq;
using Rallato.Common.PartnerComponents;
using Rallato.Common.Misc;
using Rallato.Common.Referral;
using Rallato.Common.RecurringTasks;
using Rallato.Common.TimeClock;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Partners;
using Rallato.PORep.Production;
using Rallato.PORep.RecurringTask;
using Rallato.PORep.Referral;
using Rallato.PORep.TimeClock;
using Xunit;

namespace Rallato.PORep.Tests
{
    /// <summary>
    /// The record jobs against the practice database stand-in (db/setup.sh has loaded db/schema.sql).
    /// Every test makes its own rows under names of its own.
    /// </summary>
    public class RecordJobTests
    {
        static string NewName() => "T" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();

        [Fact]
        public void FamilyFileLoadsTheGuarantorsPatients()
        {
            string name = NewName();
            var guarantor = new PatientRecord { LastName = name, FirstName = "Ann" };
            Assert.True(guarantor.Insert());
            Assert.True(guarantor.PatientId > 0);
            guarantor.GuarantorId = guarantor.PatientId;
            Assert.True(guarantor.Update());
            var child = new PatientRecord { LastName = name, FirstName = "Bob", GuarantorId = guarantor.PatientId };
            Assert.True(child.Insert());

            Assert.Equal(new[] { "Ann", "Bob" }, PatientRecord.LoadFamily(guarantor.PatientId).Select(p => p.FirstName).OrderBy(n => n));
            var small = new SmallPatientRecord(child.PatientId);
            Assert.Equal(name + ", Bob", small.Name_LFM);
            Assert.Equal(2, SmallPatientRecord.LoadByGuarId(guarantor.PatientId).Count);
            // The slim record refuses writes: patients are saved through the full record.
            Assert.Throws<NotImplementedException>(() => small.Insert());

            Assert.True(child.Delete((Rallato.Persist.Common.IConnection)null));
            Assert.Single(PatientRecord.LoadFamily(guarantor.PatientId));
        }

        [Fact]
        public void ReferralNameRangeKeepsToTheReferralType()
        {
            string name = NewName();
            var to = new ReferralRecord { LastName = name, FirstName = "To", Type = EReferralType.To };
            var from = new ReferralRecord { LastName = name, FirstName = "From", Type = EReferralType.ByOther };
            Assert.True(to.Insert());
            Assert.True(from.Insert());

            var found = ReferralRecord.LoadByLFMNameRangeAndType(name, name, true);
            Assert.Equal(new[] { "To" }, found.Select(r => r.FirstName));

            to.FirstName = "Changed";
            Assert.True(to.Update());
            Assert.Equal("Changed", ReferralRecord.LoadByLFMNameRangeAndType(name, name, true).Single().FirstName);
            Assert.True(to.Delete((Rallato.Persist.Common.IConnection)null));
            Assert.True(from.Delete((Rallato.Persist.Common.IConnection)null));
            Assert.Empty(ReferralRecord.LoadByLFMNameRangeAndType(name, name, false));
        }
    
        [Fact]
        public void TimeClockDayKeepsItsPunchesAndNote()
        {
            string prov = NewName().Substring(0, 4);
            DateTime day = new DateTime(2026, 3, 2);
            var rec = new TimeClockAttachmentRecord { ProviderId = prov, PunchDate = day };
            rec.Punches.Add(new PunchTimeTypeTuple(new TimeSpan(8, 0, 0), ETCPunchType.ManualPunch));
            rec.Punches.Add(new PunchTimeTypeTuple(new TimeSpan(12, 30, 0), ETCPunchType.ManualPunch));
            rec.SetNoteText("left early");
            Assert.True(rec.Insert());

            var days = TimeClockAttachmentRecord.LoadForProviderByTimeRangeInsertBlanksForMissingDates(prov, day.AddDays(-1), day.AddDays(1), true);
            Assert.Equal(3, days.Count);
            var loaded = days.Single(d => d.PunchDate == day);
            Assert.Equal(new TimeSpan(4, 30, 0), loaded.Punches.CalculatePunchedInTime());
            Assert.Equal("left early", loaded.Note);

            Assert.True(loaded.Delete());
            Assert.Empty(TimeClockAttachmentRecord.LoadForProviderByTimeRange(prov, day, day));
        }

        [Fact]
        public void RecurringTaskQueueSchedulesItsFirstRunAndLogsRuns()
        {
            string name = NewName();
            var queue = new RecurringTaskQueueRecord { Description = name };
            queue.PatternData = new RecurringTaskQueueRecord.RecurrancePatternData { RecurrencePattern = ERecurrancePattern.MonthlySpecificDay, SecondaryInteration = 28, OccursEveryNItterations = 1 };
            Assert.True(queue.Insert());

            var loaded = RecurringTaskQueueRecord.LoadByDescription(name).Single();
            DateTime today = ServerTime.GetServerTime(null).Date;
            Assert.Equal(28, loaded.NextRunDate.Day);
            Assert.InRange(loaded.NextRunDate, today, today.AddMonths(1));
            Assert.Equal(ERecurrancePattern.MonthlySpecificDay, loaded.PatternData.RecurrencePattern);

            DateTime start = new DateTime(2026, 1, 5, 10, 0, 0);
            Assert.True(RTaskErrorLog.CreateTaskLog(false, name, start, start.AddSeconds(90), null));
            using (Connection con = Manager.GetNewConnection())
            {
                var log = con.ExecuteSQLQuerySelect<RTaskErrorLog>(RTaskErrorLog.LastEntryByLogName, new Rallato.Persist.Common.SPParamTuple("@name", name)).Single();
                Assert.Equal(ELogStatus.Fail, log.Status);
                Assert.Equal(TimeSpan.FromSeconds(90), log.RunTime);
                Assert.Empty(log.GetLogDetails());
            }
            Assert.True(loaded.Delete((Rallato.Persist.Common.IConnection)null));
        }

        [Fact]
        public void MessageHandlerRegistersButItsAssemblyMustPassTheSignatureCheck()
        {
            string guid = Guid.NewGuid().ToString();
            var handler = new MessageHandlerRecord
            {
                GUID = guid,
                MachineName = "~GLOBAL~",
                AssemblyName = "Rallato.PORep.dll",
                AssemblyDirectory = AppDomain.CurrentDomain.BaseDirectory,
                ClassName = "Rallato.PORep.RALLATODateConverter",
                ComponentType = EPartnerComponentType.SocketMessage,
                Title = "handler"
            };
            Assert.True(handler.Insert((Rallato.Persist.Common.IConnection)null));
            Assert.False(new MessageHandlerRecord { GUID = Guid.NewGuid().ToString() }.Insert((Rallato.Persist.Common.IConnection)null));

            var listed = PartnerComponentBaseRecord.GetComponentList<MessageHandlerRecord>("THIS-PC", EPartnerComponentType.SocketMessage, true);
            var mine = listed.Single(h => h.GUID == guid);
            Assert.Equal("handler", new MessageHandlerRecord(guid).Title);
            // The signature check of the component's assembly stays in force: nothing is loaded.
            Assert.False(mine.Instantiate());
            Assert.Null(mine.MessageHandler);
            Assert.True(mine.Delete((Rallato.Persist.Common.IConnection)null));
        }

        [Fact]
        public void PatientInsuranceDetailIsReadThroughItsQueryAndNeverWritten()
        {
            var patient = new PatientRecord { LastName = NewName(), FirstName = "Ins" };
            Assert.True(patient.Insert());
            var detail = new PatientInsuranceDetail(patient.PatientId);
            Assert.Equal(patient.LastName, detail.Lastname);
            Assert.Equal(0, detail.PriInsuredId);
            using (Connection con = Manager.GetNewConnection())
            {
                Assert.Throws<InvalidOperationException>(() => con.InsertEntity(detail));
            }
        }

        [Fact]
        public void AppointmentsLoadForThePatientAndLeaveAHistory()
        {
            var patient = new PatientRecord { LastName = NewName(), FirstName = "Appt" };
            Assert.True(patient.Insert());
            int apptId;
            using (Connection con = Manager.GetNewConnection())
            {
                // The appointment book saves appointments through the server's own procedure
                // (p_sp_AddPatientAppointment), which the stand-in database does not have: the row is
                // made here as that procedure would leave it.
                apptId = Convert.ToInt32(con.ExecuteSQLScalarQuery("INSERT INTO admin.appt (apptid, patid, provid, apptdate, timehr, timemin, apptlen, apptreason) " +
                    "VALUES ((SELECT COALESCE(MAX(apptid), 0) + 1 FROM admin.appt), ?, 'DDS', ?, 9, 30, 6, 'Cleaning') RETURNING apptid",
                    new Rallato.Persist.Common.SPParamTuple("@patid", patient.PatientId), new Rallato.Persist.Common.SPParamTuple("@apptdate", new DateTime(2026, 4, 1))));
            }

            var appt = AppointmentRecord.GetAppointmentsForPatient((Rallato.Persist.Common.IConnection)null, patient.PatientId).Single();
            Assert.Equal(apptId, appt.ApptId);
            Assert.Equal("Cleaning", appt.ApptReason);

            var history = new ApptHistRecord(appt);
            Assert.True(history.Insert());
            using (Connection con = Manager.GetNewConnection())
            {
                var entries = ApptHistRecord.GetAppointmentsForParentApptid(con, apptId);
                Assert.Equal(new[] { patient.PatientId }, entries.Select(h => h.Patid));
                Assert.Equal("Cleaning", entries[0].Apptreason);
            }
            // Saving the appointment itself goes to the server's procedure (sent as c-tree's call text).
            appt.Pattern = new byte[18];
            Assert.True(appt.Insert());
        }

        [Fact]
        public void PaymentIsPostedToTheProcedureLogAndTheFamilysAging()
        {
            var guarantor = new PatientRecord { LastName = NewName(), FirstName = "Pay" };
            Assert.True(guarantor.Insert());
            guarantor.GuarantorId = guarantor.PatientId;
            Assert.True(guarantor.Update());
            // A billing type above 127: a byte column keeps it, as the family's billing type definition has it.
            var aging = new Rallato.PORep.Finance.AgingRecord { GuarantorId = guarantor.PatientId, Aging0to30 = 100m, BillingType = 211 };
            Assert.True(aging.Insert());
            string provider = NewName().Substring(1, 4);
            // The practice's running totals of the provider, as practice setup makes them.
            Assert.True(new Rallato.PORep.Finance.TotalsRecord { ProviderId = provider }.Insert());

            var payment = new Rallato.PORep.Finance.PaymentRecord
            {
                PatientId = guarantor.PatientId,
                GuarantorId = guarantor.PatientId,
                Amount = -40m,
                Date = DateTime.Today,
                CreateDate = DateTime.Today,
                ProviderId = "DDS",
                PaymentTypeId = 1,
                CheckNumber = "1001"
            };
            // Provider ids are four characters: the payment is refused before anything is written.
            Assert.False(payment.Insert());
            payment.ProviderId = provider;
            Assert.True(payment.Insert());
            Assert.True(payment.PaymentId > 0);

            var loaded = Rallato.PORep.Finance.PaymentRecord.LoadByGuarId(guarantor.PatientId).Single();
            Assert.Equal(-40m, loaded.Amount);
            Assert.Equal("1001", loaded.CheckNumber);
            var after = new Rallato.PORep.Finance.AgingRecord(guarantor.PatientId);
            Assert.Equal(60m, after.TotalBalance);
            Assert.Equal(40m, after.LastPayAmount);
            using (Connection con = Manager.GetNewConnection())
                Assert.Equal(211, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT billingtype FROM admin.aging WHERE guarid = ?", new Rallato.Persist.Common.SPParamTuple("@g", guarantor.PatientId))));
            var totals = new Rallato.PORep.Finance.TotalsRecord();
            Assert.True(totals.Load<Rallato.PORep.Finance.TotalsRecord>((short)0, (short)0, (short)0, provider));
            Assert.Equal(-40m, totals.GuarantorPayments);

            // Deleting goes through RallatoUtils_Dll's DTXUTILS_DeletePayment (the native stand-in): the row goes, once.
            Assert.True(loaded.Delete(null, false));
            Assert.Empty(Rallato.PORep.Finance.PaymentRecord.LoadByGuarId(guarantor.PatientId));
            Assert.False(loaded.Delete(null, false));
        }

        [Fact]
        public void UnsavedPaymentIsNotCareCreditOnceItsMemoIsShown()
        {
            var payment = new Rallato.PORep.Finance.PaymentRecord();
            Assert.Equal("None", payment.PracticeMemoText);
            Assert.False(payment.IsCareCredit());
        }

        [Fact]
        public void ClaimStatusAndItsNoteAreSaved()
        {
            var claim = new ClaimRecord { GuarId = 1, PatientId = 1, ProviderId = "DDS", Status = Rallato.Common.Claims.EClaimStatus.Created, DateOfClaim = new DateTime(2026, 2, 1), TotalBilled = 250m,
                ReSentDate = new DateTime(2026, 2, 10), VoidedDate = new DateTime(2026, 2, 20) };
            Assert.True(claim.Insert());
            claim.Status = Rallato.Common.Claims.EClaimStatus.Sent;
            claim.StatusNote = "sent on paper";
            Assert.True(claim.Update());

            var loaded = ClaimRecord.SelectByClaimId(claim.ClaimId).Single();
            Assert.Equal(Rallato.Common.Claims.EClaimStatus.Sent, loaded.Status);
            Assert.Equal(250m, loaded.TotalBilled);
            Assert.Equal("sent on paper", loaded.StatusNote);
            Assert.Equal(new[] { new DateTime(2026, 2, 10), new DateTime(2026, 2, 20) }, new[] { loaded.ReSentDate, loaded.VoidedDate });
            loaded.SigOnFile = 3;
            Assert.True(loaded.Update());
            Assert.Equal(3, ClaimRecord.SelectByClaimId(claim.ClaimId).Single().SigOnFile);
            // The claim's insurance part, saved without a connection of the caller's.
            var ex = new ClaimExRecord();
            Assert.True(ex.Load<ClaimExRecord>(claim.ClaimId));
            ex.SecondaryCarrierId = 7;
            Assert.True(ex.Update());
            Assert.True(ex.Load<ClaimExRecord>(claim.ClaimId));
            Assert.Equal(7, ex.SecondaryCarrierId);
            Assert.True(loaded.Delete((Rallato.Persist.Common.IConnection)null));
            Assert.Empty(ClaimRecord.SelectByClaimId(claim.ClaimId));
        }

        [Fact]
        public void InsuranceCarriersAreFoundByNameRangeAndKind()
        {
            string name = NewName();
            var dental = new InsCarrierRecord { CompanyName = name + " DENTAL", InsuranceFlag = Rallato.Common.PORep.EInsCarrierFlag.Dental, MaxCoveragePerson = 1500m };
            var medical = new InsCarrierRecord { CompanyName = name + " MEDICAL", InsuranceFlag = Rallato.Common.PORep.EInsCarrierFlag.Medical };
            Assert.True(dental.Insert());
            Assert.True(medical.Insert());

            var found = InsCarrierRecord.LoadByCarrierNameAndType(name, name + "Z", true);
            Assert.Equal(new[] { name + " DENTAL" }, found.Select(c => c.CompanyName));
            Assert.Equal(1500m, found[0].MaxCoveragePerson);
            Assert.True(dental.Delete((Rallato.Persist.Common.IConnection)null));
            Assert.True(medical.Delete((Rallato.Persist.Common.IConnection)null));
        }

        [Fact]
        public void ChargeAdjustmentRaisesTheFamilysAging()
        {
            string provider = NewName().Substring(1, 4);
            var guarantor = new PatientRecord { LastName = NewName(), FirstName = "Adj", IsGuarantor = true, PrimProviderId = provider };
            Assert.True(guarantor.Insert());
            guarantor.GuarantorId = guarantor.PatientId;
            Assert.True(guarantor.Update());
            Assert.True(new Rallato.PORep.Finance.AgingRecord { GuarantorId = guarantor.PatientId, AgingDate = DateTime.Today }.Insert());
            Assert.True(new Rallato.PORep.Finance.TotalsRecord { ProviderId = provider }.Insert());
            using (Connection con = Manager.GetNewConnection())
            {
                // The practice's adjustment type ("+" makes it a charge), as practice setup defines it.
                int defId = Convert.ToInt32(con.ExecuteSQLScalarQuery("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, " +
                    "(SELECT COALESCE(MAX(defid), 0) + 1 FROM admin.fulldef WHERE deftype = 9), '+Late fee') RETURNING defid"));
                try
                {
                    var adjustment = new Rallato.PORep.Finance.AdjustmentsRecord
                    {
                        PatientId = guarantor.PatientId, GuarantorId = guarantor.PatientId, ProviderId = provider,
                        DefinitionId = (sbyte)defId, Amount = -25m, Date = DateTime.Today
                    };
                    // A charge adjustment takes a positive amount.
                    Assert.False(adjustment.Insert(con));
                    adjustment.Amount = 25m;
                    Assert.True(adjustment.Insert(con));
                    Assert.Equal("+Late fee", adjustment.Definition);
                    Assert.Equal(25m, new Rallato.PORep.Finance.AgingRecord(guarantor.PatientId, con).TotalBalance);
                    // Removing it ages the family again from its ledger (c-tree's p_sp_RecalculateAging).
                    Assert.True(adjustment.Delete(con));
                    Assert.Equal(0m, new Rallato.PORep.Finance.AgingRecord(guarantor.PatientId, con).TotalBalance);
                    // Without a connection the adjustment saves on one of its own.
                    adjustment = new Rallato.PORep.Finance.AdjustmentsRecord
                    {
                        PatientId = guarantor.PatientId, GuarantorId = guarantor.PatientId, ProviderId = provider,
                        DefinitionId = (sbyte)defId, Amount = 25m, Date = DateTime.Today
                    };
                    Assert.True(adjustment.Insert());
                    adjustment.Amount = 30m;
                    Assert.True(adjustment.Update());
                    Assert.Equal(30m, new Rallato.PORep.Finance.AgingRecord(guarantor.PatientId).TotalBalance);
                    Assert.True(adjustment.Delete());
                    Assert.Equal(0m, new Rallato.PORep.Finance.AgingRecord(guarantor.PatientId).TotalBalance);
                }
                finally
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = ?", new Rallato.Persist.Common.SPParamTuple("@defid", defId));
                }
            }
        }

        [Fact]
        public void FinanceChargeOfAFamilyWithoutAgingComesOffTheTotalsWhenDeleted()
        {
            string provider = NewName().Substring(1, 4);
            int guarantor = new Random().Next(4000000, 4999999);
            Assert.True(new Rallato.PORep.Finance.TotalsRecord { ProviderId = provider }.Insert());
            // As 144's finance charge run makes it: the charge id is the guarantor's.
            var charge = new Rallato.PORep.Finance.ChargesRecord
            {
                Patid = guarantor, ChargeId = guarantor, GuarantorId = guarantor, PatientId = guarantor, ChargeDate = DateTime.Today,
                ChargeClass = Rallato.Common.Progress.EProcLogClass.FinanceCharge, Amount = 12m, ProviderId = provider
            };
            Assert.True(charge.Insert((Rallato.Persist.Common.IConnection)null));
            Assert.Equal(12m, new Rallato.PORep.Finance.TotalsRecord(0, 0, 0, provider).FinCharges);
            Assert.True(charge.Delete((Rallato.Persist.Common.IConnection)null));
            Assert.Equal(0m, new Rallato.PORep.Finance.TotalsRecord(0, 0, 0, provider).FinCharges);
        }

        [Fact]
        public void PatientsDeductiblesForACarrierAreThatPlansOnly()
        {
            int pat = new Random().Next(6000000, 6999999);
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.v_deductibles (patid, insuredid, planid, outofnetworkflag, description) VALUES (?, 1, 11, 0, 'A'), (?, 1, 12, 0, 'B')",
                    new Rallato.Persist.Common.SPParamTuple("@p", pat), new Rallato.Persist.Common.SPParamTuple("@q", pat));
                Assert.Equal(new[] { 11 }, Rallato.PORep.Insurance.InsuranceDeductible.LoadDeductiblesByPatForCarrier(pat, 1, 11, false, con).Select(d => d.Planid));
            }
        }

        [Fact]
        public void AgreementsStandingCountsOnlyTheChargesOfItsDates()
        {
            int guar = new Random().Next(6000000, 6999999);
            using (Connection con = Manager.GetNewConnection())
            {
                // 900.00 in weekly 100.00 payments, two of them due; a finance charge before the agreement, a late charge after today.
                int id = Convert.ToInt32(con.ExecuteSQLScalarQuery("INSERT INTO admin.pmtagree (guarid, agreementtype, agreementdate, pabalance, paymentamt, firstpaymentdate, interval, paymentcount, financecharge, latecharge, minbalancetocharge, minlatecharge, graceperiod, creditcardtokenid) " +
                    "VALUES (?, 1, current_date - 12, 900, 100, current_date - 10, 3, 9, 0, 0, 0.01, 0, 0, 0) RETURNING agreementid", new Rallato.Persist.Common.SPParamTuple("@g", guar)));
                con.ExecuteSQLNonQuery("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, createdate, amt, chartstatus, proclogclass, provid) VALUES (?, ?, ?, current_date - 30, current_date - 30, 15, 90, 4, 'T34'), (?, ?, ?, current_date + 5, current_date + 5, 5, 90, 8, 'T34')",
                    new[] { guar, guar, guar, guar + 1, guar, guar }.Select(v => new Rallato.Persist.Common.SPParamTuple("@v", v)).ToArray());
                var agreement = new PmtAgreeRecord(id);
                var info = new PmtAgreeRecord.PaymentInfo(agreement, DateTime.Today, con);
                Assert.Equal(new[] { 900m, 200m, 900m, 200m }, new[] { info.RemainingBal, info.AmtPastDue, agreement.RemainingBalance, agreement.AmtPastDue });
            }
        }
}
}
