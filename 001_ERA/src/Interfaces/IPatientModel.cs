/*
 * Patient and insured identity for one claim: name parts, id type and id for both the patient and
 * the insured, plus corrected insured name and id fields, all strings mapped to JSON keys.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IPatientModel
    {
        [JsonProperty("patientLastName")]
        string PatientLastName { get; set; }

        [JsonProperty("patientFirstName")]
        string PatientFirstName { get; set; }

        [JsonProperty("patientMiddleName")]
        string PatientMiddleName { get; set; }

        [JsonProperty("patientSuffix")]
        string PatientSuffix { get; set; }

        [JsonProperty("patientIdType")]
        string PatientIdType { get; set; }

        [JsonProperty("patientId")]
        string PatientId { get; set; }

        [JsonProperty("insuredLastName")]
        string InsuredLastName { get; set; }

        [JsonProperty("insuredFirstName")]
        string InsuredFirstName { get; set; }

        [JsonProperty("insuredMiddleName")]
        string InsuredMiddleName { get; set; }

        [JsonProperty("insuredSuffix")]
        string InsuredSuffix { get; set; }

        [JsonProperty("insuredIdType")]
        string InsuredIdType { get; set; }

        [JsonProperty("insuredId")]
        string InsuredId { get; set; }

        /// <summary>
        /// The corrected-insured group has no id type member, unlike the patient and insured
        /// groups.
        /// </summary>
        [JsonProperty("correctedInsuredLastName")]
        string CorrectedInsuredLastName { get; set; }

        [JsonProperty("correctedInsuredFirstName")]
        string CorrectedInsuredFirstName { get; set; }

        [JsonProperty("correctedInsuredMiddleName")]
        string CorrectedInsuredMiddleName { get; set; }

        [JsonProperty("correctedInsuredSuffix")]
        string CorrectedInsuredSuffix { get; set; }

        [JsonProperty("correctedInsuredId")]
        string CorrectedInsuredId { get; set; }

        /// <summary>
        /// EobClaimId carries JsonIgnore, so it is neither read from nor written to the payload and
        /// has to be set in code.
        /// </summary>
        [JsonIgnore]
        int EobClaimId { get; set; }

        /// <summary>
        /// CopyTo fills a target typed by the interface.
        /// </summary>
        void CopyTo(IPatientModel copyToPatient);
    }
}
