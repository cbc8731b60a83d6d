/*
 * Holds a patient's policy and identity numbers, subscriber relation code, address and personal
 * details, all JSON-mapped.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class PatientDto : IPatientDto
    {
        [JsonProperty("insurancePolicyGroupNbr")]
        public string InsurancePolicyGroupNbr { get; set; }
        [JsonProperty("memberIdNbr")]
        public string MemberIdNbr { get; set; }
        [JsonProperty("patientAddress")]
        public AddressDto PatientAddress { get; set; }
        [JsonProperty("patientInfo")]
        public EntityInfoDto PatientInfo { get; set; }
        [JsonProperty("propCasualtyNbr")]
        public string PropCasualtyNbr { get; set; }
        [JsonProperty("socSecNbr")]
        public string SocSecNbr { get; set; }
        [JsonProperty("subscriberRelCd")]
        public string SubscriberRelCd { get; set; }

        // Need to allocate the following sub-classes in the Constructor for ClaimApiController
        // to populate them.
        //
        public PatientDto()
        {
            // Both nested objects start with all strings null, so a fresh patient reads as empty
            // through IsAddressDtoEmpty and IsEntityInfoDtoEmpty until filled.
            PatientAddress = new AddressDto();
            PatientInfo = new EntityInfoDto();
        }
    }
}
