namespace InsEstimator
{
  using System.ComponentModel;
  using System.Linq;

  /// <summary>
  /// Container class for Guestimate related Enums.
  /// </summary>
  public class GuesEnums
  {
    /// <summary>
    /// Default constructor to show this is a static container.
    /// </summary>
    public GuesEnums()
    {
    }

    /// <summary>
    /// Different ways of implying a co-pay when performing estimation.
    /// </summary>
    public enum CoPayCalcOptions
    {
      /// <summary>
      /// No co-pay applicable or found.
      /// </summary>
      [Description("")]
      CopayNone = 0,

      /// <summary>
      /// Fee x Coverage %.
      /// </summary>
      [Description("Fee x Coverage %")]
      TotalFeexCoveragePercent = 1,

      /// <summary>
      /// (Fee - Copay) x Coverage %.
      /// </summary>
      [Description("(Fee - Copay) x Coverage %")]
      TotalFeeCoPayxCovPercent = 2,

      /// <summary>
      /// (Fee x Coverage %) - Copay.
      /// </summary>
      [Description("(Fee x Coverage %) - Copay")]
      TotalFeexCovPercentCoPay = 3,
    }

    /// <summary>
    /// The members take the implicit values 0, 1 and 2 in declaration order. Inserting or
    /// reordering members changes their numbers.
    /// </summary>
    public enum EFamilyInsuranceEstimateOption
    {
      AllProcedures,
      CompletedOnly,
      /// <summary>
      /// The name suggests this option leaves out procedures still outstanding to insurance. Only
      /// the callers decide what it actually does.
      /// </summary>
      ExcludeOutstandingToInsurance
    }

    /// <summary>
    /// Amounts and bits information for a unit of insurance benefits.
    /// </summary>
    public enum EInsuranceBenefits
    {
      /// <summary>
      /// The Insurance Plan rules.
      /// </summary>
      AnnualPlanBenefits = 1,

      /// <summary>
      /// Total payments to practice from insurance.
      /// </summary>
      PaidBenefitsYTD = 2,

      /// <summary>
      /// Total pending dollars from procedures not sent to practice.
      /// </summary>
      PendingInsEstYTD = 3,

      /// <summary>
      /// Down-to-earth dollars.
      /// </summary>
      EstBenefitsRemainingYTD = 4,

      /// <summary>
      /// When current plan expires.
      /// </summary>
      BenefitsExpire = 5,

      /// <summary>
      /// How much out-of-pocket expense is dental ded/coins.
      /// </summary>
      StandardDeductibleOwedYTD = 6,

      /// <summary>
      /// What preventive costs are coins vs. ded.
      /// </summary>
      PreventiveDeductibleOwedYTD = 7,

      /// <summary>
      /// How much out-of-pocket expense is other ded/coins.
      /// </summary>
      OtherDeductibleOwedYTD = 8,

      /// <summary>
      /// The Insurance Plan Standard Dental Deductible.
      /// </summary>
      PolicyStandardDeductibleYTD = 9,

      /// <summary>
      /// The Insurance Plan Preventive Dental Deductible.
      /// </summary>
      PolicyPreventiveDeductibleYTD = 10,

      /// <summary>
      /// The Insurance Plan Other Dental Deductible.
      /// </summary>
      PolicyOtherDeductibleYTDv = 11,
    }

    /// <summary>
    /// Categorizes the different types of primary and secondary procedure estimate types.
    /// </summary>
    public enum EProcedureEst
    {
      /// <summary>
      /// This is not a valid estimate.
      /// </summary>
      NotValid = 0,

      /// <summary>
      /// Estimate is based on a percentage-pay, remaining benefits available.
      /// </summary>
      PrPercentPay = 1,

      /// <summary>
      /// Estimate is based on a co-pay (amount-pay), remaining benefits available.
      /// </summary>
      PrCoPayAmount = 2,

      /// <summary>
      /// Estimate is based on a percentage-pay, remaining benefits available.
      /// </summary>
      ScPercentPay = 3,

      /// <summary>
      /// Estimate is based on a co-pay (amount-pay), remaining benefits available.
      /// </summary>
      ScCoPayAmount = 4,

      /// <summary>
      /// How much insurance will pay if no regard is placed upon annual or lifetime Maximums.
      /// See rider in PanelProcSummary. This is procedure-specific (not patient).
      /// </summary>
      PrInsEst = 5,

      /// <summary>
      /// How much insurance will pay if no regard is placed upon annual or lifetime Maximums.
      /// See rider in PanelProcSummary. This is procedure-specific (not patient).
      /// </summary>
      ScInsEst = 6,

