namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class FunctionType : CCRCodedDataObjectType
    {

        private ProblemType[] problemField;

        private ResultType[] testField;

        [System.Xml.Serialization.XmlElementAttribute("Problem")]
        public ProblemType[] Problem
        {
            get
            {
                return this.problemField;
            }
            set
            {
                this.problemField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Test")]
        public ResultType[] Test
        {
            get
            {
                return this.testField;
            }
            set
            {
                this.testField = value;
            }
        }
    }
}
