/*
 * Drives a window for viewing and editing dental insurance benefits in one of three modes: for a
 * patient's primary or secondary insurance, for a single dental claim, or for a carrier alone.
 * Refresh loads the patient, claim and carrier records through IInsuranceService. CurrentPage
 * picks one of several page view models, which are built on demand by the Make methods. The
 * parent's own subscriber and patient fields are combined with the active page's IsDirty and
 * IsValid to drive the Save and Undo buttons. Save writes the parent records and the active page
 * in one service transaction. CancelClose guards every page change and every insurance switch
 * against losing unsaved edits.
 */
using System;
using System.Windows.Input;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Data;
using Rallato.Common.Insurance;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.Presenters;

namespace InsuranceCoverage.ViewModels
{
    /// <summary>
    /// Holds at most one live view model per page, plus the patient, insured, claim and carrier
    /// records that they share. The constructors must call Refresh before setting CurrentPage,
    /// because every page view model is built from the loaded carrier's CarrierId.
    /// </summary>
    public class DentalInsuranceBenefitViewModel : BaseViewModel, IDentalInsuranceBenefitViewModel
    {
        /// <summary>
        /// Passed both to the base class and to every page view model constructor.
        /// </summary>
        private readonly IInvoker _invoker;
        /// <summary>
        /// The single service used for every load, save and transaction call. The same instance is
        /// handed to each page view model, so page saves run inside the transaction that Save
        /// opens.
        /// </summary>
        public readonly IInsuranceService _insuranceService;

        /// <summary>
        /// Set directly only by the claim constructor. Afterwards LoadClaimDetails overwrites it
        /// from the claim, and LoadPatientDetails overwrites it from the patient's primary or
        /// secondary carrier. Refresh compares its value before and after loading to decide whether
        /// the active page can be refreshed in place.
        /// </summary>
        private int _carrierId;
        /// <summary>
        /// A non-zero value puts the view into claim mode. SwitchInsurance replaces it with the
        /// linked claim's id.
        /// </summary>
        private int _claimId;
        /// <summary>
        /// Read only in patient mode, that is, when _claimId is zero.
        /// </summary>
        private readonly int _patientId;
        private readonly IPermissionsUseCase permissionsUseCase;

        /// <summary>
        /// Reloaded on every Refresh. When it is null, Refresh throws, so the Make methods can rely
        /// on it.
        /// </summary>
        private InsuranceCarrier _carrier;
        private InsurancePatient _patient;
        /// <summary>
        /// In patient mode this is the insured for the current InsurancePosition. In claim mode it
        /// is the claim's insured, and it is not checked for null there.
        /// </summary>
        private InsuranceSubscriber _insured;
        private Claim _claim;
        /// <summary>
        /// Tracks only edits to the parent's own fields. Edits inside a page are reported through
        /// that page's IsDirty.
        /// </summary>
        private bool _isDirty;
        private ICommand _saveCommand;
        private ICommand _refreshCommand;
        /// <summary>
        /// When set and UpdateSecondaryAvailable allows it, Save copies the patient's current
        /// secondary insurance onto the claim.
        /// </summary>
        private bool _updateSecondary;
        private ICommand _switchInsuranceCommand;
        private ICommand _launcCCCommand;

        #region Save and refresh


