/*
 * Supplies the cover page report to Crystal's report cache. It marks the report cacheable,
 * declines shared database logon info, uses the library's default timeout, and builds a fresh
 * CoverPage on each CreateReport call. Every property setter discards its value, so none of these
 * settings can be changed at run time.
 */
namespace RptDailyHuddle
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedCoverPage : Component, ICachedReport
    {
        
        public CachedCoverPage()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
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
            CoverPage rpt = new CoverPage();
            // Passes this component's site on, so the new report sits in the same container.
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Null supplies no custom key for the request.
            string key = null;
            return key;
        }
    }
}
