/*
 * Contract for a guarantor's insurance estimate, with a flag for excluding pending-claim patient
 * portions, plus PendingBilled, outstanding medical claims, and Initialize/UnInitialize calls.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements
{
    public interface IInsuranceEstimator
    {
        decimal GetInsuranceEstimate(int guarantorId, bool excludeEstimatedPatientPortionForProceduresWithClaimsPending);
		decimal PendingBilled { get; }
        bool HasOutstandingMedicalClaims { get; }
        void Initialize();
        void UnInitialize();
    }
}
