namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;

    // Base of the CCR body objects (problems, alerts, products, procedures, ...).
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class CCRCodedDataObjectType
    {
        public string CCRDataObjectID { get; set; }
        [XmlElementAttribute("DateTime")]
        public DateTimeType[] DateTime { get; set; }
        public CodedDescriptionType Type { get; set; }
        public CodedDescriptionType Description { get; set; }
        public CodedDescriptionType Status { get; set; }
        [XmlElementAttribute("Source")]
        public SourceType[] Source { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class ProblemType : CCRCodedDataObjectType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class ProcedureType : CCRCodedDataObjectType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class GoalType : EncounterType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class FamilyHistoryTypeProblem : CCRCodedDataObjectType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class AlertType : CCRCodedDataObjectType
    {
        [XmlElementAttribute("Agent")]
        public Agent[] Agent { get; set; }
        [XmlElementAttribute("Reaction")]
        public Reaction[] Reaction { get; set; }
    }
}
