namespace RptPracticeDiagnostic
{
    using CrystalDecisions.CrystalReports.Engine;

    // The typed reports of the Practice Advisor's .rpt designs (the designs are not in the tree):
    // each names its report resource, and the key performance report its recommendations subreport.

    /// <summary>The typed report of KpiCoverpage.rpt: the cover page (CoverPageDataSet).</summary>
    public class KpiCoverpage : ReportClass
    {
        public override string ResourceName
        {
            get { return "KpiCoverpage.rpt"; }
            set { }
        }

        public override string FullResourceName
        {
            get { return "RptPracticeDiagnostic.KpiCoverpage.rpt"; }
            set { }
        }
    }

    /// <summary>The typed report of KeyPerformance.rpt (KeyPerformanceDataSet) and its Recommendations subreport.</summary>
    public class KeyPerformance : ReportClass
    {
        public KeyPerformance()
        {
            Subreports.Add("Recommendations.rpt");
        }

        public override string ResourceName
        {
            get { return "KeyPerformance.rpt"; }
            set { }
        }

        public override string FullResourceName
        {
            get { return "RptPracticeDiagnostic.KeyPerformance.rpt"; }
            set { }
        }
    }

    /// <summary>The typed report of KeyPrefDetail.rpt: the provider detail (KeyPrefDetailDataSet).</summary>
    public class KeyPrefDetail : ReportClass
    {
        public override string ResourceName
        {
            get { return "KeyPrefDetail.rpt"; }
            set { }
        }

        public override string FullResourceName
        {
            get { return "RptPracticeDiagnostic.KeyPrefDetail.rpt"; }
            set { }
        }
    }
}
