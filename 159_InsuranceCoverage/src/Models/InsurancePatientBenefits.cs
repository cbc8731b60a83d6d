/*
 * Groups one patient's dental maximums and deductibles by insurance position, with at most one
 * entry per position in each dictionary.
 */
using System.Collections.Generic;
using Rallato.Common.Insurance;

namespace InsuranceCoverage.Models
{
  public class InsurancePatientBenefits
  {
    public int Patid { get; set; }

    public Dictionary<EInsurancePosition, InsuranceMaximumCoverages> DentalMaximums { get; } = new Dictionary<EInsurancePosition, InsuranceMaximumCoverages>();

    public Dictionary<EInsurancePosition, InsuranceDeductibleCoverages> DentalDeductibles { get; } = new Dictionary<EInsurancePosition, InsuranceDeductibleCoverages>();

    public InsurancePatientBenefits()
    {
      Patid = 0;
      // Assigns fresh empty dictionaries to the get-only properties, so a new instance starts with
      // Patid at zero and both dictionaries empty.
      this.DentalDeductibles = new Dictionary<EInsurancePosition, InsuranceDeductibleCoverages>();
      this.DentalMaximums = new Dictionary<EInsurancePosition, InsuranceMaximumCoverages>();
    }
  }
}
