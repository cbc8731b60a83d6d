namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class PositionType : CodedDescriptionType
    {

        private string positionSequencePositionField;

        private CodedDescriptionType multiplePositionModifierField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string PositionSequencePosition
        {
            get
            {
                return this.positionSequencePositionField;
            }
            set
            {
                this.positionSequencePositionField = value;
            }
        }

        public CodedDescriptionType MultiplePositionModifier
        {
            get
            {
                return this.multiplePositionModifierField;
            }
            set
            {
                this.multiplePositionModifierField = value;
            }
        }
    }
}
