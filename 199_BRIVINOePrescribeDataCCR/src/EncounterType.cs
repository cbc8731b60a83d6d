namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GoalType))]
    public partial class EncounterType : CCRCodedDataObjectType
    {

        private Location[] locationsField;

        private ActorReferenceType[] practitionersField;

        private FrequencyType[] frequencyField;

        private IntervalType[] intervalField;

        private DurationType[] durationField;

        private IndicationType[] indicationsField;

        private CodedDescriptionType[] instructionsField;

        private CCRCodedDataObjectType consentField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Location", IsNullable = false)]
        public Location[] Locations
        {
            get
            {
                return this.locationsField;
            }
            set
            {
                this.locationsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Practitioner", IsNullable = false)]
        public ActorReferenceType[] Practitioners
        {
            get
            {
                return this.practitionersField;
            }
            set
            {
                this.practitionersField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Frequency")]
        public FrequencyType[] Frequency
        {
            get
            {
                return this.frequencyField;
            }
            set
            {
                this.frequencyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Interval")]
        public IntervalType[] Interval
        {
            get
            {
                return this.intervalField;
            }
            set
            {
                this.intervalField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Duration")]
        public DurationType[] Duration
        {
            get
            {
                return this.durationField;
            }
            set
            {
                this.durationField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Indication", IsNullable = false)]
        public IndicationType[] Indications
        {
            get
            {
                return this.indicationsField;
            }
            set
            {
                this.indicationsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Instruction", IsNullable = false)]
        public CodedDescriptionType[] Instructions
        {
            get
            {
                return this.instructionsField;
            }
            set
            {
                this.instructionsField = value;
            }
        }

        public CCRCodedDataObjectType Consent
        {
            get
            {
                return this.consentField;
            }
            set
            {
                this.consentField = value;
            }
        }
    }
}
