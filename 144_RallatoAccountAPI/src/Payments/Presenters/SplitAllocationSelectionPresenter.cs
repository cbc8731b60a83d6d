/*
 * Drives the split-allocation selector, in which a patient list and a provider list together
 * choose how a payment is allocated. Either list may begin with pseudo-rows (Split By Family
 * Members, Family Account, Split By Provider) that the constructor creates once and that the code
 * recognizes by reference. OnInteractionStart hooks the view's change events and then fills the
 * view from the data source, mapping the stored allocation type back to a pair of selections. Each
 * change event maps the pair of selections forward to a type through SetPaymentAllocationType and
 * refreshes which controls are enabled. AllocationElement and IsInOrginalState expose the result
 * and compare it with the stored state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.MVPCore;
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments.Presenters
{
    public class SplitAllocationSelectionPresenter : Presenter<ISplitAllocationSelectionView>
    {
        /// <summary>
        /// Pseudo-rows are recognized only through these instances, since every check uses == on
        /// the interface; a fresh instance from the same factory would not match.
        /// </summary>
        private readonly IPatientDisplayData _splitByFamilyAccountItem;
        private readonly IPatientDisplayData _splitByFamilyMembersItem;
        private readonly IProviderDisplayData _splitByProviderItem;

        private readonly ISplitAllocationSelectionData _dataSource;
        /// <summary>
        /// False for history payments and ClaimSecondary dialogs, which leaves Split By Family
        /// Members and Split By Provider out of the lists; Family Account follows its own rule.
        /// </summary>
        private readonly bool _showSplitRelatedStuff;

        public SplitAllocationSelectionPresenter(ISplitAllocationSelectionView view, 
            ISplitAllocationSelectionData dataSource) : base(view)
        {
            if (dataSource == null)
            {
                throw new ArgumentException("Data source object can't be null.");
            }

            _dataSource = dataSource;

            _showSplitRelatedStuff = !_dataSource.IsInHistory &&
                                       view.DialogType != TransactionDialogType.ClaimSecondary;

            _splitByFamilyMembersItem = PatientDisplayData.CreateSplitByFamilyMembersItem();
            _splitByFamilyAccountItem = PatientDisplayData.CreateFamilyAccountItem();
            _splitByProviderItem = ProviderDisplayData.CreateSplitByProviderItem();
        }

        #region Public Properties

        public EPaymentAllocationType PaymentAllocationType 
        { 
            get { return View.PaymentAllocationType;}
        }

        public EPaymentSplitMethod PaymentSplitMethod 
        { 
            get { return View.PaymentSplitMethod; }
        }       

        public IProviderDisplayData SelectedProvider 
        { 
            get { return View.SelectedProvider; } 
        }

        public IPatientDisplayData SelectedPatient 
        { 
            get { return View.SelectedFamilyMember; } 
        }

        /// <summary>
        /// Builds the current selection as an allocation element. The provider ID becomes empty
        /// when no provider is selected or its ID is blank, and the patient ID becomes 0 when no
        /// member is selected. Pseudo-rows pass their own IDs, so a patient pseudo-row gives 0 and
        /// Split By Provider gives its label.
        /// </summary>
        public IPaymentAllocationElement AllocationElement
        {
            get
            {   
                return new SplitAllocationSelectionData.AllocationElementData(
                    string.IsNullOrWhiteSpace(SelectedProvider?.ID) ? string.Empty : View.SelectedProvider.ID,
                    View.SelectedFamilyMember != null ? View.SelectedFamilyMember.ID : 0,
                    PaymentAllocationType,
                    PaymentSplitMethod); 
            }
        }

        public bool IsInOrginalState
        {
            get 
            { 
                // Compares against the snapshot taken when the data source was built, not against
                // the view's first contents.
                return _dataSource.IsInOriginalState(AllocationElement); 
            }
        }

        #endregion

        #region Public Methods
        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            View.ShowInactiveProvidersStateChanged += OnShowInactiveProvidersStateChanged;
            View.PatientSelectionChanged += PatientSelectionChanged;
            View.ProviderSelectionChanged += OnProviderSelectionChanged;
            View.SplitMethodSelectionChanged += OnSplitMethodSelectionChanged;

            InitializeView();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Runs in an order that matters. The selected provider is worked out first so the inactive
        /// filter can include it, and the lists are set before the selections that point into them.
        /// The member list is built before ProcessSelectedFamilyMember because the data source
        /// lookup it uses reads the member cache that GetFamilyMembers fills.
        /// </summary>
        private void InitializeView()
        {
            var selectedProvider = ProcessSelectedProvider();
            // Turning on the inactive filter when the chosen provider is inactive keeps that
            // provider in the list; Split By Provider and a null provider count as active.
            View.IncludeInactiveProviders = selectedProvider?.IsInactive ?? false;
            View.Providers = ProcessProvidersList(selectedProvider?.IsInactive ?? false);
            View.FamilyMembers = ProcessFamilyMembersList();

            View.PaymentAllocationType = _dataSource.PaymentAllocationType;
            View.PaymentSplitMethod = _dataSource.PaymentSplitMethod;

            // Later checks in this method only switch flags off, so each of them overrides this
            // line; CanSelectProvider and CanSelectFamilyMember are never switched on here and
            // keep whatever the view held.
            View.CanChangeSplitMethod = _dataSource.PaymentAllocationType.IsSplitType();

            if (_dataSource.PaymentAllocationType == EPaymentAllocationType.ByAccount)
            {
                View.CanSelectProvider = false;
            }

            if (View.DialogType == TransactionDialogType.ClaimSecondary ||
                    View.DialogType == TransactionDialogType.TransferToSecondaryClaim)
            {
                View.CanChangeSplitMethod = false;
            }

            if (_dataSource.IsClaimContext)
            {
                View.CanSelectFamilyMember = false;
            }

            if (_dataSource.IsInHistory)
            {
                View.CanSelectProvider = false;
                View.CanChangeSplitMethod = false;
            }

            View.SelectedFamilyMember = ProcessSelectedFamilyMember();
            View.SelectedProvider = selectedProvider;
        }

        void OnSplitMethodSelectionChanged(object sender, ViewEventArgs args)
        {
            // Re-derives the type from the current pair of selections and allows a split method
            // choice only when that type is a split type.
            SetPaymentAllocationType();
            View.CanChangeSplitMethod = View.PaymentAllocationType.IsSplitType();
        }

        void OnProviderSelectionChanged(object sender, ViewEventArgs args)
        {
            // Reference comparison, true only for the row built in the constructor.
            var isSplitItemChosen = SelectedProvider == _splitByProviderItem;
            if (isSplitItemChosen && View.SelectedFamilyMember == null)
            {
                // log it here, because there is something that we could support but not yet
                Console.WriteLine("Split was selected without having a valid selection in the family listbox, will default to current manager settings");                
            }

            SetPaymentAllocationType();
            // Unlike the other handlers, this one allows a split method choice only when Split By
            // Provider is selected and the context is neither history nor a secondary-claim
            // dialog, whatever type was just chosen.
            View.CanChangeSplitMethod = isSplitItemChosen && !_dataSource.IsInHistory &&
                View.DialogType != TransactionDialogType.ClaimSecondary &&
                View.DialogType != TransactionDialogType.TransferToSecondaryClaim;
        }

        void OnShowInactiveProvidersStateChanged(object sender, ViewEventArgs args)
        {
            // The previous selection survives when the rebuilt list holds the same instance, which
            // works because GetProviders returns the cached rows and the split row is a field.
            var prevProvider = View.SelectedProvider;
            var provList = ProcessProvidersList(View.IncludeInactiveProviders);
            View.Providers = provList;

            if (!provList.Contains(prevProvider))
            {
                // If the previous provider was dropped, for example an inactive one after the
                // filter is turned off, the first real provider is chosen instead, or null when
                // the list has none.
                prevProvider = provList.FirstOrDefault(prov => prov != _splitByProviderItem);
            }

            View.SelectedProvider = prevProvider;

            SetPaymentAllocationType();
            View.CanChangeSplitMethod = View.PaymentAllocationType.IsSplitType();
        }

        private void PatientSelectionChanged(object sender, ViewEventArgs args)
        {
            // With no member selected, the view and the type stay unchanged.
            IPatientDisplayData prevSelection = View.SelectedFamilyMember;
            if (prevSelection == null)
            {
                return;
            }

            if (prevSelection == _splitByFamilyMembersItem)
            {
                ApplyPatientSelectionByFamilyMembersState();
            }
            else if (prevSelection == _splitByFamilyAccountItem)
            {
                ApplyPatientSelectionByFamilyAccountState();
            }
            else
            {
                ApplyPatientSelectionByFamilyMemberState();
            }

            SetPaymentAllocationType();
            View.CanChangeSplitMethod = View.PaymentAllocationType.IsSplitType();
        }            

        private IList<IProviderDisplayData> ProcessProvidersList(bool showInactiveProviders)
        {
            // Split By Provider comes first, followed by the providers sorted by ID;
            // ApplyPatientSelectionByFamilyMembersState depends on that first entry.
            var resList = new List<IProviderDisplayData>();

            if (_showSplitRelatedStuff)
            {
                resList.Add(_splitByProviderItem);
            }

            resList.AddRange(_dataSource.GetProviders(showInactiveProviders).OrderBy(prov => prov.ID));

            return resList;
        }

        private IList<IPatientDisplayData> ProcessFamilyMembersList()
        {
            var resList = new List<IPatientDisplayData>();

            if (_showSplitRelatedStuff)
            {
                resList.Add(_splitByFamilyMembersItem);
            }

            var allocType = _dataSource.PaymentAllocationType;
            // Rows go Split By Family Members, then Family Account, then patients. In Payments and
            // InterestCharge dialogs, Family Account appears only when the stored type is already
            // a family account allocation.
            if (allocType.IsFamilyAccountAllocation() || 
                (View.DialogType != TransactionDialogType.Payments && View.DialogType != TransactionDialogType.InterestCharge))
            {
                resList.Add(_splitByFamilyAccountItem);
            }

            resList.AddRange(_dataSource.GetFamilyMembers());

            return resList;
        }
               
        /// <summary>
        /// This covers "bizarre" states stored in xml, which can't be identified with currect algorithm
        /// Also - it fixes the state for new transactions to be able to select "Family Account"
        /// </summary>
        private IProviderDisplayData ProcessSelectedProvider()
        {
            // Starts from the provider that matches the stored ID and then overrides it in the
            // cases below.
            IProviderDisplayData selectedProvider = _dataSource.SelectedProvider;            

            if (!_dataSource.IsExistingTransaction && 
                    _dataSource.PaymentAllocationType == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount)
            {
                // For a new transaction attached to the family account, the guarantor's primary
                // provider is preselected. The result is null when there is no guarantor or when
                // that provider is missing under the view's inactive setting as it stands before
                // InitializeView changes it.
                var guarId = _dataSource.GetFamilyMembers().Where(m => m.IsGuarantor).
                    Select(m => m.PrimaryProviderId).FirstOrDefault();

                selectedProvider = _dataSource.GetProviders(View.IncludeInactiveProviders).Where(p => p.ID == guarId).FirstOrDefault();
            }
            
            // another bizarery
            if ((_dataSource.PaymentAllocationType == EPaymentAllocationType.ByMultiPatient) ||
                    (_dataSource.PaymentAllocationType == EPaymentAllocationType.ByAccount) ||
                    (_dataSource.PaymentAllocationType == EPaymentAllocationType.BySpecificPatient))
            {
                // These three types map back to the Split By Provider row, the reverse of
                // SetPaymentAllocationType.
                selectedProvider = _splitByProviderItem;
            }

            return selectedProvider;
        }

        /// <summary>
        /// This covers "bizarre" states stored in xml, which can't be identified with currect algorithm
        /// Also - it adds the missing spec property if user switched from "Split By Family Members" to 
        /// another allocation type and then switch back
        /// </summary>
        private IPatientDisplayData ProcessSelectedFamilyMember()
        {
            // Starts from the member that matches the stored patient ID, then maps family-level
            // types to their pseudo-rows.
            IPatientDisplayData selectedFamilyMember = _dataSource.SelectedFamilyMember;

            EPaymentAllocationType evalue = _dataSource.PaymentAllocationType;
            // ByAccount maps back to Split By Family Members, and the two family account types map
            // to Family Account, mirroring SetPaymentAllocationType.
            if (evalue == EPaymentAllocationType.ByAccount)
            {
                selectedFamilyMember = _splitByFamilyMembersItem;
            }
            else if (evalue == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount ||
                        evalue == EPaymentAllocationType.ByMultiPatient)
            {
                // this one can be the backup of another backup 
                // attempt to convert old payment from backup state to xml
                // backup backup history to xml is mostly the same, but doesn't have the payment split method info
                selectedFamilyMember = _splitByFamilyAccountItem;
            }

            return selectedFamilyMember;
        }

        /// <summary>
        /// Maps the pair of selections to a type. Split By Family Members gives ByAccount whatever
        /// the provider. Family Account gives ByMultiPatient with Split By Provider and
        /// DoNotSplit_AttachToFamilyAccount otherwise. Any other patient, including none, gives
        /// BySpecificPatient with Split By Provider and DoNotSplit_AttachToSpecificPatient
        /// otherwise.
        /// </summary>
        private void SetPaymentAllocationType()
        {
            var selectedPatient = View.SelectedFamilyMember;
            var selectedProvider = View.SelectedProvider;

            EPaymentAllocationType allocType;
            if (selectedPatient == _splitByFamilyMembersItem)
            {
                allocType = EPaymentAllocationType.ByAccount;
            }
            else if (selectedPatient == _splitByFamilyAccountItem)
            {
                if (selectedProvider == _splitByProviderItem)
                {
                    allocType = EPaymentAllocationType.ByMultiPatient;
                }
                else
                {
                    allocType = EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount;
                }
            }
            else
            {
                if (selectedProvider == _splitByProviderItem)
                {
                    allocType = EPaymentAllocationType.BySpecificPatient;
                }
                else
                {
                    allocType = EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient;
                }
            }

            View.PaymentAllocationType = allocType;            
        }
          
        /// <summary>
        /// Picks the first provider row, which is Split By Provider when split rows are shown, and
        /// locks the provider list; PatientSelectionChanged then overwrites CanChangeSplitMethod
        /// from the resulting type.
        /// </summary>
        private void ApplyPatientSelectionByFamilyMembersState()
        {
            View.SelectedProvider = View.Providers.FirstOrDefault();
            View.CanSelectProvider = false;
            View.CanChangeSplitMethod = true;
        }

        private void ApplyPatientSelectionByFamilyAccountState()
        {
            // History payments keep provider selection locked.
            if (!_dataSource.IsInHistory)
            {
                View.CanSelectProvider = true;
            }

            // Reads the provider still selected from before the patient change; the caller later
            // overwrites this flag from the resulting type.
            if (SelectedProvider == _splitByProviderItem)
            {
                View.CanChangeSplitMethod = true;
            }
        }

        private void ApplyPatientSelectionByFamilyMemberState()
        {
            if (!_dataSource.IsInHistory)
            {
                View.CanSelectProvider = true;
            }
        }

        #endregion
    }
}
