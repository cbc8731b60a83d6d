namespace Report.Common.Models
{
    /// <summary>
    /// The lines at the top of a report: title, subtitle, the date range and the selected providers,
    /// billing types and continuing care types (ReportHeaderBuilder fills them).
    /// </summary>
    public class HeaderData
    {
        public string Title { get; set; }

        public string SubTitle { get; set; }

        public string DateString { get; set; }

        public string Providers { get; set; }

        public string BillingTypes { get; set; }

        public string CCTypes { get; set; }
    }
}
