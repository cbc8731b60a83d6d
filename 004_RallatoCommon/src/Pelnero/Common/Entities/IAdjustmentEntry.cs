using System;

namespace Pelnero.Common.Entities
{
    /// <summary>Provides an interface to adjustment entry type.</summary>
    public interface IAdjustmentEntry : IPaymentEntry, ICloneable
    {
        /// <summary>Gets a bool value whether it is an offsetting adjustment.</summary>
        bool IsOffsetting { get; }
    }
}
