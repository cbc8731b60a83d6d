/*
 * Describes a person or organisation by name parts, birth date, gender and an identifier with its
 * qualifier, plus a PatientId that has no JSON attribute. The empty test and the copy both leave
 * PatientId out, so code that needs the id must carry it separately.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class EntityInfoDto : IEntityInfoDto
    {
        public int PatientId { get; set; }
        [JsonProperty("dateOfBirth")]
        public string DateOfBirth { get; set; }
        [JsonProperty("firstName")]
        public string FirstName { get; set; }
        [JsonProperty("genderCd")]
        public string GenderCd { get; set; }
        [JsonProperty("idCode")]
        public string IdCode { get; set; }
        [JsonProperty("idCodeQualifier")]
        public string IdCodeQualifier { get; set; }
        /// <summary>
        /// A bool always has a value, so IsPerson plays no part in the empty test.
        /// </summary>
        [JsonProperty("isPerson")]
        public bool IsPerson { get; set; }
        [JsonProperty("lastOrgName")]
        public string LastOrgName { get; set; }
        [JsonProperty("middleName")]
        public string MiddleName { get; set; }
        [JsonProperty("nameSuffix")]
        public string NameSuffix { get; set; }

        /// <summary>
        /// True only when all eight strings are null or ""; an entity with just LastOrgName set,
        /// for example, is not empty.
        /// </summary>
        public bool IsEntityInfoDtoEmpty()
        {
            return (string.IsNullOrEmpty(this.DateOfBirth) &&
                    string.IsNullOrEmpty(this.FirstName) &&
                    string.IsNullOrEmpty(this.GenderCd) &&
                    string.IsNullOrEmpty(this.IdCode) &&
                    string.IsNullOrEmpty(this.IdCodeQualifier) &&
                    string.IsNullOrEmpty(this.MiddleName) &&
                    string.IsNullOrEmpty(this.LastOrgName) &&
                    string.IsNullOrEmpty(this.NameSuffix));
        }

        /// <summary>
        /// Copies the eight strings and IsPerson onto a non-null target, nulls included.
        /// </summary>
        public void CopyTo(EntityInfoDto copyToEntity)
        {
            copyToEntity.DateOfBirth = this.DateOfBirth;
            copyToEntity.FirstName = this.FirstName;
            copyToEntity.GenderCd = this.GenderCd;
            copyToEntity.IdCode = this.IdCode;
            copyToEntity.IdCodeQualifier = this.IdCodeQualifier;
            copyToEntity.IsPerson = this.IsPerson;
            copyToEntity.LastOrgName = this.LastOrgName;
            copyToEntity.MiddleName = this.MiddleName;
            copyToEntity.NameSuffix = this.NameSuffix;
        }
    }
}
