/*
 * Declares a contact with a name and three numbered communication slots. Each slot pairs a number
 * with the qualifier of the same suffix, such as communicationNumber1 with communicationQualifier1
 * in JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Interface
{
    public interface IContactInformationDto
    {
        [JsonProperty("communicationNumber1")]
        string CommunicationNumber1 { get; set; }

        [JsonProperty("communicationNumber2")]
        string CommunicationNumber2 { get; set; }

        [JsonProperty("communicationNumber3")]
        string CommunicationNumber3 { get; set; }

        [JsonProperty("communicationQualifier1")]
        string CommunicationQualifier1 { get; set; }

        [JsonProperty("communicationQualifier2")]
        string CommunicationQualifier2 { get; set; }

        [JsonProperty("communicationQualifier3")]
        string CommunicationQualifier3 { get; set; }

        [JsonProperty("name")]
        string Name { get; set; }
    }
}
