/*
 * Holds a payor id and carrier name, with payor as the XML root element name.
 */
using System.Xml.Serialization;

namespace DxConnectApi.Data {
    [XmlRoot("payor")]
    public struct EligibilityPayor {
        public string id;
        public string carrier_name;
    }
}
