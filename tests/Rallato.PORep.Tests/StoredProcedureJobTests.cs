using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Xunit;

namespace Rallato.PORep.Tests
{
    /// <summary>
    /// The saves that go through the c-tree server's stored procedures (db/schema.sql's stand-ins), and the record
    /// faults that they met, on rows that each test makes under ids of its own.
    /// </summary>
    public class StoredProcedureJobTests
    {
        private readonly int _id = new Random().Next(3000000, 3999999);

        private static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        [Fact]
        public void AppointmentIsCreatedWithItsNoteLoggedBrokenAndDeleted()
        {
            var appt = new AppointmentRecord { PatientId = _id, ProviderId = "T6", OpId = "OP6", ApptDate = new DateTime(2026, 12, 21), TimeHr = 9, TimeMin = 30,
                ApptLength = 60, ApptReason = "Prophy", Status = 3, Pattern = new byte[18], ExecutingUser = "U6" };
            appt.SetProcedureData(new System.Collections.Generic.List<int> { 1101 }, new System.Collections.Generic.List<int> { 1 });
            Assert.True(appt.Insert("Bring x-rays"));
            Assert.True(appt.ApptId > 0);
            Assert.Equal("Prophy 1101 Bring x-rays", Scalar("SELECT a.apptreason || ' ' || a.codeid1 || ' ' || n.notetext FROM admin.appt a JOIN admin.v_apptlist l USING (apptid) " +
                "JOIN admin.fullnotes n ON n.notetype = 2 AND n.noteid = a.apptid WHERE a.apptid = ?", appt.ApptId));

            Assert.Equal(0, ApptHistRecord._CreateApptHistoryRallato(appt.ApptId, "U6"));
            Assert.Equal(_id, ApptHistRecord.GetAppointmentsForParentApptid(null, appt.ApptId).Single().Patid);
            Scalar("DELETE FROM admin.appthist WHERE parentapptid = ?", appt.ApptId);

            Assert.True(appt.Break());
            Assert.Equal(true, Scalar("SELECT isbroken FROM admin.v_apptlist WHERE apptid = ?", appt.ApptId));
            Assert.True(appt.Delete((IConnection)null));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT count(*) FROM admin.appt WHERE apptid = ?", appt.ApptId)));
        }

        [Fact]
        public void AdjustmentIsPostedAndTheFamilyAgingRecalculated()
        {
            Scalar("INSERT INTO admin.patient (patid, lastname, firstname, guarid) VALUES (?, 'Agee', 'Al', ?)", _id, _id);
            Scalar("INSERT INTO admin.aging (guarid, aging0to30) VALUES (?, 0)", _id);
            Scalar("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, amt, chartstatus, proclogclass) VALUES (?, ?, ?, ?, 100, 103, 0), (?, ?, ?, ?, 50, 103, 0)",
                _id, _id, _id, DateTime.Today.AddDays(-45), _id + 1, _id, _id, DateTime.Today);
            var adjustment = new AdjustmentRecord { PatId = _id, Date = DateTime.Today, Amount = -20, ProviderId = "T6" };
            using (Connection con = Manager.GetNewConnection())
            {
                Assert.True(adjustment.Insert(con));
                Assert.True(adjustment.AdjustmentId > 0);
                Assert.Equal(_id, adjustment.GuarId);
                Scalar("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, amt, chartstatus, proclogclass) VALUES (?, ?, ?, ?, -30, 90, 1)", _id + 2, _id, _id, DateTime.Today);
                var aging = new AgingRecord(_id, con);
                Assert.True(aging.Recalculate(null, false, con, null));
                // The credits (the adjustment's 20, a payment's 30) are taken from the 31-60 days charge first.
                Assert.Equal(new[] { 50m, 50m }, new[] { aging.Aging0to30, aging.Aging31to60 });
            }
            // Without a connection it is posted on one of its own.
            var second = new AdjustmentRecord { PatId = _id, Date = DateTime.Today, Amount = -5, ProviderId = "T6" };
            Assert.True(second.Insert());
            Assert.True(second.AdjustmentId > adjustment.AdjustmentId);
        }

