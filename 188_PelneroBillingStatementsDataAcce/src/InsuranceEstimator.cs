/*
 * Wraps a native insurance estimator to produce a guarantor's expected insurance payment and
 * pending billed amount. The estimator returns integer amounts in hundredths, which are divided by
 * 100 on return, so 12345 becomes 123.45. Initialize and UnInitialize turn the estimator's DB
 * connection setting on and off through EstimatorSingleton. PendingBilled and
 * HasOutstandingMedicalClaims read fields set by the latest GetInsuranceEstimate call, so they
 * describe only the most recent guarantor.
 */
using System;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Submission;
using InsEstimator;
using System.Runtime.InteropServices;

namespace Pelnero.BillingStatements.DataAccess
{
    public class InsuranceEstimator : IInsuranceEstimator
    {
        private int claimAmount;
        private bool hasOutstandingClaim;
        private const bool REFRESH = true;
        private int pendingBilled;

        #region IInsuranceEstimator Members

        /// <summary>
        /// This native export is called with a null window handle. Its return value is treated as
        /// an outstanding medical amount, and any non-zero value sets HasOutstandingMedicalClaims.
        /// </summary>
        [DllImport("InsEmp.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int INSEMP_CalcMedicalOutstanding(IntPtr hWnd, Int32 guarantorId, int dontCheckDental); 

        public decimal GetInsuranceEstimate(int guarantorId, bool excludeEstimatedPatientPortionForProceduresWithClaimsPending)
        {
            int outstandingMedicalClaims = INSEMP_CalcMedicalOutstanding(IntPtr.Zero, guarantorId, 0);
            HasOutstandingMedicalClaims = outstandingMedicalClaims != 0;
            // In this mode the deductible portion is subtracted from the estimate and
            // pendingBilled is recalculated. In the other branch pendingBilled keeps the value
            // left by the previous call.
            if (excludeEstimatedPatientPortionForProceduresWithClaimsPending)
            {
                // Besides returning the estimate, this call sets pendingBilled and
                // hasOutstandingClaim as side effects, which the branch below depends on.
                claimAmount = CalculateExpectedPaymentFromInsurance2(guarantorId, false);

                if(hasOutstandingClaim)
                {
                    // The second call, with input option 2, overwrites pendingBilled again. If
                    // both estimates are equal and positive, for example 5000 and 5000,
                    // pendingBilled is reset to 0 before the medical outstanding amount is added.
                    // Otherwise that amount is added to the pending value from the second call.
                    int claimAmount2 = CalculateExpectedPaymentFromInsurance2(guarantorId, true);
                    if (claimAmount2 > 0 && claimAmount2 == claimAmount)
                        pendingBilled = 0;
                    pendingBilled += outstandingMedicalClaims;
                }
                else
                    pendingBilled = 0;
            }
            else
            {
                claimAmount = CalculateExpectedPaymentFromInsurance(guarantorId);
            }

            return claimAmount / 100M;
        }

        public decimal PendingBilled
        {
            get
            {
                // Converts hundredths to currency units, so 2500 becomes 25.00.
                return pendingBilled / 100M;
            }
        }

        public bool HasOutstandingMedicalClaims { get; private set; }

        #endregion

        #region Initialize

        public void Initialize()
        {
            EstimatorSingleton.SetDB_Connection(true);
        }

        public void UnInitialize()
        {
            EstimatorSingleton.SetDB_Connection(false);
        }

        private int CalculateExpectedPaymentFromInsurance(int guarantorId)
        {
            SetInsuranceEstimator(guarantorId, 0, GuesEnums.GuestimateOptions.Default, false);
            return GetInsuranceEstimateOutput(InsuranceEmp.FamilyInsEst, 0);
        }

        /// <summary>
        /// Resets the estimator for the guarantor, then reads the pending billed amount, the
        /// outstanding-claim flag and the deductible portion. The result is the family estimate
        /// minus that portion, for example 30000 - 5000 = 25000. excludeOutstandingToIns changes
        /// the input option from 0 to 2.
        /// </summary>
        private int CalculateExpectedPaymentFromInsurance2(int guarantorId, bool excludeOutstandingToIns)
        {
            SetInsuranceEstimator(guarantorId, 0, GuesEnums.GuestimateOptions.Default, false);
            pendingBilled = GetInsuranceEstimateOutput(InsuranceEmp.PendingBilled, 0);
            hasOutstandingClaim = GetInsuranceEstimateOutput(InsuranceEmp.HasOutstandingClaim, 0) == 1;
            
            int inputOpts = 0;
            if (excludeOutstandingToIns)
                inputOpts = 2;
            int ptPortion = GetInsuranceEstimateOutput(InsuranceEmp.TotalEstDeductible, 0);

            return GetInsuranceEstimateOutput(InsuranceEmp.FamilyInsEst, inputOpts) - ptPortion;
        }

        private int GetInsuranceEstimateOutput(InsuranceEmp insEmp, int inputParam)
        {
            return EstimatorSingleton.GetInsEstOutput((int)insEmp, inputParam);
        }

        private void SetInsuranceEstimator(int guarantorId, int caseId, GuesEnums.GuestimateOptions guesOptions, bool refresh)
        {
            EstimatorSingleton.SetInsEstimator(guarantorId, caseId, guesOptions, refresh);
        }

        #endregion
    }
}
