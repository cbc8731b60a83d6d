/*
 * Turns report options into the data object for the clinical note list template. Generate first
 * maps each note to a row of display strings, then attaches the options and a header built from
 * the title and the current time. Dates are printed in the region's short format, or as "N/A" when
 * unset.
 */
namespace SignatureManager.Reports
{
    using System;
    using System.Linq;

    using Rallato.Common;

    using Report.Common.ReportBase;
    using Report.ProcedureSummary.Models;

    using ReportHeaderBuilder = Report.Common.ReportBase.ReportHeaderBuilder;

    public class ListReport : IReport
    {
        private readonly ListReportOptionsData _options;

        public ListReport(ListReportOptionsData options)
        {
            this._options = options;
        }

        public string Title => "Signature Manager Clinical Note List";

        public string GetTemplate()
        {
            return Resources.ListTemplate;
        }

        /// <summary>
        /// The returned object carries the rows, the original options and the header. A null Notes
        /// list in the options makes BuildReportData throw.
        /// </summary>
        public object Generate()
        {
            var reportData = this.BuildReportData();

            reportData.Options = this._options;
            reportData.Header = this.BuildHeader();
            return reportData;
        }

        private Report.Common.Models.HeaderData BuildHeader()
        {
            IReportHeaderBuilder builder = new ReportHeaderBuilder()
                   .WithTitle(this.Title)
                   .WithDateString("Date", DateTime.Now);
            // The title and date sections are built after configuring the builder, and the result
            // is read last.
            builder.BuildTitleSection();
            builder.BuildDateSection();
            return builder.GetResult();
        }

        private ListReportData BuildReportData()
        {
            return new ListReportData
            {
                Notes = this._options.Notes.Select(x => new ListReportPartData(this.FormatDate(x.AppointmentDate), this.FormatDate(x.NoteEntryDate), x.PatientName, x.ProviderName, x.Status.ToString())).ToList()
            };
        }

        /// <summary>
        /// DateTime.MinValue marks a date that was never set. For example, a note with no entry
        /// date yields "N/A", while today's date yields today in the region's short date format.
        /// </summary>
        private string FormatDate(DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return "N/A";
            }

            return date.ToString(RegionSpecificStringGetter.GetSmallDateFormat());
        }
    }
}
