namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class TestType : CCRCodedDataObjectType
    {

        private CodedDescriptionType[] methodField;

        private Agent[] agentField;

        private TestResultType testResultField;

        private NormalType[] normalResultField;

        private CodedDescriptionType[] flagField;

        private CodedDescriptionType confidenceValueField;

        [System.Xml.Serialization.XmlElementAttribute("Method")]
        public CodedDescriptionType[] Method
        {
            get
            {
                return this.methodField;
            }
            set
            {
                this.methodField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Agent")]
        public Agent[] Agent
        {
            get
            {
                return this.agentField;
            }
            set
            {
                this.agentField = value;
            }
        }

        public TestResultType TestResult
        {
            get
            {
                return this.testResultField;
            }
            set
            {
                this.testResultField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Normal", IsNullable = false)]
        public NormalType[] NormalResult
        {
            get
            {
                return this.normalResultField;
            }
            set
            {
                this.normalResultField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Flag")]
        public CodedDescriptionType[] Flag
        {
            get
            {
                return this.flagField;
            }
            set
            {
                this.flagField = value;
            }
        }

        public CodedDescriptionType ConfidenceValue
        {
            get
            {
                return this.confidenceValueField;
            }
            set
            {
                this.confidenceValueField = value;
            }
        }
    }
}
