using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Microsoft.Win32;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.crPrint.Tests
{
    public class CrPrintTests
    {
        /// <summary>A report class as the report designer generates one.</summary>
        public class PatientListRpt : ReportClass { }

        static DataSet Patients()
        {
            var data = new DataSet("Patients");
            DataTable table = data.Tables.Add("Patient");
            table.Columns.Add("ChartNum");
            table.Columns.Add("Name");
            table.Rows.Add("SM0001", "Anna Smith");
            table.Rows.Add("JO0002", "Bob Jones");
            return data;
        }

        [Fact]
        public void PreviewedReportIsExportedToAPdfFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            CR_Runner.ResetDialog();
            PrintPreviewDlg dialog = CR_Runner.GetPrintPreviewDlg(Patients(), new PatientListRpt());
            try
            {
                dialog.ExportDocumentToFile(file, ExportFormatType.PortableDocFormat);
                string pdf = Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(file));
                Assert.StartsWith("%PDF", pdf);
                Assert.Contains("(PatientListRpt) Tj", pdf);
                Assert.Contains("(Bob Jones) Tj", pdf);
            }
            finally
            {
                CR_Runner.ResetDialog();
                dialog.Dispose();
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("*Courier New,10,400,0,-13,FALSE,FALSE", "Courier New", 10f)]
        [InlineData("*Courier,10", "Arial", 8f)]   // too short a font string: the next tier, the reduced body font
        public void BodyFontComesFromTheReportSettings(string fontString, string family, float size)
        {
            RegFuncs.WriteAppSettings("REPORT", "Font4", fontString);
            try
            {
                var report = new PatientListRpt();
                report.SetDataSource(Patients());
                Assert.True(CRFontChanger.Launch(report));
                var field = (FieldObject)report.ReportDefinition.Sections.SelectMany(s => s.ReportObjects).First(o => o.Kind == ReportObjectKind.FieldObject);
                Assert.Equal(new System.Drawing.Font(family, size).Name, field.Font.Name);
                Assert.Equal(size, field.Font.Size);
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\REPORT", true))
                    key?.DeleteValue("Font4", false);
            }
        }
    }
}
