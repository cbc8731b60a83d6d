namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ReactionIntervention
    {

        private string cCRDataObjectIDField;

        private DateTimeType[] dateTimeField;

        private CodedDescriptionType typeField;

        private CodedDescriptionType descriptionField;

        private CodedDescriptionType statusField;

        private SourceType[] sourceField;

        private InternalCCRLink[] internalCCRLinkField;

        private string[] referenceIDField;

        private string[] commentIDField;

        private IDTypeSignature[] signatureField;

        private ProcedureType[] proceduresField;

        private StructuredProductType[] productsField;

        private StructuredProductType[] medicationsField;

        private StructuredProductType[] immunizationsField;

        private EncounterType[] servicesField;

        private EncounterType[] encountersField;

        public string CCRDataObjectID
        {
            get
            {
                return this.cCRDataObjectIDField;
            }
            set
            {
                this.cCRDataObjectIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public DateTimeType[] DateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }

        public CodedDescriptionType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public CodedDescriptionType Description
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

        public CodedDescriptionType Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Source")]
        public SourceType[] Source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("InternalCCRLink")]
        public InternalCCRLink[] InternalCCRLink
        {
            get
            {
                return this.internalCCRLinkField;
            }
            set
            {
                this.internalCCRLinkField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ReferenceID")]
        public string[] ReferenceID
        {
            get
            {
                return this.referenceIDField;
            }
            set
            {
                this.referenceIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CommentID")]
        public string[] CommentID
        {
            get
            {
                return this.commentIDField;
            }
            set
            {
                this.commentIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Signature")]
        public IDTypeSignature[] Signature
        {
            get
            {
                return this.signatureField;
            }
            set
            {
                this.signatureField = value;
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

        [System.Xml.Serialization.XmlArrayItemAttribute("Medication", IsNullable = false)]
        public StructuredProductType[] Medications
        {
            get
            {
                return this.medicationsField;
            }
            set
            {
                this.medicationsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Immunization", IsNullable = false)]
        public StructuredProductType[] Immunizations
        {
            get
            {
                return this.immunizationsField;
            }
            set
            {
                this.immunizationsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Service", IsNullable = false)]
        public EncounterType[] Services
        {
            get
            {
                return this.servicesField;
            }
            set
            {
                this.servicesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Encounter", IsNullable = false)]
        public EncounterType[] Encounters
        {
            get
            {
                return this.encountersField;
            }
            set
            {
                this.encountersField = value;
            }
        }
    }
}