      /// <summary>
      /// Total Insurance Est for summary. This is procedure-specific (not patient).
      /// </summary>
      TotalInsEst = 7,

      /// <summary>
      /// Total Patient Portion for summary. This is procedure-specific (not patient).
      /// </summary>
      PatPortion = 8,

      /// <summary>
      /// How much insurance will pay using rules withOUT regard for Max's.
      /// </summary>
      PrInsEstWOutMax = 9,

      /// <summary>
      /// How much insurance will pay using rules withOUT regard for Max's.
      /// </summary>
      ScInsEstWOutMax = 10,

      /// <summary>
      /// Primary Deductible Amount. YTD or Current based upon settings at time.
      /// </summary>
      PrDedAmt = 14,

      /// <summary>
      /// SecondaryDeductibleAmount. YTD or Current based upon settings at time.
      /// </summary>
      ScDedAmt = 15,

      /// <summary>
      /// Indicates a treatment plan procedure.
      /// </summary>
      IsA_Tx_procedure = 16,

      /// <summary>
      /// Total Patient Portion for summary, but withOUT benefits for Maximums to be applied.
      /// </summary>
      PatPortionWout = 17,

      /// <summary>
      /// Total Insurance Est for summary, but WITHOUT Max applied.
      /// </summary>
      TotalInsEstWout = 18,

      /// <summary>
      /// How much insurance  will pay not for this procudure, but for what is already covered among all procedures.
      /// </summary>
      PrCurrentCoverage = 19,
    }

    /// <summary>
    /// Enumerates type of insurance estimates.
    /// </summary>
    public enum EstOutputType
    {
      /// <summary>
      /// Default, make sure its a valid type.
      /// </summary>
      NotValid = 0,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysPatientInsEst = 1,

      /// <summary>
      /// Case ID, Use Family.
      /// </summary>
      TodaysFamilyInsEst = 2,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysPatientGuarEst = 3,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysFamilyGuarEst = 4,

      /// <summary>
      /// Case ID.
      /// </summary>
      FamilyInsEst = 9,

      /// <summary>
      /// Case ID.
      /// </summary>
      FamilyGuarEst = 12,

      /// <summary>
      /// ClaimId.
      /// </summary>
      ClaimPrInsEst = 13,

      /// <summary>
      /// ClaimId.
      /// </summary>
      ClaimScInsEst = 14,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalTxPrInsEstWoMax = 16,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalTxScInsEstWoMax = 17,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalTxInsEstWMax = 18,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalTxPatEstWMax = 20,

      /// <summary>
      /// CaseId.
      /// </summary>
      PendingBilled = 22,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalTxProcAmount = 23,

      /// <summary>
      /// PatId.
      /// </summary>
      TotalPatPrBenefitRemain = 24,

      /// <summary>
      /// PatId.
      /// </summary>
      TotalPatScBenefitRemain = 25,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalFamPrBenefitRemain = 26,

      /// <summary>
      /// CaseId.
      /// </summary>
      TotalFamScBenefitRemain = 27,

      /// <summary>
      /// PatId.
      /// </summary>
      RenewalDate = 28,

      /// <summary>
      /// ProcCodeId.
      /// </summary>
      PrPreEstRequired = 29,

      /// <summary>
      /// ProcCodeId.
      /// </summary>
      ScPreEstRequired = 30,

      /// <summary>
      /// Insurance record id.
      /// </summary>
      GetINS_RECInsID = 31,

      /// <summary>
      /// CaseId.
      /// </summary>
      HasOutstandingClaim = 33,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysPatientAllowedAmounts = 34,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysFamilyAllowedAmounts = 35,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysPatientAdjustments = 36,

      /// <summary>
      /// Case ID.
      /// </summary>
      TodaysFamilyAdjustments = 37,

      /// <summary>
      /// GuarantorId.
      /// </summary>
      TotalFamilyAdjustments = 38,

      /// <summary>
      /// GuarantorId.
      /// </summary>
      TotalFamilyAllowedAmounts = 39
    }

    /// <summary>
    /// Guestimate options.
    /// </summary>
    [System.Flags]
    public enum GuestimateOptions
    {
      /// <summary>
      /// Uses the plan's annual/calendar year max and benefit values.
      /// </summary>
      Default = 0,

      /// <summary>
      /// Use the max/benefit analysis from the insurance carrier rather than the Dental Plan.
      /// </summary>
      DontUseDentalPlanMaximums = (1 << 0),

      /// <summary>
      /// Do not include estimations for hypothetical Treatment Plans.
      /// </summary>
      DontCalculateTreatmentPlan = (1 << 1)
    }
  }
}
