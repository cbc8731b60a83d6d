using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;
using Rallato.Office.API.Managers;
using Rallato.Persist.Common;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // The Office module's scheduled reports (262) as the recurring task engine runs them: the task's
    // settings dialog answers GetRunSettingsString, and ProcessTask queues the report requests in the
    // practice's report batch (admin.reports) for the print module.
    public class OfficeReportsTests
    {
        /// <summary>Presses the button of the first dialog of type T that opens, once it is shown.</summary>
        internal static void PressWhenShown<T>(string buttonField, Action<T> fillIn = null) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                Application.Idle -= idle;
                fillIn?.Invoke(form);
                var button = (Button)typeof(T).GetField(buttonField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                form.BeginInvoke(new Action(button.PerformClick));
            };
            Application.Idle += idle;
        }

        /// <summary>The report requests queued after the given id; they are removed again when the test ends.</summary>
        internal static TField Field<TField>(object owner, string name)
        {
            return (TField)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        internal static List<ReportBasicRecord> ReportsSince(IConnection con, int lastId)
        {
            return EntityCollection<ReportBasicRecord>.LoadBySqlStatement(con, "SELECT * FROM admin.reports WHERE rptid > ? ORDER BY rptid", new object[] { lastId }).ToList();
        }

        internal static int LastReportId(IConnection con)
        {
            var last = EntityCollection<ReportBasicRecord>.LoadBySqlStatement(con, "SELECT * FROM admin.reports ORDER BY rptid DESC LIMIT 1", new object[0]).FirstOrDefault();
            return last == null ? 0 : last.Rptid;
        }

        /// <summary>
        /// The practice's record (the one Rsc row of type 0) that the Office windows read; made where there is
        /// none, and removed by RemoveTestPractice.
        /// </summary>
        internal static void EnsurePractice(IConnection con)
        {
            con.ExecuteSQLNonQuery("INSERT INTO admin.rsc (rscid, rsctype, practicename, street1, city, state, zipcode) SELECT '-PR-', 0, 'Office Test Practice', '1 Main St', 'Springfield', 'IL', '62701' WHERE NOT EXISTS (SELECT 1 FROM admin.rsc WHERE rsctype = 0)");
        }

        internal static void RemoveTestPractice(IConnection con)
        {
            con.ExecuteSQLNonQuery("DELETE FROM admin.rsc WHERE rscid = '-PR-' AND practicename = 'Office Test Practice'");
        }

        internal static void RemoveReportsSince(IConnection con, int lastId)
        {
            con.ExecuteSQLNonQuery("DELETE FROM admin.reports WHERE rptid > ?", new SPParamTuple("@p0", lastId));
        }

        [Fact]
        public void DaysheetTaskQueuesTheCheckedDaySheets()
        {
            var manager = new DaysheetManager();
            PressWhenShown<Rallato.Controls.Office.Forms.Daysheet>("btnOK");
            Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
            Assert.Contains("Chronological", line);

            var log = new List<string>();
            using (var con = Manager.GetNewConnection())
            {
                int last = LastReportId(con);
                try
                {
                    Assert.True(manager.ProcessTask(settings, (level, text) => log.Add(level + " " + text), () => { }), string.Join("\n", log));
                    var queued = ReportsSince(con, last);
                    var chronological = queued.Single(r => r.Rptname == "DAY.rtc");
                    Assert.Equal("Day Sheet (Chronological)", chronological.Descript);
                    Assert.Equal(0, chronological.Rptstatus);
                    // The default range is today (the server's date) only, for all providers.
                    var doda = chronological.GetCopyOfDodaRec();
                    int today = Rallato.PORep.RALLATODateConverter.ToRallatoDate(Connection.GetTheServerTime().Date);
                    Assert.Equal(today, doda.Date_Start);
                    Assert.Equal(today, doda.Date_End);

                    // Settings that cannot be read back are logged and the run fails.
                    log.Clear();
                    Assert.False(manager.ProcessTask(new byte[] { 1, 2, 3 }, (level, text) => log.Add(text), () => { }));
                    Assert.Contains("Unable to unpack daysheet report settings.", log);
                }
                finally
                {
                    RemoveReportsSince(con, last);
                }
            }
        }

        [Fact]
        public void ReopenedDaysheetTaskKeepsEachPayTypeOnce()
        {
            string saved = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT", "PayTypesSelected", "");
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("REPORT", "PayTypesSelected", "2^3");
            try
            {
                var manager = new DaysheetManager();
                PressWhenShown<Rallato.Controls.Office.Forms.Daysheet>("btnOK");
                Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
                // Editing the saved task opens the dialog on its settings.
                PressWhenShown<Rallato.Controls.Office.Forms.Daysheet>("btnOK");
                Assert.True(manager.GetRunSettingsString(settings, out settings, out line));

                var data = (DaysheetManager)new System.Xml.Serialization.XmlSerializer(typeof(DaysheetManager)).Deserialize(new System.IO.MemoryStream(settings));
                Assert.Equal(new byte[] { 2, 3 }, data.ArrSelList);
            }
            finally
            {
                Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("REPORT", "PayTypesSelected", saved);
            }
        }

        [Fact]
        public void AgingTaskQueuesTheAgingReport()
        {
            var manager = new AgingReportManager();
            PressWhenShown<Rallato.Office.API.Forms.AgingReportForm>("btnOk");
            Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));

            using (var con = Manager.GetNewConnection())
            {
                int last = LastReportId(con);
                try
                {
                    var log = new List<string>();
                    Assert.True(manager.ProcessTask(settings, (level, text) => log.Add(text), () => { }), string.Join("\n", log));
                    var aging = ReportsSince(con, last).Single(r => r.Rptname == "AGE.rtc");
                    Assert.Equal("Aging Report", aging.Descript);
                    Assert.Equal(Rallato.PORep.RALLATODateConverter.ToRallatoDate(Connection.GetTheServerTime().Date), aging.GetCopyOfDodaRec().Report_Date);
                }
                finally
                {
                    RemoveReportsSince(con, last);
                }
            }
        }
    }
}
