namespace InsEstimator
{
  /// <summary>
  /// Constants (magic numbers) needed for calculations.
  /// </summary>
  internal static class Constants
  {
    /// <summary>
    /// Gets a value indicating a set of unlimited benefits.
    /// </summary>
    internal static decimal UnlimitedBenefits
    {
      get
      {
        // All three constants share this exact value. A result equal to it cannot show by value
        // alone which of the three meanings applies.
        return 39614081257132168796771975168m;
      }
    }

    /// <summary>
    /// Gets a value indicating an unlimited dental deductible.
    /// </summary>
    internal static decimal UnlimitedDeductible
    {
      get
      {
        // Same value as UnlimitedBenefits, so comparisons cannot tell the two apart.
        return 39614081257132168796771975168m;
      }
    }

    /// <summary>
    /// Gets a value flagging a co-pay amount as not covered.
    /// </summary>
    internal static decimal CoPayAmtFlagNotCovered
    {
      get
      {
        // Same value as the unlimited benefit and deductible markers. Test for it by context, not
        // by value alone.
        return 39614081257132168796771975168m;
      }
    }
  }
}
