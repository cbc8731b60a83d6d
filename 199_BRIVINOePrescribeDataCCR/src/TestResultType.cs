namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class TestResultType
    {

        private string valueField;

        private RateTypeUnits unitsField;

        private CodeType[] codeField;

        private CodedDescriptionType[] descriptionField;

        private string resultSequencePositionField;

        private CodedDescriptionType variableResultModifierField;

        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        public RateTypeUnits Units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public CodeType[] Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public CodedDescriptionType[] Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ResultSequencePosition
        {
            get
            {
                return this.resultSequencePositionField;
            }
            set
            {
                this.resultSequencePositionField = value;
            }
        }

        public CodedDescriptionType VariableResultModifier
        {
            get
            {
                return this.variableResultModifierField;
            }
            set
            {
                this.variableResultModifierField = value;
            }
        }
    }
}
