/*
 * A reference value paired with the string naming its type, mapped to refId and refIdType.
 */
namespace ERA.Interfaces
{
    public interface IReferenceIdModel
    {
        [Newtonsoft.Json.JsonProperty("refId")]
        string RefId { get; set; }

        [Newtonsoft.Json.JsonProperty("refIdType")]
        string RefIdType { get; set; }
    }
}
