/*
 * Carries a claim's patient and insured names and ids, including corrected insured values, as
 * JSON-bound strings. It also holds an EobClaimId that is not part of the JSON. No constructor
 * sets defaults, so any omitted key leaves its string null.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class PatientModel : IPatientModel
    {
		[JsonProperty("patientLastName")]
		public string PatientLastName { get; set; }
		
		[JsonProperty("patientFirstName")]
		public string PatientFirstName { get; set; }
		
		[JsonProperty("patientMiddleName")]
		public string PatientMiddleName { get; set; }
		
		[JsonProperty("patientSuffix")]
		public string PatientSuffix { get; set; }
		
		[JsonProperty("patientIdType")]
		public string PatientIdType { get; set; }
		
		[JsonProperty("patientId")]
		public string PatientId { get; set; }
		
		[JsonProperty("insuredLastName")]
		public string InsuredLastName { get; set; }
		
		[JsonProperty("insuredFirstName")]
		public string InsuredFirstName { get; set; }
		
		[JsonProperty("insuredMiddleName")]
		public string InsuredMiddleName { get; set; }
		
		[JsonProperty("insuredSuffix")]
		public string InsuredSuffix { get; set; }
		
		[JsonProperty("insuredIdType")]
		public string InsuredIdType { get; set; }
		
		[JsonProperty("insuredId")]
		public string InsuredId { get; set; }
		
		[JsonProperty("correctedInsuredLastName")]
		public string CorrectedInsuredLastName { get; set; }
		
		[JsonProperty("correctedInsuredFirstName")]
		public string CorrectedInsuredFirstName { get; set; }
		
		[JsonProperty("correctedInsuredMiddleName")]
		public string CorrectedInsuredMiddleName { get; set; }
		
		[JsonProperty("correctedInsuredSuffix")]
		public string CorrectedInsuredSuffix { get; set; }
		
		[JsonProperty("correctedInsuredId")]
		public string CorrectedInsuredId { get; set; }

		/// <summary>
		/// The attribute keeps this out of JSON both ways, so it is 0 after parsing until other
		/// code sets it. ERA_Processor skips the per-claim page while it is 0.
		/// </summary>
		[JsonIgnore]
		public int EobClaimId { get; set; }

		/// <summary>
		/// Copies the seventeen JSON-bound strings onto the target but not EobClaimId, so the
		/// target keeps its own saved-row id. A later assignment on either object leaves the other
		/// unchanged.
		/// </summary>
		public void CopyTo(IPatientModel copyToPatient)
		{
			copyToPatient.PatientLastName = this.PatientLastName;
			copyToPatient.PatientFirstName = this.PatientFirstName;
			copyToPatient.PatientMiddleName = this.PatientMiddleName;
			copyToPatient.PatientSuffix = this.PatientSuffix;
			copyToPatient.PatientIdType = this.PatientIdType;
			copyToPatient.PatientId = this.PatientId;
			copyToPatient.InsuredLastName = this.InsuredLastName;
			copyToPatient.InsuredFirstName = this.InsuredFirstName;
			copyToPatient.InsuredMiddleName = this.InsuredMiddleName;
			copyToPatient.InsuredSuffix = this.InsuredSuffix;
			copyToPatient.InsuredIdType = this.InsuredIdType;
			copyToPatient.InsuredId = this.InsuredId;
			copyToPatient.CorrectedInsuredLastName = this.CorrectedInsuredLastName;
			copyToPatient.CorrectedInsuredFirstName = this.CorrectedInsuredFirstName;
			copyToPatient.CorrectedInsuredMiddleName = this.CorrectedInsuredMiddleName;
			copyToPatient.CorrectedInsuredSuffix = this.CorrectedInsuredSuffix;
			copyToPatient.CorrectedInsuredId = this.CorrectedInsuredId;
		}

	}
}
