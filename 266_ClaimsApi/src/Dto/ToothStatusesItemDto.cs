/*
 * Pairs a tooth number with a tooth status code, both plain strings under JSON wire names.
 */
using ClaimsApi.Interface;
using Newtonsoft.Json;

namespace ClaimsApi.Dto
{
    public class ToothStatusesItemDto : IToothStatusesItemDto
    {
        [JsonProperty("toothNumber")]
        public string ToothNumber { get; set; }
        [JsonProperty("toothStatusCd")]
        public string ToothStatusCd { get; set; }
    }
}
