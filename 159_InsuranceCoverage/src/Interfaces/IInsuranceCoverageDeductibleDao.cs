using Rallato.Persist.Common;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    /// <summary>
    /// Storage for coverage deductible amounts.
    /// </summary>
    public interface IInsuranceCoverageDeductibleDao
    {
        /// <summary>Get the Deductibles</summary>
        /// <param name="connection">the connection object for access to the database</param>
        /// <param name="deductiblesConditions">the conditions to fectch the deductibles by</param>
        InsuranceDeductibleCoverages GetDeductibles(IConnection connection, MaximumDeductibleConditions deductiblesConditions);

        /// <summary>
        /// The conditions decide which plan, network and tracking the added rows belong to.
        /// </summary>
        void AddDeductible(IConnection connection, List<InsPlanCoverageDeductibleAmounts> deductiblesToAdd,
            MaximumDeductibleConditions deductiblesConditions);

        /// <summary>
        /// Deletes exactly the given rows; no conditions are needed.
        /// </summary>
        void DeleteDeductibles(IConnection connection, List<InsPlanCoverageDeductibleAmounts> deductiblesToRemove);

        /// <summary>
        /// Updates the given rows under the same conditions used to read them.
        /// </summary>
        void UpdateDeductible(IConnection connection, List<InsPlanCoverageDeductibleAmounts> deductiblesToUpdate,
            MaximumDeductibleConditions deductiblesConditions);
    }
}
