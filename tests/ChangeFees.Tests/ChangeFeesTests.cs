using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Rallato.Persist.Core;
using Xunit;

namespace ChangeFees.Tests
{
    /// <summary>
    /// The fee guide update on the practice database stand-in: the guide FeeAB.txt in the data
    /// folder of a temporary common path (General\CommonPath, put back afterwards), fee schedule 301
    /// "Ortho" and two procedure codes as the test's own rows (removed again).
    /// </summary>
    public class ChangeFeesTests : IDisposable
    {
        private const string General = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private readonly string common = Path.Combine(Path.GetTempPath(), "changefees-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly object oldCommon = Registry.CurrentUser.OpenSubKey(General)?.GetValue("CommonPath");

        public ChangeFeesTests()
        {
            Directory.CreateDirectory(Path.Combine(common, "Data"));
            Directory.CreateDirectory(Path.Combine(common, "Doc", "Exports"));
            File.WriteAllText(Path.Combine(common, "Data", "FeeAB.txt"), "NAMES\tGP\tSpecialist\n1101\t41.00\t52.00\n1110\t80.25\t95.00\n");
            using (var key = Registry.CurrentUser.CreateSubKey(General))
                key.SetValue("CommonPath", common);
            Clean();
            Run("INSERT INTO admin.proccode (proccodeid, adacode, descript, abbrevdescript, category, condition, multicode) VALUES (9201, '01101', 'Exam', 'Exam', 1, 0, false), (9202, '01110', 'Cleaning', 'Clean', 1, 0, false)");
            Run("INSERT INTO admin.feeschedulenames (feeschedcategoryid, feename) VALUES (301, 'Ortho')");
            Run("INSERT INTO admin.feeschedule (proccodeid, feeschedcategoryid, amt, amt2, useofficefee) VALUES (9201, 301, 40, 0, false), (9202, 301, 75.5, 0, false)");
        }

        public void Dispose()
        {
            Clean();
            using (var key = Registry.CurrentUser.CreateSubKey(General))
            {
                if (oldCommon == null) key.DeleteValue("CommonPath", false); else key.SetValue("CommonPath", oldCommon);
            }
            Directory.Delete(common, true);
        }

        private static void Clean()
        {
            Run("DELETE FROM admin.feeschedule WHERE feeschedcategoryid = 301 OR proccodeid IN (9200, 9201, 9202)");
            Run("DELETE FROM admin.feeschedulenames WHERE feeschedcategoryid = 301");
            Run("DELETE FROM admin.proccode WHERE proccodeid IN (9200, 9201, 9202)");
            Run("DELETE FROM admin.options WHERE optionsection = 'ChangeFees'");
        }

        private static void Run(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        [Fact]
        public void TheGuideColumnMappedToAScheduleReplacesItsFeesAfterABackup()
        {
            var form = new MainForm();
            var progress = "";
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var progressForm = Application.OpenForms.OfType<ProgressForm>().FirstOrDefault();
                var close = (Button)progressForm?.Controls.Find("buttonClose", true).Single();
                if (close != null && close.Enabled)
                {
                    Application.Idle -= idle;
                    progress = progressForm.Controls.Find("textProgress", true).Single().Text;
                    close.PerformClick();
                }
            };
            form.Shown += (s, e) =>
            {
                ((RadioButton)form.Controls.Find("btnFeeSched", true).Single()).Checked = true;
                Application.Idle += idle;
                ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
            };

            Application.Run(form);

            using (Connection con = Manager.GetNewConnection())
            {
                Assert.Equal(41m, Convert.ToDecimal(con.ExecuteSQLScalarQuery("SELECT amt FROM admin.feeschedule WHERE feeschedcategoryid = 301 AND proccodeid = 9201")));
                Assert.Equal(80.25m, Convert.ToDecimal(con.ExecuteSQLScalarQuery("SELECT amt FROM admin.feeschedule WHERE feeschedcategoryid = 301 AND proccodeid = 9202")));
            }
            Assert.Contains("Update complete.", progress);
            Assert.Single(Directory.GetFiles(Path.Combine(common, "Doc", "Exports"), "FeeSchedBackup_*.csv"));
        }

        [Fact]
        public void AFeeOfAMulticodeLeavesTheLaterCodesTheirFees()
        {
            Run("INSERT INTO admin.proccode (proccodeid, adacode, descript, abbrevdescript, category, condition, multicode) VALUES (9200, '01100', 'Exam set', 'Set', 1, 0, true)");
            Run("INSERT INTO admin.feeschedule (proccodeid, feeschedcategoryid, amt, amt2, useofficefee) VALUES (9200, 301, 99, 0, false)");
            var data = new DatabaseData();

            data.GetReportData(null, 301);

            Assert.Equal(new[] { 40m, 75.5m }, data.ProcCodeRecords.Where(p => p.CodeId == 9201 || p.CodeId == 9202).OrderBy(p => p.CodeId).Select(p => p.Amount));
        }
    }
}
