/*
 * Describes a postal address of five string fields. Newtonsoft JsonProperty binds each one to a
 * camelCase JSON name such as streetAddress1 or zipCode.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace ERA.Interfaces
{
    public interface IAddressModel
    {
        [JsonProperty(PropertyName = "streetAddress1")]
        string StreetAddress1 { get; set; }
        [JsonProperty(PropertyName = "streetAddress2")]
        string StreetAddress2 { get; set; }
        [JsonProperty(PropertyName = "city")]
        string City { get; set; }
        [JsonProperty(PropertyName = "state")]
        string State { get; set; }
        [JsonProperty(PropertyName = "zipCode")]
        string ZipCode { get; set; }

    }
}
