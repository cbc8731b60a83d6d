namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class MethodType : CodedDescriptionType
    {

        private string methodSequencePositionField;

        private CodedDescriptionType multipleMethodModifierField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string MethodSequencePosition
        {
            get
            {
                return this.methodSequencePositionField;
            }
            set
            {
                this.methodSequencePositionField = value;
            }
        }

        public CodedDescriptionType MultipleMethodModifier
        {
            get
            {
                return this.multipleMethodModifierField;
            }
            set
            {
                this.multipleMethodModifierField = value;
            }
        }
    }
}
