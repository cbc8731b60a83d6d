/*
 * Contract the estimator exposes: the case, guarantor, patient and options it was loaded for, plus
 * insurance, deductible and patient-portion totals. These span single procedures, claims, visits,
 * treatment cases and whole families. Many totals share visitNumber, useVisitNumber and useCaseId
 * parameters to choose their scope. RepopulateEstimator and RecalculateEstimates reload and
 * recompute, while ClearMemory and the static record calls manage loaded data.
 */
using Rallato.Common.Insurance;
using System;

namespace InsEstimator
{
    public interface IInsuranceEstimator
    {
        int CaseId { get; }
        int GuarId { get; }
        GuesEnums.GuestimateOptions GuesOptions { get; }
        int PatId { get; }
        bool UseDentalPlanMaximums { get; }

        void ClearMemory();
        void ClearStaticRecords();
        /// <summary>
        /// Position selects which insurance, for example primary or secondary, the renewal date is
        /// read from.
        /// </summary>
        DateTime GetRenewalDate(EInsurancePosition position);
        decimal FamBenefitRemainThisYear(int patId, EInsurancePosition position);
        void fillStaticRecords();
        decimal GetClaimInsEst(bool primary, int claimId);
        int GetInsId(bool primary);
        /// <summary>
        /// Benefit figures come back through IInsuranceBenefits for one patient, insurance position
        /// and family-or-individual choice.
        /// </summary>
        IInsuranceBenefits GetInsuranceBenefits(int patId, EInsurancePosition position, bool familyFlag);
        decimal GetPatTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId);
        decimal GetPendingBilled(int patId, bool family);
        ProcedureEstData GetProcedureEstData(int procId);
        /// <summary>
        /// Same lookup as the single-argument overload, with a flag about creating another
        /// estimator.
        /// </summary>
        ProcedureEstData GetProcedureEstData(int procId, bool createOtherEstimator);
        decimal GetSinglePendingInsEstYTD(EInsurancePosition position, bool familyFlag);
        /// <summary>
        /// Besides the estimate, the claim amount and primary total received are returned through
        /// out parameters.
        /// </summary>
        decimal GetTodaysSingleInsEst(int patID, bool family, EInsurancePosition position, out decimal claimAmount, out decimal primTotalReceived);
        decimal GetTodaysTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily);
        decimal GetTodaysTotalInsEst(int patID, bool family);
        /// <summary>
        /// Nullable result, so callers must handle a null total.
        /// </summary>
        decimal? GetTodaysTotalAllowedAmounts(int patID, bool family);
        /// <summary>
        /// The last two flags default to false when omitted.
        /// </summary>
        decimal GetTotalFamilySingleInsEst(bool primary, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowCompProcsOnly, bool ShowTxProcsOnly = false, bool ExcludeOutstandingToIns = false);
        decimal GetTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily);
        decimal GetTotalPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId);
        decimal GetTotalPatSingleInsEst(bool primary, int patId, int visitNumber, bool useVisitNumber, bool useCaseId);
        decimal GetTotalProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId);
        decimal GetTotalSingleEstDeductible(bool primary, bool PatOnly, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowTxProcsOnly);
        decimal GetTotalTxCaseInsEst(int visitNumber, int patId, bool useVisitNumber, bool useCaseId);
        decimal GetTotalTxPlanInsEst(bool usePrimary, int patId);
        decimal GetTotalTxPlanPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId);
        decimal GetTotalTxPlanProcAmount(int patId);
        decimal GetTotalTxPlanProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId);
        decimal GetTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId);
        int HasOutstandingClaim();
        bool HasPrimaryInsurance();
        bool HasSecondaryInsurance();
        decimal LoadTotalTxPlanProcAmountbyGuar(int patId, int guarId);
        /// <summary>
        /// Asks about one procedure code against primary or secondary insurance.
        /// </summary>
        bool PreEstRequired(bool primary, int ProcCodeID);
        void RecalculateEstimates(int caseId, GuesEnums.GuestimateOptions guesOptions);
        /// <summary>
        /// forceRefresh is passed alongside patient, case and options when reloading.
        /// </summary>
        void RepopulateEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, bool forceRefresh);
        decimal TotalPatBenefitRemain(bool usePrimary);

        decimal GetTotalPaidClaimsYearToDate(int patId, bool usePrimary, bool useFamily);
        /// <summary>
        /// This and the two family totals below return nullable decimals, so null must be handled.
        /// </summary>
        decimal? GetTodaysEstimatedTotalAdjustments(int patId, bool family);
        decimal? GetTotalFamilyAdjustments(int guarId);
        decimal? GetTotalFamilyAllowedAmounts(int guarId);
    }
}
