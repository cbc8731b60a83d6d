using System;

namespace Report.ScheduledProductionForecast.Models
{
    /// <summary>
    /// Defines the data a schedule source should provide for the daily analysis
    /// system used by the report.
    /// </summary>
    internal interface IDailyAnalysisDataSource
    {
        #region Interface

        /// <summary>
        /// The gross amount of scheduled time.
        /// </summary>
        TimeSpan Scheduled { get; }

        /// <summary>
        /// The gross amount of not scheduled time.
        /// </summary>
        TimeSpan NotScheduled { get; }

        /// <summary>
        /// The gross amount of scheduled product.
        /// </summary>
        decimal ScheduledAmount { get; }

        /// <summary>
        /// The goal (forecast) quantity of product.
        /// </summary>
        decimal GoalAmount { get; }

        #endregion
    }
}
