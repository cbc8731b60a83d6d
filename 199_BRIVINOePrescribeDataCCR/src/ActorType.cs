namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;

    // CCR actors (people and information systems) and references to them.
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class ActorType
    {
        public string ActorObjectID { get; set; }
        [XmlElementAttribute("Person", typeof(ActorTypePerson))]
        [XmlElementAttribute("InformationSystem", typeof(ActorTypeInformationSystem))]
        public object Item { get; set; }
        [XmlElementAttribute("IDs")]
        public IDType[] IDs { get; set; }
        [XmlElementAttribute("Address")]
        public ActorTypeAddress[] Address { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ActorTypePerson
    {
        public ActorTypePersonName Name { get; set; }
        public DateTimeType DateOfBirth { get; set; }
        public CodedDescriptionType Gender { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ActorTypePersonName
    {
        public PersonNameType CurrentName { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class PersonNameType
    {
        [XmlElementAttribute("Given")]
        public string[] Given { get; set; }
        [XmlElementAttribute("Middle")]
        public string[] Middle { get; set; }
        [XmlElementAttribute("Family")]
        public string[] Family { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ActorTypeAddress
    {
        public CodedDescriptionType Type { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ActorTypeInformationSystem
    {
        public string Name { get; set; }
        public string Type { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class IDType
    {
        public CodedDescriptionType Type { get; set; }
        public string ID { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class ActorReferenceType
    {
        public string ActorID { get; set; }
        [XmlElementAttribute("ActorRole")]
        public CodedDescriptionType[] ActorRole { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class SourceType
    {
        [XmlElementAttribute("Actor")]
        public ActorReferenceType[] Actor { get; set; }
    }
}
