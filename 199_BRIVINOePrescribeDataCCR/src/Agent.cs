namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:astm-org:CCR", IsNullable = false)]
    public partial class Agent
    {

        private StructuredProductType[] productsField;

        private CCRCodedDataObjectType[] environmentalAgentsField;

        private ProblemType[] problemsField;

        private ProcedureType[] proceduresField;

        private ResultType[] resultsField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Product", IsNullable = false)]
        public StructuredProductType[] Products
        {
            get
            {
                return this.productsField;
            }
            set
            {
                this.productsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("EnvironmentalAgent", IsNullable = false)]
        public CCRCodedDataObjectType[] EnvironmentalAgents
        {
            get
            {
                return this.environmentalAgentsField;
            }
            set
            {
                this.environmentalAgentsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Problem", IsNullable = false)]
        public ProblemType[] Problems
        {
            get
            {
                return this.problemsField;
            }
            set
            {
                this.problemsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Procedure", IsNullable = false)]
        public ProcedureType[] Procedures
        {
            get
            {
                return this.proceduresField;
            }
            set
            {
                this.proceduresField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Result", IsNullable = false)]
        public ResultType[] Results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }
    }
}
