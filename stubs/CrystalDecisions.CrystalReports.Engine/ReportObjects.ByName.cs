// Stand-in for Crystal Reports: a section's report objects by name.
namespace CrystalDecisions.CrystalReports.Engine
{
	public partial class ReportObjects
	{
		/// <summary>The object of that name; an unknown name throws, as the engine does.</summary>
		public ReportObject this[string name]
		{
			get { return Find(o => o.Name == name) ?? throw new System.IndexOutOfRangeException("Invalid report object name: " + name); }
		}
	}
}
