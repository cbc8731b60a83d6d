using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.Common.Reports;
using Rallato.PORep.Consents;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Rallato.RptArchitect.Chart;
using Rallato.RptArchitect.Chart.ClinicalNotes;
using Rallato.RptArchitect.SignedConsent;
using Xunit;

namespace Rallato.RptArchitect.Tests
{
    /// <summary>
    /// A patient with a planned filling, a completed exam and two clinical notes, and a signed
    /// consent; the reports print on the machine's default printer (the CUPS PDF queue).
    /// </summary>
    public class RptArchitectTests : IDisposable
    {
        private const int PatId = 917222, CodeFilling = 917222, CodeExam = 917223, ConsentId = 917222;

        public RptArchitectTests()
        {
            Cleanup();
            Sql("INSERT INTO admin.patient (patid, lastname, firstname, mi, guarid, chartnum, ssn) VALUES (?, ?, ?, ?, ?, ?, ?)", PatId, "Lane", "Mara", "J", PatId, "LA0222", "123-45-6789");
            Sql("INSERT INTO admin.v_patient (patient_id, chart_num, birth_date) VALUES (?, ?, ?)", PatId, "LA0222", new DateTime(1981, 6, 5));
            Sql("INSERT INTO admin.v_provider (provider_id, first_name, last_name, address_line1, city, state, zip_code, work_phone) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", "DR222", "Owen", "Hart", "9 Elm St", "Dayton", "OH", "45402", "555-0222");
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (?, ?, ?), (?, ?, ?)", CodeFilling, "D2391", "Resin - one surface", CodeExam, "D0150", "Comprehensive oral evaluation");
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, proccodeid, procdate, txcaseid, txcaseindex, chartstatus, amt, provid, toothrangestart, surfacestring) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                917222, PatId, PatId, CodeFilling, DateTime.Today, 0, 1, (short)'i', 140m, "DR222", 19, System.Text.Encoding.ASCII.GetBytes("O"),
                917223, PatId, PatId, CodeExam, DateTime.Today.AddDays(-3), 0, 1, (short)'f', 85m, "DR222", 0, new byte[0]);
            Sql("INSERT INTO admin.clinicalnote (cnotesid, patid, provid, createdatetime, entrydatetime, notetext) VALUES (?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?)",
                917222, PatId, "DR222", DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-3), "Exam done, caries on 19 O.",
                917223, PatId, "DR222", DateTime.Today.AddYears(-2), DateTime.Today.AddYears(-2), "First visit.");
            RallatoSysCache.ProcedureCodes.Refresh();
        }

        public void Dispose()
        {
            Cleanup();
        }

        private static void Cleanup()
        {
            Sql("DELETE FROM admin.signedconsent WHERE signedconsentid = ?", ConsentId);
            Sql("DELETE FROM admin.signature WHERE signatureid IN (?, ?)", ConsentId, ConsentId + 1);
            Sql("DELETE FROM admin.consent WHERE consentformid = ?", ConsentId);
            Sql("DELETE FROM admin.clinicalnote WHERE patid = ?", PatId);
            Sql("DELETE FROM admin.fullproclog WHERE patid = ?", PatId);
            Sql("DELETE FROM admin.proccode WHERE proccodeid IN (?, ?)", CodeFilling, CodeExam);
            Sql("DELETE FROM admin.v_provider WHERE provider_id = ?", "DR222");
            Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
            Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
        }

        internal static void Sql(string sql, params object[] values)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
            }
        }

        /// <summary>Runs the call while a timer hands each open window to the action.</summary>
        internal static void WithWindows(Action call, Action<Form> onWindow)
        {
            using (var timer = new Timer { Interval = 500 })
            {
                timer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) onWindow(form); };
                timer.Start();
                call();
            }
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Opens the chart print dialog as ChartBiz does, sets it by the action, then OK.</summary>
        private static PrintPatientChart ChooseChartOptions(Action<PrintPatientChart> choose)
        {
            var dlg = new PrintPatientChart(PatientPrintOptionsManager.TheInstance);
            DialogResult result = DialogResult.None;
            WithWindows(() => result = dlg.ShowDialog(), form =>
            {
                if (form == dlg && dlg.DialogResult == DialogResult.None)
                {
                    choose(dlg);
                    Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(dlg, "checkBoxGraphicChart").Checked = false;
                    Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(dlg, "checkBoxPrintPreview").Checked = false;
                    dlg.DialogResult = DialogResult.OK;
                }
            });
            Assert.Equal(DialogResult.OK, result);
            return dlg;
        }

        private static Rallato.POAssist.Progress.ProgressFilter FilterOf(Patient patient, PrintPatientChart dlg)
        {
            var filter = new Rallato.POAssist.Progress.ProgressFilter(patient.Progress.Items);
            filter.ViewClinicalNotes = dlg.ViewClinicalNotes;
            filter.ViewCompletedWork = dlg.ViewCompletedWork;
            filter.ViewConditions = dlg.ViewConditions;
            filter.ViewExams = dlg.ViewExams;
            filter.ViewExistingWork = dlg.ViewExistingWork;
            filter.ViewTreatementPlan = dlg.ViewTreatmentPlan;
            return filter;
        }

        /// <summary>Runs the report while the timer closes the message boxes that it shows; gives their captions.</summary>
        private static List<string> ClosingMessageBoxes(Action call)
        {
            var captions = new List<string>();
            WithWindows(call, form =>
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    captions.Add(form.Text);
                    form.DialogResult = DialogResult.OK;
                }
            });
            return captions;
        }

        /// <summary>The treatment plan prints (the default printer) with its estimate, no error box.</summary>
        [Fact]
        public void ChartReportGathersThePlannedWorkWithItsEstimate()
        {
            var patient = new Patient(PatId);
            PrintPatientChart dlg = ChooseChartOptions(d => Field<RadioButton>(d, "radioTreatmentPlan").Checked = true);
            var biz = new ChartReportBiz();

            Assert.Empty(ClosingMessageBoxes(() => biz.RunReport(patient, FilterOf(patient, dlg), dlg, null)));

            DataSet data = Field<ChartReportDataset>(biz, "_chartReportDataset");
            DataRow procedure = data.Tables["ProcedureData"].Rows.Cast<DataRow>().Single();
            Assert.Equal("D2391", procedure["Code"]);
            Assert.Equal("Treatment Plan Estimate", procedure["ProcType"]);
            Assert.Equal(140m, procedure["Amount"]);
            Assert.Equal(140m, (decimal)procedure["PatAmount"] + (decimal)procedure["InsAmount"] + (decimal)procedure["SecInsAmount"]);
            Assert.Equal("LA0222", data.Tables["PatientData"].Rows[0]["ChartNum"]);
        }

        /// <summary>
        /// Print Patient Chart as the chart window starts it (ChartBiz), progress notes with preview:
        /// the preview's export (the Crystal stand-in's PDF) reads the charted work, and the
        /// columns are laid out from ProgNotesReport.rpt (no error box).
        /// </summary>
        [Fact]
        public void PatientChartPrintsTheProgressNotes()
        {
            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            var captions = new List<string>();
            CrystalDecisions.CrystalReports.Engine.ReportObjects detail = null;
            WithWindows(() => new ChartBiz().RunReport(new Patient(PatId), null), form =>
            {
                if (form is PrintPatientChart dlg && dlg.DialogResult == DialogResult.None)
                {
                    Field<RadioButton>(dlg, "radioProgressNotes").Checked = true;
                    Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(dlg, "checkBoxGraphicChart").Checked = false;
                    Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(dlg, "checkBoxPrintPreview").Checked = true;
                    dlg.DialogResult = DialogResult.OK;
                }
                else if (form is Rallato.crPrint.PrintPreviewDlg preview && preview.Visible)
                {
                    detail = preview.InternalReport.ReportDefinition.Sections["Section3"].ReportObjects;
                    preview.ExportDocumentToFile(pdf, CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
                    preview.Close();
                }
                else if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    captions.Add(form.Text);
                    form.DialogResult = DialogResult.OK;
                }
            });
            try
            {
                Assert.Empty(captions);
                Assert.Equal(new[] { 0, 1120 }, new[] { detail["Date"].Left, detail["Tooth"].Left });
                string text = System.IO.File.ReadAllText(pdf);
                Assert.Contains("(D2391)", text);
                Assert.Contains("(Comprehensive oral evaluation)", text);
            }
            finally
            {
                System.IO.File.Delete(pdf);
            }
        }

        /// <summary>The progress notes hold the charted work: the planned filling and the completed exam.</summary>
        [Fact]
        public void ProgressNotesGatherTheChartedWork()
        {
            var patient = new Patient(PatId);
            PrintPatientChart dlg = ChooseChartOptions(d => Field<RadioButton>(d, "radioProgressNotes").Checked = true);
            Assert.True(dlg.ProgressNotesReportSelected);
            var biz = new ProgNotesBiz();

            ClosingMessageBoxes(() => biz.RunReport(patient, FilterOf(patient, dlg), dlg, null));

            DataTable procedures = Field<ProgNotesDataset>(biz, "_progNotesDataset").Tables["ProcedureData"];
            Assert.Equal(new[] { "D0150", "D2391" }, procedures.Rows.Cast<DataRow>().Select(r => (string)r["ProcCode"]).OrderBy(c => c));
            Assert.Contains(procedures.Rows.Cast<DataRow>(), r => (string)r["Stat"] == "C" && (string)r["ProcCode"] == "D0150");
        }

        [Fact]
        public void ClinicalNotesPrintOnlyTheNotesInTheDateRange()
        {
            var patient = new Patient(PatId);
            var biz = new ClinicalNotesBiz();
            EPrintStatus status = EPrintStatus.Undefined;
            WithWindows(() => status = biz.RunReport(patient), form =>
            {
                var dlg = form as ClinicalNotesDlg;
                if (dlg == null || dlg.DialogResult != DialogResult.None)
                    return;
                var range = Field<Rallato.Controls.RallatoDateRangePickerControl>(dlg, "rallatoDateRangePickerControl1");
                range.FromDate = DateTime.Today.AddDays(-10);
                range.ToDate = DateTime.Today;
                dlg.GetType().GetMethod("OkButton_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
            });

            Assert.Equal(EPrintStatus.Printed, status);
            DataTable notes = Field<ClinicalNotesDataset>(biz, "_clinicalNotesDataset").Tables["Notes"];
            Assert.Equal("Exam done, caries on 19 O.", notes.Rows.Cast<DataRow>().Single()["Note"]);
        }

        [Fact]
        public void ClinicalNotesRefuseADateRangeThatEndsBeforeItStarts()
        {
            var biz = new ClinicalNotesBiz();
            var captions = new List<string>();
            int tries = 0;
            EPrintStatus status = EPrintStatus.Printed;
            WithWindows(() => status = biz.RunReport(new Patient(PatId)), form =>
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    captions.Add(form.Text);
                    form.DialogResult = DialogResult.OK;
                    return;
                }
                var dlg = form as ClinicalNotesDlg;
                if (dlg == null || dlg.DialogResult != DialogResult.None || !dlg.Visible)
                    return;
                if (tries++ == 0)
                {
                    var range = Field<Rallato.Controls.RallatoDateRangePickerControl>(dlg, "rallatoDateRangePickerControl1");
                    range.FromDate = DateTime.Today;
                    range.ToDate = DateTime.Today.AddDays(-5);
                    dlg.BeginInvoke((Action)(() => dlg.GetType().GetMethod("OkButton_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dlg, new object[] { dlg, EventArgs.Empty })));
                }
                else if (captions.Count > 0)
                {
                    dlg.DialogResult = DialogResult.Cancel;
                }
            });

            Assert.Equal(new[] { "Error" }, captions);
            Assert.Equal(EPrintStatus.Undefined, status);
        }

        private class VoiceEngine : IVoiceProvider, IVoice
        {
            public readonly List<string> Spoken = new List<string>();
            public CommandList Commands;
            public bool VoiceIsInitialized() { return true; }
            public IVoice Voice { get { return this; } }
            public void ActivateWindow(IntPtr handle) { }
            public void SendCommand(string context, IReceiveFromVoice receiver, string name, long retCode, CommandList commands) { Commands = commands; }
            public void Speak(string text) { Spoken.Add(text); }
        }

        [Fact]
        public void VoiceTogglesTheClinicalNotesPrivacyOptions()
        {
            var engine = new VoiceEngine();
            using (var dlg = new ClinicalNotesDlg(new Patient(PatId)))
            {
                var voice = new ClinicalNotesDlgVoice();
                voice.InjectVoiceSend(engine);
                voice.InjectClinicalNotesDlg(dlg);
                voice.SendVocab(dlg, EventArgs.Empty);
                Assert.Contains(engine.Commands, c => c.Item.Phrases[0] == "Hide Patient Birthday");

                bool before = dlg.HidePatientBirthday;
                Assert.False(voice.Voice_HidePatientBirthday(null, "PrintClinicalNotes", "Hide Patient Birthday"));
                Assert.Equal(!before, dlg.HidePatientBirthday);
                Assert.Equal((before ? "Show" : "Hide") + " Patient Birthday", engine.Spoken.Single());
            }
        }

        [Fact]
        public void ChartOptionsChosenOnOkOpenTheNextDialog()
        {
            ChooseChartOptions(d =>
            {
                Field<RadioButton>(d, "radioTreatmentPlan").Checked = true;
                Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(d, "CheckBoxHidePatSSN").Checked = true;
            });
            ChooseChartOptions(d =>
            {
                Assert.True(d.HidePatSSN);
                Assert.True(d.PrintTreatmentPlan);
                Assert.False(d.PrintTodaysWork);
                Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(d, "CheckBoxHidePatSSN").Checked = false;
            });
        }

        /// <summary>The columns dialog opens on the first column, checked: Hide is offered, and Description stays checked.</summary>
        [Fact]
        public void ColumnsDialogOpensWithTheButtonsOfItsFirstColumn()
        {
            using (var dlg = new SelectColumnsDlg { showDescription = false })
            {
                dlg.Show();
                Assert.True(Field<Infragistics.Win.Misc.UltraButton>(dlg, "buttonHide").Enabled);
                Assert.False(Field<Infragistics.Win.Misc.UltraButton>(dlg, "buttonShow").Enabled);
                Assert.True(Field<CheckedListBox>(dlg, "listBoxColumns").GetItemChecked(4));
            }
        }

        [Fact]
        public void SignedConsentPrintsTheFormTextAndBothSigners()
        {
            Sql("INSERT INTO admin.consent (consentformid, name, consenttext, consenttype, active) VALUES (?, ?, ?, ?, ?)", ConsentId, "Filling consent", "I agree to the filling.", 1, true);
            Sql("INSERT INTO admin.signature (signatureid, name, signdate, width, height, datatype, signaturedata) VALUES (?, ?, ?, ?, ?, ?, ?), (?, ?, ?, ?, ?, ?, ?)",
                ConsentId, "Mara J. Lane", DateTime.Today, 175, 60, 1, System.Text.Encoding.UTF8.GetBytes("10,40 40,10 70,45"),
                ConsentId + 1, "Dr. Owen Hart", DateTime.Today, 175, 60, 1, System.Text.Encoding.UTF8.GetBytes("20,20 150,50"));
            Sql("INSERT INTO admin.signedconsent (signedconsentid, consenttype, consentformid, ownerobjectid, patsignatureid, praticesignatureid) VALUES (?, ?, ?, ?, ?, ?)",
                ConsentId, 1, ConsentId, 0, ConsentId, ConsentId + 1);

            var consent = new ElectronicConsent(new SignedConsentRecord(ConsentId));
            Assert.Equal(EPrintStatus.Printed, SignedConsentReport.PrintReport(consent, "<Default Printer>"));

            DataRow row = new SignedConsentReport(consent).ConsentDataset.Tables["ReportData"].Rows[0];
            Assert.Equal("Filling consent", row["ReportTitle"]);
            Assert.Equal("Mara J. Lane", row["PatientName"]);
            Assert.Equal("Dr. Owen Hart", row["ProvName"]);
            Assert.Equal(true, row["ShowPatSig"]);
            Assert.Equal(false, row["BlankSignature"]);
        }

        /// <summary>A consent whose patient signature is marked as ink but holds no ink: the error is shown and the print reported as failed.</summary>
        [Fact]
        public void SignedConsentThatCannotBeBuiltReportsAnError()
        {
            Sql("INSERT INTO admin.consent (consentformid, name, consenttext, consenttype, active) VALUES (?, ?, ?, ?, ?)", ConsentId, "Filling consent", "I agree to the filling.", 1, true);
            Sql("INSERT INTO admin.signature (signatureid, name, signdate, width, height, datatype, signaturedata) VALUES (?, ?, ?, ?, ?, ?, ?)",
                ConsentId, "Mara J. Lane", DateTime.Today, 175, 60, 1, System.Text.Encoding.UTF8.GetBytes("Mara J. Lane"));
            Sql("INSERT INTO admin.signedconsent (signedconsentid, consenttype, consentformid, ownerobjectid, patsignatureid, praticesignatureid) VALUES (?, ?, ?, ?, ?, ?)",
                ConsentId, 1, ConsentId, 0, ConsentId, 0);

            var consent = new ElectronicConsent(new SignedConsentRecord(ConsentId));
            EPrintStatus status = EPrintStatus.Undefined;
            List<string> captions = ClosingMessageBoxes(() => status = SignedConsentReport.PrintReport(consent, "<Default Printer>"));

            Assert.Equal(new[] { "Error" }, captions);
            Assert.Equal(EPrintStatus.Error, status);
        }
    }
}
