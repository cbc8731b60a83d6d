/*
 * Contact record holding a name and up to three communication numbers, each paired with its
 * qualifier in numbered slots 1 to 3 and mapped to the matching JSON key.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IContactInfoModel
    {
        [JsonProperty("contactName")]
        string ContactName { get; set; }

        [JsonProperty("communicationNumberQualifier1")]
        string CommunicationNumberQualifier1 { get; set; }

        [JsonProperty("communicationNumber1")]
        string CommunicationNumber1 { get; set; }

        [JsonProperty("communicationNumberQualifier2")]
        string CommunicationNumberQualifier2 { get; set; }

        [JsonProperty("communicationNumber2")]
        string CommunicationNumber2 { get; set; }

        [JsonProperty("communicationNumberQualifier3")]
        string CommunicationNumberQualifier3 { get; set; }

        [JsonProperty("communicationNumber3")]
        string CommunicationNumber3 { get; set; }

        /// <summary>
        /// CopyTo writes into an instance the caller supplies, typed by the interface, rather than
        /// returning a new one.
        /// </summary>
        void CopyTo(IContactInfoModel contactCopy);
    }
}
