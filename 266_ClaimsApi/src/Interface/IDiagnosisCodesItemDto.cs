/*
 * Declares one diagnosis code with its qualifier, named diagnosisCode and diagnosisCodeQual in
 * JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Interface
{
    public interface IDiagnosisCodesItemDto
    {
        [JsonProperty("diagnosisCode")]
        string DiagnosisCode { get; set; }
        
        [JsonProperty("diagnosisCodeQual")]
        string DiagnosisCodeQual { get; set; }
    }
}
