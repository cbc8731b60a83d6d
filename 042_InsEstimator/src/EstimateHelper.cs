namespace InsEstimator
{
  using System;
  using System.Linq;
  using Rallato.Common;
  using Rallato.Common.Insurance;
  using Rallato.Persist;
  using Rallato.Persist.Common;
  using FeatuerFlipperHelper;

  /// <summary>
  /// Guestimate API facade, for accessing methods.
  /// </summary>
  public class EstimateHelper : IInsuranceEstimator
  {
    /// <summary>
    /// This is chosen once, in the constructor, and every member below forwards to it. Which engine
    /// runs depends on the cached feature settings at construction time.
    /// </summary>
    private readonly IInsuranceEstimator estimator;

    /// <summary>
    /// These caches are static, so every instance shares them. null means not read yet. Once set, a
    /// value holds for the rest of the process until ResetFeatureFlipperFlags runs.
    /// </summary>
    private static bool? newEstimatesEnabled;

    private static bool? allowedAmountsEnabled;

    private static bool? partialPaymentsEnabled;

    /// <summary>
    /// Passes null for the connection and data access, leaving the chosen estimator to handle their
    /// absence.
    /// </summary>
    public EstimateHelper(int patientId, int txCaseId, GuesEnums.GuestimateOptions guesOption)
      : this(patientId, txCaseId, guesOption, null, null)
    {
    }

    public EstimateHelper(int patientId, int txCaseId, GuesEnums.GuestimateOptions guesOption, IGenerationConnection con, IDataAccess dataAccess)
    {
      // Reads the setting at most once, then reuses the cached value on every later construction.
      if (newEstimatesEnabled == null)
      {
        newEstimatesEnabled = FeatureFlipperHelper.IsFeatureEnabled("NewEstimates");
      }

      if (newEstimatesEnabled.Value)
      {
        // The two sub-settings are read only when the new engine is on. With the old engine they
        // stay null.
        if (allowedAmountsEnabled == null)
        {
          allowedAmountsEnabled = FeatureFlipperHelper.IsFeatureEnabled("AllowedAmounts");
        }

        if (partialPaymentsEnabled == null)
        {
          partialPaymentsEnabled = FeatureFlipperHelper.IsFeatureEnabled("InsEstPartialPayments");
        }

        // These are static settings on NewInsuranceEstimator, so they apply to all its instances.
        // They are assigned before the estimator is created, so the constructor sees the current
        // values.
        NewInsuranceEstimator.UseAllowedAmounts = allowedAmountsEnabled;
        NewInsuranceEstimator.UsePartialPayments = partialPaymentsEnabled;
        this.estimator = new NewInsuranceEstimator(patientId, txCaseId, guesOption, con, dataAccess);
      }
      else
      {
        // The old engine never receives the allowed-amount or partial-payment settings.
        this.estimator = new InsuranceEstimator(patientId, txCaseId, guesOption, con, dataAccess);
      }
    }

    /// <summary>
    /// Call this after changing feature settings. The next construction reads all three again, but
    /// instances that already exist keep the estimator they were given.
    /// </summary>
    public static void ResetFeatureFlipperFlags()
    {
      newEstimatesEnabled = null;
      allowedAmountsEnabled = null;
      partialPaymentsEnabled = null;
    }

    #region Delegated functions

    /// <summary>
    /// Gets the estimated id of the case when loaded.
    /// </summary>
    public int CaseId
    {
      get
      {
        return estimator.CaseId;
      }
    }

    /// <summary>
    /// Gets the guarantor id associated with the case when loaded.
    /// </summary>
    public int GuarId
    {
      get
      {
        return estimator.GuarId;
      }
    }

    /// <summary>
    /// Gets the estimated options applied when generating the estimate.
    /// </summary>
    public GuesEnums.GuestimateOptions GuesOptions
    {
      get
      {
        return estimator.GuesOptions;
      }
    }

    /// <summary>
    /// Gets the patient who is assigned to the case.
    /// </summary>
    public int PatId
    {
      get
      {
        return estimator.PatId;
      }
    }

    /// <summary>
    /// Gets a value indicating whether to use the max/benefit analysis from the insurance carrier rather than the Dental Plan.
    /// </summary>
    public bool UseDentalPlanMaximums
    {
      get
      {
        return estimator.UseDentalPlanMaximums;
      }
    }

    /// <summary>
    /// Wipes out static memory.
    /// </summary>
    public void ClearMemory()
    {
      // Clears whatever the chosen engine holds in memory. With static data, this affects other
      // instances too.
      estimator.ClearMemory();
    }

    /// <summary>
    /// Clears estimate records.
    /// </summary>
    public void ClearStaticRecords()
    {
      estimator.ClearStaticRecords();
    }

    /// <summary>
    /// Gets Renewal Date.
    /// </summary>
    /// <param name="position">1=Pri; 2=Sec.</param>
    /// <returns>Renewal Date.</returns>
    public DateTime GetRenewalDate(EInsurancePosition position)
    {
      return estimator.GetRenewalDate(position);
    }

    /// <summary>
    /// Gets how much Benefits for entire family are remaining this year.
    /// </summary>
    /// <param name="patId">Patient Id.</param>
    /// <param name="position">"P"ri, "S"ec.</param>
    /// <returns>Remaining Family Benfits.</returns>
    public decimal FamBenefitRemainThisYear(int patId, EInsurancePosition position)
    {
      return estimator.FamBenefitRemainThisYear(patId, position);
    }

    /// <summary>
    /// Fills all temporary records for welding process.
    /// </summary>
    public void fillStaticRecords()
    {
      // Any reads that depend on the temporary records should come after this call.
      estimator.fillStaticRecords();
    }

    /// <summary>
    /// Gets actual insurance estimate from Claim.
    /// </summary>
    /// <param name="primary">True then use primary.</param>
    /// <param name="claimId">Claim id.</param>
    /// <returns>Estimate.</returns>
    public decimal GetClaimInsEst(bool primary, int claimId)
    {
      return estimator.GetClaimInsEst(primary, claimId);
    }

    /// <summary>
    /// Gets Insurance Id (aka Subscriber Id, Ins_Rec_ID).
    /// Basically the Account# of insurance at this office for this patient.
    /// </summary>
    /// <param name="primary">True then use primary.</param>
    /// <returns>Insurance ID.</returns>
    public int GetInsId(bool primary)
    {
      return estimator.GetInsId(primary);
    }

    /// <summary>
    /// Gets many Ins Benefits and Deductibles by pat, position, flag.
    /// </summary>
    /// <param name="patId">Pat Id.</param>
    /// <param name="position">"P"ri, "S"ec.</param>
    /// <param name="familyFlag">False=just patient, true=question from family customer.</param>
    /// <returns>Insurance benifits.</returns>
    public IInsuranceBenefits GetInsuranceBenefits(int patId, EInsurancePosition position, bool familyFlag)
    {
      return estimator.GetInsuranceBenefits(patId, position, familyFlag);
    }

    /// <summary>
    /// Gets total Insurance estimate deductible for a treatment plan.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Deductible value.</returns>
    public decimal GetPatTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetPatTotalTxProcEstDeductible(visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Gets an estimate for how much to pull from claim, estimation, deductibles and benefits.
    /// </summary>
    /// <param name="patId">Pat ID.</param>
    /// <param name="family">Use Family?.</param>
    /// <returns>Estimate for pending billed insurance.</returns>
    public decimal GetPendingBilled(int patId, bool family)
    {
      return estimator.GetPendingBilled(patId, family);
    }

    /// <summary>
    /// Gets the actual procedure estimate data record.
    /// </summary>
    /// <param name="procId">The procedure ID.</param>
    /// <returns>The procedure estimate data record.</returns>
    public ProcedureEstData GetProcedureEstData(int procId)
    {
      return estimator.GetProcedureEstData(procId);
    }

    /// <summary>
    /// Gets the actual procedure estimate data record.
    /// </summary>
    /// <param name="procId">The procedure ID.</param>
    /// <param name="createOtherEstimator">The indicator to decide to create another estimator.</param>
    /// <returns>The procedure estimate data record.</returns>
    public ProcedureEstData GetProcedureEstData(int procId, bool createOtherEstimator)
    {
      return estimator.GetProcedureEstData(procId, createOtherEstimator);
    }

    /// <summary>
    /// Gets ONLY the pending estimations from procedures not yet completed.
    /// </summary>
    /// <param name="position">Type of Ins.</param>
    /// <param name="familyFlag">False to call 'individual' estimations. True to call and add up all in this guarantor Id.</param>
    /// <returns>Pending Ins Est YTD.</returns>
    public decimal GetSinglePendingInsEstYTD(EInsurancePosition position, bool familyFlag)
    {
      return estimator.GetSinglePendingInsEstYTD(position, familyFlag);
    }

    /// <summary>
    /// Gets today's pri or sec single insurance estimate for patId send familyflag = false to get just patient of this Id.
    /// </summary>
    /// <param name="patID">The patient ID.</param>
    /// <param name="family">If it is related to family.</param>
    /// <param name="position">The position in perspective to the policy holder.</param>
    /// <param name="claimAmount">The amount claimed after a procedure.</param>
    /// <param name="primTotalReceived">Claims Total Received PR + SC if this balances to claim fees then it is not a pre-auth claim.</param>
    /// <returns>Today's estimated single insurance estimate.</returns>
    public decimal GetTodaysSingleInsEst(int patID, bool family, EInsurancePosition position, out decimal claimAmount, out decimal primTotalReceived)
    {
      return estimator.GetTodaysSingleInsEst(patID, family, position, out claimAmount, out primTotalReceived);
    }

    /// <summary>
    /// Gets total guarantors single patient estimate.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <param name="useFamily">Use Family estimate (true or false).</param>
    /// <returns>Total guarantors single patient estimate.</returns>
    public decimal GetTodaysTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily)
    {
      return estimator.GetTodaysTotalGuarEst(visitNumber, useVisitNumber, useCaseId, useFamily);
    }

    /// <summary>
    /// Gets guarantors' total for a given set of estimates.
    /// </summary>
    /// <param name="patID">The pat ID.</param>
    /// <param name="family">If True, will return the family insurance amount as opposed to the individual.</param>
    /// <returns>The total estimated insurance amount owed today.</returns>
    public decimal GetTodaysTotalInsEst(int patID, bool family)
    {
      return estimator.GetTodaysTotalInsEst(patID, family);
    }

    /// <summary>
    /// Get method for GetTodaysTotalAllowedAmounts property.
    /// </summary>
    /// <param name="patID">The pat ID.</param>
    /// <param name="family">If the flag is family.</param>
    /// <returns>The total estimated allowed amounts today.</returns>
    public decimal? GetTodaysTotalAllowedAmounts(int patID, bool family)
    {
      return estimator.GetTodaysTotalAllowedAmounts(patID, family);
    }

    /// <summary>
    /// Gets the insurance portions as insuring a family for a single (primary or Secondary) insurance plan.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="primary">True then use primary.</param>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <param name="ShowCompProcsOnly">Show existing procedures only.</param>
    /// <param name="ShowTxProcsOnly">Show planned procedures only.</param>
    /// <param name="ExcludeOutstandingToIns">Exclude all outstanding ins visits from estimation.</param>
    /// <returns>Total family single insurance estimate.</returns>
    public decimal GetTotalFamilySingleInsEst(bool primary, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowCompProcsOnly, bool ShowTxProcsOnly = false, bool ExcludeOutstandingToIns = false)
    {
      // The two trailing flags default to false, so callers that omit them include planned
      // procedures and outstanding visits.
      return estimator.GetTotalFamilySingleInsEst(primary, visitNumber, useVisitNumber, useCaseId, ShowCompProcsOnly, ShowTxProcsOnly, ExcludeOutstandingToIns);
    }

    /// <summary>
    /// Get total guarantors single patient estimate.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <param name="useFamily">Use Family estimate (true or false).</param>
    /// <returns>Total guarantors single patient estimate.</returns>
    public decimal GetTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily)
    {
      return estimator.GetTotalGuarEst(visitNumber, useVisitNumber, useCaseId, useFamily);
    }

    /// <summary>
    /// Get total guarantor's patient portion.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Total guarantor's patient portion.</returns>
    public decimal GetTotalPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalPatPortion(visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Gets patient's total for a single patient for a
    /// given set of estimates.
    /// </summary>
    /// <param name="primary">True then use primary.</param>
    /// <param name="patId">Pat Id.</param>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Total patient estimate owed from insurance.</returns>
    public decimal GetTotalPatSingleInsEst(bool primary, int patId, int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalPatSingleInsEst(primary, patId, visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Get total for a given treatment plan/visit.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Total procedure amount.</returns>
    public decimal GetTotalProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalProcAmount(visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Gets the Total Deductible Estimate yet to be recovered for dental plans.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="primary">True then use primary.</param>
    /// <param name="PatOnly">True = plan is patientOnly. False = plan is guarantorbalance.</param>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <param name="ShowTxProcsOnly">If procedures are TXPlan based.</param>
    /// <returns>Deductible estimate.</returns>
    public decimal GetTotalSingleEstDeductible(bool primary, bool PatOnly, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowTxProcsOnly)
    {
      return estimator.GetTotalSingleEstDeductible(primary, PatOnly, visitNumber, useVisitNumber, useCaseId, ShowTxProcsOnly);
    }

    /// <summary>
    /// Gets the total insurance estimate available not worried about max or benefit protection (used to check individual max allocation performance).
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="patId">Pat Id.</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Total Ins Est WITHOUT consideration for benefits remaining or deductible amounts.</returns>
    public decimal GetTotalTxCaseInsEst(int visitNumber, int patId, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalTxCaseInsEst(visitNumber, patId, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Gets total tx plan insurance estimate based on realistic benefits.
    /// </summary>
    /// <param name="usePrimary">True then use primary.</param>
    /// <param name="patId">PatID.</param>
    /// <returns>Total Tx Plan Estimate.</returns>
    public decimal GetTotalTxPlanInsEst(bool usePrimary, int patId)
    {
      return estimator.GetTotalTxPlanInsEst(usePrimary, patId);
    }

    /// <summary>
    /// Get Total guarantors Tx Plan Pat Portion estimate.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Patient portion of the Treatment Plan.</returns>
    public decimal GetTotalTxPlanPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalTxPlanPatPortion(visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Get Patients total ALL outstanding charges estimate.
    /// </summary>
    /// <param name="patId">PatID.</param>
    /// <returns>Pat Id.</returns>
    public decimal GetTotalTxPlanProcAmount(int patId)
    {
      return estimator.GetTotalTxPlanProcAmount(patId);
    }

    /// <summary>
    /// Get total guarantors single patient estimate.
    /// NOTE: Called from Accelerator - Please don't remove.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Total guarantors single patient estimate.</returns>
    public decimal GetTotalTxPlanProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalTxPlanProcAmount(visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Gets total Insurance estimate deductible for a visit or treatment plan regardless of pat/guar benefit type.
    /// </summary>
    /// <param name="visitNumber">Visit Number (if Treatment Plan).</param>
    /// <param name="useVisitNumber">True then use visit number for estimate.</param>
    /// <param name="useCaseId">True then use case ID for estimate.</param>
    /// <returns>Total Ins Est Deductib.</returns>
    public decimal GetTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId)
    {
      return estimator.GetTotalTxProcEstDeductible(visitNumber, useVisitNumber, useCaseId);
    }

    /// <summary>
    /// Is there a pending outstanding claim.
    /// </summary>
    /// <returns>True if outstanding claim is present.</returns>
    public int HasOutstandingClaim()
    {
      // The result is an int despite the bool wording in the summary. Its meaning comes from the
      // chosen engine.
      return estimator.HasOutstandingClaim();
    }

    /// <summary>
    /// Gets a value indicating whether [has primary insurance].
    /// </summary>
    /// <value>
    /// <c>true</c> if [has primary insurance]; otherwise, <c>false</c>.
    /// </value>
    public bool HasPrimaryInsurance()
    {
      return estimator.HasPrimaryInsurance();
    }

    /// <summary>
    /// Gets a value indicating whether [has secondary insurance].
    /// </summary>
    /// <value>
    /// <c>true</c> if [has secondary insurance]; otherwise, <c>false</c>.
    /// </value>
    public bool HasSecondaryInsurance()
    {
      return estimator.HasSecondaryInsurance();
    }

    /// <summary>
    /// This method checks for the lis of procedures that are involved in this currnt estimate that are tied to patients who have different insurancem, specifically what type.
    /// </summary>
    /// <param name="procId">The procedure ID.</param>
    /// <param name="otherPatId">The other Pat ID.</param>
    /// <returns>True if the method returns successfully.</returns>
    public bool IsProcedureTiedToPatWithOtherIns(int procId, out int otherPatId)
    {
      otherPatId = 0;
      // Only the old engine supports this check. With the new engine the result is always false
      // and otherPatId stays 0.
      if (this.estimator is InsuranceEstimator)
      {
        InsuranceEstimator insuranceEstimator = this.estimator as InsuranceEstimator;
        // otherPatId is set to 0 above, so callers get a defined value even when the check returns
        // false.
        return insuranceEstimator.IsProcedureTiedToPatWithOtherIns(procId, out otherPatId);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Gets the total tx plan proc amount by guarantor.
    /// </summary>
    /// <param name="patId">The pat ID.</param>
    /// <param name="guarId">The guar ID.</param>
    /// <returns>Total Tx plan proc amount by guarantor.</returns>
    public decimal LoadTotalTxPlanProcAmountbyGuar(int patId, int guarId)
    {
      return estimator.LoadTotalTxPlanProcAmountbyGuar(patId, guarId);
    }
    /// <summary>
    /// Pres the est required.
    /// </summary>
    /// <param name="primary">if set to <c>true</c> [primary].</param>
    /// <param name="ProcCodeID">The proc code ID.</param>
    /// <returns>True if required.</returns>
    public bool PreEstRequired(bool primary, int ProcCodeID)
    {
      return estimator.PreEstRequired(primary, ProcCodeID);
    }

    /// <summary>
    /// Method to recalculate estimates.
    /// </summary>
    /// <param name="caseId">Case ID of Treatment Case.</param>
    /// <param name="guesOptions">Guestimate Options.</param>
    public void RecalculateEstimates(int caseId, GuesEnums.GuestimateOptions guesOptions)
    {
      // The case id and options given here can differ from those passed to the constructor. The
      // engine decides which ones the readers use afterward.
      estimator.RecalculateEstimates(caseId, guesOptions);
    }

    /// <summary>
    /// Method to repopulate the estimator.
    /// </summary>
    /// <param name="patId">Patient ID to use.</param>
    /// <param name="caseId">Case ID of Treatment Case.</param>
    /// <param name="guesOptions">Guestimate Options.</param>
    /// <param name="forceRefresh">True to reload records regardless, false to use previous validation.</param>
    public void RepopulateEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, bool forceRefresh)
    {
      // forceRefresh set to false lets the engine reuse records it loaded before instead of
      // reloading them.
      estimator.RepopulateEstimator(patId, caseId, guesOptions, forceRefresh);
    }

    /// <summary>
    /// Gets remaining benefits for patient (per benefit type).
    /// </summary>
    /// <param name="usePrimary">True to use primary insurance.</param>
    /// <returns>Amount of benefits remaining for patient.</returns>
    public decimal TotalPatBenefitRemain(bool usePrimary)
    {
      return estimator.TotalPatBenefitRemain(usePrimary);
    }

    /// <summary>
    /// Gets a value indicating the estimated total paid claims year to date.
    /// </summary>
    /// <param name="patId">The patient ID.</param>
    /// <param name="usePrimary">Use primary or secondary.</param>
    /// <param name="useFamily">Use family or guarantor.</param>
    /// <returns>The estimated total paid claims year to date.</returns>
    public decimal GetTotalPaidClaimsYearToDate(int patId, bool usePrimary, bool useFamily)
    {
      return estimator.GetTotalPaidClaimsYearToDate(patId, usePrimary, useFamily);
    }

    /// <summary>
    /// Gets today's estimated total adjustments.
    /// </summary>
    /// <param name="patId">The patient ID to use.</param>
    /// <param name="family">If the flag is family.</param>
    /// <returns>The total adjustments today.</returns> 
    public decimal? GetTodaysEstimatedTotalAdjustments(int patId, bool family)
    {
      return estimator.GetTodaysEstimatedTotalAdjustments(patId, family);
    }

    /// <summary>
    /// Gets the total family adjustments.
    /// </summary>
    public decimal? GetTotalFamilyAdjustments(int guarId)
    {
      return estimator.GetTotalFamilyAdjustments(guarId);
    }

    /// <summary>
    /// Gets the total family allowed amounts.
    /// </summary>
    public decimal? GetTotalFamilyAllowedAmounts(int guarId)
    {
      return estimator.GetTotalFamilyAllowedAmounts(guarId);
    }

    #endregion
  }
}
