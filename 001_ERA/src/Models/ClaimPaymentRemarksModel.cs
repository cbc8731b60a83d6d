/*
 * Holds one payment remark: a qualifier, a remark code with its description, and a service id. The
 * constructor sets the strings to empty and ServiceId to 0, so omitted keys read as those values.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	
	public class ClaimPaymentRemarksModel : IClaimPaymentRemarksModel
    {
		public ClaimPaymentRemarksModel()
		{
			RemarkCodesQualifier = "";
			ServiceId = 0;
			ClaimPaymentRemarkCode = "";
			RemarkCodeDescription = "";
		}

		[JsonProperty("remarkCodesQualifier")]
		public string RemarkCodesQualifier { get; set; }
		
		[JsonProperty("serviceId")]
		public int ServiceId { get; set; }
		
		[JsonProperty("claimPaymentRemarkCode")]
		public string ClaimPaymentRemarkCode { get; set; }
		
		[JsonProperty("remarkCodeDescription")]
		public string RemarkCodeDescription { get; set; }
	}
}
