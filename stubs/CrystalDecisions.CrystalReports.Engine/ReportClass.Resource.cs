// Stand-in for Crystal Reports: the members of a generated report class that name its embedded
// .rpt design. The stand-in reads no .rpt design; ResourceName names the plain-text layout that
// ReportClass.Layout.cs reads, the others only hold the names.
using System.ComponentModel;

namespace CrystalDecisions.CrystalReports.Engine
{
	public partial class ReportClass
	{
		public virtual string ResourceName { get; set; }
		public virtual bool NewGenerator { get; set; }
		public virtual string FullResourceName { get; set; }
	}
}
