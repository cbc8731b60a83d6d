/*
 * Defines two plain data holders with no logic: Batch keeps three host-side values as strings, and
 * Terminal keeps a terminal identifier and a set of integer codes. Every property carries an XML
 * element name and a data member name, and these external names, not the C# property names, set
 * what XmlSerializer writes.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Converters;

namespace Brivino.TriPos.Api.Express
{
    /// <summary>
    /// All three values, the amount included, are strings, so no number format or culture is
    /// applied when they are serialized.
    /// </summary>
    public class Batch
    {
        [DataMember(Name = "HostBatchID")]
        [XmlElement("HostBatchID")]
        public string HostBatchID { get; set; }

        [DataMember(Name = "HostItemID")]
        [XmlElement("HostItemID")]
        public string HostItemID { get; set; }

        [DataMember(Name = "HostBatchAmount")]
        [XmlElement("HostBatchAmount")]
        public string HostBatchAmount { get; set; }
    }
    /// <summary>
    /// Unlike Batch, each property here also asks Newtonsoft.Json to skip null values.
    /// </summary>
    public class Terminal
    {
        /// <summary>
        /// The XML element is TerminalID even though the property is TerminalId, so renaming the
        /// property does not change the XML name.
        /// </summary>
        [DataMember(Name = "TerminalID")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("TerminalID")]
        public string TerminalId { get; set; }

        /// <summary>
        /// The property LaneId is written as LaneNumber in XML.
        /// </summary>
        [DataMember(Name = "LaneNumber")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("LaneNumber")]
        public int LaneId { get; set; }

        /// <summary>
        /// This and the other codes are int and can never be null, so the null-skipping setting
        /// never drops them and an unset code is written as 0.
        /// </summary>
        [DataMember(Name = "CardPresentCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("CardPresentCode")]
        public int CardPresentCode { get; set; }

        [DataMember(Name = "CardholderPresentCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("CardholderPresentCode")]
        public int CardholderPresentCode { get; set; }

        [DataMember(Name = "CardInputCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("CardInputCode")]
        public int CardInputCode { get; set; }

        [DataMember(Name = "TerminalCapabilityCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("TerminalCapabilityCode")]
        public int TerminalCapabilityCode { get; set; }

        [DataMember(Name = "TerminalEnvironmentCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("TerminalEnvironmentCode")]
        public int TerminalEnvironmentCode { get; set; }

        [DataMember(Name = "MotoECICode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("MotoECICode")]
        public int MotoECICode { get; set; }

        [DataMember(Name = "CVVPresenceCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("CVVPresenceCode")]
        public int CVVPresenceCode { get; set; }
    }
}
