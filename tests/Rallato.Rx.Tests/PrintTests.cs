using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;
using Rallato.Rx.PrintData;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.Rx.Tests
{
    /// <summary>
    /// Printing a prescription as PatPrescription.PrintRx does (the layout from the common folder's
    /// templates, the region's print data for the form name, RxForm.PrintPage), the print setup
    /// and the prescription reports.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// The layouts are read from the common folder's templates, which the build puts beside the
        /// programs (General\CommonPath unset); another run's CommonPath is set aside meanwhile.
        /// </summary>
        private sealed class SuiteCommonPath : IDisposable
        {
            private readonly string _old = RegFuncs.GetAppSettingsString("General", "CommonPath", null);

            public SuiteCommonPath()
            {
                RegFuncs.DeleteRegistryObject("General", "CommonPath");
            }

            public void Dispose()
            {
                if (_old != null) RegFuncs.WriteAppSettings("General", "CommonPath", _old);
            }
        }

        private static RxRecord Prescription(RxTestData data)
        {
            return new RxRecord(data.AddPrescription("Ibuprofen", "Ibuprofen 600 mg", 3));
        }

        [Fact]
        public void StateFormsTakeTheirOwnFieldsAndThePageIsDrawn()
        {
            using (new SuiteCommonPath())
            using (var data = new RxTestData())
            {
                RxRecord rec = Prescription(data);
                RxForm form = PatPrescription.GetFormFromName("Standard");
                Assert.NotNull(form);

                IRxPrintData standard = PatPrescription.GetPrintData("Standard", rec, form);
                Assert.IsType<RxPrintData>(standard);
                Assert.Equal("Salem Dental", standard.GetDataStr("PracName"));
                Assert.Equal("Ann M. Lee", standard.GetDataStr("PatName"));
                Assert.Equal("OR-778", standard.GetDataStr("ProvStateID"));
                Assert.Equal("1234567893", standard.GetDataStr("ProvNPI"));
                Assert.Equal("Refills: 3", standard.GetDataStr("Refills"));

                // Texas (DPS) prints the provider's other id where the state id goes, which its layout shows.
                RxForm texasForm = PatPrescription.GetFormFromName("TX03");
                Assert.True(texasForm.Header.TextItems.Single(i => i.Name == "ProvStateID").Visible);
                IRxPrintData texas = PatPrescription.GetPrintData("tx03 ", rec, texasForm);
                Assert.IsType<TXStateFormDPSPrintData>(texas);
                Assert.Equal("DPS-3", texas.GetDataStr("ProvStateID"));

                form.StrData = standard;
                form.RxPatRecord = rec;
                using (var page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    form.PrintPage(this, new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings()));
                    int inked = 0;
                    for (int x = 0; x < 520; x += 2)
                        for (int y = 0; y < 600; y += 2)
                            if (page.GetPixel(x, y).R < 128) inked++;
                    Assert.True(inked > 500, "only " + inked + " dark pixels");
                }
            }
        }

        /// <summary>
        /// A quantity check box hidden in the layout prints nothing, not even its mark, though the
        /// prescription's quantity falls in its range (30 tablets, the 25-49 box).
        /// </summary>
        [Fact]
        public void AHiddenQuantityBoxPrintsNoMark()
        {
            using (new SuiteCommonPath())
            using (var data = new RxTestData())
            {
                RxRecord rec = Prescription(data);
                RxForm form = PatPrescription.GetFormFromName("Standard");
                form.StrData = PatPrescription.GetPrintData("Standard", rec, form);
                form.RxPatRecord = rec;
                form.RxInfoShowQuantityRect = true;
                RxTextItem box = form.RxInfoQuantity.TextItems.Single(i => i.Name == "RxQuant25_49Rect");
                box.Visible = false;
                using (var page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    form.PrintPage(this, new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings()));
                    int inked = 0;
                    for (int x = 0; x < box.TextRect.Width; x++)
                        for (int y = 0; y < box.TextRect.Height; y++)
                            if (page.GetPixel(form.Offsets.X + box.TextRect.X + x, form.Offsets.Y + box.TextRect.Y + y).R < 128) inked++;
                    Assert.Equal(0, inked);
                }
            }
        }

        [Fact]
        public void AFormWhoseTemplateIsMissingIsReportedAndNothingPrints()
        {
            string message = null;
            RxForm form = new RxForm();
            using (new SuiteCommonPath())
                RxTestData.Drive(() => form = PatPrescription.GetFormFromName("XX01"),
                (typeof(MessageBox), box => message = RxTestData.Answer(box, "OK")));
            Assert.Null(form);
            Assert.StartsWith("Could not find file: ", message);
            Assert.EndsWith("XX01.rx", message);
        }

        [Fact]
        public void PrintSetupIsWhatTheNextPrescriptionPrintsWith()
        {
            string[] keys = { "Printer", "CurrentForm", "PrePrintedPaper", "PrintDisp", "DisablePrint", "XOffset", "YOffset" };
            var old = keys.Select(k => RegFuncs.GetAppSettingsString("Prescriptions", k, null)).ToArray();
            var common = new SuiteCommonPath();
            try
            {
                string[] forms = null;
                RxTestData.Drive(() => new PrintSetupDlg().ShowDialog(),
                    (typeof(PrintSetupDlg), dlg =>
                    {
                        forms = RxTestData.Field<ComboBox>(dlg, "FormsCB").Items.Cast<string>().ToArray();
                        RxTestData.Field<ListBox>(dlg, "PrinterLB").SelectedIndex = 0;
                        RxTestData.Field<CheckBox>(dlg, "PreprintedChkB").Checked = true;
                        RxTestData.Field<CheckBox>(dlg, "DispAsWordChkB").Checked = true;
                        RxTestData.Field<NumericUpDown>(dlg, "LeftOffsetNUD").Value = 12;
                        RxTestData.Field<Button>(dlg, "OkBtn").PerformClick();
                    }));
                Assert.Contains("Standard", forms);
                Assert.Equal("Standard", RegFuncs.GetAppSettingsString("Prescriptions", "CurrentForm", null));
                Assert.Equal(12, new RxForm().Offsets.X);
                using (var data = new RxTestData())
                {
                    var rx = new RxData();
                    rx.PullData(Prescription(data));
                    Assert.True(rx.PrePrintedPaper);
                    Assert.Equal(30, rx.DispInt);
                    Assert.Equal("Disp: 30 tablets (thirty)", new RxPrintData(new RxRecord(data.AddPrescription("Naproxen", "Naproxen", 0))).GetDataStr("Disp"));
                }
            }
            finally
            {
                for (int i = 0; i < keys.Length; i++)
                    if (old[i] == null) RegFuncs.DeleteRegistryObject("Prescriptions", keys[i]); else RegFuncs.WriteAppSettings("Prescriptions", keys[i], old[i]);
                common.Dispose();
            }
        }

        [Fact]
        public void CanadianIdentificationIsSavedOnThePatient()
        {
            using (var data = new RxTestData())
            {
                data.Scalar("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (45, 91, 'Health Card'), (45, 92, 'Temporary Driver Licence') RETURNING 1");
                try
                {
                    RxTestData.Drive(() => new CanadaIdSetupDlg(data.PatId).ShowDialog(),
                        (typeof(CanadaIdSetupDlg), dlg =>
                        {
                            RxTestData.Field<CheckBox>(dlg, "DriverLicenseCheckBox").Checked = false;
                            RxTestData.Field<ComboBox>(dlg, "IdentificationTypeComboBox").SelectedIndex = 0;
                            RxTestData.Field<TextBox>(dlg, "IdentificationNumberTextBox").Text = "1234-567-890";
                            RxTestData.Field<Button>(dlg, "OKbut").PerformClick();
                        }));
                    Assert.Equal("1234-567-890|1", data.Scalar("SELECT canadarxid || '|' || canadarxidtype FROM admin.patient WHERE patid = ?", data.PatId));
                    var rx = new RxData();
                    rx.PullData(Prescription(data));
                    Assert.Equal(Rallato.Common.Patient.EPrescriptionType.HealthCard, rx.CanadaRxIdType);
                }
                finally
                {
                    data.Scalar("DELETE FROM admin.fulldef WHERE deftype = 45 AND defid IN (91, 92) RETURNING 1");
                }
            }
        }

        [Fact]
        public void DrugReportListsThePatientsPrescriptionsOfTheDateRange()
        {
            using (var data = new RxTestData())
            {
                data.AddPrescription("Amoxicillin", "Amoxicillin 500 mg", 1);
                data.Scalar("UPDATE admin.rxrec SET rxdate = '2025-06-01' WHERE patid = ? RETURNING 1", data.PatId);
                data.AddPrescription("Ibuprofen", "Ibuprofen 600 mg", 0);
                // As RxReports.PrintBtn_Click sets up the drug report for one patient.
                var doc = new ReportDrugPrinting { ClinicName = "Salem Dental", FromDate = "2026-01-01", ToDate = "2026-12-31", FromPatLastName = "<ALL>", ToPatLastName = "<ALL>",
                    SelectedDrugs = string.Empty, UseRange = false, SpecifcPat = data.PatId, ProvIDs = "'" + data.ProvId + "'" };
                doc.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), doc, "OnPrintPage");
                doc.PrintController = new PreviewPrintController();
                doc.Print();
                var rows = (System.Collections.IList)typeof(ReportDrugPrinting).GetField("_rxObjects", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(doc);
                Assert.Equal(new[] { "Ibuprofen" }, rows.Cast<object>().Select(r => (string)r.GetType().GetProperty("DrugName").GetValue(r)).ToArray());
                Assert.Equal(1, ((PreviewPrintController)doc.PrintController).GetPreviewPageInfo().Length);
            }
        }

        [Fact]
        public void ReportsPrintedAgainListEachPrescriptionOnce()
        {
            using (var data = new RxTestData())
            {
                data.AddPrescription("Ibuprofen", "Ibuprofen 600 mg", 0);
                // Preview, then print: the same document is printed twice.
                var drugs = new ReportDrugPrinting { FromDate = "2026-01-01", ToDate = "2026-12-31", SelectedDrugs = string.Empty, SpecifcPat = data.PatId, ProvIDs = string.Empty };
                drugs.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), drugs, "OnPrintPage");
                var patients = new ReportPatientPrinting { FromDate = "2026-01-01", ToDate = "2026-12-31", SelectedDrugs = string.Empty, SpecifcPat = data.PatId, ProvIDs = string.Empty };
                patients.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), patients, "OnPrintPage");
                foreach (PrintDocument doc in new PrintDocument[] { drugs, patients })
                {
                    doc.PrintController = new PreviewPrintController();
                    doc.Print();
                    doc.Print();
                    var rows = (System.Collections.IList)doc.GetType().GetField("_rxObjects", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(doc);
                    Assert.Equal(1, rows.Count);
                }
            }
        }
    }
}
