/*
 * Describes one tooth entry of a service line: a tooth code and up to five surface codes, all
 * strings under JSON wire names. CopyTo overwrites all six fields on an existing target. Because
 * strings are immutable, the copy does not change when the source is later reassigned.
 */
using ClaimsApi.Interface;
using Newtonsoft.Json;

namespace ClaimsApi.Dto
{
    public class ToothInformationListItemDto : IToothInformationListItemDto
    {
        [JsonProperty("toothCode")]
        public string ToothCode { get; set; }
        [JsonProperty("toothSurface1")]
        public string ToothSurface1 { get; set; }
        [JsonProperty("toothSurface2")]
        public string ToothSurface2 { get; set; }
        [JsonProperty("toothSurface3")]
        public string ToothSurface3 { get; set; }
        [JsonProperty("toothSurface4")]
        public string ToothSurface4 { get; set; }
        [JsonProperty("toothSurface5")]
        public string ToothSurface5 { get; set; }

        /// <summary>
        /// The target must be non-null, because every assignment writes to it.
        /// </summary>
        public void CopyTo(ToothInformationListItemDto copyToTooth)
        {
            copyToTooth.ToothCode = this.ToothCode;
            copyToTooth.ToothSurface1 = this.ToothSurface1;
            copyToTooth.ToothSurface2 = this.ToothSurface2;
            copyToTooth.ToothSurface3 = this.ToothSurface3;
            copyToTooth.ToothSurface4 = this.ToothSurface4;
            copyToTooth.ToothSurface5 = this.ToothSurface5;
        }
    }
}
