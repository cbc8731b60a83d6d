using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    /// <summary>
    /// Pairs a reference number with its qualifier; used for claim, payer, payee and service line
    /// ids.
    /// </summary>
    public class ReferenceIdModel : IReferenceIdModel
    {
        /// <summary>
        /// unique claim identifier
        /// </summary>
        [JsonProperty("refId")]
        public string RefId { get; set; }

        /// <summary>
        /// Claim Identifier number Qualifier
        /// </summary>
        [JsonProperty("refIdType")]
        public string RefIdType { get; set; }

        /// <summary>
        /// Both values start empty so a missing qualifier or id is never null.
        /// </summary>
        public ReferenceIdModel()
        {
            RefId = "";
            RefIdType = "";
        }
    }
}
