/*
 * Supplies the signature-image report to the Crystal Reports cache through ICachedReport. The
 * cache calls CreateReport to build a new SigImage report. The fixed property values mark the
 * report as cacheable, without shared database logon info, and expiring after the library's
 * default timeout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace RptSignatureImage
{
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedSigImage : Component, ICachedReport
    {

        public CachedSigImage()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        virtual public bool IsCacheable
        {
            get
            {
                return true;
            }
            // The setter discards the value, so the property always reads true whatever is
            // assigned; the other two properties work the same way.
            set {}
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        virtual public bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set {}
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        virtual public TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {}
        }


        virtual public ReportDocument CreateReport()
        {
            SigImage rpt = new SigImage();
            // Handing over this component's Site places the new report in the same container as
            // this component.
            rpt.Site = Site;
            return rpt;
        }


        virtual public string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            // Returns null for every request, so no customized key is ever supplied.
            return key;
        }
    }
}
