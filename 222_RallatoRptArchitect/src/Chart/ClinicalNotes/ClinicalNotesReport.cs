/*
 * Binds the ClinicalNotesReport.rpt resource to a typed Crystal Reports class and adds a cache
 * wrapper that hands out instances of it. ClinicalNotesReport exposes the report's sections by
 * position. CachedClinicalNotesReport, through ICachedReport, reports fixed cache settings and
 * builds a new report that takes the wrapper's Site.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Rallato.RptArchitect;
using Rallato.Common;
using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared; 

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
	public class ClinicalNotesReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public ClinicalNotesReport()
		{
		}

		public override string ResourceName
		{
			get
			{
				// The setter ignores assignments, so this embedded resource name is the one always
				// reported.
				return "ClinicalNotesReport.rpt";
			}
			set
			{
				// Do nothing as the ResourceName is read only!
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				// Each section property indexes ReportDefinition.Sections by position, and the
				// names don't follow that order: Section6 is index 2 and Section7 is index 4. When
				// changing the report layout, match sections by index, not by name.
				return this.ReportDefinition.Sections[0];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
            }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section6
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return this.ReportDefinition.Sections[3];
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section7
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return this.ReportDefinition.Sections[5];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return this.ReportDefinition.Sections[6];
			}
		}
	}

	[ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedClinicalNotesReport : System.ComponentModel.Component, ICachedReport
	{
		public CachedClinicalNotesReport()
		{
		}

		public virtual bool IsCacheable
		{
			get
			{
				// IsCacheable, ShareDBLogonInfo and CacheTimeOut all discard assigned values, so
				// the answers are fixed: cacheable, logon info not shared, default timeout.
				return true;
			}
			set
			{
				// Do nothing as the IsCacheable is read only!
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
				// Do nothing as the ShareDBLogonInfo is read only!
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
				// Do nothing as the CacheTimeOut is read only!
			}
		}

		public virtual ReportDocument CreateReport()
		{
			ClinicalNotesReport rpt = new ClinicalNotesReport();
			// Each call creates a new report and gives it this component's Site.
			rpt.Site = this.Site; 
			return rpt;
		}
 
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Always returns null, so no custom cache key is supplied.
			string key = null;
			return key;
		}
	}
}
