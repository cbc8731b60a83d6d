using CrystalDecisions.CrystalReports.Engine;

namespace Rallato.RptArchitect.crRpts
{
	/// <summary>
	/// Crystal Reports class bound to the embedded PracticeCaseRpt.rpt layout, whose procedure header
	/// and detail columns PracticeCaseReportBiz moves when the entry date is not shown.
	/// </summary>
	public class PracticeCaseRpt : ReportClass
	{
		public override string ResourceName
		{
			get { return "PracticeCaseRpt.rpt"; }
			set { }
		}
	}
}
