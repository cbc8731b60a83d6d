/*
 * Lane setup payload carrying lane ID, description, terminal ID, activation code and market code
 * under camel-case element names. Only description is marked as optional. No checks are made here;
 * every value is passed through as the caller sets it.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.RequestModels
{
    public class CloudLaneRequest
    {
        #region Public Properties

        [DataMember(Name = "laneId")]
        [XmlElement(ElementName = "laneId")]
        public int LaneId { get; set; }
        [DataMember(Name = "description", IsRequired = false)]
        [XmlElement(ElementName = "description")]
        public string Description { get; set; }
        [DataMember(Name = "terminalId")]
        [XmlElement(ElementName = "terminalId")]
        public string TerminalId { get; set; }
        [DataMember(Name = "activationCode")]
        [XmlElement(ElementName = "activationCode")]
        public string ActivationCode { get; set; }
        [DataMember(Name = "marketCode")]
        [XmlElement(ElementName = "marketCode")]
        public MarketCode MarketCode { get; set; }

        #endregion
    }
}
