using System;
using System.Linq;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Office.Forms;
using Rallato.Office.API.Managers;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // The "Move Clinical Notes to History" recurring task (262): its settings dialog takes the age, and
    // the run locks the notes written before that.
    public class LockNotesTests
    {
        [Fact]
        public void ClinicalNotesOlderThanTheChosenAgeAreLocked()
        {
            const int patient = 990263;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean() => Sql("DELETE FROM admin.clinicalnote WHERE patid = ?", patient);
                Clean();
                try
                {
                    var today = DateTime.Today;
                    Sql("INSERT INTO admin.clinicalnote (patid, createdatetime, notetext) VALUES (?, ?, 'old'), (?, ?, 'new')", patient, today.AddDays(-40), patient, today.AddDays(-2));

                    var manager = new ClinicalNoteLockerManager();
                    // The user asks for notes older than 30 days.
                    OfficeReportsTests.PressWhenShown<SimpleRelativeDateForm>("_okayButton", form =>
                    {
                        var picker = OfficeReportsTests.Field<Rallato.Controls.Core.DateRecurrance.DaysOffsetControl>(form, "_relativeDateRangePicker");
                        picker.RelativeDateOffset = ERelativeDateOffset.Days;
                        picker.UnitValue = 30;
                    });
                    Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
                    Assert.True(manager.ProcessTask(settings, (level, text) => { }, () => { }));

                    var locked = connection.ExecuteSQLQuerySelect<Note>("SELECT notetext AS text, lockeddate AS locked FROM admin.clinicalnote WHERE patid = ? ORDER BY createdatetime",
                        new SPParamTuple("@p0", patient));
                    Assert.NotEqual(DateTime.MinValue, locked[0].Locked);
                    Assert.Equal(DateTime.MinValue, locked[1].Locked);
                }
                finally
                {
                    Clean();
                }
            }
        }

        public class Note
        {
            [Rallato.Persist.ColumnMapping("text")]
            public string Text { get; set; }

            [Rallato.Persist.ColumnMapping("locked")]
            public DateTime Locked { get; set; }
        }
    }
}