        [Fact]
        public void PaymentIsChangedAndDeletedThroughItsProcedures()
        {
            Scalar("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, amt, chartstatus, proclogclass, proclogorder, provid) VALUES (?, ?, ?, ?, -40, 90, 1, 1, 'T6PR')",
                _id, _id, _id, DateTime.Today);
            using (Connection con = Manager.GetNewConnection())
            {
                var payment = new PaymentRecord(_id, con) { Amount = -45 };
                Assert.True(payment.Update(con, true, "U6"));
                Assert.Equal(-45m, Convert.ToDecimal(Scalar("SELECT amt FROM admin.payment_view WHERE paymentid = ?", _id)));
                Assert.True(payment.Delete(con, true, "U6"));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT count(*) FROM admin.fullproclog WHERE procid = ?", _id)));
            }
        }

        [Fact]
        public void PatientPrescriptionIsDeleted()
        {
            int rxId = Convert.ToInt32(Scalar("INSERT INTO admin.rxrec (rxguid, istemplate, patid, drugname) VALUES (?, false, ?, 'Amoxicillin') RETURNING rxid", "RX" + _id, _id));
            Assert.True(new Rallato.PORep.Rx.RxRecord(rxId).Delete((IConnection)null));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT count(*) FROM admin.rxrec WHERE rxid = ?", rxId)));
        }

        [Fact]
        public void FamilyMembersInsuredChangeIsSaved()
        {
            var patient = new Rallato.PORep.FamilyFile.PatientRecord { LastName = "Insley", FirstName = "Ida" };
            Assert.True(patient.Insert());
            var loaded = new Rallato.PORep.FamilyFile.PatientRecord(patient.PatientId) { PrimInsuredId = _id };
            Assert.True(loaded.Update());
            Assert.Equal(_id, new Rallato.PORep.FamilyFile.PatientRecord(patient.PatientId).PrimInsuredId);
        }

        [Fact]
        public void InsurancePaymentMapIsReadBackAfterItsSave()
        {
            Assert.True(new Rallato.PORep.Insurance.InsPaymentMapRecord { Planid = _id, AdaCodeId = 5, PaymentAmount = 12.5m }.Insert());
            using (Connection con = Manager.GetNewConnection())
                Assert.Equal(12.5m, con.GetEntities<Rallato.PORep.Insurance.InsPaymentMapRecord>("InsPaymentMapRecord.ByPlanOON", _id, false).Single().PaymentAmount);
        }

        [Fact]
        public void ContactNoteIsSavedWithItsText()
        {
            var contact = new ContactRecord { PatId = _id, Title = "Called", Date = new DateTime(2026, 12, 1), Data = "left a message" };
            Assert.True(contact.Insert());
            Assert.Equal("left a message", new ContactRecord(contact.ContactId).Data);
        }

        [Fact]
        public void HistoryEntryAndSignedConsentAreLoadedByTheirOwnIds()
        {
            var history = new ApptHistRecord { Parentapptid = _id, Patid = _id, Apptreason = "Recall" };
            Assert.True(history.Insert());
            Assert.Equal("Recall", new ApptHistRecord(_id, history.Apptid).Apptreason);

            var consent = new Rallato.PORep.Consents.SignedConsentRecord { OwnerObjectId = _id, ConsentFormId = 7 };
            Assert.True(consent.Insert());
            Assert.Equal(_id, Rallato.PORep.Consents.SignedConsentRecord.LoadBySignedConsentId(consent.SignedConsentId).Single().OwnerObjectId);
        }

        [Fact]
        public void AppointmentDateKeepsItsTimeOfDayOnce()
        {
            var appt = new ApptRecord { ApptDate = new DateTime(2026, 12, 21, 9, 30, 0) };
            Assert.Equal(new DateTime(2026, 12, 21, 9, 30, 0), appt.ApptDate);
        }
    }
}
