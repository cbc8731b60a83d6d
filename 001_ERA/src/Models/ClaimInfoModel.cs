/*
 * Models one claim of the batch as JSON-bound properties and adds three helpers that total
 * payments and adjustments. The constructor creates the Patient and every list, and ParseJson
 * ignores JSON nulls, so these stay non-null after parsing. That lets the helpers and the
 * document-center loop iterate without null checks. The totals cover both the claim-level
 * adjustment groups and those nested under each service line.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class ClaimInfoModel : IClaimInfoModel
    {
        public ClaimInfoModel()
        {
            this.ServiceInfo = new List<ServiceInfoModel>();
			this.ClaimAdjustments = new List<ClaimAdjustmentsModel>();
			Patient = new PatientModel();
			this.ClaimAndProviderIds = new List<ReferenceIdModel>();
			this.ClaimDates = new List<DateTypeModel>();
			this.ClaimOfficeContactInfos = new List<ContactInfoModel>();
			this.ClaimSupplementalInformationAmounts = new List<SupplementalInformationAmountModel>();
			this.ClaimSupplementalInformationQuantities = new List<SupplementalInformationQuantityModel>();
			
		}

		/// <summary>
		/// Sums PaymentAmount over the service lines, apart from ClaimPaymentAmount, and gives 0
		/// when there are no lines. E.g. lines paying 40.00 and 25.50 give 65.50, subject to double
		/// rounding.
		/// </summary>
		internal double GetPaymentTotal()
        {
			double result = 0;
			foreach (ServiceInfoModel model in ServiceInfo)
			{
				result += model.PaymentAmount;
			}
			return result;
		}
		
		/// <summary>
		/// Adds every detail amount in the claim-level groups and then in each service line's
		/// groups, keeping the signs as given. E.g. claim-level details of 10 and 5 plus a
		/// service-line detail of 2.5 give 17.5.
		/// </summary>
		internal double GetAdjustmentTotal()
        {
			double result = 0;
            foreach (ClaimAdjustmentsModel claimAdjustmentsModel in ClaimAdjustments)
            {
                foreach (ClaimAdjustmentDetailModel claimAdjustmentDetailModel in claimAdjustmentsModel.ClaimAdjustmentDetailList)
                {
					result += claimAdjustmentDetailModel.ClaimAdjustmentAmount;
                }
            }

            foreach (ServiceInfoModel serviceInfo in ServiceInfo)
            {
				foreach (ClaimAdjustmentsModel claimAdjustmentsModel in serviceInfo.ClaimAdjustments)
                {
					foreach (ClaimAdjustmentDetailModel claimAdjustmentDetailModel in claimAdjustmentsModel.ClaimAdjustmentDetailList)
					{
						result += claimAdjustmentDetailModel.ClaimAdjustmentAmount;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns 1 as soon as the claim or any service line has at least one adjustment group,
		/// else 0. A group with an empty detail list still counts.
		/// </summary>
		internal byte HasAdjustments()
        {
			if (ClaimAdjustments.Count > 0)
				return 1;

			foreach (ServiceInfoModel serviceInfo in ServiceInfo)
            {
				if (serviceInfo.ClaimAdjustments.Count > 0)
					return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// The attribute binds this property to the key etransClaimControlNo, whatever the
		/// property's casing.
		/// </summary>
		[JsonProperty("etransClaimControlNo")]
        public string eTransClaimControlNo { get; set; }

		[JsonProperty("serviceInfo")]
		public List<ServiceInfoModel> ServiceInfo { get; set; }
		
		/// <summary>
		/// ERA_Processor passes this to GetRallatoPatientId to find the patient who receives this
		/// claim's page.
		/// </summary>
		[JsonProperty("pmsClaimId")]
		public string PmsClaimId { get; set; }
		
		[JsonProperty("claimStatusCode")]
		public string ClaimStatusCode { get; set; }
		
		[JsonProperty("claimStatusCodeDescription")]
		public string ClaimStatusCodeDescription { get; set; }
		
		[JsonProperty("billedAmount")]
		public double BilledAmount { get; set; }
		
		[JsonProperty("claimPaymentAmount")]
		public double ClaimPaymentAmount { get; set; }
		
		[JsonProperty("patientResponsibilityAmount")]
		public double PatientResponsibilityAmount { get; set; }
		
		[JsonProperty("claimFilingIndicatorCode")]
		public string ClaimFilingIndicatorCode { get; set; }
		
		[JsonProperty("claimFilingIndicatorDescription")]
		public string ClaimFilingIndicatorDescription { get; set; }
		
		[JsonProperty("payerClaimControlNumber")]
		public string PayerClaimControlNumber { get; set; }

        [JsonProperty("facilityCode")]
        public string FacilityCode { get; set; }

		[JsonProperty("claimAdjustments")]
		public List<ClaimAdjustmentsModel> ClaimAdjustments { get; set; }

		/// <summary>
		/// Besides its JSON fields, Patient carries EobClaimId, which ERA_Processor reads to decide
		/// whether this claim gets its own page.
		/// </summary>
		[JsonProperty("patient")]
		public PatientModel Patient { get; set; }
		
		
		[JsonProperty("renderingProviderLastName")]
		public string RenderingProviderLastName { get; set; }
		
		[JsonProperty("renderingProviderFirstName")]
		public string RenderingProviderFirstName { get; set; }
		
		[JsonProperty("renderingProviderMiddleName")]
		public string RenderingProviderMiddleName { get; set; }
		
		[JsonProperty("renderingProviderSuffix")]
		public string RenderingProviderSuffix { get; set; }
		
		[JsonProperty("renderingProviderIdType")]
		public string RenderingProviderIdType { get; set; }
		
		[JsonProperty("renderingProviderId")]
		public string RenderingProviderId { get; set; }

		[JsonProperty("crossoverCarrierName")]
		public string CrossoverCarrierName { get; set; }

		[JsonProperty("crossoverCarrierIdCodeType")]
		public string CrossoverCarrierIdCodeType { get; set; }

		[JsonProperty("crossoverCarrierId")]
		public string CrossoverCarrierId { get; set; }

		[JsonProperty("priorityPayerName")]
		public string PriorityPayerName { get; set; }

		[JsonProperty("priorityPayerIdCodeType")]
		public string PriorityPayerIdCodeType { get; set; }

		[JsonProperty("priorityPayerId")]
		public string PriorityPayerId { get; set; }

		[JsonProperty("claimAndProviderIds")]
		public List<ReferenceIdModel> ClaimAndProviderIds { get; set; }

		[JsonProperty("claimDates")]
		public List<DateTypeModel> ClaimDates { get; set; }

		[JsonProperty("claimOfficeContactInfos")]
		public List<ContactInfoModel> ClaimOfficeContactInfos { get; set; }

		[JsonProperty("claimSupplementalInformationAmounts")]
		public List<SupplementalInformationAmountModel> ClaimSupplementalInformationAmounts { get; set; }

		[JsonProperty("claimSupplementalInformationQuantities")]
		public List<SupplementalInformationQuantityModel> ClaimSupplementalInformationQuantities { get; set; }
	}
}
