using System;


namespace Report.Common.Services
{
    /// <summary>
    /// Defines the data needed to calculate aging manually.
    /// </summary>
    public interface IAgingSourceTransaction
    {
        DateTime Date { get; }

        decimal Amount { get; }

        string ProviderId { get; }

        Int32 PatientId { get; }

        Int32 FamilyId { get; }

        /// <summary>
        /// Marks adjustments that offset other entries during aging.
        /// </summary>
        bool IsOffsettingAdjustment { get; }
    }
}
