using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rallato.Common.Appointment;
using Rallato.Common.Broker;
using Rallato.Common.RecurringTasks;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Persist;
using Xunit;
using static SqlParameters.TestParameters;

namespace Rallato.ApptList.Tests
{
    /// <summary>
    /// The Appointment List's jobs over the practice database stand-in (db/setup.sh must have run; the form
    /// tests need a display): each test writes its own appointments (admin.v_apptlist) and status names,
    /// starts from the built-in list (no saved ApptViewSetup list) and removes what it wrote.
    /// </summary>
    public class ApptListTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly int _id = new Random().Next(300000, 900000) * 10;
        private readonly string _status = "^T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public ApptListTests()
        {
            Sql("DELETE FROM admin.theme WHERE themekey = 'ApptViewSetup'");
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.v_apptlist WHERE apptid BETWEEN ? AND ?", _id, _id + 9);
            Sql("DELETE FROM admin.fulldef WHERE deftype = 7 AND descript = ?", _status);
            Sql("DELETE FROM admin.theme WHERE themekey = 'ApptViewSetup'");
        }

        private static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(statement, Parameters(values));
        }

        private static object Scalar(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLQuerySelect(statement, Parameters(values)).SingleOrDefault();
        }

        /// <summary>An appointment of the test, days from today at 9:00 (the date and the time are kept apart).</summary>
        private void Appt(int n, int days, string name)
        {
            Sql("INSERT INTO admin.v_apptlist (apptid, patid, apptdate, apptschdate, timehr, timemin, apptlen, patname, lastname, provid, opid, " +
                "status, statusid, isbroken, onpinboard, haslabcase, schedule, amt, newpataddrid) VALUES " +
                "(?, 0, current_date + ?, current_date, 9, 0, 4, ?, ?, 'DDS1', 'OP1', " +
                "'^Confirmed', 1, false, false, false, 0, 10, 0)", _id + n, days, name, name);
        }

        /// <summary>
        /// A broker that has finished loading its list. As on the list window's thread, the loads' completions come
        /// back through the message loop, so a load that the constructor started and that ends late is set aside
        /// by the newer one (without that, both could fill the cache).
        /// </summary>
        private static ApptListBroker LoadedBroker()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var broker = new ApptListBroker();
            bool loaded = false;
            broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.CacheLoadComplete, EEntityType.Appointment), (k, o) => loaded = true);
            broker.LoadCachedData();
            for (int i = 0; i < 600 && !loaded; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(loaded, "the list did not load");
            return broker;
        }

        private IApptListViewRecord Cached(ApptListBroker broker, int n) =>
            broker.AppointmentCache.SingleOrDefault(a => a.GetApptId == _id + n);

        [Fact]
        public void ListShowsTheAppointmentsOfItsSpanAndCopiesThemToTheClipboard()
        {
            Appt(1, 1, "Span, Inside");
            Appt(2, 40, "Span, Outside");
            using (var form = new AppointmentListForm())
            {
                form.Show();
                var list = (Rallato.Controls.Welvavel.WelvavelControl)typeof(AppointmentListForm).GetField("_welvavelControl", Private).GetValue(form);
                for (int i = 0; i < 300 && !list.Objects.Cast<IApptListViewRecord>().Any(a => a.GetApptId == _id + 1); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                List<int> shown = list.Objects.Cast<IApptListViewRecord>().Select(a => a.GetApptId).ToList();
                Assert.Contains(_id + 1, shown);
                Assert.DoesNotContain(_id + 2, shown);

                typeof(AppointmentListForm).GetMethod("ToolStripCopyToClipboardButton_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
                string copied = Clipboard.GetText();
                Assert.Contains("Span, Inside", copied);
                Assert.DoesNotContain("Span, Outside", copied);
            }
        }

        [Fact]
        public void ADayListShowsOnlyItsDay()
        {
            Appt(1, 0, "Day, Today");
            Appt(2, 1, "Day, Tomorrow");
            var theme = new ApptViewSetupTheme { ThemeName = "Today only", DisplayName = "Today only", ThemeType = Rallato.Common.Interfaces.Settings.EThemeType.StandardTheme, DateOption = EDateOption.On };
            ApptViewSetupForm.GetNewThemeManager().SaveTheme(theme, true, false);

            ApptListBroker broker = LoadedBroker();

            Assert.Equal("Viewing: " + DateTime.Today.ToShortDateString(), broker.GetViewingText());
            Assert.NotNull(Cached(broker, 1));
            Assert.Null(Cached(broker, 2));
        }

        [Fact]
        public void SetStatusStoresTheChosenStatusAndRefreshesTheRow()
        {
            Appt(1, 1, "Status, Set");
            short defId = Convert.ToInt16(Scalar("SELECT COALESCE(MAX(defid), 0) + 1 FROM admin.fulldef WHERE deftype = 7"));
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (7, ?, ?)", defId, _status);
            ApptListBroker broker = LoadedBroker();

            Assert.True(broker.SetAppointmentStatuses(new[] { Cached(broker, 1) }, _status.Substring(1)));

            Assert.Equal(defId, Convert.ToInt16(Scalar("SELECT statusid FROM admin.v_apptlist WHERE apptid = ?", _id + 1)));
            Assert.Equal(_status.Substring(1), Cached(broker, 1).GetApptStatus);
        }

        [Fact]
        public void BreakAndPinboardChangeTheAppointmentsType()
        {
            Appt(1, 1, "Type, Broken");
            Appt(2, 1, "Type, Pinned");
            ApptListBroker broker = LoadedBroker();

            Assert.True(broker.BreakAppointments(new[] { Cached(broker, 1) }));
            Assert.True(broker.MoveApptsToPinboard(new[] { Cached(broker, 2) }));

            Assert.Equal("Broken", Cached(broker, 1).GetApptType);
            Assert.Equal("Pboard", Cached(broker, 2).GetApptType);
        }

        [Fact]
        public void SortingByDateOrdersTheRowsOfDifferentDays()
        {
            Appt(1, 2, "Sort, Later");
            Appt(2, 1, "Sort, Sooner");
            ApptListBroker broker = LoadedBroker();
            var later = new Rallato.Controls.Welvavel.OLVListItem(Cached(broker, 1), new[] { "" });
            var sooner = new Rallato.Controls.Welvavel.OLVListItem(Cached(broker, 2), new[] { "" });

            Assert.True(new AppointmentListForm.DateStringComparer(null, SortOrder.Ascending).Compare(sooner, later) < 0);
            Assert.True(new AppointmentListForm.DateStringComparer(null, SortOrder.Descending).Compare(sooner, later) > 0);
        }

        [Fact]
        public void ToolbarWithAllButtonsRemovedCanBeCustomizedAgain()
        {
            var print = new ToolStripButton("Print");
            using (var dialog = new CustomizeToolbar(new List<ToolStripItem> { print }, new List<ToolStripItem>()))
            {
                var hidden = (ListBox)typeof(CustomizeToolbar).GetField("HiddenButtons", Private).GetValue(dialog);
                Assert.Contains(print, hidden.Items.Cast<object>());
            }
        }

        [Fact]
        public void DeleteRemovesTheAppointmentAndTellsTheList()
        {
            Appt(1, 1, "Delete, Me");
            Appt(2, 1, "Delete, NotMe");
            ApptListBroker broker = LoadedBroker();
            object[] told = null;
            broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Appointment), (k, o) => told = o);

            Assert.True(broker.DeleteAppointments(new[] { Cached(broker, 1) }));

            Assert.Null(Scalar("SELECT apptid FROM admin.v_apptlist WHERE apptid = ?", _id + 1));
            Assert.Null(Cached(broker, 1));
            Assert.NotNull(Cached(broker, 2));
            Assert.Equal(_id + 1, ((IApptListViewRecord)told.Single()).GetApptId);
        }
    }
}
