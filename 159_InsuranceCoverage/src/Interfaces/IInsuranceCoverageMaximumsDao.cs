/*
 * Fetches maximum coverages matching a MaximumDeductibleConditions filter, and adds, updates or
 * deletes lists of maximum amounts over a caller-supplied connection.
 */
using Rallato.Persist.Common;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceCoverageMaximumsDao
    {
        InsuranceMaximumCoverages GetMaximums(IConnection connection, MaximumDeductibleConditions maximumConditions);

        void AddMaximum(IConnection connection, List<InsPlanCoverageMaximumAmounts> maximumsToAdd,
            MaximumDeductibleConditions maximumConditions);

        /// <summary>
        /// Delete is the only write that takes no conditions.
        /// </summary>
        void DeleteMaximums(IConnection connection, List<InsPlanCoverageMaximumAmounts> maximumsToDelete);

        void UpdateMaximums(IConnection connection, List<InsPlanCoverageMaximumAmounts> maximumsToUpdate,
            MaximumDeductibleConditions maximumConditions);
    }
}
