using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using Xunit;
using static SqlParameters.TestParameters;

namespace HealthHistoryAlerts.Tests
{
    /// <summary>The alert pop-up over the practice database stand-in (db/setup.sh must have run), under Xvfb.</summary>
    public class PopupAlertFormTests
    {
        private static int NewPatient()
        {
            int patId = 9000000 + new Random().Next(900000);
            int item = patId * 10;
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.patient (patid, firstname, lastname, guarid, famid) VALUES (?, 'Ann', 'Lee', ?, ?)", Parameters(patId, patId, patId));
                con.ExecuteSQLNonQuery("INSERT INTO admin.hhitem (itemid, description, hhtype, status, popup) VALUES (?, 'Hypertension', 1, true, true), (?, 'Penicillin', 2, true, true), (?, 'Aspirin', 3, true, true), (?, 'Latex', 2, true, true)",
                    Parameters(item + 1, item + 2, item + 3, item + 4));
                // The critical alert comes first though reported earlier; a link without popup, and an inactive one, stay out.
                con.ExecuteSQLNonQuery("INSERT INTO admin.hhlinkpat_item (patid, hhitemid, critical, popup, status, note, reporteddate) VALUES " +
                    "(?, ?, false, true, true, 'Controlled', '2025-01-10'), (?, ?, true, true, true, 'Hives', '2024-03-01'), " +
                    "(?, ?, false, false, true, 'no popup', '2025-02-01'), (?, ?, false, true, false, 'inactive', '2025-03-01')",
                    Parameters(patId, item + 1, patId, item + 2, patId, item + 3, patId, item + 4));
            }
            RegFuncs.WriteAppSettings("HealthHistory", "PopupModules", string.Empty);
            RegFuncs.WriteAppSettings("HealthHistory", "PopupAlertSkipIds", string.Empty);
            return patId;
        }

        private static void Remove(int patId)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.hhlinkpat_item WHERE patid = ?", Parameters(patId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.hhitem WHERE itemid / 10 = ?", Parameters(patId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid = ?", Parameters(patId));
            }
            RegFuncs.WriteAppSettings("HealthHistory", "PopupAlertSkipIds", string.Empty);
        }

        /// <summary>Opens the pop-up as a module does; on its first idle moment hands the dialog to look, then closes it.</summary>
        private static bool Launch(int patId, HHALERTLOCATION location, Action<PopupAlertForm> look)
        {
            bool shown = false;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<PopupAlertForm>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                Application.Idle -= idle;
                shown = true;
                look(form);
            };
            Application.Idle += idle;
            try
            {
                PopupAlertForm.LaunchAlertDlg(patId, location);
            }
            finally
            {
                Application.Idle -= idle;
            }
            return shown;
        }

        private static T Field<T>(PopupAlertForm form, string name)
        {
            return (T)typeof(PopupAlertForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void ShowsThePatientsActivePopupAlertsCriticalFirst()
        {
            int patId = NewPatient();
            try
            {
                List<string> rows = null;
                string note = null, title = null;
                bool shown = Launch(patId, HHALERTLOCATION.Prescriptions, form =>
                {
                    var list = Field<WelvavelControl>(form, "welvavelControl");
                    Application.RaiseIdle(EventArgs.Empty);   // the list's SelectionChanged comes when idle
                    rows = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    note = Field<TextBox>(form, "noteTextBox").Text;
                    title = form.Text;
                    form.Close();
                });
                Assert.True(shown);
                Assert.Equal(new[] { "Penicillin", "Hypertension" }, rows);
                Assert.Equal("Hives", note);
                Assert.Equal("Health History Alerts - Ann Lee", title);
            }
            finally
            {
                Remove(patId);
            }
        }

        [Fact]
        public void DoNotShowAgainTodayKeepsThePatientsPopupClosedOnlyForThatPatient()
        {
            int patId = NewPatient();
            try
            {
                Assert.True(Launch(patId, HHALERTLOCATION.Ledger, form =>
                {
                    Field<CheckBox>(form, "dontShowAgainCheckBox").Checked = true;
                    Field<Button>(form, "OkButton").PerformClick();
                }));
                Assert.Equal(patId + ",", RegFuncs.GetAppSettingsString("HealthHistory", "PopupAlertSkipIds", string.Empty));
                Assert.False(Launch(patId, HHALERTLOCATION.Ledger, form => form.Close()));

                // A module left out of the PopupModules setting shows nothing either.
                RegFuncs.WriteAppSettings("HealthHistory", "PopupAlertSkipIds", string.Empty);
                RegFuncs.WriteAppSettings("HealthHistory", "PopupModules", "Patient Chart,Ledger");
                Assert.False(Launch(patId, HHALERTLOCATION.Prescriptions, form => form.Close()));
                Assert.True(Launch(patId, HHALERTLOCATION.Ledger, form => form.Close()));
            }
            finally
            {
                RegFuncs.WriteAppSettings("HealthHistory", "PopupModules", string.Empty);
                Remove(patId);
            }
        }
    }
}
