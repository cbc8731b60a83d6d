using System;


namespace Report.Common.Models
{
    /// <summary>
    /// A base interface for production definition. Defines methods and properties needed for correct Production Distribution calculation.
    /// </summary>
    public interface IProduction
    {
        /// <summary>
        /// The flag chooses which date a production entry is placed on, procedure or entry date.
        /// </summary>
        DateTime GetDate(bool useProcedureDate);

        decimal Amount { get; }

        string Provider { get; }
    }
}
