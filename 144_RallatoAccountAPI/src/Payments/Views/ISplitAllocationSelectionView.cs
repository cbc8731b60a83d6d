/*
 * View for choosing the provider, family member and split method. It holds the lists and
 * selections, a dialog type, and one Can switch for each of the three choices. It raises one event
 * per selection change, plus one for the inactive-provider toggle.
 */
using System.Collections.Generic;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Payments.Views
{
    public interface ISplitAllocationSelectionView : IView
    {
        /// <summary>
        /// DialogType is settable, so one view can serve several transaction dialog kinds.
        /// </summary>
        TransactionDialogType DialogType { get; set; }
        IList<IProviderDisplayData> Providers { get; set; }
        IList<IPatientDisplayData> FamilyMembers { get; set; }
        IProviderDisplayData SelectedProvider { get; set; }
        IPatientDisplayData SelectedFamilyMember { get; set; }
        EPaymentSplitMethod PaymentSplitMethod { get; set; }
        EPaymentAllocationType PaymentAllocationType { get; set; }
        bool IncludeInactiveProviders { get; set; }
        bool CanSelectProvider { get; set; }
        bool CanSelectFamilyMember { get; set; }
        bool CanChangeSplitMethod { get; set; }
        event ViewEventHandler ShowInactiveProvidersStateChanged;
        event ViewEventHandler PatientSelectionChanged;
        event ViewEventHandler ProviderSelectionChanged;
        event ViewEventHandler SplitMethodSelectionChanged;
    }
}
