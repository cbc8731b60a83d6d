using CrystalDecisions.CrystalReports.Engine;

namespace Rallato.RptArchitect.SignedConsent
{
	/// <summary>
	/// Crystal Reports class bound to the embedded ConsentReport.rpt layout (the layout is not in
	/// the tree: the Crystal stand-in lays the SignedConsentDataset out plainly).
	/// </summary>
	public class ConsentReport : ReportClass
	{
		public ConsentReport() : base()
		{
		}

		public override string ResourceName
		{
			get { return "ConsentReport.rpt"; }
			set { }
		}
	}
}
