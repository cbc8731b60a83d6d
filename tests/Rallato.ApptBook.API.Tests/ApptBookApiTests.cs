using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.ApptBook.API;
using Rallato.ApptBook.API.Dao;
using Rallato.ApptBook.API.HelperForms;
using Rallato.Common.RecurringTasks;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist.Appointments;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Xunit;
using static SqlParameters.TestParameters;

namespace Rallato.ApptBook.API.Tests
{
    /// <summary>
    /// The appointment book's managed jobs over the practice database stand-in (db/setup.sh must have run;
    /// the forms need a display). Each test makes its own rows under ids of its own and removes them.
    /// </summary>
    public class ApptBookApiTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly int _id = new Random().Next(300000, 900000) * 10;

        private static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(statement, Parameters(values));
        }

        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

        /// <summary>Runs the action on the modal form once it is open (a modal dialog blocks the test's thread).</summary>
        private static void WhenOpen<TForm>(Action<TForm> action) where TForm : Form
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault();
                if (form == null)
                    return;
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        private void InsertListRow(int apptId, int patId)
        {
            Sql("INSERT INTO admin.v_apptlist (apptid, timehr, timemin, apptlen, apptdate, statusid, status, provid, opid, staffid, apptreason, amt, patid, lastname, firstname, guarid, eligibility) "
                + "VALUES (?, 9, 30, 60, '2026-12-14', 0, 'xFIRM', 'DDS1', 'OP1', 'ST01', 'Prophy', 185.50, ?, 'Hoverton', 'Dana', ?, 1)", apptId, patId, patId);
        }

        [Fact]
        public void NativeDialogsAreNotOpenedForAMissingAppointmentOrPatient()
        {
            Assert.False(Appt_PInvoker.Launch_EditAppointment_Dlg(0, 5));
            Assert.False(Appt_PInvoker.Launch_CompleteAppointment_Dlg(0));
            Assert.False(Appt_PInvoker.Launch_InsuranceInfo_Dlg(0));
            int apptId = 17;
            Appt_PInvoker.Launch_AddNewAppointment_Dlg(ref apptId, 5);
            Assert.Equal(17, apptId);
            // The status colour comes back as a COLORREF, red in the low byte.
            var white = Appt_PInvoker.GetApptStatusColor(1);
            Assert.Equal(new[] { 255, 255, 255 }, new int[] { white.R, white.G, white.B });
        }

        [Fact]
        public void HoverWindowShowsTheAppointmentAndClosesWhenTheCursorLeaves()
        {
            InsertListRow(_id, _id + 1);
            Sql("INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) VALUES (2, ?, '2026-12-01', 'Bring x-rays')", _id);
            // The guarantor's balance is its aging (c-tree's sp_getpatientbalance).
            Sql("INSERT INTO admin.patient (patid, lastname, firstname, guarid, patguid) VALUES (?, 'Hoverton', 'Dana', ?, ?)", _id + 1, _id + 1, "H" + (_id + 1));
            Sql("INSERT INTO admin.v_patient (patient_id, patient_guid, last_name, first_name, guar_id, guar_guid) VALUES (?, ?, 'Hoverton', 'Dana', ?, ?)", _id + 1, "H" + (_id + 1), _id + 1, "H" + (_id + 1));
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus) VALUES (?, 10, 20, 0, 5.5)", _id + 1);
            string name = null, time = null, note = null, balance = null;
            try
            {
                WhenOpen<HoverWindow.HoverWindow>(form =>
                {
                    object preview = Field<object>(form, "_apptListViewPreview");
                    name = Field<Label>(preview, "_patientNameLabel").Text;
                    time = Field<Controls.HoverDetailElement>(preview, "_timeHoverDetail").ElementValue;
                    note = Field<Label>(preview, "_apptNoteLabel").Text;
                    balance = Field<Controls.HoverDetailElement>(preview, "_accountBalanceHD").ElementValue;
                    Cursor.Position = new System.Drawing.Point(form.Right + 50, form.Bottom + 50);
                });
                HoverWindow.HoverWindow.LaunchHoverWindow(_id);
                Assert.Equal("Hoverton, Dana", name);
                Assert.Equal(DateTime.Today.AddHours(9.5).ToShortTimeString() + " - " + DateTime.Today.AddHours(10.5).ToShortTimeString(), time);
                Assert.Equal("Bring x-rays", note);
                Assert.Equal(35.5m.ToString("c"), balance);

                // An appointment that the list does not hold shows no window at all.
                HoverWindow.HoverWindow.LaunchHoverWindow(_id + 9);
                Assert.Empty(Application.OpenForms.OfType<HoverWindow.HoverWindow>());
            }
            finally
            {
                Sql("DELETE FROM admin.v_apptlist WHERE apptid = ?", _id);
                Sql("DELETE FROM admin.fullnotes WHERE notetype = 2 AND noteid = ?", _id);
                Sql("DELETE FROM admin.patient WHERE patid = ?", _id + 1);
                Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", _id + 1);
                Sql("DELETE FROM admin.aging WHERE guarid = ?", _id + 1);
            }
        }

        [Fact]
        public void HistoryOfAnUnchangedAppointmentOpensTheFullDialog()
        {
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, apptbrokenclass) VALUES (?, 1, '2026-12-14', 0)", _id);
            Button close = null;
            string title = null;
            try
            {
                WhenOpen<ApptHistInfoViewFrm>(form =>
                {
                    close = Field<Button>(form, "CloseBtn");
                    title = form.Text;
                    form.Close();
                });
                ApptHistInfoViewFrm.Launch(_id);
                Assert.NotNull(close);
                Assert.StartsWith("Appointment Information History - ", title);
            }
            finally
            {
                Sql("DELETE FROM admin.appt WHERE apptid = ?", _id);
            }
        }

        [Fact]
        public void HealthHistoryNotesShowTheItemsAndSaveAnEditedNote()
        {
            int pat = _id + 1;
            Sql("INSERT INTO admin.patient (patid, lastname, firstname, guarid, patguid) VALUES (?, 'Noted', 'Nia', ?, ?)", pat, pat, "G" + pat);
            Sql("INSERT INTO admin.v_patient (patient_id, patient_guid, last_name, first_name, guar_id, guar_guid) VALUES (?, ?, 'Noted', 'Nia', ?, ?)", pat, "G" + pat, pat, "G" + pat);
            Sql("INSERT INTO admin.fullnotes (notetype, noteid, notedate, notetext) VALUES (3, ?, '2026-12-01', 'Old note')", pat);
            Sql("INSERT INTO admin.hhitem (itemid, hhtype, status, description) VALUES (?, 1, true, 'Heart murmur')", _id);
            Sql("INSERT INTO admin.hhlinkpat_item (linkid, patid, hhitemid, status, reporteddate) VALUES (?, ?, ?, true, '2026-11-02')", _id, pat, _id);
            string[] items = null;
            string shownNote = null;
            try
            {
                WhenOpen<HealthHistoryNotesForm>(form =>
                {
                    items = Field<Rallato.Controls.Welvavel.WelvavelControl>(form, "HealthHistoryWelvavelCtrl").Objects.Cast<Rallato.PORep.HealthHistory.HealthHistLinkRecord>().Select(r => r.Description).ToArray();
                    var patientNote = Field<Rallato.Controls.Core.Text.RichTextEditor>(form, "_patientNoteTextBox");
                    shownNote = patientNote.Text;
                    patientNote.Text = "New note";
                    Field<Button>(form, "btnOK").PerformClick();
                });
                HealthHistoryNotesForm.Launch(pat, _id);
                Assert.Equal(new[] { "Heart murmur" }, items);
                Assert.Equal("Old note", shownNote);
                Assert.Equal("New note", new Rallato.PORep.FamilyFile.PatientRecord(pat).PatientNote);
            }
            finally
            {
                Sql("DELETE FROM admin.patient WHERE patid = ?", pat);
                Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", pat);
                Sql("DELETE FROM admin.fullnotes WHERE noteid = ?", pat);
                Sql("DELETE FROM admin.hhitem WHERE itemid = ?", _id);
                Sql("DELETE FROM admin.hhlinkpat_item WHERE linkid = ?", _id);
            }
        }

        [Fact]
        public void PurgeTakesTheAppointmentsOlderThanTheThreshold()
        {
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, apptbrokenclass) VALUES (?, 1, ?, 0)", _id, DateTime.Today.AddYears(-30));
            Sql("INSERT INTO admin.apptevent (appteventrecid, opid, eventdate, eventseriesid) VALUES (?, 'OP1', ?, 0)", _id, DateTime.Today.AddYears(-30));
            var log = new System.Collections.Generic.List<string>();
            try
            {
                var manager = new PurgeAppointmentManager();
                // Nothing is older than 200 years: nothing to purge.
                Assert.True(manager.ProcessTask(new PurgeApptData { PurgeAppointments = true, UnitValue = 200, UnitOffset = ERelativeDateOffset.Years }, (level, message) => log.Add(message), null));
                // The 30-year-old appointment and event are purged through c-tree's p_sp_DeleteAppointmentEx and p_sp_DeleteEvent.
                Assert.True(manager.ProcessTask(new PurgeApptData { PurgeAppointments = true, UnitValue = 29, UnitOffset = ERelativeDateOffset.Years }, (level, message) => log.Add(message), null));
                using (var con = Rallato.Persist.Core.Manager.GetNewConnection())
                    Assert.Equal(0L, Convert.ToInt64(con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.appt WHERE apptid = ?", Parameters(_id)) + "" + con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.apptevent WHERE appteventrecid = ?", Parameters(_id))));

                Assert.True(manager.GetMonthEndRunSettingsString(DateTime.Today.AddDays(-40), out byte[] data, out string line));
                Assert.Equal(40, PurgeApptData.Reconstitute(data).UnitValue);
                Assert.StartsWith("Purge  appointments older than 40", line);
            }
            finally
            {
                Sql("DELETE FROM admin.appt WHERE apptid = ?", _id);
            }
        }

        [Fact]
        public void AnAbortStopsOnlyThePurgeInProgress()
        {
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, apptbrokenclass) VALUES (?, 1, ?, 0)", _id, DateTime.Today.AddYears(-30));
            try
            {
                var manager = new PurgeAppointmentManager();
                ((IAbortableRecurringTaskManager)manager).AbortHandler(null, EventArgs.Empty);
                // The next scheduled run on the same manager purges as usual.
                Assert.True(manager.ProcessTask(new PurgeApptData { PurgeAppointments = true, UnitValue = 29, UnitOffset = ERelativeDateOffset.Years }, (level, message) => { }, null));
                using (var con = Rallato.Persist.Core.Manager.GetNewConnection())
                    Assert.Equal(0L, Convert.ToInt64(con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.appt WHERE apptid = ?", Parameters(_id))));
            }
            finally
            {
                Sql("DELETE FROM admin.appt WHERE apptid = ?", _id);
            }
        }

        [Fact]
        public void BatchQueuesTheAppointmentBookViewForTheBatchProcessor()
        {
            int last = EntityCollection<ReportApptRecord>.LoadAll().Select(r => r.RptId).DefaultIfEmpty(0).Max();
            try
            {
                WhenOpen<PrintApptBookView>(form =>
                {
                    Field<TextBox>(form, "textBoxStartHr").Text = "7";
                    Field<CheckBox>(form, "checkBoxWeekView").Checked = true;
                    typeof(PrintApptBookView).GetMethod("ultraButtonBatch_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
                });
                PrintApptBookView.Launch();
                var queued = EntityCollection<ReportApptRecord>.LoadAll().Where(r => r.RptId > last && r.RptName == "ApptBook").OrderBy(r => r.RptId).ToList();
                Assert.Equal(2, queued.Count);
                Assert.All(queued, r => Assert.Equal(0, r.RptStatus));
                ApptDodaRec day = queued[0].GetCopyOfDodaRec(), week = queued[1].GetCopyOfDodaRec();
                Assert.Equal(1, day.bDayView);
                Assert.Equal(1, week.bWeekView);
                Assert.Equal(7 * 60, day.wStartTime);
                Assert.Equal(DayOfWeek.Sunday, RALLATODateConverter.ToDateTime(week.dStartDate).DayOfWeek);
                Assert.Equal(6, (RALLATODateConverter.ToDateTime(week.dEndDate) - RALLATODateConverter.ToDateTime(week.dStartDate)).Days);
            }
            finally
            {
                Sql("DELETE FROM admin.reports WHERE rptid > ? AND rptname = 'ApptBook'", last);
            }
        }

        [Fact]
        public void BreakIsConfirmedOnlyWithTheRightAndTheUsersYes()
        {
            InsertListRow(_id, _id + 1);
            try
            {
                var items = new ArrayList { new ApptListPreviewRecord(new ApptListViewRecord(_id)) };
                int shown = 0;
                WhenOpen<BrkDelConfirmForm>(form => { shown = Field<Rallato.Controls.Welvavel.WelvavelControl>(form, "_olvSelectedAppts").GetItemCount(); Field<Button>(form, "btnYes").PerformClick(); });
                Assert.True(BrkDelConfirmForm.Launch(items, BrkDelConfirmForm.EBreakDelConfirmationType.Break));
                Assert.Equal(1, shown);

                // Without the right to break appointments the dialog is not shown.
                Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((int)Rallato.Common.Security.EPermission.BreakAppointment).ToString());
                try
                {
                    Assert.False(BrkDelConfirmForm.Launch(items, BrkDelConfirmForm.EBreakDelConfirmationType.Break));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null);
                }
            }
            finally
            {
                Sql("DELETE FROM admin.v_apptlist WHERE apptid = ?", _id);
            }
        }

        [Fact]
        public void ClinicalNoteCountsTakeMissingAndBlankNotesOfTheDay()
        {
            int pat = _id + 1;
            Sql("INSERT INTO admin.patient (patid, lastname, firstname, guarid) VALUES (?, 'Counted', 'Cy', ?)", pat, pat);
            Sql("INSERT INTO admin.appt (apptid, patid, provid, addlprov, apptdate, apptbrokenclass) VALUES (?, ?, ?, ?, '1999-02-03', 0)", _id, pat, "Z" + _id % 1000, "Y" + _id % 1000);
            Sql("INSERT INTO admin.clinicalnote (cnotesid, patid, provid, entrydatetime, signatureid, notetext) VALUES (?, ?, ?, '1999-02-03 10:00', 0, 'Seen'), (?, ?, ?, '1999-02-03 11:00', 0, ' ')",
                _id, pat, "Z" + _id % 1000, _id + 1, pat, "X" + _id % 1000);
            try
            {
                var service = new MissingAndUnsignedClinicalNoteCountService();
                // The additional provider has no note, and the blank note counts as missing.
                Assert.Equal(2, service.GetMissingClinicalNoteCountForDate("02/03/1999"));
                Assert.Equal(1, service.GetUnsignedClinicalNoteCountForDate("02/03/1999"));
            }
            finally
            {
                Sql("DELETE FROM admin.patient WHERE patid = ?", pat);
                Sql("DELETE FROM admin.appt WHERE apptid = ?", _id);
                Sql("DELETE FROM admin.clinicalnote WHERE cnotesid IN (?, ?)", _id, _id + 1);
            }
        }

        [Fact]
        public void PendingContinuingCareListsThePatientsDueRecallsAndTheTypes()
        {
            int pat = _id + 1;
            short type = (short)(_id % 30000);
            Sql("INSERT INTO admin.recallpending (recallid, patid, duedate, status) VALUES (?, ?, '2027-03-01', 0)", type, pat);
            Sql("INSERT INTO admin.recalltype (recallid, patid, name) VALUES (?, 0, 'Six-month prophy')", type);
            try
            {
                var dao = new ContinuingCarePendingDao();
                using (Connection con = Manager.GetNewConnection())
                {
                    var pending = dao.GetContinuingCareForPatient(con, pat).Single();
                    Assert.Equal(type, pending.CCTypeId);
                    Assert.Equal(new DateTime(2027, 3, 1), pending.DueDate);
                    Assert.Equal("Six-month prophy", dao.GetContinuingCareTypes(con).Single(t => t.TypeId == type).Name);
                }
            }
            finally
            {
                Sql("DELETE FROM admin.recallpending WHERE patid = ?", pat);
                Sql("DELETE FROM admin.recalltype WHERE recallid = ? AND patid = 0", type);
            }
        }
    }
}
