namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;

    // CCR document root (urn:astm-org:CCR) with the members its callers read and write.
    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    [XmlRootAttribute(Namespace = "urn:astm-org:CCR", IsNullable = false)]
    public partial class ContinuityOfCareRecord
    {
        public string CCRDocumentObjectID { get; set; }
        public CodedDescriptionType Language { get; set; }
        public string Version { get; set; }
        public DateTimeType DateTime { get; set; }
        [XmlElementAttribute("Patient")]
        public ContinuityOfCareRecordPatient[] Patient { get; set; }
        public ContinuityOfCareRecordBody Body { get; set; }
        [XmlArrayItemAttribute("Actor", IsNullable = false)]
        public ActorType[] Actors { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ContinuityOfCareRecordPatient
    {
        public string ActorID { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class ContinuityOfCareRecordBody
    {
        [XmlArrayItemAttribute("Problem", IsNullable = false)]
        public ProblemType[] Problems { get; set; }
        [XmlArrayItemAttribute("Alert", IsNullable = false)]
        public AlertType[] Alerts { get; set; }
        [XmlArrayItemAttribute("Medication", IsNullable = false)]
        public StructuredProductType[] Medications { get; set; }
    }
}
