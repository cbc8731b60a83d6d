/*
 * Typed wrapper around the report layout named ChartReport.rpt, exposing each report section as a
 * named property. The names do not follow section order, so each getter is a fixed index into
 * ReportDefinition.Sections. For example, Section7 is index 1 and Section2 is index 4.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System.ComponentModel;


namespace Rallato.RptArchitect.Chart
{
	public class ChartReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public ChartReport() : base()
		{
		}

		/// <summary>
		/// The report engine locates the embedded layout by this name. Assignments are ignored, so
		/// the value is always "ChartReport.rpt".
		/// </summary>
		public override string ResourceName
		{
			get { return "ChartReport.rpt"; }
			set { }
		}
	
	#region Rallato-crRPT
	
		/// <summary>
		/// These attributes keep the section accessors out of the designer's property grid and out
		/// of designer-generated serialization code.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			// Indexes 0 through 10 are mapped, one property per section. Reordering sections in
			// the layout changes which section each name returns.
			get { return ReportDefinition.Sections[0]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section7
		{
			get { return ReportDefinition.Sections[1]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section6
		{
			get { return ReportDefinition.Sections[2]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section11
		{
			get { return ReportDefinition.Sections[3]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get { return ReportDefinition.Sections[4]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section8
		{
			get { return ReportDefinition.Sections[5]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get { return ReportDefinition.Sections[6]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section9
		{
			get { return ReportDefinition.Sections[7]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section10
		{
			// Section10 maps to index 8, so the number in a name gives no hint of its position.
			get { return ReportDefinition.Sections[8]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get { return ReportDefinition.Sections[9]; }
		}
	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get { return ReportDefinition.Sections[10]; }
		}
	
	#endregion

	}
}
