/*
 * Declares one claim-level tooth status as a tooth number and a status code, both strings.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;

namespace ClaimsApi.Interface
{
    public interface IToothStatusesItemDto
    {
        [JsonProperty("toothNumber")]
        string ToothNumber { get; set; }

        [JsonProperty("toothStatusCd")]
        string ToothStatusCd { get; set; }
    }
}
