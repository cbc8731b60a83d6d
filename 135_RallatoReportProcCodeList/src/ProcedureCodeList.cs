/*
 * Registers the procedure code list as a standard report. GetReportSettings shows the settings
 * window and packs the chosen settings as JSON bytes with a description.
 * GenerateReportFromSettings turns those bytes back into settings and returns the HTML built by
 * ReportGenerator as an HTML stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallato.Common.Reports;
using Rallato.Common.Security;

namespace Rallato.Report.ProcCodeList
{
    public class ProcedureCodeList : IStandardReportTemplate
    {
        /// <summary>
        /// Casting ~0 sets every bit of the permission value.
        /// </summary>
        public EPermission ESecurityPermission => (EPermission) ~0;
        public string GUID => "C0120883-6CDA-45D7-B472-2BBE0660E4C8";
        public string Title => "Procedure Code List";
        public object Glyph => null;
        public string Category => "Reference";
        public decimal Version => decimal.One;
        public IEnumerable<string> Tags { get; } = new[] { "Procedure", "Code", "List", "Reference", "Diagnostic", "AMA" };

        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            var settings = new ProcCodeListSettings();
            var str = Encoding.Default.GetString(generationSettings);
            var myReport = new ReportGenerator(settings.Deserialize(str));
            eDataType = ERegisteredReportDataType.HTMLStream;
            return myReport.Generate(out data);
        }

        public bool GetReportSettings(out ReportData data)
        {
            data = new ReportData();

            try
            {
                var ret = SettingsWindow.Launch(out var settings);

                // A null or false dialog result means the window closed without confirming, so no
                // settings are produced.
                if (!ret.HasValue || !ret.Value) return false;
                data.Settings = Encoding.ASCII.GetBytes(settings.Serialize());
                // Reads, for example, 'Procedure Code List D0120 - D0999'.
                data.Description = "Procedure Code List " + settings.FromCode + " - " + settings.ToCode;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E]Unable to generate report : " + ex.Message);
                return false;
            }
        }
    }
}
