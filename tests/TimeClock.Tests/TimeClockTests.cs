using System;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.TimeClock;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.PORep.TimeClock;
using Xunit;

namespace Rallato.TimeClock.Tests
{
    /// <summary>The time clock over the practice database stand-in (db/setup.sh must have run; needs a display).</summary>
    public class TimeClockTests
    {
        [Fact]
        public void ClockInSavesTodaysPunchForTheEmployee()
        {
            string id = "T" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname, mi) VALUES (?,3,0,'Clock','Tess','')", new Rallato.Persist.Common.SPParamTuple("@id", id));
                con.ExecuteSQLNonQuery("INSERT INTO admin.tcsetup (attach2id, includeinreports) VALUES (?, true)", new Rallato.Persist.Common.SPParamTuple("@id", id));
            }
            try
            {
                // As the time clock dialog does: the picked employee from the users cache.
                RallatoSysCache.Users.Refresh();
                Provider employee = RallatoSysCache.Users.FindById(id);
                using (var control = new CurrentPunchControl())
                {
                    control.CurrentProvider = employee;
                    var clockIn = (Button)typeof(CurrentPunchControl).GetField("ClkInBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                    Assert.Equal("&Clock In", clockIn.Text);
                    typeof(CurrentPunchControl).GetMethod("ClkInBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { clockIn, EventArgs.Empty });
                    Assert.Equal("&Clock Out", clockIn.Text);
                }

                var day = new TimeClockAttachmentRecord();
                Assert.True(day.Load<TimeClockAttachmentRecord>(id, ServerTimeFetcher.ServerTime.Date));
                Assert.Equal(1, day.Punches.Count);
                Assert.Equal(ETCPunchType.ManualPunch, day.Punches[0].PType);
            }
            finally
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.rsc WHERE rscid = ?", new Rallato.Persist.Common.SPParamTuple("@id", id));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.tcsetup WHERE attach2id = ?", new Rallato.Persist.Common.SPParamTuple("@id", id));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.tcattach WHERE attach2id = ?", new Rallato.Persist.Common.SPParamTuple("@id", id));
                }
            }
        }

        [Fact]
        public void SetupWithNoEmployeePickedTakesPercentOvertimeAndClosesWithOk()
        {
            using (var setup = new TimeClockSetup())
            {
                // Percent overtime before any employee is picked: the default rate.
                setup.UsePercentPay = true;
                Assert.Equal(150, setup.PayPercent);

                setup.UsePercentPay = false;
                setup.DialogResult = DialogResult.OK;
                var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                typeof(TimeClockSetup).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(setup, new object[] { closing });
                Assert.False(closing.Cancel);
            }
        }

        [Fact]
        public void ATimeTypedIntoAnEmptySlotAndCancelledAddsNoPunch()
        {
            var history = new TimeClockHistoryControl();
            typeof(TimeClockHistoryControl).GetProperty("EditEnabled", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(history, true);
            var day = new TimeClockAttachmentRecord();
            var row = new TimePunchControl { DataSource = day, ParentHistoryControl = history };
            using (var form = new Form())
            {
                form.Controls.Add(row);
                form.Show();
                typeof(TimePunchControl).GetMethod("HandleTimeEditRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, new object[] { new System.Drawing.RectangleF(5, 5, 60, 15), 0 });
                var box = (Control)typeof(TimePunchControl).GetField("timeEditBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(row);
                Assert.True(box.Visible);

                box.Text = "9:00 AM";
                typeof(TimePunchControl).GetMethod("timeEditBox1_CancelChangeRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, new object[] { box, EventArgs.Empty });

                Assert.False(box.Visible);
                Assert.Equal(0, day.Punches.Count);
            }
        }
    }
}
