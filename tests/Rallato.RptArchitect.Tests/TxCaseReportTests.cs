using System;
using System.Data;
using System.Linq;
using Infragistics.Win.UltraWinEditors;
using Rallato.Common.Reports;
using Rallato.POAssist;
using Rallato.RptArchitect.TxPlanner;
using Xunit;
using static Rallato.RptArchitect.Tests.RptArchitectTests;

namespace Rallato.RptArchitect.Tests
{
    /// <summary>
    /// A patient with an empty default case, "Upper crowns" (accepted, two crowns) and "Bridge option",
    /// an alternate of the crowns that was not recommended (one bridge); as the Treatment Planner's
    /// Print menu runs the patient and practice case reports.
    /// </summary>
    public class TxCaseReportTests : IDisposable
    {
        private const int PatId = 917231, DefaultCase = 917231, Crowns = 917232, Bridge = 917233, Code = 917231;

        public TxCaseReportTests()
        {
            Cleanup();
            Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, mi, chartnum, status) VALUES (?, ?, ?, ?, ?, ?, ?)", PatId, PatId, "Casewell", "Petra", "L", "CA0231", (short)1);
            Sql("INSERT INTO admin.v_patient (patient_id, chart_num, pri_provider_id, status) VALUES (?, ?, ?, ?)", PatId, "CA0231", "DR231", (short)1);
            Sql("INSERT INTO admin.v_provider (provider_id, first_name, last_name, city, state, zip_code) VALUES (?, ?, ?, ?, ?, ?)", "DR231", "Nils", "Berg", "Portland", "ME", "04101");
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (?, ?, ?)", Code, "D2750", "Crown - porcelain fused to metal");
            Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault, status, priority, financedescriptid, financeexpdate) VALUES (?, ?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?, ?)",
                DefaultCase, PatId, "Default Case", true, (short)1, (short)0, (short)0, DateTime.Today.AddYears(1),
                Crowns, PatId, "Upper crowns", false, (short)8, (short)1, (short)0, DateTime.Today.AddYears(1),
                Bridge, PatId, "Bridge option", false, (short)1, (short)2, (short)0, DateTime.Today.AddYears(1));
            Sql("INSERT INTO admin.txcasestatus (caseid, status, comment, modifieddate) VALUES (?, ?, ?, ?), (?, ?, ?, ?)",
                Crowns, (short)1, "Case made", DateTime.Today.AddDays(-20), Crowns, (short)8, "Accepted at consult", DateTime.Today.AddDays(-2));
            Sql("INSERT INTO admin.txcasecase (caselinkid, txcaseid1, txcaseid2, txcaseid3, txcaseid4, recommendedid) VALUES (?, ?, ?, ?, ?, ?)", Crowns, Crowns, Bridge, 0, 0, Crowns);
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, proccodeid, procdate, createdate, txcaseid, txcaseindex, chartstatus, amt, provid, toothrangestart) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                917231, PatId, PatId, Code, DateTime.Today, DateTime.Today, Crowns, (short)1, (short)'i', 1100m, "DR231", 3,
                917232, PatId, PatId, Code, DateTime.Today, DateTime.Today, Crowns, (short)2, (short)'i', 1150m, "DR231", 14,
                917233, PatId, PatId, Code, DateTime.Today, DateTime.Today, Bridge, (short)1, (short)'i', 3000m, "DR231", 4);
            RallatoSysCache.ProcedureCodes.Refresh();
        }

        public void Dispose()
        {
            Cleanup();
        }

        private static void Cleanup()
        {
            Sql("DELETE FROM admin.txcasecase WHERE caselinkid = ?", Crowns);
            Sql("DELETE FROM admin.txcasestatus WHERE caseid IN (?, ?, ?)", DefaultCase, Crowns, Bridge);
            Sql("DELETE FROM admin.fullproclog WHERE patid = ?", PatId);
            Sql("DELETE FROM admin.txcase WHERE patid = ?", PatId);
            Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", Code);
            Sql("DELETE FROM admin.v_provider WHERE provider_id = ?", "DR231");
            Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
            Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
        }

        /// <summary>Preview chosen in the options dialog; the data is read while the preview is open.</summary>
        [Fact]
        public void PatientCaseReportTotalsOnlyTheRecommendedCases()
        {
            var biz = new PatientCaseReportBiz();
            DataSet data = null;
            EPrintStatus status = EPrintStatus.Undefined;
            WithWindows(() => status = biz.RunReport(new Patient(PatId)), form =>
            {
                if (form is PatientCaseReport dlg && dlg.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    Field<UltraCheckEditor>(dlg, "CheckBoxPrintPreview").Checked = true;
                    dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else if (form is Rallato.crPrint.PrintPreviewDlg preview && preview.Visible)
                {
                    data = Field<PatTreatmentCaseDataset>(biz, "_patTxCaseDataset").Copy();
                    preview.Close();
                }
            });

            Assert.Equal(EPrintStatus.Displayed, status);
            DataRow[] cases = data.Tables["CaseData"].Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new[] { "Default Case", "* Upper crowns", "Bridge option" }, cases.Select(c => (string)c["CaseName"]));
            Assert.Equal("Accepted at consult", cases[1]["Comment"]);
            Assert.Equal(new[] { 1100m, 1150m, 3000m }, data.Tables["ProcedureData"].Rows.Cast<DataRow>().Where(p => (string)p["ProcCode"] == "D2750").Select(p => (decimal)p["Fee"]));
            Assert.Equal(2250m, data.Tables["TotalsData"].Rows[0]["TreatmentPlan"]);
        }

        /// <summary>All priorities unchecked, the first row (Immediate) selected: the accepted crowns (priority Immediate) alone are listed.</summary>
        [Fact]
        public void PatientCaseReportOfImmediateCasesListsThemAlone()
        {
            var biz = new PatientCaseReportBiz();
            DataSet data = null;
            WithWindows(() => biz.RunReport(new Patient(PatId)), form =>
            {
                if (form is PatientCaseReport dlg && dlg.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    dlg.CasePriorityAll = false;
                    Assert.Equal(new[] { "Immediate" }, Field<System.Windows.Forms.ListBox>(dlg, "listBoxCasePriority").SelectedItems.Cast<string>());
                    Field<UltraCheckEditor>(dlg, "CheckBoxPrintPreview").Checked = true;
                    dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else if (form is Rallato.crPrint.PrintPreviewDlg preview && preview.Visible)
                {
                    data = Field<PatTreatmentCaseDataset>(biz, "_patTxCaseDataset").Copy();
                    preview.Close();
                }
            });

            Assert.Equal(new[] { "* Upper crowns" }, data.Tables["CaseData"].Rows.Cast<DataRow>().Select(c => (string)c["CaseName"]));
        }

        // Job: a practice case report for a range of patients picked with From and To prints the To patient's cases.
        [Fact]
        public void APracticeCaseReportForAPickedRangeKeepsItsToPatient()
        {
            var biz = new PracticeCaseReportBiz();
            WithWindows(() => biz.RunReport(), form =>
            {
                if (form is PracticeCaseReport dlg && dlg.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    // As the From and To buttons fill the boxes with the patient picked.
                    Field<UltraTextEditor>(dlg, "editPatientFrom").Text = Field<UltraTextEditor>(dlg, "editPatientTo").Text = new Patient(PatId).Name_LFM;
                    dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            });

            DataSet data = Field<PracticeCaseDataset>(biz, "_practiceCaseDataset");
            Assert.Equal(3, data.Tables["RxCasesData"].Rows.Cast<DataRow>().Count(c => (int)c["PatId"] == PatId));
        }

        [Fact]
        public void PracticeCaseReportListsThePatientsCasesWithHistory()
        {
            var biz = new PracticeCaseReportBiz();
            EPrintStatus status = EPrintStatus.Undefined;
            WithWindows(() => status = biz.RunReport(), form =>
            {
                if (form is PracticeCaseReport dlg && dlg.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    Field<UltraCheckEditor>(dlg, "CheckBoxIncludeStatusHistory").Checked = true;
                    dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            });

            Assert.Equal(EPrintStatus.Printed, status);
            DataSet data = Field<PracticeCaseDataset>(biz, "_practiceCaseDataset");
            DataRow[] cases = data.Tables["RxCasesData"].Rows.Cast<DataRow>().Where(c => (int)c["PatId"] == PatId).ToArray();
            Assert.Equal(new[] { 0m, 2250m, 3000m }, cases.Select(c => (decimal)c["TotalFee"]));
            Assert.Equal("Accepted", cases[1]["Most_R_Status"]);
            Assert.Equal("Default Case, Bridge option", cases[1]["LinkedCases"]);
            Assert.Equal(new[] { "Accepted", "Created" }, data.Tables["CaseHistory"].Rows.Cast<DataRow>().Where(h => (int)h["CaseId"] == Crowns).Select(h => (string)h["Status"]));
            Assert.Single(data.Tables["PatientData"].Rows.Cast<DataRow>(), p => (int)p["PatId"] == PatId);
        }
    }
}
