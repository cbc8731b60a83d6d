using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;

namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>
	/// Crystal Reports class bound to the embedded PatTxCaseRpt.rpt layout, with the design's sections
	/// that PatientCaseReportBiz moves (column headings in Section8 and Section3, case header totals
	/// in Section10, detail amounts in Section7).
	/// </summary>
	public class PatTxCaseRpt : ReportClass
	{
		public override string ResourceName
		{
			get { return "PatTxCaseRpt.rpt"; }
			set { }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3 { get { return ReportDefinition.Sections["Section3"]; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7 { get { return ReportDefinition.Sections["Section7"]; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section8 { get { return ReportDefinition.Sections["Section8"]; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section10 { get { return ReportDefinition.Sections["Section10"]; } }
	}
}
