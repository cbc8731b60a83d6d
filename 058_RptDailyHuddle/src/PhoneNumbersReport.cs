/*
 * Wraps an embedded Crystal Reports layout in typed classes. PhoneNumbersRpt is a ReportClass
 * whose resource names point at the embedded .rpt file and whose section properties index into the
 * loaded report definition. CachedPhoneNumbersRpt implements ICachedReport, so a caching report
 * source can ask it to create new PhoneNumbersRpt instances. Every property setter here is empty,
 * so assigned values are ignored and the getters keep returning fixed values.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace RptDailyHuddle
{
    public class PhoneNumbersRpt : ReportClass
    {
        public PhoneNumbersRpt()
        {
        }

        public override string ResourceName
        {
            get
            {
                // Short resource name; the setter discards any assignment.
                return "PhoneNumbersRpt.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                // Reports true whatever is assigned.
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                // Namespace plus file name of the embedded .rpt; renaming the file or the
                // namespace without updating this string breaks loading of the layout.
                return "RptDailyHuddle.PhoneNumbersRpt.rpt";
            }
            set
            {
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                // Sections are fetched by position in the report definition, so adding, removing
                // or reordering sections in the .rpt shifts what each property returns.
                return ReportDefinition.Sections[0];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get
            {
                return ReportDefinition.Sections[1];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection2
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection3
        {
            get
            {
                return ReportDefinition.Sections[3];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection4
        {
            get
            {
                return ReportDefinition.Sections[4];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection1
        {
            get
            {
                // The names do not follow index order: GroupHeaderSection1 is at index 5, after
                // GroupHeaderSection2 to 4.
                return ReportDefinition.Sections[5];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get
            {
                return ReportDefinition.Sections[6];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection2
        {
            get
            {
                return ReportDefinition.Sections[7];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[8];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return ReportDefinition.Sections[9];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                return ReportDefinition.Sections[10];
            }
        }
    }

    /// <summary>
    /// Takes its toolbox icon from the report.bmp resource next to the ExportOptions type.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedPhoneNumbersRpt : Component, ICachedReport
    {
        public CachedPhoneNumbersRpt()
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                // Always cacheable; the setter ignores assignment.
                return true;
            }
            set
            {
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                // Always false; the setter ignores assignment.
                return false;
            }
            set
            {
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                // Timeout fixed to the library's default constant; assignments are ignored.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }

        public virtual ReportDocument CreateReport()
        {
            PhoneNumbersRpt rpt = new PhoneNumbersRpt();
            // The new report takes this component's Site, so it sits in the same container as the
            // cached wrapper.
            rpt.Site = Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // No customized cache key is supplied for any request.
            return null;
        }
    }
}
