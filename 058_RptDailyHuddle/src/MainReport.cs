namespace RptDailyHuddle
{
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// The typed report of MainReport.rpt (the design is not in the tree): the huddle's main
    /// report, whose data set says which parts to include, and the subreports that hold them.
    /// </summary>
    public class MainReport : ReportClass
    {
        public MainReport()
        {
            Subreports.Add("CoverPage.rpt");
            Subreports.Add("ProviderDetailRpt.rpt");
            Subreports.Add("HuddleSummary.rpt");
            Subreports.Add("PatientSummaryRpt.rpt");
            Subreports.Add("ScheduledPatList.rpt");
            Subreports.Add("PhoneNumbersRpt.rpt");
        }

        public override string ResourceName
        {
            get { return "MainReport.rpt"; }
            set { }
        }

        public override string FullResourceName
        {
            get { return "RptDailyHuddle.MainReport.rpt"; }
            set { }
        }
    }
}
