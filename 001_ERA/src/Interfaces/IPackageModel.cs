/*
 * Outer envelope: a service data type string plus the concrete DataModel that holds the ERA
 * content.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IPackageModel
    {
        [JsonProperty("serviceDataType")]
        string ServiceDataType { get; set; }

        [JsonProperty("data")]
        Models.DataModel Data { get; set; }      
    }
}
