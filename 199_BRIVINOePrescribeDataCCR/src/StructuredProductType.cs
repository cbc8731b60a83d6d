namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;

    // CCR product/medication with its directions, refills and fulfilment instructions.
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class StructuredProductType : CCRCodedDataObjectType
    {
        [XmlElementAttribute("Product")]
        public StructuredProductTypeProduct[] Product { get; set; }
        [XmlElementAttribute("Quantity")]
        public QuantityType[] Quantity { get; set; }
        [XmlArrayItemAttribute("Direction", IsNullable = false)]
        public Direction[] Directions { get; set; }
        [XmlArrayItemAttribute("Instruction", IsNullable = false)]
        public InstructionType[] FulfillmentInstructions { get; set; }
        [XmlArrayItemAttribute("Refill", IsNullable = false)]
        public StructuredProductTypeRefill[] Refills { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class StructuredProductTypeProduct
    {
        public CodedDescriptionType ProductName { get; set; }
        [XmlElementAttribute("Strength")]
        public MeasureType[] Strength { get; set; }
        [XmlElementAttribute("Form")]
        public CodedDescriptionType[] Form { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    [XmlRootAttribute(Namespace = "urn:astm-org:CCR", IsNullable = false)]
    public partial class Direction
    {
        public CodedDescriptionType Description { get; set; }
        [XmlElementAttribute("Route")]
        public CodedDescriptionType[] Route { get; set; }
        [XmlElementAttribute("Duration")]
        public DurationType[] Duration { get; set; }
    }
}
