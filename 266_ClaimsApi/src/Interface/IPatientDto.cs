/*
 * Declares the patient part of a claim as settable members. Each member is bound to a camelCase
 * JSON key by a Newtonsoft JsonProperty attribute. The address and the name details are held in
 * nested AddressDto and EntityInfoDto objects.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;

namespace ClaimsApi.Interface
{
    public interface IPatientDto
    {
        [JsonProperty("insurancePolicyGroupNbr")]
        string InsurancePolicyGroupNbr { get; set; }

        [JsonProperty("memberIdNbr")]
        string MemberIdNbr { get; set; }

        [JsonProperty("patientAddress")]
        AddressDto PatientAddress { get; set; }

        [JsonProperty("patientInfo")]
        EntityInfoDto PatientInfo { get; set; }

        [JsonProperty("propCasualtyNbr")]
        string PropCasualtyNbr { get; set; }

        [JsonProperty("socSecNbr")]
        string SocSecNbr { get; set; }

        [JsonProperty("subscriberRelCd")]
        string SubscriberRelCd { get; set; }
    }
}
