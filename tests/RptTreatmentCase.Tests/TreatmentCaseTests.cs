using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Rallato.Common.Reports.TxPlanner;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Rallato.ReportBase;
using Xunit;

namespace RptTreatmentCase.Tests
{
    /// <summary>
    /// What the Treatment Planner hands to the report (as 222's TxCaseReport does): the patient, the
    /// case to print, no snapshots or education topics, the practice's name.
    /// </summary>
    public class CaseToPrint : IRptTreatmentCase
    {
        public Patient Patient;
        public TxCase Case;
        public object CurrentPatient => Patient;
        public object CurrentCaseRecord => Case;
        public ArrayList SnapshotArray => null;
        public ArrayList PatEdTopicArray => null;
        public string PracticeName => "Lakeside Dental";
        public bool ShowSnapshotCheckbox => false;
        public bool EnableSnapshotCheckbox => false;
        public List<int> GetCaseVisitNumArray() { return Case.FilteredProcedures.Cast<Rallato.POAssist.Progress.Items.ProcedureContainer>().Select(p => (int)p.TxCaseVistNumber).Distinct().ToList(); }
    }

    /// <summary>
    /// A patient with a case of two planned fillings over two visits, a completed exam of the same
    /// case and a crown planned in another case; the plug-in is loaded from Reports\ as its hosts load it.
    /// </summary>
    public class TreatmentCaseTests : IDisposable
    {
        private const int PatId = 917215, CaseId = 917215, OtherCaseId = 917216, CodeFilling = 917215, CodeCrown = 917216, CodeExam = 917217;

