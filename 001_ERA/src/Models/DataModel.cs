/*
 * Holds the batch itself: its identifiers, payment details, payer, payee, claims and provider
 * adjustments. The constructor creates concrete objects for the interface-typed FinancialInfo,
 * Payer and Payee. Json.NET fills these in place, since it cannot create an interface on its own,
 * and both lists start empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class DataModel : IDataModel
    {
        public DataModel()
        {
			FinancialInfo = new FinancialInfoModel();
			Payer = new PayerModel();
			Payee = new PayeeModel();
			ClaimInfo = new List<ClaimInfoModel>();
			ProviderAdjustment = new List<ProviderAdjustmentModel>();
		}

		[JsonProperty("etransUserId")]
		public string EtransUserId { get; set; }

		[JsonProperty("createDate")]
		public string CreateDate { get; set; }

		/// <summary>
		/// ERA_Processor uses EobId for the duplicate check and as the key of the raw save.
		/// </summary>
		[JsonProperty("eobId")]
		public int EobId { get; set; }

		[JsonProperty("financialInfo")]
		public IFinancialInfoModel FinancialInfo { get; set; }
		
		[JsonProperty("payerVersionNumber")]
		public string PayerVersionNumber { get; set; }
		
		[JsonProperty("productionDate")]
		public string ProductionDate { get; set; }

		[JsonProperty("payer")]
		public IPayerModel Payer { get; set; }

		[JsonProperty("payee")]
		public IPayeeModel Payee { get; set; }

		[JsonProperty("claimInfo")]
		public List <ClaimInfoModel> ClaimInfo { get; set; }

		[JsonProperty("providerAdjustment")]
		public List <ProviderAdjustmentModel> ProviderAdjustment { get; set; }

	}
}
