/*
 * Holds the payee section of an ERA as a JSON-mapped object: a name, an identification qualifier
 * and number, an address and any additional reference ids.
 */
using System.Collections.Generic;
using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    public class PayeeModel : IPayeeModel
    {
        /// <summary>
        /// Payee Name
        /// </summary>
        [JsonProperty("payeeName")]
        public string PayeeName { get; set; }

        /// <summary>
        /// Identification Code Qualifier
        /// </summary>
        [JsonProperty("idCodeQualifier")]
        public string IdCodeQualifier { get; set; }

        /// <summary>
        /// Payee Identifier
        /// </summary>
        [JsonProperty("payeeIdNumber")]
        public string PayeeIdNumber { get; set; }

        /// <summary>
        /// Payee Address
        /// </summary>
        [JsonProperty("payeeAddress")]
        public AddressModel PayeeAddress { get; set; }

        /// <summary>
        /// additional identification
        /// </summary>
        [JsonProperty("additionalPayeeIds")]
        public List<ReferenceIdModel> AdditionalPayeeIds { get; set; }

        /// <summary>
        /// Creates the address and an empty id list up front, so code reading a new payee never
        /// meets a null address or list; the three strings stay null until set.
        /// </summary>
        public PayeeModel()
        {
            PayeeAddress = new AddressModel();
            AdditionalPayeeIds = new List<ReferenceIdModel>();
        }
    }
}
