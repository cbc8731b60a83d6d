namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class InstructionType : CodedDescriptionType
    {

        private string instructionSequencePositionField;

        private CodedDescriptionType multipleInstructionModifierField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string instructionSequencePosition
        {
            get
            {
                return this.instructionSequencePositionField;
            }
            set
            {
                this.instructionSequencePositionField = value;
            }
        }

        public CodedDescriptionType MultipleInstructionModifier
        {
            get
            {
                return this.multipleInstructionModifierField;
            }
            set
            {
                this.multipleInstructionModifierField = value;
            }
        }
    }
}
