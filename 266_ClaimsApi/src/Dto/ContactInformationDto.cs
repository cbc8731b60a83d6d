/*
 * Holds a contact name and up to three communication numbers, each paired with the qualifier of
 * the same index, all as JSON-mapped strings.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class ContactInformationDto : IContactInformationDto
    {
        /// <summary>
        /// Number N pairs with CommunicationQualifierN; nothing here checks that one is set only
        /// together with the other.
        /// </summary>
        [JsonProperty("communicationNumber1")]
        public string CommunicationNumber1 { get; set; }
        [JsonProperty("communicationNumber2")]
        public string CommunicationNumber2 { get; set; }
        [JsonProperty("communicationNumber3")]
        public string CommunicationNumber3 { get; set; }
        [JsonProperty("communicationQualifier1")]
        public string CommunicationQualifier1 { get; set; }
        [JsonProperty("communicationQualifier2")]
        public string CommunicationQualifier2 { get; set; }
        [JsonProperty("communicationQualifier3")]
        public string CommunicationQualifier3 { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Internal, so only code in the same assembly can call it; it overwrites all seven values
        /// on a non-null target, nulls included.
        /// </summary>
        internal void CopyTo(ContactInformationDto copyToContact)
        {
            copyToContact.CommunicationNumber1 = this.CommunicationNumber1;
            copyToContact.CommunicationNumber2 = this.CommunicationNumber2;
            copyToContact.CommunicationNumber3 = this.CommunicationNumber3;
            copyToContact.CommunicationQualifier1 = this.CommunicationQualifier1;
            copyToContact.CommunicationQualifier2 = this.CommunicationQualifier2;
            copyToContact.CommunicationQualifier3 = this.CommunicationQualifier3;
            copyToContact.Name = this.Name;
        }
    }
}
