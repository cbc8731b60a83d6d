/*
 * Drives the allocation sub-view of a tax discount form. It builds the family-member and provider
 * lists, picks their selections and derives View.PaymentAllocationType from the selected pair.
 * OnInteractionStart loads the source family members and providers once. Each rebuild copies them
 * into the two current lists handed to the view, with synthetic split-by and family-account
 * entries placed in front. The public Apply...Defaults methods chain show, hide, lock and select
 * helpers. Each selection goes through ApplyFamilyMemberSelection or ApplyProviderSelection, which
 * fall back to the first visible item and recompute the allocation type. View events rebuild the
 * provider list and keep the current selection where it is still present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts.Presenters
{
    public class TaxDiscountAllocationSelectionPresenter : Presenter<ISplitAllocationSelectionView>
    {
        /// <summary>
        /// Synthetic entries created once and recognised everywhere by comparison against these
        /// exact instances, so rebuilds must reuse these objects rather than create new ones.
        /// </summary>
        private readonly PatientDisplayData _splitByFamilyMembersItem;
        private readonly PatientDisplayData _familyAccountItem;
        private readonly ProviderDisplayData _splitByProviderItem;

        private readonly IDefaultPaymentOptions _paymentOptions;
        private readonly ITaxDiscountDao _data;
        private readonly IFamilyMembersProvider _familyMembersProvider;
        /// <summary>
        /// Source lists filled only in OnInteractionStart; until then rebuilt lists contain just
        /// the synthetic entries.
        /// </summary>
        private readonly List<IPatientDisplayData> _familyMembers;
        private readonly List<IProviderDisplayData> _providers;
        /// <summary>
        /// Working lists assigned to the view; the same instances are cleared, rebuilt or filtered
        /// in place and then reassigned to View.FamilyMembers and View.Providers.
        /// </summary>
        private readonly List<IPatientDisplayData> _currentFamilyMemberItems;
        private readonly List<IProviderDisplayData> _currentProviderItems;

        internal TaxDiscountAllocationSelectionPresenter(ISplitAllocationSelectionView view, ITaxDiscountDao data, IFamilyMembersProvider familyMembersProvider, IDefaultPaymentOptions paymentOptions)
            : base(view)
        {
            _data = data;
            _paymentOptions = paymentOptions;
            _familyMembersProvider = familyMembersProvider;
            _familyMembers = new List<IPatientDisplayData>();
            _providers = new List<IProviderDisplayData>();
            _currentFamilyMemberItems = new List<IPatientDisplayData>();
            _currentProviderItems = new List<IProviderDisplayData>();
            _splitByFamilyMembersItem = PatientDisplayData.CreateSplitByFamilyMembersItem();
            _familyAccountItem = PatientDisplayData.CreateFamilyAccountItem();
            _splitByProviderItem = ProviderDisplayData.CreateSplitByProviderItem();
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            // The three selection events share one handler because each of them can change the
            // derived allocation type.
            View.ShowInactiveProvidersStateChanged += OnViewShowInactiveProviderStateChanged;
            View.ProviderSelectionChanged += OnViewStateChanged;
            View.PatientSelectionChanged += OnViewStateChanged;
            View.SplitMethodSelectionChanged += OnViewStateChanged;

            View.CanChangeSplitMethod = false;

            _familyMembers.AddRange(_familyMembersProvider.FamilyMembers.Select(m => PatientDisplayData.FromPatient(m)));
            // Providers are turned into display items once; the inactive filter is applied later,
            // on each rebuild in BuildProvidersList.
            _providers.AddRange(_data.LoadProviders(true).Select(p => ProviderDisplayData.FromProvider(p)));

            // Derives the initial type from whatever the view currently has selected, before any
            // defaults are applied.
            View.PaymentAllocationType = GetPaymentAllocationType();
        }

        public override void OnInteractionFinished(DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);

            // Mirrors the subscriptions in OnInteractionStart so the handlers stop running once
            // the dialog has finished.
            View.ShowInactiveProvidersStateChanged -= OnViewShowInactiveProviderStateChanged;
            View.ProviderSelectionChanged -= OnViewStateChanged;
            View.PatientSelectionChanged -= OnViewStateChanged;
            View.SplitMethodSelectionChanged -= OnViewStateChanged;
        }

        /// <summary>
        /// Charges never keep split entries: both lists end without split items, and the selected
        /// member and provider decide between the family-account and specific-patient allocation
        /// types.
        /// </summary>
        public virtual void ApplyChargeAllocationDefaults(ITransactionPatient currentPatient, bool isFamilyContext)
        {
            // Suspend returns a disposable scope, so the view is released at the end of the block
            // even if a step throws.
            using (View.Suspend())
            {
                // Unlocking and showing every entry first lets the later filter, lock and select
                // steps start from complete lists, whatever a previous call left behind.
                UnlockProviderSelection();
                ShowAllProvidersItems();
                ShowAllFamilyMembersItems();

                if (isFamilyContext)
                {
                    // In family context the member list shrinks to the family account item alone
                    // and is disabled; the provider defaults to the guarantor's primary provider.
                    LockOnFamilyAccountItem();
                    SelectProvider(currentPatient.Guarantor.PrimaryProviderId);
                }
                else
                {
                    FilterFamilyMember(currentPatient);

                    // For these three types the patient and their own primary provider are
                    // selected; for any other type the family account and the guarantor's provider
                    // are selected instead.
                    if (_paymentOptions.AllocationType == EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient
                        || _paymentOptions.AllocationType == EPaymentAllocationType.BySpecificPatient
                        || _paymentOptions.AllocationType == EPaymentAllocationType.ByAccount)
                    {
                        SelectFamilyMember(currentPatient);
                        SelectProvider(currentPatient.PrimaryProviderId);
                    }
                    else
                    {
                        SelectFamilyAccountItem();
                        SelectProvider(currentPatient.Guarantor.PrimaryProviderId);
                    }
                }
                // Runs last and re-applies the selections captured before removal. If
                // SelectProvider found no matching ID, it fell back to the split item at the top,
                // and this step then moves the selection to the first real provider.
                HideSplitItems();
            }
        }

        public virtual void ApplyCreditAllocationDefaults(ITransactionPatient currentPatient, bool isFamilyContext)
        {
            using (View.Suspend())
            {
                // Only the member list is unlocked here; the provider list is set by the split or
                // non-split branch below.
                UnlockFamilyMemberSelection();

                if (isFamilyContext)
                {
                    // Family context offers only the split and family account entries, so no
                    // individual patient can be picked.
                    HideFamilyMembersItems();
                }
                else
                {
                    FilterFamilyMember(currentPatient);
                }

                if (PaymentExtensionHelper.IsSplitType(_paymentOptions.AllocationType))
                {
                    ApplyCreditAllocationSplitDefaults(currentPatient, isFamilyContext);
                }
                else
                {
                    ApplyCreditAllocationNonSplitDefaults(currentPatient, isFamilyContext);
                }
            }
        }

        /// <summary>
        /// Any earlier selection that is not one of the two synthetic items falls back to the first
        /// entry, the split item, which GetPaymentAllocationType maps to ByAccount.
        /// </summary>
        public void HideFamilyMembersItems()
        {
            var viewFamilyMember = View.SelectedFamilyMember;

            _currentFamilyMemberItems.Clear();
            _currentFamilyMemberItems.Add(_splitByFamilyMembersItem);
            _currentFamilyMemberItems.Add(_familyAccountItem);

            View.FamilyMembers = _currentFamilyMemberItems;
            ApplyFamilyMemberSelection(viewFamilyMember);
        }

        public void HideSplitItems()
        {
            // Selections are captured before removal so they can be kept if they survive, or
            // replaced by the first remaining item.
            var viewFamilyMember = View.SelectedFamilyMember;
            var viewProvider = View.SelectedProvider;

            _currentFamilyMemberItems.RemoveAll(m => m == _splitByFamilyMembersItem);
            _currentProviderItems.RemoveAll(p => p == _splitByProviderItem);

            View.FamilyMembers = _currentFamilyMemberItems;
            View.Providers = _currentProviderItems;

            ApplyProviderSelection(viewProvider);
            ApplyFamilyMemberSelection(viewFamilyMember);
        }

        public void ShowAllFamilyMembersItems()
        {
            var viewFamilyMember = View.SelectedFamilyMember;

            BuildFamilyMembersList();
            View.FamilyMembers = _currentFamilyMemberItems;
            ApplyFamilyMemberSelection(viewFamilyMember);
        }

        public void ShowAllProvidersItems()
        {
            var viewProvider = View.SelectedProvider;

            BuildProvidersList();
            View.Providers = _currentProviderItems;
            ApplyProviderSelection(viewProvider);
        }

        /// <summary>
        /// This does not recompute the allocation type. Its callers either select the split family
        /// item, which yields ByAccount whatever the provider, or have already computed the type.
        /// </summary>
        public void LockOnSplitByProviderItem()
        {
            _currentProviderItems.Clear();
            _currentProviderItems.Add(_splitByProviderItem);

            View.Providers = _currentProviderItems;
            View.SelectedProvider = _splitByProviderItem;
            View.CanSelectProvider = false;
        }

        public void UnlockProviderSelection()
        {
            ShowAllProvidersItems();
            View.CanSelectProvider = true;
        }

        public void LockOnFamilyMember(int patientId)
        {
            // IDs are looked up in the current list only; an ID not shown there gives null, and
            // the lock call then does nothing.
            LockOnFamilyMember(_currentFamilyMemberItems.FirstOrDefault(m => m.ID == patientId));
        }

        public void LockOnFamilyAccountItem()
        {
            LockOnFamilyMember(_familyAccountItem);
        }

        public void LockOnFamilyMember(ITransactionPatient patient)
        {
            LockOnFamilyMember(_currentFamilyMemberItems.FirstOrDefault(m => m.ID == patient?.PatientId));
        }

        public void LockOnFamilyMember(IPatientDisplayData patient)
        {
            if (patient == null) return;

            // Keeps only the exact instance passed in. If that instance is not in the current
            // list, the list ends up empty and the selection below becomes null.
            _currentFamilyMemberItems.RemoveAll(m => m != patient || m.ID != patient.ID);

            View.FamilyMembers = _currentFamilyMemberItems;
            // HS-36894: This method requires the View Store be updated prior to setting 
            //           SelectedFamilyMember. This must stay in place even when the M2 team is
            //           working on refactoring this logic.
            View.SelectedFamilyMember = _currentFamilyMemberItems.FirstOrDefault();
            View.CanSelectFamilyMember = false;
        }

        public void UnlockFamilyMemberSelection()
        {
            ShowAllFamilyMembersItems();
            View.CanSelectFamilyMember = true;
        }

        public void SelectSplitByProviderItem()
        {
            ApplyProviderSelection(_splitByProviderItem);
        }

        public void SelectProvider(string providerId)
        {
            // IDs are compared as strings; no match gives null, and ApplyProviderSelection then
            // picks the first item, which is the split item whenever it is visible.
            ApplyProviderSelection(_currentProviderItems.FirstOrDefault(p => p.ID == providerId));
        }

        public void SelectSplitByFamilyMemberItem()
        {
            ApplyFamilyMemberSelection(_splitByFamilyMembersItem);
        }

        public void SelectFamilyAccountItem()
        {
            ApplyFamilyMemberSelection(_familyAccountItem);
        }

        public void SelectFamilyGuarantor()
        {
            // Falls back to the first item if no visible member is flagged as guarantor.
            ApplyFamilyMemberSelection(_currentFamilyMemberItems.FirstOrDefault(m => m.IsGuarantor));
        }

        public void SelectFamilyMember(ITransactionPatient patient)
        {
            ApplyFamilyMemberSelection(_currentFamilyMemberItems.FirstOrDefault(m => m.ID == patient?.PatientId));
        }

        /// <summary>
        /// patient must be non-null. Example: a family with members 5 and 7, filtered for patient
        /// 7, leaves the split item, the family account item and member 7.
        /// </summary>
        public void FilterFamilyMember(ITransactionPatient patient)
        {
            var viewFamilyMember = View.SelectedFamilyMember;

            BuildFamilyMembersList();
            // HS-128227: Remove all family members that are not the selected patient, the family account or the split item.
            _currentFamilyMemberItems.RemoveAll(m => m.ID != patient.PatientId
                                                && m != _familyAccountItem
                                                && m != _splitByFamilyMembersItem);

            View.FamilyMembers = _currentFamilyMemberItems;
            ApplyFamilyMemberSelection(viewFamilyMember);
        }

        #region View Event Handlers
        /// <summary>
        /// Reads the new allocation type first, then uses it to decide how the provider list is
        /// built.
        /// </summary>
        private void OnViewStateChanged(object sender, ViewEventArgs args)
        {
            View.PaymentAllocationType = GetPaymentAllocationType();

            // ByAccount means the split family item is selected, so the provider is forced to the
            // split item and disabled.
            if (View.PaymentAllocationType == EPaymentAllocationType.ByAccount)
            {
                LockOnSplitByProviderItem();
            }
            else
            {
                var viewProvider = View.SelectedProvider;
                var splitByProviderItemWasVisible = false;

                // The Providers check covers the case where the view has no provider list yet; the
                // split item is then treated as not visible.
                if (View.Providers != null)
                {
                    splitByProviderItemWasVisible = View.Providers.Contains(_splitByProviderItem);
                }

                BuildProvidersList();

                //HS-82792: Fixed regression. when SplitByProviderItem item was not visible before buildProviderList 
                //             then record it by splitByProviderItemWasVisible and remove the item afterwards,
                //             when splitByProviderItemWasVisible comes from last step then remain item [DCS-3098] 
                if (!splitByProviderItemWasVisible)
                {
                    // BuildProvidersList always puts the split item first, so it is removed again
                    // unless it was already visible, keeping visibility unchanged across the
                    // rebuild.
                    _currentProviderItems.Remove(_splitByProviderItem);
                }

                View.Providers = _currentProviderItems;
                View.CanSelectProvider = true;
                ApplyProviderSelection(viewProvider);
            }
        }

        private void OnViewShowInactiveProviderStateChanged(object sender, ViewEventArgs args)
        {
            // Reads View.Providers without a check, so a provider list must already be assigned
            // when this toggle fires.
            var splitByProviderItemWasVisible = View.Providers.Contains(_splitByProviderItem);
            var viewProvider = View.SelectedProvider;

            BuildProvidersList();

            //HS-82792: Fixed regression. when SplitByProviderItem item was not visible before buildProviderList 
            //            then record it by splitByProviderItemWasVisible and remove the item afterwards,
            //            when splitByProviderItemWasVisible comes from last step then remain item [DCS-3098] 
            if (!splitByProviderItemWasVisible)
            {
                _currentProviderItems.Remove(_splitByProviderItem);
            }

            View.Providers = _currentProviderItems;
            ApplyProviderSelection(viewProvider);

            // Recomputed last because the rebuild may have moved the provider selection onto
            // another item.
            View.PaymentAllocationType = GetPaymentAllocationType();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Each selection change passes through here, so View.PaymentAllocationType always reflects
        /// the final pair. An item not in the current list, including null, selects the first
        /// visible entry.
        /// </summary>
        private void ApplyFamilyMemberSelection(IPatientDisplayData newSelectedFamilyMember)
        {
            if (_currentFamilyMemberItems.Contains(newSelectedFamilyMember))
            {
                View.SelectedFamilyMember = newSelectedFamilyMember;
            }
            else
            {
                View.SelectedFamilyMember = _currentFamilyMemberItems.FirstOrDefault();
            }
            View.PaymentAllocationType = GetPaymentAllocationType();
        }

        private void ApplyProviderSelection(IProviderDisplayData newSelectedProvider)
        {
            if (_currentProviderItems.Contains(newSelectedProvider))
            {
                View.SelectedProvider = newSelectedProvider;
            }
            else
            {
                View.SelectedProvider = _currentProviderItems.FirstOrDefault();
            }
            View.PaymentAllocationType = GetPaymentAllocationType();
        }

        private void BuildProvidersList()
        {
            _currentProviderItems.Clear();
            _currentProviderItems.Add(_splitByProviderItem);
            // The split item always comes first, then the filtered providers sorted by ID.
            // Example: active B and A and inactive C with inactive providers hidden give split, A,
            // B.
            _currentProviderItems
                .AddRange(_providers.Where(p => View.IncludeInactiveProviders
                                                     || (!View.IncludeInactiveProviders && !p.IsInactive))
                                    .OrderBy(p => p.ID));
        }

        private void BuildFamilyMembersList()
        {
            _currentFamilyMemberItems.Clear();
            _currentFamilyMemberItems.Add(_splitByFamilyMembersItem);
            _currentFamilyMemberItems.Add(_familyAccountItem);
            // Order matters for fallbacks: the split item comes first, then the family account
            // item, then the real members.
            _currentFamilyMemberItems.AddRange(_familyMembers);
        }

        private void ApplyCreditAllocationNonSplitDefaults(ITransactionPatient currentPatient, bool isFamilyContext)
        {
            UnlockProviderSelection();

            // Only the attach-to-specific-patient type uses the patient's own primary provider;
            // every other non-split type uses the guarantor's.
            if (_paymentOptions.AllocationType == EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient)
            {
                SelectProvider(currentPatient.PrimaryProviderId);
            }
            else
            {
                SelectProvider(currentPatient.Guarantor.PrimaryProviderId);
            }

            if (_paymentOptions.AllocationType.IsFamilyAccountAllocation())
            {
                SelectFamilyAccountItem();
            }
            else if (isFamilyContext)
            {
                // Family context with no family-account allocation falls to the split family item,
                // so the provider is locked on split and the type becomes ByAccount.
                SelectSplitByFamilyMemberItem();
                LockOnSplitByProviderItem();
            }
            else
            {
                SelectFamilyMember(currentPatient);
            }
        }

        private void ApplyCreditAllocationSplitDefaults(ITransactionPatient currentPatient, bool isFamilyContex)
        {
            ShowAllProvidersItems();
            // Selected before the branches so each branch starts with the split provider chosen.
            SelectSplitByProviderItem();

            if (_paymentOptions.AllocationType.IsFamilyAccountAllocation())
            {
                SelectFamilyAccountItem();
                // Unlocking rebuilds the list with the split item still present and re-applies it,
                // so the split provider stays selected and the type becomes ByMultiPatient.
                UnlockProviderSelection();
            }
            else if (!isFamilyContex && _paymentOptions.AllocationType == EPaymentAllocationType.BySpecificPatient)
            {
                // Outside family context, this gives the patient plus the split provider, which
                // GetPaymentAllocationType maps to BySpecificPatient.
                SelectFamilyMember(currentPatient);
                UnlockProviderSelection();
            }
            else
            {
                SelectSplitByFamilyMemberItem();
                LockOnSplitByProviderItem();
            }
        }

        /// <summary>
        /// Gets the payment allocation type from the current view.
        /// </summary>
        private EPaymentAllocationType GetPaymentAllocationType()
        {
            var viewFamilyMember = View.SelectedFamilyMember;
            var viewProvider = View.SelectedProvider;

            // Mapping: split family item gives ByAccount whatever the provider. Family account
            // with split provider gives ByMultiPatient, with a real provider
            // DoNotSplit_AttachToFamilyAccount. A real member with split provider gives
            // BySpecificPatient. Every other pair, including null selections, gives
            // DoNotSplit_AttachToSpecificPatient.
            if (viewFamilyMember == _splitByFamilyMembersItem)
            {
                return EPaymentAllocationType.ByAccount;
            }
            else if (viewFamilyMember == _familyAccountItem)
            {
                if (viewProvider == _splitByProviderItem)
                {
                    return EPaymentAllocationType.ByMultiPatient;
                }

                return EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount;
            }
            else
            {
                if (viewProvider == _splitByProviderItem)
                {
                    return EPaymentAllocationType.BySpecificPatient;
                }
            }

            return EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient;
        }
        #endregion
    }
}