        public TreatmentCaseTests()
        {
            Cleanup();
            Sql("INSERT INTO admin.patient (patid, lastname, firstname, mi, guarid, chartnum) VALUES (?, ?, ?, ?, ?, ?)", PatId, "Smith", "Anna", "M", PatId, "SM0215");
            Sql("INSERT INTO admin.v_patient (patient_id, chart_num, birth_date) VALUES (?, ?, ?)", PatId, "SM0215", new DateTime(1970, 4, 2));
            Sql("INSERT INTO admin.v_provider (provider_id, first_name, last_name, address_line1, city, state, zip_code, work_phone) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", "DR215", "Ruth", "Park", "1 Lake Rd", "Springfield", "IL", "62701", "555-0101");
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (?, ?, ?), (?, ?, ?), (?, ?, ?)",
                CodeFilling, "D2150", "Amalgam - two surfaces", CodeCrown, "D2740", "Crown - porcelain", CodeExam, "D0120", "Periodic oral evaluation");
            Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, priority, isdefault, financedescriptid) VALUES (?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?)",
                CaseId, PatId, "Upper fillings", 1, false, 0, OtherCaseId, PatId, "Crown option", 2, false, 0);
            AddProcedure(917215, CodeFilling, 1, 'i', 120m, 3, "M,O");
            AddProcedure(917216, CodeFilling, 2, 'i', 95m, 14, "O");
            AddProcedure(917217, CodeExam, 1, 'f', 60m, 0, "");
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, proccodeid, procdate, txcaseid, txcaseindex, chartstatus, amt, provid, toothrangestart) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                917218, PatId, PatId, CodeCrown, DateTime.Today, OtherCaseId, 1, (short)'i', 900m, "DR215", 30);
        }

        private static void AddProcedure(int procId, int codeId, short visit, char status, decimal amount, int tooth, string surfaces)
        {
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, proccodeid, procdate, txcaseid, txcaseindex, chartstatus, amt, provid, toothrangestart, surfacestring) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                procId, PatId, PatId, codeId, DateTime.Today, CaseId, visit, (short)status, amount, "DR215", tooth, System.Text.Encoding.ASCII.GetBytes(surfaces));
        }

        public void Dispose()
        {
            Cleanup();
        }

        /// <summary>The case's consent form signed in ink by the patient (two strokes) and by the doctor (one).</summary>
        private static void AddSignedConsent()
        {
            Sql("INSERT INTO admin.consent (consentformid, name, consenttext, consenttype, active) VALUES (?, ?, ?, ?, ?)", CaseId, "Treatment consent", "I agree to the treatment planned.", 1, true);
            Sql("INSERT INTO admin.signature (signatureid, name, signdate, width, height, datatype, signaturedata) VALUES (?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?)",
                CaseId, "Anna M. Smith", DateTime.Today, 175, 60, 1, System.Text.Encoding.UTF8.GetBytes("10,40 40,10 70,45\n80,30 160,30"),
                CaseId + 1, "Dr. Ruth Park", DateTime.Today, 175, 60, 1, System.Text.Encoding.UTF8.GetBytes("20,20 150,50"));
            Sql("INSERT INTO admin.signedconsent (signedconsentid, consenttype, consentformid, ownerobjectid, patsignatureid, praticesignatureid) VALUES (?, ?, ?, ?, ?, ?)",
                CaseId, 1, CaseId, CaseId, CaseId, CaseId + 1);
        }

        private static void Cleanup()
        {
            Sql("DELETE FROM admin.signedconsent WHERE signedconsentid = ?", CaseId);
            Sql("DELETE FROM admin.signature WHERE signatureid IN (?, ?)", CaseId, CaseId + 1);
            Sql("DELETE FROM admin.consent WHERE consentformid = ?", CaseId);
            Sql("DELETE FROM admin.fullproclog WHERE patid = ?", PatId);
            Sql("DELETE FROM admin.txcase WHERE patid = ?", PatId);
            Sql("DELETE FROM admin.proccode WHERE proccodeid BETWEEN ? AND ?", CodeFilling, CodeExam);
            Sql("DELETE FROM admin.v_provider WHERE provider_id = ?", "DR215");
            Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
            Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
            RallatoSysCache.ProcedureCodes.Refresh();
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
            }
        }

        private static IBaseReport LoadReport()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "RptTreatmentCase.dll");
            return (IBaseReport)Assembly.LoadFrom(file).CreateInstance("RptTreatmentCase.TreatmentCase");
        }

        /// <summary>Runs the call while a timer hands each open window to the action.</summary>
        private static void WithWindows(Action call, Action<Form> onWindow)
        {
            using (var timer = new Timer { Interval = 500 })
            {
                timer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) onWindow(form); };
                timer.Start();
                call();
            }
        }

        /// <summary>Runs the report's steps as 222's TreatmentCaseBiz does; the options dialog is set by the action, then OK.</summary>
        private static XElement RunToReportXml(Action<Form> chooseOptions)
        {
            Patient patient = new Patient(PatId);
            CaseToPrint data = new CaseToPrint { Patient = patient, Case = patient.Progress.TreatmentCases.GetCase(CaseId) };
            IBaseReport report = LoadReport();

            Assert.True(report.VerifyExeData(data));
            DialogResult dialog = DialogResult.None;
            WithWindows(() => dialog = report.RunDialog(report.GetDataForTheDialog()), form => { chooseOptions(form); form.DialogResult = DialogResult.OK; });
            Assert.Equal(DialogResult.OK, dialog);
            Assert.Equal(EReportStatus.DataGathered, report.GatherReportData(report.GetDataForGathering()));
            Assert.Equal(EReportStatus.DataFormated, report.FormatData(report.GetDataForFormatting()));
            Assert.Equal(EReportStatus.DestinationObjectCreated, report.SetupDataDestinationObject(report.GetFormattedData()));
            return XDocument.Parse((string)report.GetDataDestinationObject()).Root.Element("TxCaseReport");
        }

        [Fact]
        public void CaseIsGatheredAndFormattedAsReportXml()
        {
            XElement txCase = RunToReportXml(form =>
            {
                form.Controls.Find("editVisitNumbers", true)[0].Text = "";
                ((CheckBox)form.Controls.Find("checkBoxExcludeCompletedProcs", true)[0]).Checked = false;
                form.ValidateChildren();
            });

            Assert.Equal("Lakeside Dental", txCase.Element("PracticeName").Value);
            Assert.Equal("Upper fillings", txCase.Element("CaseName").Value);
            Assert.Equal("Crown option", txCase.Element("AlternateCases").Value);
            List<XElement> procedures = txCase.Element("Procedures").Elements("ProcRec").ToList();
            Assert.Equal(new[] { "D2150", "D0120", "D2150" }, procedures.Select(p => p.Element("ProcCode").Value));
            Assert.Equal("MO", procedures[0].Element("Surface").Value);
            Assert.Equal("DR215", procedures[0].Element("Provider").Value);
            Assert.Equal("215.00", txCase.Element("Totals").Element("Fee").Value);
        }

        [Fact]
        public void ChosenVisitsWithoutCompletedWorkAreTheOnlyRows()
        {
            XElement txCase = RunToReportXml(form =>
            {
                form.Controls.Find("editVisitNumbers", true)[0].Text = "2";
                ((CheckBox)form.Controls.Find("checkBoxExcludeCompletedProcs", true)[0]).Checked = true;
                form.ValidateChildren();
            });

            XElement procedure = txCase.Element("Procedures").Elements("ProcRec").Single();
            Assert.Equal("14", procedure.Element("Tooth").Value);
            Assert.Equal("95.00", txCase.Element("Totals").Element("Fee").Value);
        }

        [Fact]
        public void SignedConsentIsGatheredWithItsSigners()
        {
            AddSignedConsent();
            XElement txCase = RunToReportXml(form => ((CheckBox)form.Controls.Find("checkBoxSignedConsent", true)[0]).Checked = true);

            XElement consent = txCase.Parent.Element("SignedConsentReport").Elements("SignedConsent").Single();
            Assert.Equal("Treatment consent", consent.Element("ReportTitle").Value);
            Assert.StartsWith("I agree to the treatment planned.", consent.Element("consentText").Value);
            Assert.Equal("Anna M. Smith", consent.Element("PatientName").Value);
            Assert.Equal("Dr. Ruth Park", consent.Element("ProviderName").Value);
            // The signatures' images are drawn from the ink (the stand-in's strokes), then saved at twice their
            // resolution: Mono's bitmaps have a resolution of 0, which SetResolution refuses, so no file is written.
            Assert.EndsWith(".png", consent.Element("PatientSignature").Value);
        }

        [Fact]
        public void DataOfAnotherKindIsRefused()
        {
            Assert.False(LoadReport().VerifyExeData("not a treatment case"));
        }
    }
}
