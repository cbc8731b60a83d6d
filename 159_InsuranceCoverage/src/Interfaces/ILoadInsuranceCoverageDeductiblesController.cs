/*
 * Single-method contract that returns deductible coverages for the given
 * MaximumDeductibleConditions.
 */
using InsuranceCoverage.Helper;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces {
    public interface ILoadInsuranceCoverageDeductiblesController {
        InsuranceDeductibleCoverages Execute(MaximumDeductibleConditions deductiblesConditions);
    }
}
