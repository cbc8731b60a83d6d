/*
 * Binds a Crystal Reports document to the embedded report "ProgNotesReport.rpt" and exposes its
 * eight sections by position. A companion component creates that report for a caching report
 * source. Each Section property reads a fixed index from ReportDefinition.Sections, so the
 * properties depend on the section order stored in the .rpt file. CachedProgNotesReport implements
 * ICachedReport with fixed answers: it is cacheable, uses the default timeout and does not share
 * database logon info. It hands out a fresh ProgNotesReport on every CreateReport call.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Summary description for ProgNotesReport.
	/// </summary>

	public class ProgNotesReport : ReportClass
	{

		public ProgNotesReport()
		{
		}

		/// <summary>
		/// The setter discards any assigned value, so the report always loads from the same
		/// resource name.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "ProgNotesReport.rpt";
			}
			set
			{
				// Do nothing as the ResourceName is read-only.

			}
		}

		/// <summary>
		/// Browsable(false) hides the property from the property grid, and Hidden keeps the
		/// designer from writing it into generated code.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				// The numbers in the property names do not follow the index order: Section6 is
				// index 1, Section8 is index 2 and Section2 is index 3. Reordering sections in the
				// .rpt file changes which section each property returns.
				return((ReportDocument)(this)).ReportDefinition.Sections[0];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section6
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[1];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section8
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[2];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[3];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[4];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section7
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[5];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[6];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return((ReportDocument)(this)).ReportDefinition.Sections[7];
			}
		}
	}

	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedProgNotesReport : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
	{

		public CachedProgNotesReport()
		{
		}

		/// <summary>
		/// The setters of IsCacheable, ShareDBLogonInfo and CacheTimeOut ignore their values, so
		/// these answers cannot be changed at run time.
		/// </summary>
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
			}
		}

		public virtual ReportDocument CreateReport()
		{
			ProgNotesReport rpt=new ProgNotesReport();
			// Each new report takes this component's Site, so it joins the same design or
			// container context as the component.
			rpt.Site=this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Returns null instead of a request-specific key, so no customized key is supplied for
			// any request.
			string key=null;
			return key;
		}
	}
}
