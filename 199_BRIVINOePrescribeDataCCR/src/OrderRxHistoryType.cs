namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class OrderRxHistoryType : CCRCodedDataObjectType
    {

        private CodedDescriptionType fulfillmentMethodField;

        private ActorReferenceType providerField;

        private ActorReferenceType locationField;

        private Reaction[] reactionField;

        private CodedDescriptionType productNameField;

        private string brandNameField;

        private ActorReferenceType manufacturerField;

        private MeasureType[] strengthField;

        private CodedDescriptionType[] formField;

        private MeasureType[] concentrationField;

        private MeasureType[] quantityField;

        private InstructionType[] labelInstructionsField;

        private string seriesNumberField;

        public CodedDescriptionType FulfillmentMethod
        {
            get
            {
                return this.fulfillmentMethodField;
            }
            set
            {
                this.fulfillmentMethodField = value;
            }
        }

        public ActorReferenceType Provider
        {
            get
            {
                return this.providerField;
            }
            set
            {
                this.providerField = value;
            }
        }

        public ActorReferenceType Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Reaction")]
        public Reaction[] Reaction
        {
            get
            {
                return this.reactionField;
            }
            set
            {
                this.reactionField = value;
            }
        }

        public CodedDescriptionType ProductName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                this.productNameField = value;
            }
        }

        public string BrandName
        {
            get
            {
                return this.brandNameField;
            }
            set
            {
                this.brandNameField = value;
            }
        }

        public ActorReferenceType Manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Strength")]
        public MeasureType[] Strength
        {
            get
            {
                return this.strengthField;
            }
            set
            {
                this.strengthField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Form")]
        public CodedDescriptionType[] Form
        {
            get
            {
                return this.formField;
            }
            set
            {
                this.formField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Concentration")]
        public MeasureType[] Concentration
        {
            get
            {
                return this.concentrationField;
            }
            set
            {
                this.concentrationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public MeasureType[] Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("LabelInstructions")]
        public InstructionType[] LabelInstructions
        {
            get
            {
                return this.labelInstructionsField;
            }
            set
            {
                this.labelInstructionsField = value;
            }
        }

        public string SeriesNumber
        {
            get
            {
                return this.seriesNumberField;
            }
            set
            {
                this.seriesNumberField = value;
            }
        }
    }
}
