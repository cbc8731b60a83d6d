/*
 * Declares one tooth entry of a service line: a tooth code plus five fixed surface slots, each
 * under its own JSON key. A tooth with more than five surfaces does not fit in one entry.
 */
using Newtonsoft.Json;

namespace ClaimsApi.Interface
{
    public interface IToothInformationListItemDto
    {
        [JsonProperty("toothCode")]
        string ToothCode { get; set; }

        [JsonProperty("toothSurface1")]
        string ToothSurface1 { get; set; }

        [JsonProperty("toothSurface2")]
        string ToothSurface2 { get; set; }

        [JsonProperty("toothSurface3")]
        string ToothSurface3 { get; set; }

        [JsonProperty("toothSurface4")]
        string ToothSurface4 { get; set; }

        [JsonProperty("toothSurface5")]
        string ToothSurface5 { get; set; }
    }
}
