using CrystalDecisions.CrystalReports.Engine;
using Rallato.RptArchitect.TxPlanner;

namespace Rallato.RptArchitect.crRpts
{
	/// <summary>
	/// Crystal Reports class bound to the embedded PracticeCaseRpt.rpt layout. The layout is not in
	/// the tree: the Crystal stand-in lays the PracticeCaseDataset out plainly, and this class declares
	/// the design's procedure header and detail sections, whose columns PracticeCaseReportBiz moves
	/// when the entry date is not shown.
	/// </summary>
	public class PracticeCaseRpt : ReportClass
	{
		private static readonly string[] Columns = { "EntryDate", "ProcDate", "Visit", "Tooth", "Surface", "ProcCode", "Provider", "Description" };

		public PracticeCaseRpt()
		{
			PatTxCaseRpt.AddSection(ReportDefinition, "ProcedureHeader", "h", Columns);
			PatTxCaseRpt.AddSection(ReportDefinition, "ProcedureDetails", "d", Columns);
		}

		public override string ResourceName
		{
			get { return "PracticeCaseRpt.rpt"; }
			set { }
		}
	}
}
