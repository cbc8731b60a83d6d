/*
 * Holds deductible rows in current-year and previous-year lists; the constructor creates both
 * lists empty, so callers can add rows without null checks.
 */
using System.Collections.Generic;
using InsuranceCoverage.Helper;

namespace InsuranceCoverage.Models
{
    public class InsuranceDeductibleCoverages
    {
        public List<InsPlanCoverageDeductibleAmounts> CurrentYearDeductibles { get; set; }
        public List<InsPlanCoverageDeductibleAmounts> PreviousYearDeductibles { get; set; }

        public InsuranceDeductibleCoverages()
        {
            CurrentYearDeductibles = new List<InsPlanCoverageDeductibleAmounts>();
            PreviousYearDeductibles = new List<InsPlanCoverageDeductibleAmounts>();
        }
    }
}
