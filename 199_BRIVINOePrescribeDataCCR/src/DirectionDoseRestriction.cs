namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class DirectionDoseRestriction : DoseCalculationType
    {

        private RateType[] rateField;

        private string restrictionSequencePositionField;

        private CodedDescriptionType variableRestrictionModifierField;

        [System.Xml.Serialization.XmlElementAttribute("Rate")]
        public RateType[] Rate
        {
            get
            {
                return this.rateField;
            }
            set
            {
                this.rateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string RestrictionSequencePosition
        {
            get
            {
                return this.restrictionSequencePositionField;
            }
            set
            {
                this.restrictionSequencePositionField = value;
            }
        }

        public CodedDescriptionType VariableRestrictionModifier
        {
            get
            {
                return this.variableRestrictionModifierField;
            }
            set
            {
                this.variableRestrictionModifierField = value;
            }
        }
    }
}
