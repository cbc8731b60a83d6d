using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatuerFlipperHelper;
using Rallato.Controls.ClinicalNotes.Helper_Forms;
using Rallato.Controls.ProgressNotes.Helper_Forms;
using Rallato.Persist.Core;
using Rallato.PORep.Progress;
using SignatureManager.Entities;
using SignatureManager.Reports;
using Xunit;

namespace SignatureManager.Tests
{
    /// <summary>
    /// The Signature Manager's jobs under its WPF window, on the stand-in database (db/setup.sh): the
    /// test's own patients, providers, appointments and notes on a day of their own.
    /// </summary>
    public class SignatureManagerTests
    {
        private const int Pat1 = 923801, Pat2 = 923802;
        private static readonly DateTime Day = new DateTime(2031, 3, 4);

        private static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, null);
        }

        /// <summary>
        /// Two appointments that day: Ann Lee's with T238A (additional provider T238B), whose note
        /// T238A has not signed and T238B has; Bo Fox's (an inactive patient) with the inactive
        /// provider T238C and no note.
        /// </summary>
        private static int MakeDay()
        {
            Sql("DELETE FROM admin.clinicalnote WHERE patid IN (923801, 923802); DELETE FROM admin.appt WHERE apptid IN (923801, 923802);" +
                "DELETE FROM admin.patient WHERE patid IN (923801, 923802); DELETE FROM admin.rsc WHERE rscid IN ('T238A', 'T238B', 'T238C');" +
                "INSERT INTO admin.patient (patid, lastname, firstname, mi, prefname, status) VALUES (923801, 'Lee', 'Ann', 'M', 'Annie', 1), (923802, 'Fox', 'Bo', '', '', 2);" +
                "INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname, mi) VALUES ('T238A', 1, 0, 'Smith', 'John', 'Q'), ('T238B', 1, 0, 'Hale', 'Kim', ''), ('T238C', 1, 1, 'Old', '', '');" +
                "INSERT INTO admin.appt (apptid, apptdate, patid, provid, addlprov) VALUES (923801, '2031-03-04 09:00', 923801, 'T238A', 'T238B'), (923802, '2031-03-04 14:00', 923802, 'T238C', NULL);" +
                "INSERT INTO admin.clinicalnote (patid, provid, entrydatetime, createdatetime, notetext, signatureid) VALUES (923802, 'T238A', '2031-03-05 10:00', '2031-03-05 10:00', 'next day', 0);" +
                "INSERT INTO admin.clinicalnote (patid, provid, entrydatetime, createdatetime, notetext, signatureid) VALUES (923801, 'T238B', '2031-03-04 10:00', '2031-03-04 10:00', 'Hygiene done.\r\nSigned by Kim Hale', 5);");
            var note = new ClinicalNoteRecord { PatientId = Pat1, ProviderId = "T238A", EntryDate = Day.AddHours(9.5), CreateDate = Day.AddHours(9.5), Text = "Crown prep #3." };
            Assert.True(note.Insert());
            return note.Key;
        }

        private static List<SignatureManagerListData> Rows(SignatureManagerModel model) =>
            model.ListData.Where(r => r.PatientId == Pat1 || r.PatientId == Pat2).OrderBy(r => r.PatientId).ThenBy(r => r.ProvId).ThenBy(r => r.Status).ToList();

        private static SignatureManagerUseCase UseCase(ISignatureManagerPresenter presenter = null) =>
            new SignatureManagerUseCase(presenter, new SignatureManagerListDataService());

        [Fact]
        public void ListsEachAppointmentsNotesWithTheirStatusAndProviders()
        {
            new SignatureManagerSettingsService().SetIsPrimaryProviderSetting(false);
            int noteId = MakeDay();

            var model = UseCase().GetListData(Day.AddHours(15), Day);
            var rows = Rows(model);

            // Ann's appointment lists both notes under T238A (primary or additional provider), then
            // T238B's own note again for T238B; Bo's has no note and cannot be checked.
            Assert.Equal(new[] { "T238A Signed", "T238A Unsigned", "T238B Signed", "T238C Missing" }, rows.Select(r => r.ProvId + " " + r.Status));
            var unsigned = rows[1];
            Assert.Equal(noteId, unsigned.ClinicalNoteId);
            Assert.Equal("Lee, Ann M (Annie)", unsigned.PatientName);
            Assert.Equal("T238A - Smith, John Q", unsigned.ProviderName);
            Assert.True(unsigned.CheckboxIsEnabled);
            Assert.False(rows[0].CheckboxIsEnabled);
            var missing = rows[3];
            Assert.Equal(0, missing.ClinicalNoteId);
            Assert.Equal("Missing note.", missing.NoteText);
            Assert.Equal(ClinicalNoteIconStatus.AddIcon, missing.IconStatus);
            Assert.True(missing.PatientIsInactive && missing.ProviderIsInactive);
            Assert.Equal("T238C - Old", missing.ProviderName);
            Assert.Contains("T238A - Smith, John Q", model.ProviderFilters);
            Assert.Equal(new[] { "T238C - Old" }, model.InactiveProviderFilters.Where(p => p.StartsWith("T238")));
        }

        [Fact]
        public void PrimaryProviderOnlyDropsTheAdditionalProvidersNotes()
        {
            MakeDay();
            var settings = new SignatureManagerSettingsService();
            try
            {
                settings.SetIsPrimaryProviderSetting(true);
                Assert.True(settings.GetIsPrimaryProviderSetting());
                Assert.Equal(new[] { "T238A Unsigned", "T238C Missing" }, Rows(UseCase().GetListData(Day, Day)).Select(r => r.ProvId + " " + r.Status));

                // The feature switch takes the option away: it reads (and is stored) false again.
                FeatureFlipperHelper.EnableFeature("DoNotShowPrimaryAppointmentProvidersOption");
                Assert.False(settings.GetIsPrimaryProviderSetting());
                Assert.Equal(4, Rows(UseCase().GetListData(Day, Day)).Count);
            }
            finally
            {
                FeatureFlipperHelper.DisableFeature("DoNotShowPrimaryAppointmentProvidersOption");
                settings.SetIsPrimaryProviderSetting(false);
            }
        }

        private class Presenter : ISignatureManagerPresenter
        {
            public DateTime? Shown;
            public void Present(DateTime date) { Shown = date; }
        }

        [Fact]
        public void OpensOnlyWhileTheSignatureManagerFeatureIsOn()
        {
            var presenter = new Presenter();
            try
            {
                FeatureFlipperHelper.DisableFeature(SignatureManagerUseCase.SignatureManagerFeatureFlipperKey);
                UseCase(presenter).Execute(Day);
                Assert.Null(presenter.Shown);

                FeatureFlipperHelper.EnableFeature(SignatureManagerUseCase.SignatureManagerFeatureFlipperKey);
                UseCase(presenter).Execute(Day);
                Assert.Equal(Day, presenter.Shown);
            }
            finally
            {
                FeatureFlipperHelper.DisableFeature(SignatureManagerUseCase.SignatureManagerFeatureFlipperKey);
            }
        }

        /// <summary>Runs the action on the first open dialog of type T once it shows.</summary>
        private static Timer OnDialog<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                timer.Stop();
                action(form);
            };
            timer.Start();
            return timer;
        }

        private static void Click(Form form, string text) =>
            form.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == text).PerformClick();

        [Fact]
        public void WritesAMissingNoteThenSignsIt()
        {
            MakeDay();
            var service = new SignatureManagerService();
            Assert.Null(service.SignClinicalNote(0, Pat2, "T238C"));

            using (OnDialog<EditClinicalNoteForm>(f => { f.NoteTextBox.Text = "Exam, no findings."; Click(f, "OK"); }))
            {
                var written = service.EditClinicalNote(0, Pat2, "T238C", Day.AddHours(14));
                Assert.NotEqual(0, written.Key);
                Assert.Equal("Exam, no findings.", written.Text);
                Assert.Equal(Day.AddHours(14), written.EntryDate);
                Assert.Equal(0, written.SignatureId);

                using (OnDialog<SignClinicalNotesForm>(f =>
                       {
                           var ink = new Bitmap(60, 20);
                           using (var g = Graphics.FromImage(ink)) { g.Clear(Color.White); g.DrawLine(Pens.Black, 2, 10, 50, 12); }
                           f.SignatureBox.SignatureData = new Rallato.ESignControl.InkData(ink.Size, ToBmp(ink));
                           Click(f, "Sign");
                       }))
                {
                    var signed = service.SignClinicalNote(written.Key, Pat2, "T238C");
                    Assert.NotEqual(0, signed.SignatureId);
                    Assert.StartsWith("Exam, no findings.\r\nSigned by T238C on ", signed.Text);
                    using (Connection con = Manager.GetNewConnection())
                        Assert.Equal("T238C", Convert.ToString(con.ExecuteSQLScalarQuery("SELECT name FROM admin.signature WHERE signatureid = ?", new Rallato.Persist.Common.SPParamTuple("@id", signed.SignatureId))));
                }
            }
            Assert.Equal("T238C Signed", Rows(UseCase().GetListData(Day, Day)).Where(r => r.PatientId == Pat2).Select(r => r.ProvId + " " + r.Status).Single());
        }

        private static byte[] ToBmp(Bitmap bitmap)
        {
            using (var mem = new System.IO.MemoryStream())
            {
                bitmap.Save(mem, System.Drawing.Imaging.ImageFormat.Bmp);
                return mem.ToArray();
            }
        }

        [Fact]
        public void PrintsTheListedNotesAsAnHtmlReport()
        {
            var options = new ListReportOptionsData
            {
                RangeStartDate = Day,
                RangeEndDate = Day,
                Notes = new List<SignatureManagerListData>
                {
                    new SignatureManagerListData { AppointmentDate = Day, NoteEntryDate = Day, PatientName = "Lee, Ann", ProviderName = "T238A - Smith, John", Status = ClinicalNoteStatus.Unsigned },
                    new SignatureManagerListData { AppointmentDate = Day, PatientName = "Fox, Bo", ProviderName = "T238C - Old", Status = ClinicalNoteStatus.Missing }
                }
            };

            // ReportMain's base (059's BaseHTMLReportMain, WPF) serializes the report's data and applies
            // its template; under Mono the test does those two steps itself, leaving out the options'
            // rows (their WPF Visibility member stops Mono's serializer; the template reads the Notes).
            var report = new ListReport(options);
            var data = (Report.ProcedureSummary.Models.ListReportData)report.Generate();
            Assert.Equal(new[] { "Unsigned", "Missing" }, data.Notes.Select(n => n.Status));
            Assert.Same(options, data.Options);
            var overrides = new System.Xml.Serialization.XmlAttributeOverrides();
            overrides.Add(data.GetType(), "Options", new System.Xml.Serialization.XmlAttributes { XmlIgnore = true });
            var xml = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(data.GetType(), overrides).Serialize(xml, data);
            var xslt = new System.Xml.Xsl.XslCompiledTransform();
            xslt.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(report.GetTemplate())));
            var html = new System.IO.StringWriter();
            xslt.Transform(System.Xml.XmlReader.Create(new System.IO.StringReader(xml.ToString())), null, html);
            var text = System.Text.RegularExpressions.Regex.Replace(html.ToString(), ">\\s+<", "><");

            Assert.Contains("Signature Manager Clinical Note List", text);
            Assert.Contains("<td>Lee, Ann</td>", text);
            Assert.Contains("<td>N/A</td><td>Fox, Bo</td><td>T238C - Old</td><td>Missing</td>", text);
            Assert.Contains("2 records", text);
        }
    }
}
