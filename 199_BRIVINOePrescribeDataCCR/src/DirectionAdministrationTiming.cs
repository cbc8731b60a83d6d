namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class DirectionAdministrationTiming : DateTimeType
    {

        private string timingSequencePositionField;

        private CodedDescriptionType variableTimingModifierField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string TimingSequencePosition
        {
            get
            {
                return this.timingSequencePositionField;
            }
            set
            {
                this.timingSequencePositionField = value;
            }
        }

        public CodedDescriptionType VariableTimingModifier
        {
            get
            {
                return this.variableTimingModifierField;
            }
            set
            {
                this.variableTimingModifierField = value;
            }
        }
    }
}
