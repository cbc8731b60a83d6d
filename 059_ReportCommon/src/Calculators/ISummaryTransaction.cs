using System;

using Rallato.Common.Progress;


namespace Report.Common.Calculators
{
    /// <summary>
    /// A basic shared interface for all transaction subclasses. Define common properties for Summary based reports.
    /// </summary>
    public interface ISummaryTransaction
    {
        decimal Amount { get; }

        string ProviderId { get; }

        /// <summary>
        /// Part of the adjustment grouping key together with DefinitionId.
        /// </summary>
        EProcLogClass ProcedureClass { get; }

        /// <summary>
        /// A byte, so definition ids range from 0 to 255.
        /// </summary>
        byte DefinitionId { get; }

        DateTime ProcedureDate { get; }

        DateTime EntryDate { get; }

        /// <summary>
        /// Default grouping key in SummaryCalculatorBase.
        /// </summary>
        string Description { get; }
    }
}
