using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Rallato.PORep.ViewModels;
using Xunit;

namespace FeeSchedule.Tests
{
    /// <summary>
    /// The fee schedule jobs on the practice database stand-in: two procedure codes, fee schedule 301
    /// "Ortho" with fees, as the test's own rows (removed again).
    /// </summary>
    public class FeeScheduleTests : IDisposable
    {
        public FeeScheduleTests()
        {
            Dispose();
            Run("INSERT INTO admin.proccode (proccodeid, adacode, descript, abbrevdescript, category, condition, multicode) VALUES (9101, 'T9101', 'Exam', 'Exam', 1, 0, 0), (9102, 'T9102', 'Cleaning', 'Clean', 1, 0, 0)");
            Run("INSERT INTO admin.feeschedulenames (feeschedcategoryid, feename) VALUES (301, 'Ortho')");
            Run("INSERT INTO admin.feeschedule (proccodeid, feeschedcategoryid, amt, amt2, useofficefee) VALUES (9101, 301, 40, 0, false), (9102, 301, 75.5, 0, false)");
        }

        public void Dispose()
        {
            Run("DELETE FROM admin.feeschedule WHERE proccodeid IN (9101, 9102) OR feeschedcategoryid IN (301, 302)");
            Run("DELETE FROM admin.feeschedulenames WHERE feeschedcategoryid IN (301, 302)");
            Run("DELETE FROM admin.proccode WHERE proccodeid IN (9101, 9102)");
        }

        private static void Run(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery(sql);
            }
        }

        private static decimal Fee(int procCodeId, int schedule = 301)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                return Convert.ToDecimal(con.ExecuteSQLScalarQuery("SELECT amt FROM admin.feeschedule WHERE feeschedcategoryid = ? AND proccodeid = ?",
                    new Rallato.Persist.Common.SPParamTuple("@schedule", schedule), new Rallato.Persist.Common.SPParamTuple("@proccodeid", procCodeId)));
            }
        }

        /// <summary>The results window, once it shows: the rows it lists; then Save (with a name) and Close.</summary>
        private static List<string> SaveTheResults(string name = null)
        {
            var shown = new List<string>();
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<FeeScheduleChangeResultsForm>().FirstOrDefault();
                if (form == null)
                {
                    return;
                }
                Application.Idle -= idle;
                var grid = (DataGridView)form.Controls.Find("gridFees", true).Single();
                shown.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["AdaCode"].Value + " " + r.Cells["OriginalFee"].FormattedValue + " > " + r.Cells["NewFee"].FormattedValue));
                if (name != null)
                {
                    form.Controls.Find("textBoxName", true).Single().Text = name;
                }
                ((Button)form.Controls.Find("buttonSave", true).Single()).PerformClick();
                form.Close();
            };
            Application.Idle += idle;
            return shown;
        }

        [Fact]
        public void AnAutomaticChangeShownInTheResultsIsSavedWhenTheUserSaves()
        {
            var shown = SaveTheResults();
            // 10% up, to the dime (half to even), for the codes from T9102 on.
            var settings = new AutoFeeChangeSettings { Transformation = AutoFeeTransformation.IncPercentage, TransformValue = 10, RoundTo = ScheduleRoundToEnum.Dime, FromProcADA = "T9102", ToProcADA = "<ALL>" };

            Assert.True(FeeScheduleBL.ShowFeeScheduleChanges(301, 301, settings, FeeScheduleChangeResultsFormStyles.AutoChanges));

            Assert.Contains("T9102 75.50 > 83.00", shown);
            Assert.Equal(83m, Fee(9102));
            Assert.Equal(40m, Fee(9101));
        }

        // Closing asks to save (and refuses a blank name) only while the edits count as unsaved.
        [Fact]
        public void FeeEditsStayUnsavedChangesWhileTheNameIsBlank()
        {
            var fees = new CompareFeeScheduleViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao(), 301, 301);
            fees.ChangeName(string.Empty);
            fees.UpdateProcedureFee(9101, 55m);

            Assert.True(fees.Dirty);
        }

        // New... opens its dialog (its error provider's icon is a resource of the form).
        [Fact]
        public void TheNewScheduleDialogOpens()
        {
            using (var form = new NewFeeScheduleForm())
                Assert.NotNull(form.Controls.Find("importRadio", true).SingleOrDefault());
        }

        [Fact]
        public void ACopyIntoABlankScheduleTakesTheSourceFeesAndTheNameTyped()
        {
            var shown = SaveTheResults("Copy of Ortho");

            Assert.True(FeeScheduleBL.ShowFeeScheduleChanges(302, 302, new AutoFeeChangeSettings { CopyFromScheduleID = 301 }, FeeScheduleChangeResultsFormStyles.AutoChanges));

            Assert.Contains("T9101 0.00 > 40.00", shown);
            Assert.Equal(75.5m, Fee(9102, 302));
            using (Connection con = Manager.GetNewConnection())
                Assert.Equal("Copy of Ortho", con.ExecuteSQLScalarQuery("SELECT feename FROM admin.feeschedulenames WHERE feeschedcategoryid = 302"));
        }

        [Fact]
        public void TheExportListsEachProcedureWithTheFeesOfTheSchedulesPicked()
        {
            string file = Path.Combine(Path.GetTempPath(), "fees301.csv");
            var list = new FeeScheduleListViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao());
            list.LoadData(true);

            ImporterExporter.ExportFSGroup(list, new List<int> { 301 }, file);

            string[] lines = File.ReadAllLines(file);
            Assert.Contains(lines, l => l.Contains("Ortho"));
            Assert.Contains(lines, l => l.StartsWith("\"T9102\"") && l.Contains("75.50"));
        }
    }
}
