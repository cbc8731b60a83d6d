/*
 * Pairs one diagnosis code with its qualifier as two JSON-mapped strings, with no validation or
 * behaviour.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class DiagnosisCodesItemDto : IDiagnosisCodesItemDto
    {
        [JsonProperty("diagnosisCode")]
        public string DiagnosisCode { get; set; }
        [JsonProperty("diagnosisCodeQual")]
        public string DiagnosisCodeQual { get; set; }
    }
}
