/*
 * Declares a person or organisation entity with name parts, birth date, gender, and id code and
 * qualifier, all under camel-case JSON names, plus an IsPerson flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Interface
{
    public interface IEntityInfoDto
    {
        //These properties are not sent to the server
        int PatientId { get; set; }
        [JsonProperty("dateOfBirth")]
        string DateOfBirth { get; set; }

        [JsonProperty("firstName")]
        string FirstName { get; set; }

        [JsonProperty("genderCd")]
        string GenderCd { get; set; }

        [JsonProperty("idCode")]
        string IdCode { get; set; }

        [JsonProperty("idCodeQualifier")]
        string IdCodeQualifier { get; set; }

        /// <summary>
        /// Being a bool, this is written as JSON true or false, not as a code string like genderCd.
        /// </summary>
        [JsonProperty("isPerson")]
        bool IsPerson { get; set; }

        [JsonProperty("lastOrgName")]
        string LastOrgName { get; set; }

        [JsonProperty("middleName")]
        string MiddleName { get; set; }

        [JsonProperty("nameSuffix")]
        string NameSuffix { get; set; }
    }
}
