/*
 * Read side of the provider, family member and split selection: the current choices, context flags
 * and lookup lists, plus a check of whether an allocation element still matches the starting
 * state.
 */
using System.Collections.Generic;
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments.DataSources
{
    public interface ISplitAllocationSelectionData
    {
        IProviderDisplayData SelectedProvider { get; }

        IPatientDisplayData SelectedFamilyMember { get; }

        EPaymentSplitMethod PaymentSplitMethod { get; }

        EPaymentAllocationType PaymentAllocationType { get; }

        bool IsInHistory { get; }

        bool IsClaimContext { get; }

        bool IsExistingTransaction { get; }

        bool IsInOriginalState( IPaymentAllocationElement newData );

        IList<IProviderDisplayData> GetProviders( bool includeInactive );
        IList<IPatientDisplayData> GetFamilyMembers();
    }
}
