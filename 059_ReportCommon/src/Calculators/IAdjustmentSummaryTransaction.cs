namespace Report.Common.Calculators
{
    /// <summary>
    /// Define properties needed for correct Adjustments totals reporting.
    /// </summary>
    public interface IAdjustmentSummaryTransaction : ISummaryTransaction
    {
        /// <summary>
        /// With no production ids configured, this flag alone decides whether an adjustment counts
        /// as production.
        /// </summary>
        bool IsChargeAdjustment { get; }

        /// <summary>
        /// Always counts as production, whatever the configured ids.
        /// </summary>
        bool IsFinanceOrLateCharge { get; }
    }
}
