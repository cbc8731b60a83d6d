/*
 * Root of the ERA data section: the sender user id, creation and production dates kept as strings,
 * an integer EobId, payment financial info, payer, payee, and lists of claims and provider-level
 * adjustments.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ERA.Interfaces
{
    public interface IDataModel
    {
        [JsonProperty("etransUserId")]
        string EtransUserId { get; set; }

        [JsonProperty("createDate")]
        string CreateDate { get; set; }

        [JsonProperty("eobId")]
        int EobId { get; set; }

        /// <summary>
        /// Financial info, payer and payee are typed by interface, while the lists use concrete
        /// Models classes.
        /// </summary>
        [JsonProperty("financialInfo")]
        IFinancialInfoModel FinancialInfo { get; set; }

        [JsonProperty("payerVersionNumber")]
        string PayerVersionNumber { get; set; }

        [JsonProperty("productionDate")]
        string ProductionDate { get; set; }

        [JsonProperty("payer")]
        IPayerModel Payer { get; set; }

        [JsonProperty("payee")]
        IPayeeModel Payee { get; set; }

        [JsonProperty("claimInfo")]
        List<Models.ClaimInfoModel> ClaimInfo { get; set; }

        [JsonProperty("providerAdjustment")]
        List<Models.ProviderAdjustmentModel> ProviderAdjustment { get; set; }   
    }
}