        /// <summary>
        /// Combines the parent's flag with the active page's flag, so edits on either level count
        /// as unsaved changes.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty || CurrentPageIsDirty; }
            // Both button notifications are raised on every assignment, even when the flag is
            // unchanged. Their values also depend on page state and IsValid, which may have
            // changed since the last notification.
            private set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    NotifyPropertyChanged("IsDirty");
                }
                //Let all updates on the parent
                NotifyPropertyChanged("SaveButtonEnabled");
                NotifyPropertyChanged(nameof(UndoButtonEnabled));
            }
        }

        /// <summary>
        /// A checked benefit begin date with no date entered is invalid. Otherwise the active page
        /// decides, and the result is true when no page is active.
        /// </summary>
        public bool IsValid
        {
            get 
            {
                if (PatientBenefitBeginDateIsChecked && !PatientBenefitBeginDate.HasValue)
                {
                    return false;
                }
                if (SubscriberBenefitBeginDateIsChecked && !SubscriberBenefitBeginDate.HasValue)
                {
                    return false;
                }

                return CurrentPageIsValid;
            }
        }

        /// <summary>
        /// Indicates this was loaded from claim detail view
        /// </summary>
        public bool ClaimDetailView { get; set; }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so outside edit mode the button is always enabled,
        /// because it then reads "Edit" and Save elevates permissions. In edit mode it is enabled
        /// only when something is dirty and everything is valid. For example, IsEditMode true,
        /// IsDirty true, IsValid false gives false.
        /// </summary>
        public bool SaveButtonEnabled
        {
            get { return IsDirty && IsValid || !IsEditMode; }
        }

        public bool UndoButtonEnabled
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Outside edit mode the Save button doubles as the entry point to ElevateToAllowSaves.
        /// </summary>
        public string SaveButtonText
        {
            get 
            {
                if (!IsEditMode)
                {
                    return "Edit";
                }
                return "Save";
            }
        }

        public string EditButtonToolTipText
        {
            get 
            {
                if (!IsEditMode)
                {
                    return "Temporarily Override with a different user to edit.";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Subscriber fields can be edited only in claim mode, where they are written to the claim
        /// rather than the shared insured record.
        /// </summary>
        public bool IsSubscriberInfoEditable
        {
            get { return IsEditMode && _claim != null; }
        }

        public bool ShowInsuranceSwitchButton
        {
            get { return HasSecondaryInsurance; }
        }

        /// <summary>
        /// Returns true when the pending action, such as a navigation or a switch, should be
        /// abandoned, and false when it may go ahead. With invalid entries, answering Yes proceeds
        /// without saving or reloading anything. With valid but dirty entries, Cancel stays on the
        /// current page, and Yes saves but stays when the save fails. No reloads the data without a
        /// second prompt, which discards the changes.
        /// </summary>
        public bool CancelClose()
        {
            if (!IsValid)
            {
                var result = DisplayMessageBoxPresenter.Factory.Make().Display(
                    "You currently have invalid entries, continue without saving?", "Invalid Entries",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    return true;
                }
            }
            else if (IsDirty)
            {
                var result = DisplayMessageBoxPresenter.Factory.Make().Display(
                    "You have unsaved changes.  Do you want to save changes before continuing?\nSelecting \"No\" will discard your unsaved changes.",
                    "Unsaved Changes", System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return true;
                }

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    if (!Save())
                    {
                        // save failed
                        return true;
                    }
                }
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    Refresh(false);
                    return false;
                }
            }
            return false;
        }

        public bool HasSecondaryInsurance { get; private set; }

        /// <summary>
        /// In claim mode, "View Primary" appears only when the claim is a secondary claim that has
        /// a linked claim; any other claim shows "View Secondary". In patient mode the label
        /// depends only on InsurancePosition. The leading &amp; marks the keyboard mnemonic.
        /// </summary>
        public string SwitchInsuranceButtonText
        {
            get
            {
                if (_claim != null)
                {
                    if (_claim.OtherClaimId == 0 || _claim.InsType != EClaimInsType.SecondaryDentalClaim)
                    {
                        return "&View Secondary";
                    }
                    return "&View Primary";
                }
                else 
                {
                    if (InsurancePosition != EInsurancePosition.Secondary)
                    {
                        return "&View Secondary";
                    }
                    return "&View Primary";
                }
            }
        }

        public string PatientName
        {
            get { return _patient?.PatientName; }
        }

        /// <summary>
        /// Reads the claim's value first, then the insured's value, then defaults to false. Writes
        /// go to the claim whenever one is loaded, so the insured record is left untouched in claim
        /// mode.
        /// </summary>
        public bool AssignmentOfBenefitsChecked
        {
            get { return _claim?.AssignmentOfBenefits ?? _insured?.AssignmentOfBenefitsChecked ?? false; }
            set
            {
                if (_claim != null)
                {
                    if (_claim.AssignmentOfBenefits != value)
                    {
                        _claim.AssignmentOfBenefits = value;
                        IsDirty = true;
                    }
                }
                else if (_insured?.AssignmentOfBenefitsChecked != value)
                {
                    _insured.AssignmentOfBenefitsChecked = value;
                    IsDirty = true;
                }
            }
        }
        
        /// <summary>
        /// Follows the same claim-first read and write routing as AssignmentOfBenefitsChecked.
        /// </summary>
        public bool ReleaseOfInformationChecked
        {
            get { return _claim?.ReleaseOfInformation ?? _insured?.ReleaseOfInformationChecked ?? false; }
            set
            {
                if (_claim != null)
                {
                    if (_claim.ReleaseOfInformation != value)
                    {
                        _claim.ReleaseOfInformation = value;
                        IsDirty = true;
                    }
                }
                else if (_insured?.ReleaseOfInformationChecked != value)
                {
                    _insured.ReleaseOfInformationChecked = value;
                    IsDirty = true;
                }
            }
        }
        
        public string SubscriberName
        {
            get { return _claim?.SubscriberName ?? _insured?.SubscriberName; }
        }

        /// <summary>
        /// In patient mode a change is applied only when an insured record is loaded. Without one,
        /// the value is silently ignored.
        /// </summary>
        public string SubscriberIdNum
        {
            get { return _claim?.SubscriberIdNumber ?? _insured?.SubscriberIdNum; }
            set
            {
                if (_claim != null)
                {
                    if (_claim.SubscriberIdNumber != value)
                    {
                        _claim.SubscriberIdNumber = value;
                        IsDirty = true;
                    }
                }
                else if (_insured != null && _insured.SubscriberIdNum != value)
                {
                    _insured.SubscriberIdNum = value;
                    IsDirty = true;
                }
            }
        }
        
        /// <summary>
        /// This value always lives on the insured record, even in claim mode.
        /// </summary>
        public DateTime? SubscriberBenefitBeginDate
        {
            get { return _insured?.SubscriberBenefitBeginDate; }
            set
            {
                if (_insured?.SubscriberBenefitBeginDate != value)
                {
                    _insured.SubscriberBenefitBeginDate = value;
                    IsDirty = true;
                }
            }
        }
        
        /// <summary>
        /// Reads and writes the primary date only when InsurancePosition is Primary. Any other
        /// position uses the secondary date.
        /// </summary>
        public DateTime? PatientBenefitBeginDate
        {
            get
            {
                if (InsurancePosition == EInsurancePosition.Primary)
                {
                    return _patient?.PrimaryBenefitBeginDate;
                }
                return _patient?.SecondaryBenefitBeginDate;
            }
            set
            {
                // Without a loaded patient, assignments are ignored and the getter returns null.
                if(_patient == null)
                {
                    return;
                }
                if (InsurancePosition == EInsurancePosition.Primary)
                {
                    if (_patient.PrimaryBenefitBeginDate != value)
                    {
                        _patient.PrimaryBenefitBeginDate = value;
                        IsDirty = true;
                    }
                }
                else if (_patient.SecondaryBenefitBeginDate != value)
                {
                    _patient.SecondaryBenefitBeginDate = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Selects the primary or secondary flag with the same position rule as
        /// PatientBenefitBeginDate. It reports false when no patient is loaded.
        /// </summary>
        public bool PatientBenefitBeginDateIsChecked
        {
            get 
            {
                var isChecked = InsurancePosition == EInsurancePosition.Primary ? _patient?.PrimaryBenefitBeginDateIsChecked : _patient?.SecondaryBenefitsBeginDateIsChecked;
                return isChecked ?? false;
            }
            set 
            {
                if (_patient == null)
                {
                    return;
                }
                if (InsurancePosition == EInsurancePosition.Primary)
                {
                    if (_patient?.PrimaryBenefitBeginDateIsChecked != value)
                    {
                        _patient.PrimaryBenefitBeginDateIsChecked = value;
                        IsDirty = true;
                    }
                } 
                else if (_patient?.SecondaryBenefitsBeginDateIsChecked != value)
                { 
                    _patient.SecondaryBenefitsBeginDateIsChecked = value;
                    IsDirty = true;

                }
            }
        }


        /// <summary>
        /// Ignores assignments while no insured record is loaded.
        /// </summary>
        public bool SubscriberBenefitBeginDateIsChecked
        {
            get { return _insured?.SubscriberBenefitBeginDateIsChecked ?? false; }
            set 
            {
                if (_insured != null && _insured.SubscriberBenefitBeginDateIsChecked != value)
                {
                    _insured.SubscriberBenefitBeginDateIsChecked = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// The page view models below are created lazily by InitializeSubViewModel. Each one stays
        /// null until its page is first shown, and it is replaced whenever that page is initialized
        /// again.
        /// </summary>
        public IInsurancePlanViewModel PlanDetailViewModel { get; protected set; }
        public IInsuranceExceptionsViewModel InsuranceExceptionViewModel { get; protected set; }
        public IInsuranceExceptionsViewModel InsuranceExceptionOutOfNetworkViewModel { get; protected set; }

        public IInsuranceMaxAndDedViewModel DeductiblesViewModel { get; protected set; }
        public IInsuranceMaxAndDedViewModel DeductiblesOutOfNetworkViewModel { get; protected set; }

        public ICoverageTableViewModel InsuranceCoverageViewModel { get; protected set; }
        public ICoverageTableViewModel CoveragesOutOfNetworkViewModel { get; protected set; }

        public IPaymentTableViewModel PaymentTableViewModel { get; protected set; }
        public IPaymentTableViewModel PaymentTableOutOfNetworkViewModel { get; protected set; }

        public IInsuranceNoteViewModel NotesViewModel { get; protected set; }

        /// <summary>
        /// The position tag is added only for Primary or Secondary. The final Trim removes the
        /// trailing space when the tag is empty. Example: carrier "ABC", group "G1", number "77",
        /// Primary gives "Dental Insurance Benefits and Coverage - ABC / G1 / 77 [Primary
        /// Insurance]".
        /// </summary>
        public string Title
        {
            get
            {
                var type = string.Empty;
                switch (InsurancePosition)
                {
                    case EInsurancePosition.Primary:
                    case EInsurancePosition.Secondary:
                        type = "[" + InsurancePosition + " Insurance]";
                        break;
                }

                return ("Dental Insurance Benefits and Coverage - " + 
                        _carrier?.CarrierName?.Trim() + " / " + 
                        _carrier?.Group?.Trim() + " / " + 
                        _carrier?.GroupNum?.Trim() + " " + 
                        type).Trim();
            }
        }

        public bool ShowSubscriberPane { get; }

        public EInsurancePage CurrentPage
        {
            get { return _currentPage; }
            // Assigning EInsurancePage.None does not change the page. Instead it rebuilds the view
            // model of the page already shown, which is how Refresh reattaches pages after the
            // carrier or insured changes. Assigning any other page first runs CancelClose, which
            // can veto the move.
            set
            {
                // Captured so the page can be restored if building the new view model throws.
                var previousPage = _currentPage; 
                if (_currentPage == value) return;
                var shouldKeepNavigated = false;
                var viewModel = GetActivePageViewModel();
                if (value != EInsurancePage.None)
                {
                    // We need to prevent the navigation here
                    // Instead of changing it back somewhere else
                    shouldKeepNavigated = CancelClose();
                    if (shouldKeepNavigated)
                    {
                        return;
                    }
                }
                // Remove listener from the viewModel
                // We dont need to get any more updates
                if (viewModel != null)
                {
                    // The handler is removed before the page changes, so a replaced view model no
                    // longer raises button updates on this object.
                    GetActivePageViewModel().PropertyChanged -= SubViewModelOnPropertyChanged;
                }

                // With None the current page is kept, so the InitializeSubViewModel call below
                // re-creates that page's view model.
                if (value != EInsurancePage.None)
                {
                    _currentPage = value;
                }

                try
                {
                    InitializeSubViewModel();
                }
                catch (Exception exception)
                {
                    DisplayMessageBoxPresenter.Factory.Make().Display(
                        "An error occured changing pages.  Please contact support at 800-555-0199, if the problem persist.",
                        Title, System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Stop);
                    Console.WriteLine("Failed to change page to target[{0}]: {1}{2}{3}", CurrentPage,
                        exception.Message, Environment.NewLine, exception.StackTrace);
                    // After a failure the previous page, and its still existing view model, become
                    // active again and get the handler reattached below.
                    _currentPage = previousPage;
                }
                // Add listener to viewModel above
                var activeViewModel = GetActivePageViewModel();
                if (activeViewModel != null)
                {
                    activeViewModel.PropertyChanged += SubViewModelOnPropertyChanged;
                }
                NotifyPropertyChanged("CurrentPage");
                NotifyPropertyChanged("SaveButtonEnabled");
                NotifyPropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Forwards a page's dirty and validity changes to the parent's button states, which the
        /// page itself cannot see.
        /// </summary>
        private void SubViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null)
                return;
            switch (e.PropertyName)
            {
                case "IsValid":
                case "IsDirty":
                    NotifyPropertyChanged("SaveButtonEnabled");
                    NotifyPropertyChanged("UndoButtonEnabled");
                    break;
            }
        }

        protected EInsurancePage _currentPage = EInsurancePage.None;
        /// <summary>
        /// Each call constructs a new view model for the current page and replaces the stored one,
        /// so any unsaved edits in the old instance are lost. With None, no page view model is
        /// created.
        /// </summary>
        private void InitializeSubViewModel()
        {
            switch (CurrentPage)
            {
                case EInsurancePage.PlanDetail:
                    MakePlanDetailViewModel();
                    break;
                case EInsurancePage.Deductibles:
                    GetInsuredDetails(out var patientId, out var insuredId);
                    DeductiblesViewModel = MakeDeductibleViewModel(patientId, insuredId, false);
                    break;
                case EInsurancePage.Exceptions:
                    MakeExceptionsViewModel();
                    break;
                case EInsurancePage.OutOfNetworkExceptions:
                    MakeOutOfNetworkExceptionsViewModel();
                    break;
                case EInsurancePage.Coverages:
                    MakeCoverageViewModel();
                    break;
                case EInsurancePage.Notes:
                    MakeNotesViewModel();
                    break;
                case EInsurancePage.OutOfNetwork:
                    GetInsuredDetails(out var outPatientId, out var outInsuredId);
                    DeductiblesOutOfNetworkViewModel = MakeDeductibleViewModel(outPatientId, outInsuredId, true);
                    break;
                case EInsurancePage.PayTable:
                    MakePaymentTableViewModel();
                    break;
                case EInsurancePage.OutOfNetworkPayTable:
                    MakeOutOfNetworkPaymentTableViewModel();
                    break;
                case EInsurancePage.OutOfNetworkCoverages:
                    MakeOutOfNetworkCoveragesViewModel();
                    break;
            }
        }

        /// <summary>
        /// Both ids stay zero for an orphaned claim or when no patient is loaded. In claim mode the
        /// insured comes from the claim; in patient mode it comes from the patient's primary or
        /// secondary insured, chosen by InsurancePosition.
        /// </summary>
        private void GetInsuredDetails (out int patientId, out int insuredId)
        {
            patientId = 0;
            insuredId = 0;
            if (_claim != null)
            {
                if (!IsOrphaned)
                {
                    patientId = _patient.PatientId;
                    insuredId = _claim.InsuredId;
                }
            }
            else
            {
                if (_patient != null)
                {
                    patientId = _patient.PatientId;
                    insuredId = InsurancePosition == EInsurancePosition.Primary ? _patient.PrimaryInsuredId : _patient.SecondaryInsuredId;
                }
            }
        }
        /// <summary>
        /// The Make methods are protected virtual so a derived class can supply other view models.
        /// Each one passes the current IsEditMode, and the trailing flag is true for the
        /// out-of-network variants.
        /// </summary>
        protected virtual void MakeOutOfNetworkCoveragesViewModel()
        {
            CoveragesOutOfNetworkViewModel = new CoverageViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode, true);
        }

        protected virtual void MakePaymentTableViewModel()
        {
            PaymentTableViewModel = new PaymentTableViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode, false);
        }
        protected virtual void MakeOutOfNetworkPaymentTableViewModel()
        {
            PaymentTableOutOfNetworkViewModel = new PaymentTableViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode, true);
        }

        protected virtual void MakeCoverageViewModel()
        {
            InsuranceCoverageViewModel = new CoverageViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode, false);
        }

        protected virtual void MakeExceptionsViewModel()
        {
            InsuranceExceptionViewModel = new InsuranceExceptionsViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode, false);
        }

        protected virtual void MakeOutOfNetworkExceptionsViewModel()
        {
            InsuranceExceptionOutOfNetworkViewModel = new InsuranceExceptionsViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode, true);
        }

        /// <summary>
        /// Unlike the other pages, deductibles are also tied to a patient and insured.
        /// GetInsuredDetails passes zeros when no patient applies.
        /// </summary>
        protected virtual IInsuranceMaxAndDedViewModel MakeDeductibleViewModel(int patientId, int insuredId, bool isOutOfNetwork)
        {
            return new InsuranceMaxAndDedViewModel(_invoker, _insuranceService, _carrier.CarrierId, patientId, insuredId, IsEditMode, isOutOfNetwork);
        }

        protected virtual void MakePlanDetailViewModel()
        {
            PlanDetailViewModel = new InsurancePlanDetailViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode);
        }

        protected virtual void MakeNotesViewModel()
        {
            NotesViewModel = new InsurancePlanNoteViewModel(_invoker, _insuranceService, _carrier.CarrierId, IsEditMode);
        }

        /// <summary>
        /// Reports false when no page view model is active.
        /// </summary>
        public bool CurrentPageIsDirty
        {
            get { return GetActivePageViewModel()?.IsDirty ?? false; }
        }

        /// <summary>
        /// Reports true when no page is active, so a missing page never blocks saving.
        /// </summary>
        public bool CurrentPageIsValid
        {
            get { return GetActivePageViewModel()?.IsValid ?? true; }
        }

        /// <summary>
        /// Out-of-network pages apply only when the business rule region is USA.
        /// </summary>
        public bool IsOutOfNetworkAvailable => Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA;
        
        /// <summary>
        /// Returns null for None and for any page whose view model has not been built yet. Every
        /// caller handles that null.
        /// </summary>
        private IDirtySupportViewModel GetActivePageViewModel()
        {
            IDirtySupportViewModel activeModel = null;
            switch (CurrentPage)
            {
                case EInsurancePage.PlanDetail:
                    activeModel = PlanDetailViewModel;
                    break;
                case EInsurancePage.Deductibles:
                    activeModel = DeductiblesViewModel;
                    break;
                case EInsurancePage.Exceptions:
                    activeModel = InsuranceExceptionViewModel;
                    break;
                case EInsurancePage.OutOfNetworkExceptions:
                    activeModel = InsuranceExceptionOutOfNetworkViewModel;
                    break;
                case EInsurancePage.Coverages:
                    activeModel = InsuranceCoverageViewModel;
                    break;
                case EInsurancePage.Notes:
                    activeModel = NotesViewModel;
                    break;
                case EInsurancePage.OutOfNetwork:
                    activeModel = DeductiblesOutOfNetworkViewModel;
                    break;
                case EInsurancePage.PayTable:
                    activeModel = PaymentTableViewModel;
                    break;
                case EInsurancePage.OutOfNetworkPayTable:
                    activeModel = PaymentTableOutOfNetworkViewModel;
                    break;
                case EInsurancePage.OutOfNetworkCoverages:
                    activeModel = CoveragesOutOfNetworkViewModel;
                    break;
            }

            return activeModel;
        }
        public EInsurancePosition InsurancePosition { get; private set; }
        /// <summary>
        /// Defaults to true, but both constructors overwrite it from their isEditMode argument.
        /// </summary>
        public bool IsEditMode { get; set; } = true;
        /// <summary>
        /// Stays true only in carrier-only mode, that is, the claim constructor with a zero claim
        /// id. It controls whether Save writes patient and claim data and which help file and topic
        /// are used.
        /// </summary>
        public bool WithoutPatient { get; private set; } = true;

        /// <summary>
        /// Creates an instance of the insurance benefits view with a patient record with a specified default page
        /// </summary>
        /// <param name="invoker">The invoker</param>
        /// <param name="insuranceService">The insurance service</param>
        /// <param name="patientId">The guarantor patient id (non-zero)</param>
        /// <param name="position">Primary or Secondary</param>
        /// <param name="isEditMode">Should accept inputs</param>
        /// <param name="permissionsUseCase">Checks the user's permissions</param>
        /// <param name="defaultPage">The initial page (use "None" for last saved)</param>
        /// <exception cref="ArgumentOutOfRangeException">The patient id is zero</exception>
        public DentalInsuranceBenefitViewModel(IInvoker invoker, IInsuranceService insuranceService, int patientId, EInsurancePosition position, bool isEditMode, IPermissionsUseCase permissionsUseCase, EInsurancePage defaultPage)
            :base(invoker)
        {
            // The fields are assigned before the zero-id check, but the throw still aborts
            // construction.
            _invoker = invoker;
            _insuranceService = insuranceService;
            _patientId = patientId;
            InsurancePosition = position;
            IsEditMode = isEditMode;
            this.permissionsUseCase = permissionsUseCase;
            if (patientId == 0)
            {
                throw new ArgumentOutOfRangeException("patientId");
            }
            // Must be cleared before Refresh, because LoadPatientDetails loads nothing while
            // WithoutPatient is true.
            WithoutPatient = false;
            // Nothing is dirty yet, so this Refresh never prompts. It has to run before
            // CurrentPage is set, because the page view models need the loaded carrier.
            Refresh();
            CurrentPage = defaultPage;
        }

        /// <summary>
        /// Creates an instance of the insurance benefits view with a claim record and a specified default page
        /// </summary>
        /// <param name="invoker">The invoker</param>
        /// <param name="insuranceService">The insurance service</param>
        /// <param name="carrierId">The insurance carrier id (non-zero)</param>
        /// <param name="claimId">The claim id (non-zero)</param>
        /// <param name="isEditMode">Should accept inputs</param>
        /// <param name="permissionsUseCase">Checks the user's permissions</param>
        /// <param name="defaultPage">The initial page (use "None" for last saved)</param>
        public DentalInsuranceBenefitViewModel(IInvoker invoker, IInsuranceService insuranceService, int carrierId, int claimId, bool isEditMode, IPermissionsUseCase permissionsUseCase, EInsurancePage defaultPage)
            : base(invoker)
        {
            _invoker = invoker;
            _insuranceService = insuranceService;
            // Used as-is only when claimId is zero; otherwise LoadClaimDetails replaces it with
            // the claim's carrier. With a zero claimId, only the carrier is loaded and
            // WithoutPatient stays true.
            _carrierId = carrierId;
            _claimId = claimId;
            IsEditMode = isEditMode;
            this.permissionsUseCase = permissionsUseCase;
            Refresh();
            CurrentPage = defaultPage;
        }

        /// <summary>
        /// Created once on first access and cached.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = BaseViewModel.CommandFactory.Make(SavePassthrough)); }
        }

        public ICommand RefreshCommand
        {
            // The command's bool parameter is passed through as Refresh's showMessaging argument.
            get { return _refreshCommand ?? (_refreshCommand = BaseViewModel.CommandFactory.Make<bool>(Refresh)); }
        }

        private void SavePassthrough()
        {
            Save();
        }
        
        /// <summary>
        /// Returns true on success. Outside edit mode it only attempts elevation and returns true
        /// whether or not permission was granted. Parent records and the active page are saved in
        /// one transaction, so a failure in either rolls back both.
        /// </summary>
        public bool Save()
        {
            if (!IsEditMode)
            {
                ElevateToAllowSaves();
                return true;
            }

            // Clears any date whose checkbox is off before saving, so a stale date is never
            // stored. These setters can set the dirty flag again, but it is cleared after a
            // successful save.
            if (!PatientBenefitBeginDateIsChecked)
            {
                PatientBenefitBeginDate = null;
            }
            if (!SubscriberBenefitBeginDateIsChecked)
            {
                SubscriberBenefitBeginDate = null;
            }

            try
            {
                _insuranceService.StartTransaction();
                
                if (!WithoutPatient)
                {
                    // UpdateSecondaryAvailable is evaluated only here, where a claim is known to
                    // be loaded, because its getter dereferences the claim and the patient.
                    if (_claim != null)
                    {
                        if (UpdateSecondaryAvailable && UpdateSecondary)
                        {
                            // Copies the patient's current secondary insurance onto the primary
                            // claim's "Other" fields, which makes UpdateSecondaryAvailable false
                            // after the next reload.
                            _claim.OtherInsuredId = this._patient.SecondaryInsuredId;
                            _claim.OtherCarrierId = this._patient.SecondaryCarrierId;
                            _claim.OtherEmployerId = this._patient.SecondaryEmployerId;
                            _claim.OtherInsuredPartyId = this._patient.SecondaryInsuredPartyId;
                            _claim.OtherSubscriberId = this._patient.SecondarySubscriberIdNumber;
                            _claim.OtherReleaseOfInformation = this._patient.SecondaryReleaseOfInformation;
                            _claim.OtherAssignmentOfBenefits = this._patient.SecondaryAssignmentOfBenefits;
                        }
                        _insuranceService.SaveClaim(_claim);
                    }
                    else
                    {
                        _insuranceService.SaveData(_patient, _insured);
                    }
                }

                // A page whose Save returns false is turned into an exception, so that it shares
                // the rollback path below.
                var activePageViewModel = GetActivePageViewModel();
                if (activePageViewModel != null && !activePageViewModel.Save())
                {
                    throw new InvalidOperationException(string.Format("Failed to save page {0}", CurrentPage));
                }

                // IsDirty is cleared before the commit, and Refresh(false) then reloads the
                // committed data without prompting.
                IsDirty = false;
                _insuranceService.CommitTransaction();
                Refresh(false);
                return true;
            }
            catch (Exception ex)
            {
                // Every failure rolls back, including a failure in the page save.
                _insuranceService.AbortTransaction();
                // In claim detail view the message is shown for any failure. Elsewhere it is not
                // shown when the exception message is "User Cancelled".
                if (ClaimDetailView)
                {
                    DisplayMessageBoxPresenter.Factory.Make().Display(
                        "The Patient / Insurance Information was modified elsewhere and the changes cannot be saved. " +
                        Environment.NewLine + Environment.NewLine +
                        $"Click OK and then Cancel and try again.", "Insurance Information",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                }
                else if (ex.Message != "User Cancelled")
                {
                    DisplayMessageBoxPresenter.Factory.Make().Display(
                        "The Insurance Plan was modified elsewhere and the change will not be saved. " +
                        Environment.NewLine + Environment.NewLine +
                        $"To continue, click Undo to clear pending changes.", "Insurance Information",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                }
                Console.WriteLine("[E]Failed to save insurance information[{0}]: {1}", CurrentPage, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Nothing changes when the permission check fails. On success the parent and all existing
        /// page view models enter edit mode. Pages built later pick the flag up through the Make
        /// methods.
        /// </summary>
        private void ElevateToAllowSaves()
        {
            if (permissionsUseCase.CheckPermissions(EPermission.InsurancePlanAddEdit))
            {
                IsEditMode = true;
                UpdateEditFlagForLoadedViewModels();
                // Reloads without prompting so the active page shows its data with editing
                // enabled.
                Refresh(false);
                NotifyPropertyChanged("IsEditMode");
            }            
        }

        /// <summary>
        /// Only view models already built need updating; the null checks skip pages that were never
        /// shown.
        /// </summary>
        private void UpdateEditFlagForLoadedViewModels()
        {
            if (PlanDetailViewModel != null)
            {
                PlanDetailViewModel.IsEditMode = true;
            }
            if (DeductiblesViewModel != null)
            {
                DeductiblesViewModel.IsEditMode = true;
            }
            if (InsuranceExceptionViewModel != null)
            {
                InsuranceExceptionViewModel.IsEditMode = true;
            }
            if (InsuranceExceptionOutOfNetworkViewModel != null)
            {
                InsuranceExceptionOutOfNetworkViewModel.IsEditMode = true;
            }
            if (InsuranceCoverageViewModel != null)
            {
                InsuranceCoverageViewModel.IsEditMode = true;
            }
            if (NotesViewModel != null)
            {
                NotesViewModel.IsEditMode = true;
            }
            if (DeductiblesOutOfNetworkViewModel != null)
            {
                DeductiblesOutOfNetworkViewModel.IsEditMode = true;
            }
            if (PaymentTableViewModel != null)
            {
                PaymentTableViewModel.IsEditMode = true;
            }
            if (PaymentTableOutOfNetworkViewModel != null)
            {
                PaymentTableOutOfNetworkViewModel.IsEditMode = true;
            }
            if (CoveragesOutOfNetworkViewModel != null)
            {
                CoveragesOutOfNetworkViewModel.IsEditMode = true;
            }
        }

        /// <summary>
        /// Prompts before discarding unsaved changes.
        /// </summary>
        public void Refresh()
        {
            Refresh(true);
        }

        /// <summary>
        /// When showMessaging is false, or nothing is dirty, the reload happens without asking. If
        /// the user cancels the prompt, nothing is reloaded, but the notifications at the end are
        /// still raised.
        /// </summary>
        public void Refresh(bool showMessaging)
        {
            var message =
                "All changes for this page will be removed and the information for this page will be refreshed." +
                " Continue?";
            var modalResult = System.Windows.Forms.DialogResult.OK;
            if (showMessaging && IsDirty)
            {
                modalResult = DisplayMessageBoxPresenter.Factory.Make().Display(message, RefreshText.Trim(new[] { '&' }),
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (modalResult != System.Windows.Forms.DialogResult.Cancel)
            {
                // The carrier and insured ids from before the reload are kept to detect whether
                // the view now points at different insurance.
                var ocarrierId = _carrierId;
                var oinsuredId = _insured?.InsuredId ?? 0;
                // Patient mode loads first. In claim mode LoadPatientDetails does nothing, and
                // LoadClaimDetails loads the patient and insured from the claim. At least one of
                // these sets _carrierId before the carrier is loaded.
                LoadPatientDetails();
                LoadClaimDetails();
                _carrier = _insuranceService.LoadCarrier(_carrierId);
                if (_carrier == null)
                {
                    throw new DatabaseException("Carrier is invalid");
                }
                // Same carrier and same insured means the active page refreshes its own data in
                // place. Anything else, including a null insured as always happens in carrier-only
                // mode, rebuilds the current page's view model for the new carrier. For example,
                // switching from Primary to Secondary changes both ids and forces a rebuild.
                if (ocarrierId == _carrierId && _insured !=null && oinsuredId == _insured.InsuredId)
                {
                    GetActivePageViewModel()?.Refresh();
                }
                else
                {
                    // Setting None rebuilds the current page without going through CancelClose.
                    CurrentPage = EInsurancePage.None;
                }
                IsDirty = false;
            }
            //These aren't page specific so they need to be routinely updated
            NotifyPropertyChanged("AssignmentOfBenefitsChecked");
            NotifyPropertyChanged("PatientBenefitBeginDate");
            NotifyPropertyChanged("BenefitBeginDateEnabled");
            NotifyPropertyChanged("PatientBenefitBeginDateIsChecked");
            NotifyPropertyChanged("PatientName");
            NotifyPropertyChanged("ReleaseOfInformationChecked");
            NotifyPropertyChanged("SaveButtonEnabled");
            NotifyPropertyChanged("ShowInsuranceSwitchButton");
            NotifyPropertyChanged("SubscriberBenefitBeginDate");
            NotifyPropertyChanged("SubscriberBenefitBeginDateIsChecked");
            NotifyPropertyChanged("SubscriberIdNum");
            NotifyPropertyChanged("SubscriberName");
            NotifyPropertyChanged("SwitchInsuranceButtonText");
            NotifyPropertyChanged("Title");
            NotifyPropertyChanged(nameof(UndoButtonEnabled));
        }

        /// <summary>
        /// Runs only in claim mode. It throws when the claim is missing or medical, or when its
        /// patient is missing, but accepts a null insured.
        /// </summary>
        private void LoadClaimDetails()
        {
            if (_claimId != 0)
            {
                _claim = _insuranceService.LoadClaim(_claimId);
                if (_claim == null || _claim.IsMedical)
                {
                    throw new DatabaseException("Claim is invalid");
                }

                _carrierId = _claim.CarrierId;
                _patient = _insuranceService.LoadPatient(_claim.PatientId);
                if (_patient == null)
                {
                    throw new DatabaseException("Patient is invalid");
                }
                _insured = _insuranceService.LoadInsured(_claim.InsuredId);
                
                IsOrphaned = true;
                // && binds tighter than ||, so the claim counts as current if it is a primary
                // claim matching the patient's primary insured and carrier, or a secondary claim
                // matching the secondary ones. Otherwise the claim is orphaned, meaning the
                // patient's insurance has changed since the claim was made.
                if (_claim.InsType == EClaimInsType.PrimaryDentalClaim &&
                    _patient.PrimaryInsuredId == _claim.InsuredId &&
                    _patient.PrimaryCarrierId == _claim.CarrierId ||
                    _claim.InsType == EClaimInsType.SecondaryDentalClaim &&
                    _patient.SecondaryInsuredId == _claim.InsuredId &&
                    _patient.SecondaryCarrierId == _claim.CarrierId)
                {
                    IsOrphaned = false;
                }
                WithoutPatient = false;
                if (_claim.OtherClaimId != 0)
                {
                    // This method only ever sets the flag to true; it never resets it to false.
                    HasSecondaryInsurance = true;
                }
            }
        }

        /// <summary>
        /// Toggling marks the view dirty, so Save becomes available just to apply the secondary
        /// update.
        /// </summary>
        public bool UpdateSecondary
        {
            get { return _updateSecondary; }
            set
            {
                if (_updateSecondary != value)
                {
                    _updateSecondary = value;
                    IsDirty = true;
                }
            }
        }

        public bool IsOrphaned { get; private set; }

        /// <summary>
        /// True only for a current, non-orphaned primary claim with no linked secondary claim, and
        /// only when at least one "Other" field differs from the patient's current secondary
        /// insurance. In other words, there has to be something to copy.
        /// </summary>
        public bool UpdateSecondaryAvailable
        {
            get
            {
                return _claim.InsType == EClaimInsType.PrimaryDentalClaim && 
                       _claim.OtherClaimId == 0 &&
                       !IsOrphaned &&
                       (_claim.OtherCarrierId != _patient.SecondaryCarrierId || 
                         _claim.OtherInsuredId != _patient.SecondaryInsuredId ||
                         _claim.OtherInsuredPartyId != _patient.SecondaryInsuredPartyId ||
                         _claim.OtherEmployerId != _patient.SecondaryEmployerId ||
                         _claim.OtherSubscriberId != _patient.SecondarySubscriberIdNumber ||
                         _claim.OtherReleaseOfInformation != _patient.SecondaryReleaseOfInformation ||
                         _claim.OtherAssignmentOfBenefits != _patient.SecondaryAssignmentOfBenefits);
            }
        }

        /// <summary>
        /// Benefit begin dates can be edited only in patient mode, and only in edit mode.
        /// </summary>
        public bool BenefitBeginDateEnabled => IsEditMode && _claim == null;

        /// <summary>
        /// Runs only in patient mode. It throws when the patient is missing, when the position is
        /// None, or when no insured exists for the position. The chosen position then determines
        /// both the insured and the carrier that get loaded.
        /// </summary>
        private void LoadPatientDetails()
        {
            if (!WithoutPatient && _claimId == 0)
            {
                _patient = _insuranceService.LoadPatient(_patientId);
                if (_patient == null)
                {
                    throw new DatabaseException("Invalid patient");
                }
                if (InsurancePosition == EInsurancePosition.None)
                {
                    throw new DatabaseException("Patient is not insured");
                }
                var insuredId = InsurancePosition == EInsurancePosition.Primary ? _patient.PrimaryInsuredId : _patient.SecondaryInsuredId;
                // In patient mode, secondary insurance counts as present whenever a secondary
                // insured id is set.
                HasSecondaryInsurance = _patient.SecondaryInsuredId != 0;
                _insured = _insuranceService.LoadInsured(insuredId);
                if (_insured == null)
                {
                    throw new DatabaseException(string.Format("Patient does not have a {0} Insurance", this.InsurancePosition));
                }
                _carrierId = InsurancePosition == EInsurancePosition.Primary ? _patient.PrimaryCarrierId : _patient.SecondaryCarrierId;
            }
        }


        public ICommand SwitchInsuranceCommand
        {
            get { return _switchInsuranceCommand ?? ( _switchInsuranceCommand = CommandFactory.Make(SwitchInsurance));}
        }

        /// <summary>
        /// CancelClose first resolves any unsaved changes, so the reload below runs without a
        /// prompt. In claim mode it moves to the linked claim. In patient mode it flips between
        /// Primary and Secondary. Either way the carrier or insured changes, so Refresh rebuilds
        /// the current page.
        /// </summary>
        private void SwitchInsurance()
        {
            //returns true if the selection should remain on the original block.
            if (CancelClose())
            {
                return;
            }

            if (_claim != null)
            {
                _claimId = _claim.OtherClaimId;
            }
            else
            {
                //switches to the opposite insurance
                InsurancePosition = (InsurancePosition == EInsurancePosition.Primary ? EInsurancePosition.Secondary : EInsurancePosition.Primary);
            }

            Refresh(false);
        }

        public ICommand LaunchContinuingCreditCommand
        {
            // The command's IntPtr parameter is the owner window handle that is passed to the
            // controller.
            get { return _launcCCCommand ?? (_launcCCCommand = CommandFactory.Make<IntPtr>(LaunchContinuingCare)); }
        }

        /// <summary>
        /// The &amp; marks a keyboard mnemonic; Refresh strips it when it reuses this text as the
        /// dialog title.
        /// </summary>
        public string RefreshText
        {
            get 
            {
                if (!IsDirty)
                {
                    return "&Refresh";
                }
                return "&Undo";
            }
        }

        public string DateFormat
        {
            get
            {
                return RegionSpecificStringGetter.GetDateFormat();
            }
        }

        /// <summary>
        /// The subscriber id is shown unmasked only in edit mode.
        /// </summary>
        public bool SubscriberIdUnmasked
        {
            get { return IsEditMode; }
        }

        /// <summary>
        /// Needs a loaded patient, because it passes the patient's GuarId together with the owner
        /// window handle.
        /// </summary>
        private void LaunchContinuingCare(System.IntPtr handle)
        {
            LaunchContinuingCareController.Factory.Make().Display(handle, _patient.GuarId);
        }

        #region HelpResources

        /// <summary>
        /// Carrier-only mode uses a different help file from the patient and claim modes.
        /// </summary>
        private string ChmFile
        {
            get
            {
                return WithoutPatient ? "Office.chm" : "famfile.chm";
            }
        }

        public string HelpFile
        {
            // Canada gets its own help folder; every other region uses the us folder.
            get { return Rallato.Common.BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.Canada ? @"us\" + ChmFile : @"canada\" + ChmFile; }
        }

        /// <summary>
        /// For each page, carrier-only mode points to the maintenance topics and the patient and
        /// claim modes point to the patient insurance topics. None and any unlisted page fall back
        /// to the overview topic.
        /// </summary>
        public string HelpTopic
        {
            get
            {
                switch (CurrentPage)
                {
                    case EInsurancePage.PlanDetail:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Editing_plan_benefits_and_coverages.htm"
                               : "Insurance Information/Working with Dental Insurance/Editing_plan_benefits_and_coverages.htm";

                    case EInsurancePage.Deductibles:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Editing_deductibles_and_maximums.htm"
                               : "Insurance Information/Working with Dental Insurance/Editing_deductibles_and_maximums.htm";

                    case EInsurancePage.Coverages:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Creating_coverage_tables.htm"
                               : "Insurance Information/Working with Dental Insurance/Creating_coverage_tables.htm";

                     case EInsurancePage.Exceptions:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Creating_exceptions_tables.htm"
                               : "Insurance Information/Working with Dental Insurance/Creating_exceptions_tables.htm";

                    case EInsurancePage.Notes:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Creating_insurance_plan_notes.htm"
                               : "Insurance Information/Working with Dental Insurance/Creating_insurance_plan_notes.htm";

                    case EInsurancePage.PayTable:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Adding_procedures_to_payment_tables.htm"
                               : "Insurance Information/Working with Dental Insurance/Adding_procedures_to_payment_tables.htm";

                    case EInsurancePage.OutOfNetwork:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Adding_out-of-network_deductibles.htm"
                               : "Insurance Information/Working with Dental Insurance/Adding_out-of-network_deductibles.htm";

                    case EInsurancePage.OutOfNetworkCoverages:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Creating_out-of-network_coverage_tables.htm"
                               : "Insurance Information/Working with Dental Insurance/Creating_out-of-network_coverage_tables.htm";

                    case EInsurancePage.OutOfNetworkExceptions:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Creating_out-of-network_exceptions_tables.htm"
                               : "Insurance Information/Working with Dental Insurance/Creating_out-of-network_exceptions_tables.htm";

                    case EInsurancePage.OutOfNetworkPayTable:
                        return WithoutPatient
                               ? "reference utilities/insurance maintenance/Editing_out-of-network_payment_tables.htm"
                               : "Insurance Information/Working with Dental Insurance/Editing_out-of-network_payment_tables.htm";

                    default:
                        return "Reference Utilities/Insurance Maintenance/Insurance_maintenance_overview.htm";
                }
            }
        }

        #endregion
    }
}
