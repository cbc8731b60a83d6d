using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;

namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>
	/// Crystal Reports class bound to the embedded PatTxCaseRpt.rpt layout. The layout is not in the
	/// tree: the Crystal stand-in lays the PatTreatmentCaseDataset out plainly, and this class declares
	/// the design's sections and objects that PatientCaseReportBiz moves (column headings in Section8
	/// and Section3, case header totals in Section10, detail amounts in Section7), in the order it
	/// reads them.
	/// </summary>
	public class PatTxCaseRpt : ReportClass
	{
		private static readonly string[] Columns = { "ProcDate", "EntryDate", "Visit", "Tooth", "Surface", "Code", "Prov", "Description", "ApptDate", "Fee", "Pat", "PrimIns", "SecIns", "FeeName" };
		private static readonly string[] Amounts = { "Total", "Fee", "Pat", "PrimIns", "SecIns", "FeeName" };

		public PatTxCaseRpt()
		{
			AddSection(ReportDefinition, "Section8", "h", Columns);
			AddSection(ReportDefinition, "Section3", "r", Columns).ReportObjects.Add(new TextObject("Spacer", string.Empty, new Font("Arial", 9)));
			AddSection(ReportDefinition, "Section10", "c", Amounts);
			AddSection(ReportDefinition, "Section7", "d", Amounts);
		}

		/// <summary>Adds a design section of that name holding a field object a column, named prefix + column.</summary>
		internal static Section AddSection(ReportDefinition definition, string name, string prefix, string[] columns)
		{
			Section section = new Section { Name = name };
			foreach (string column in columns)
				section.ReportObjects.Add(new FieldObject(prefix + column, new Font("Arial", 9)));
			definition.Sections.Add(section);
			return section;
		}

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
