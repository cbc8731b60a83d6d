/*
 * A strongly typed Crystal Reports class bound to the embedded SigImage.rpt resource, exposing the
 * report's twelve sections by position. The resource-name properties return fixed strings and
 * discard assigned values, so the report always names the same embedded resource. Each section
 * property indexes ReportDefinition.Sections directly. The properties therefore follow the order
 * of sections in the .rpt file, not their names.
 */
namespace RptSignatureImage
{
    using System.ComponentModel;
    using CrystalDecisions.CrystalReports.Engine;

    public class SigImage : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public SigImage()
        {
        }

        public override string ResourceName
        {
            get
            {
                return "SigImage.rpt";
            }
            // Assignments are ignored, so the short resource name cannot be changed at runtime.
            set
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Fixed at true; any assigned value is discarded.
        /// </summary>
        public override bool NewGenerator { get { return true; } set {} }

        public override string FullResourceName
        {
            get
            {
                // The namespace-qualified name must match the manifest name of the embedded .rpt
                // resource for the report to be located in the assembly.
                return "RptSignatureImage.SigImage.rpt";
            }
            set
            {
                // Do nothing
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
        {
            get
            {
                // Index 0 is the first section in the definition; if sections are added to or
                // reordered in the .rpt, every index in these properties must be changed to match.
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
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ImageSection
        {
            get
            {
                // The fourth section is reached by position 3, so renaming the property or the
                // section in the designer does not change which section is returned.
                return this.ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4
        {
            get
            {
                return this.ReportDefinition.Sections[7];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection5
        {
            get
            {
                return this.ReportDefinition.Sections[8];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection6
        {
            get
            {
                return this.ReportDefinition.Sections[9];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[10];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get
            {
                // Index 11 is the highest position used, so reading all of these properties
                // requires the .rpt to define at least twelve sections.
                return this.ReportDefinition.Sections[11];
            }
        }
    }
}
