namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class ResultType : CCRCodedDataObjectType
    {

        private ProcedureType[] procedureField;

        private CodedDescriptionType substanceField;

        private TestType[] testField;

        [System.Xml.Serialization.XmlElementAttribute("Procedure")]
        public ProcedureType[] Procedure
        {
            get
            {
                return this.procedureField;
            }
            set
            {
                this.procedureField = value;
            }
        }

        public CodedDescriptionType Substance
        {
            get
            {
                return this.substanceField;
            }
            set
            {
                this.substanceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Test")]
        public TestType[] Test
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
