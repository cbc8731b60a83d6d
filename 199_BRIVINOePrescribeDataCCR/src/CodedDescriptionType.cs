namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;

    // CCR coded text, date/time and measured-value types.
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class CodedDescriptionType
    {
        public string Text { get; set; }
        [XmlElementAttribute("Code")]
        public CodeType[] Code { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class CodeType
    {
        public string Value { get; set; }
        public string CodingSystem { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class DateTimeType
    {
        public CodedDescriptionType Type { get; set; }
        public string ExactDateTime { get; set; }
        public CodedDescriptionType ApproximateDateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class MeasureType
    {
        public string Value { get; set; }
        public RateTypeUnits Units { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class QuantityType
    {
        public string Value { get; set; }
        public RateTypeUnits Units { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class DurationType
    {
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class RateTypeUnits
    {
        public string Unit { get; set; }
    }

    // Types the generated classes name as members; no caller reads into them.
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class RateType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class FrequencyType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class IntervalType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class DoseCalculationType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class IndicationType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class CurrentHealthStatusType { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class IDTypeSignature { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class InternalCCRLink { }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class Location { }
}
