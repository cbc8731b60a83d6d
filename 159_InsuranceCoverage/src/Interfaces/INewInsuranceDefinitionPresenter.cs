/*
 * Contract for a dialog that returns a new definition name, given the existing names and whether
 * it is a deductible.
 */
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces {
    public interface INewInsuranceDefinitionPresenter {
        string Show(string sourceName, bool isDeductible, List<string> customDeductibleMaxDefintions);
    }
}
