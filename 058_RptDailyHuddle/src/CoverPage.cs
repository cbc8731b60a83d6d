/*
 * Binds the cover page Crystal report to its layout, embedded under the name
 * RptDailyHuddle.CoverPage.rpt, and exposes its fourteen sections as typed properties. Each
 * section property indexes ReportDefinition.Sections at call time, so the loaded layout must have
 * at least fourteen sections in the order these indexes assume. CachedCoverPage creates instances
 * of this class for the report cache.
 */
namespace RptDailyHuddle
{
    using System.ComponentModel;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    
    
    /// <summary>
    /// Summary description for CoverPage.
    /// </summary>
    public class CoverPage : global::CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        
        /// <summary>
        /// Loading the layout is left to the ReportClass base, which works from the resource names
        /// below.
        /// </summary>
        public CoverPage()
        {
        }

        /// <summary>
        /// Fixed short name of the embedded layout; assigning it has no effect.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "CoverPage.rpt";
            }
            set
            {
                // Do nothing.  Resource name is fixed.
            }
        }

        /// <summary>
        /// Always reports the new generator; assignments are ignored.
        /// </summary>
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
                // Do nothing.  Generator type is fixed.
            }
        }

        /// <summary>
        /// Namespace-qualified form of ResourceName; like it, fixed and not settable.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "RptDailyHuddle.CoverPage.rpt";
            }
            set
            {
                // Do nothing.  Full resource name is fixed.
            }
        }

        /// <summary>
        /// Hidden from the property grid and skipped by designer serialization, as is every section
        /// property here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section1
        {
            get
            {
                // Index 0 is the first section in the layout.
                return this.ReportDefinition.Sections[0];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
        {
            get
            {
                // Header sections occupy indexes 1 to 9, not always in the order their names
                // suggest.
                return this.ReportDefinition.Sections[1];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection2
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection3
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection5
        {
            get
            {
                // Index 4 belongs to ReportHeaderSection5 and index 5 to ReportHeaderSection4, so
                // the names are no guide to layout order.
                return this.ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection4
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection6
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection8
        {
            get
            {
                // Indexes 7, 8 and 9 go to ReportHeaderSection8, 9 and 7, again out of name order.
                return this.ReportDefinition.Sections[7];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection9
        {
            get
            {
                return this.ReportDefinition.Sections[8];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection7
        {
            get
            {
                return this.ReportDefinition.Sections[9];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section2
        {
            get
            {
                // From index 10 onward come the remaining sections, ending with Section5 at index
                // 13.
                return this.ReportDefinition.Sections[10];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[11];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[12];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get
            {
                // Index 13 is the last one these properties reach; a layout with fewer sections
                // makes this getter fail with an out-of-range index.
                return this.ReportDefinition.Sections[13];
            }
        }
    }
}
