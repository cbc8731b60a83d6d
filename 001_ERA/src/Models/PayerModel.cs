using System.Collections.Generic;
using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    /// <summary>
    /// Payer section of an ERA. Address and contact are typed as interfaces, so deserializing them
    /// needs a converter or a preset concrete instance.
    /// </summary>
    public class PayerModel : IPayerModel
    {
        /// <summary>
        /// Payer name
        /// </summary>
        [JsonProperty("payerName")]
        public string PayerName { get; set; }

        /// <summary>
        /// payer national plan id
        /// </summary>
        [JsonProperty("payerNationalPlanId")]
        public string PayerNationalPlanId { get; set; }

        /// <summary>
        /// Payer address model
        /// </summary>
        [JsonProperty("payerAddress")]
        public IAddressModel PayerAddress { get; set; }

        /// <summary>
        /// Additional payer reference numbers.
        /// </summary>
        [JsonProperty("refIdNumbers")]
        public List<ReferenceIdModel> RefIdNumbers { get; set; }

        /// <summary>
        /// payer contact info
        /// </summary>
        [JsonProperty("payerContactInfo")]
        public IContactInfoModel PayerContactInfo { get; set; }

        /// <summary>
        /// The matching InsuranceCarrier tag_id
        /// Will be set only if the EDI Insurance Carrier tag_id is found and named
        /// otherwise 0
        /// </summary>
        [JsonIgnore]
        public int InsuranceId { get; set; }

        /// <summary>
        /// Concrete instances are assigned here so the interface-typed properties have something to
        /// populate before any JSON is read.
        /// </summary>
        public PayerModel()
        {
            PayerAddress = new AddressModel();
            RefIdNumbers = new List<ReferenceIdModel>();
            PayerContactInfo = new ContactInfoModel();
        }
    }
}
