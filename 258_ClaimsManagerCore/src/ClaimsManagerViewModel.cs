/*
 * Backs the claims manager screen. It loads claims for a date range, tracks the selected claim,
 * fills in that claim's details and notes after a timer delay, and launches other modules for the
 * selected patient. Changing FromDate or EndDate keeps the range ordered and calls Refresh, which
 * loads ClaimModels through the loader controller between the RefreshTriggered and RefreshComplete
 * events. Setting SelectedClaim restarts a timer whose tick runs LoadAdditionalClaimData. Both
 * sides hold lockObject, so the selected claim cannot be replaced while its details are loading.
 * Commands are created lazily through a command factory, and the button bars are built from those
 * commands and a patient-id callback.
 */
using ClaimsApi.Business;
using ClaimsManager.Entities;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Insurance;
using Rallato.Common.Mvvm;
using Rallato.Common.Timer;
using Rallato.Controls.WPF.PelneroModulesButtonBar;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers.Factories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Rallato.Common.Claims;
using Brivino.Core;

namespace ClaimsManager.Core
{
    public class ClaimsManagerViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised before and after each Refresh; RefreshComplete still fires when the load returns
        /// null and ClaimModels keeps its previous list.
        /// </summary>
        public event EventHandler RefreshTriggered;
        public event EventHandler RefreshComplete;

        // this value is 1970/01/01.
        private DateTime MinDate => new DateTime(1970, 01, 01);

        /// <summary>
        /// Created once in the constructor from its factory; every claim, note, procedure,
        /// provider, attachment and extra-ID load in this class goes through it.
        /// </summary>
        private IClaimsManagerLoaderController claimsManagerLoaderController { get; set; }

        /// <summary>
        /// Command-line switches for launched modules: with PatId 42, GetExeParams yields "/ID42".
        /// The leading space in the claim switch separates it when Ledger appends it, giving "/ID42
        /// /CLAIMID7" for ClaimId 7.
        /// </summary>
        private const string PATIENT_ID_IDENTIFIER = "/ID";
        private const string CLAIMID_IDENTIFER = " /CLAIMID";

        private List<ClaimModel>    _claimModels;
        private ClaimModel          _selectedClaim;
        private DateTime           _fromDate;
        private DateTime           _endDate;
        private bool                _isClaimInfoColumnVisible;

        public List<ButtonBarButtonViewModel> Buttons { get; }
        public List<ButtonBarButtonViewModel> PersonalInformationButtons { get; }

        /// <summary>
        /// Drives Timer_Tick after a selection; InitTimer supplies a default when the constructor
        /// receives none, so callers can inject their own timer.
        /// </summary>
        private Rallato.Common.Timer.ITimer timer;

        /// <summary>
        /// Shared by the SelectedClaim setter and Timer_Tick, so the selected claim cannot change
        /// while its additional data is being loaded.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// Receives the selected claim's notes from LoadClaimNotes and is cleared when the
        /// selection becomes null.
        /// </summary>
        public IClaimNotesPanelViewModel ClaimNotesPanelViewModel { get; set; } = new ClaimNotesPanelViewModel();

        public ClaimsManagerViewModel(Rallato.Common.Timer.ITimer timer = null)
        {
            // The loader must exist before FromDate is set below, because that setter calls
            // Refresh.
            claimsManagerLoaderController = ClaimsManagerLoaderController.Factory.Make();
            // Created before the button bars, because the Batch ERA, Insurance Data and Benefits
            // and Coverage buttons read commands built through it. CreateCommandFactory is
            // virtual, so an override runs here, before any derived constructor body.
            commandFactory                = CreateCommandFactory();

            Buttons        = MakeModuleButtons();
            PersonalInformationButtons = MakePersonalInformationButtons();

            FamilyFileClickCommand = commandFactory.Make(FamilyFile);

            InitTimer(timer);
            // EndDate still holds its default value here, so FromDate is greater than EndDate and
            // its setter moves EndDate to 14 days later, which is today, and loads the claims. The
            // EndDate assignment that follows then matches and returns early.
            FromDate = DateTime.Today.AddDays(-14);
            EndDate = DateTime.Today;
        }        

        public List<ClaimModel> ClaimModels
        {
            get { return _claimModels; }
            set
            {
                // A null list is ignored, so ClaimModels keeps the last list it was given.
                if (value == null)
                {
                    return;
                }
                _claimModels = value;
                OnPropertyChanged(nameof(ClaimModels));
                // TotalClaims is derived from the list, so it is announced along with it.
                OnPropertyChanged(nameof(TotalClaims));
            }
        }

        public int TotalClaims => ClaimModels.Count;

        public ClaimModel SelectedClaim
        {
            get { return _selectedClaim; }
            set
            {
                // Stopping the timer and assigning under lockObject means a tick already inside
                // Timer_Tick finishes loading the previous claim before the new one is stored.
                lock (lockObject)
                {
                    timer.Stop();
                    _selectedClaim = value;
                }

                // Only a non-null claim restarts the timer, so its details are loaded by
                // Timer_Tick once the timer elapses; selecting again before then stops the timer
                // first.
                if (_selectedClaim != null)
                {
                    timer.Start();
                }
                else
                {
                    // Without a claim, the notes panel is emptied instead.
                    ClaimNotesPanelViewModel.Clear();
                }

                OnPropertyChanged(nameof(SelectedClaim));
                // The details column is shown only while a claim is selected.
                IsClaimInfoColumnVisible = value != null;
            }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                // Equal values return early, so a repeated assignment does not trigger another
                // Refresh.
                if (_fromDate == value)
                {
                    return;
                }

                _fromDate = value;
                OnPropertyChanged(nameof(FromDate));

                // Auto-adjust EndDate if needed
                if (FromDate > EndDate)
                {
                    // When the start passes the end, the end moves to 14 days after the new start.
                    // The backing field is set directly so EndDate's setter, with its own Refresh,
                    // does not run.
                    _endDate = FromDate.AddDays(+14);
                    OnPropertyChanged(nameof(EndDate));
                }

                // Refresh runs only when both dates lie between MinDate and today. A FromDate in
                // the future, or an EndDate pushed past today by the adjustment above, updates the
                // pickers without reloading.
                if (IsDateWithinValidRange(FromDate) &&
                    IsDateWithinValidRange(EndDate))
                {
                    Refresh();
                }
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate == value)
                {
                    return;
                }

                _endDate = value;
                OnPropertyChanged(nameof(EndDate));

                // Auto-adjust FromDate if needed
                if (EndDate < FromDate)
                {
                    // Mirrors FromDate: if the end is set to the 10th while the start is the 20th,
                    // the start becomes 14 days before the 10th.
                    _fromDate = EndDate.AddDays(-14);
                    OnPropertyChanged(nameof(FromDate));
                }

                if (IsDateWithinValidRange(EndDate) &&
                    IsDateWithinValidRange(FromDate))
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Computed with the MonthStart and MonthEnd helpers from ten years before today and from
        /// today. Dates after today that fall inside these bounds are still rejected by
        /// IsDateWithinValidRange, so they do not refresh.
        /// </summary>
        public DateTime MinDateFrom => DateTime.Today.AddYears(-10).MonthStart();

        public DateTime MaxDateTo => DateTime.Today.MonthEnd();

        private bool IsDateWithinValidRange(DateTime date)
        {
            // Inclusive at both ends: MinDate and today itself both pass.
            return date >= MinDate &&
                date <= DateTime.Today;
        }

        public virtual ICommandFactory CreateCommandFactory()
        {
            return new CommandFactoryWpf();
        }

        /// <summary>
        /// Runs from Timer_Tick under lockObject, in this fixed order. Procedures, attachments and
        /// extended data are skipped unless IsSelectedClaimValid passes. The notes and provider
        /// loaders read _selectedClaim without that check, so a selected claim is required.
        /// </summary>
        public void LoadAdditionalClaimData()
        {
            LoadClaimProcedures();
            LoadClaimNotes();
            LoadBillingProviderData();
            LoadRenderingProviderName();
            LoadPayToProviderName();
            LoadClaimAttachments();
            LoadClaimExtendedData();
        }

        private void LoadClaimExtendedData()
        {
            if (IsSelectedClaimValid())
            {
                // Extra IDs are looked up by PrimaryInsuranceClaimId rather than ClaimId, as the
                // procedures are.
                ClaimExtraIDsModel claimExtraIDsModel = claimsManagerLoaderController.LoadClaimExtraIDs(_selectedClaim.PrimaryInsuranceClaimId);
                _selectedClaim.PayerReferenceNumber = claimExtraIDsModel.PayerReferenceId;
                _selectedClaim.ClaimControlNumber   = claimExtraIDsModel.ClaimControlNumber;

                OnPropertyChanged(nameof(SelectedClaim));
            }
        }

        private void LoadClaimProcedures()
        {
            if (IsSelectedClaimValid())
            {
                _selectedClaim.Procedures = claimsManagerLoaderController.LoadProcedureData(_selectedClaim.PrimaryInsuranceClaimId, _selectedClaim.InsuranceType);
                OnPropertyChanged(nameof(SelectedClaim));
            }
        }

        private void LoadClaimAttachments()
        {
            if (IsSelectedClaimValid())
            {
                // Attachment types and their statuses are two separate loads keyed by ClaimId,
                // followed by a single SelectedClaim notification.
                _selectedClaim.AttachmentsTypes = claimsManagerLoaderController.LoadClaimAttachments(_selectedClaim.ClaimId);
                _selectedClaim.AttachmentsStatuses = claimsManagerLoaderController.LoadClaimAttachmentsStatuses(_selectedClaim.ClaimId);
                
                OnPropertyChanged(nameof(SelectedClaim));
            }
        }

        /// <summary>
        /// The three provider loaders raise no notification themselves. When the claim is valid,
        /// the SelectedClaim notification from the attachment and extended-data loaders that run
        /// after them covers their changes.
        /// </summary>
        private void LoadBillingProviderData()
        {
            // The lookup is skipped only when both NPI and TIN are already filled. A claim lacking
            // either one is fetched again and all three fields are overwritten, while a null
            // result leaves them unchanged.
            if (!String.IsNullOrEmpty(_selectedClaim.NPI) && !String.IsNullOrEmpty(_selectedClaim.TIN))
            {
                return;
            }
            ProviderData providerData = claimsManagerLoaderController.LoadProviderData(_selectedClaim.BillingProviderID, _selectedClaim.InsuranceId);
            if (providerData == null)
            {
                return;
            }
            _selectedClaim.NPI = providerData.NPI;
            _selectedClaim.TIN = providerData.TIN;
            _selectedClaim.BillingProviderIdAndName = providerData.Name;
        }

        private void LoadRenderingProviderName()
        {
            // With no rendering provider id there is nothing to look up, and a null provider
            // record leaves the existing name in place.
            if (String.IsNullOrEmpty(_selectedClaim.RenderingProviderID))
            {
                return;
            }
            ProviderData providerData = claimsManagerLoaderController.LoadProviderData(_selectedClaim.RenderingProviderID, _selectedClaim.InsuranceId);
            if (providerData == null)
            {
                return;
            }
            _selectedClaim.RenderingProviderIdAndName = providerData.Name;
        }

        private void LoadPayToProviderName()
        {
            if (String.IsNullOrEmpty(_selectedClaim.PayToProviderID))
            {
                return;
            }
            ProviderData providerData =  claimsManagerLoaderController.LoadProviderData(_selectedClaim.PayToProviderID, _selectedClaim.InsuranceId);
            if (providerData == null)
            {
                return;
            }
            _selectedClaim.PayToProviderIdAndName = providerData.Name;
        }

        private void LoadClaimNotes()
        {
            // A null result makes the panel clear itself, which also resets its ClaimId, rather
            // than show an empty list.
            ClaimNotesPanelViewModel.NotesList = claimsManagerLoaderController.LoadNotesFromClaimId(_selectedClaim.ClaimId);
        }

        public bool IsClaimInfoColumnVisible
        {
            get { return _isClaimInfoColumnVisible; }
            set
            {
                // Notifies only on an actual change.
                if (value != _isClaimInfoColumnVisible)
                {
                    _isClaimInfoColumnVisible = value;
                    OnPropertyChanged(nameof(IsClaimInfoColumnVisible));
                }
            }
        }

        private void InitTimer(Rallato.Common.Timer.ITimer passedInTimer)
        {
            if (passedInTimer == null)
            {
                // Default timer with an Interval of 500. Its tick handler is wired once here, and
                // the timer is started only by the SelectedClaim setter.
                passedInTimer = new TestableDispatcherTimer { Interval = 500 };
            }
            timer = passedInTimer;
            timer.TimerElapsed += Timer_Tick;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // Stopped first, so each selection leads to one load rather than a repeating one.
                timer.Stop();
                LoadAdditionalClaimData();
            }
        }

        private ICommandFactory commandFactory { get; }

        /// <summary>
        /// Commands are created on first access and cached in their backing fields, so each
        /// property returns the same instance afterwards.
        /// </summary>
        public ICommand RefreshClickCommand => refreshClickCommand ?? (refreshClickCommand = commandFactory.Make(Refresh));
        private ICommand refreshClickCommand;

        public void Refresh()
        {
            RefreshTriggered?.Invoke(this, EventArgs.Empty);
            // The claim list is loaded synchronously between the two events, for the current
            // FromDate and EndDate.
            ClaimModels = claimsManagerLoaderController.LoadClaimsFromDateRange(FromDate, EndDate);
            RefreshComplete?.Invoke(this, EventArgs.Empty);
        }

        public ICommand FamilyFileClickCommand { get; set; }

        public void FamilyFile()
        {
            // Family File receives only the patient switch, or no arguments when no patient is
            // selected.
            string exeParams = GetExeParams();

            RallatoLauncherFuncs.LaunchPelneroApp("FamFile.exe", exeParams);
        }

        public ICommand LedgerClickCommand => ledgerClickCommand ?? (ledgerClickCommand = commandFactory.Make(Ledger));
        private ICommand ledgerClickCommand;

        public void Ledger()
        {
            string exeParams = GetExeParams();
            // Ledger is the only module launch that also gets the claim id. The string is extended
            // in place through ref, and the return value is not used.
            AddClaimIdAsParam(ref exeParams);
            RallatoLauncherFuncs.LaunchPelneroApp("Ledger.exe", exeParams);
        }

        public ICommand AppointmentBookClickCommand => appointmentBookClickCommand ?? (appointmentBookClickCommand = commandFactory.Make(AppointmentBook));
        private ICommand appointmentBookClickCommand;

        public void AppointmentBook()
        {
            string exeParams = GetExeParams();
            RallatoLauncherFuncs.LaunchPelneroApp("apptbook.exe", exeParams);
        }

        public ICommand ChartClickCommand => chartClickCommand ?? (chartClickCommand = commandFactory.Make(Chart));
        private ICommand chartClickCommand;

        public void Chart()
        {
            string exeParams = GetExeParams();
            RallatoLauncherFuncs.LaunchPelneroApp("Chart.exe", exeParams);
        }

        public ICommand DocumentCenterClickCommand => documentCenterClickCommand ?? (documentCenterClickCommand = commandFactory.Make(DocumentCenter));
        private ICommand documentCenterClickCommand;

        public void DocumentCenter()
        {
            string exeParams = GetExeParams();
            RallatoLauncherFuncs.LaunchPelneroApp("Document.Center.exe", exeParams);
        }

        public ICommand EDexClickCommand => eDexClickCommand ?? (eDexClickCommand = commandFactory.Make(eDex));
        private ICommand eDexClickCommand;

        public void eDex()
        {
            string exeParams = GetExeParams();
            RallatoLauncherFuncs.LaunchPelneroApp("eDex.exe", exeParams);
        }

        private string GetExeParams()
        {
            string exeParams = String.Empty;
            // Returns an empty string when no claim is selected or its PatId is 0.
            if (SelectedClaim != null && SelectedClaim.PatId != 0)
            {
                exeParams = String.Format("{0}{1}", PATIENT_ID_IDENTIFIER, SelectedClaim.PatId);
            }

            return exeParams;
        }

        private string AddClaimIdAsParam(ref string sParams)
        {
            // Appends the claim switch only under the same patient condition as GetExeParams, so
            // without a patient both stay empty.
            if (SelectedClaim != null && SelectedClaim.PatId != 0)
            {
                sParams = sParams + String.Format("{0}{1}", CLAIMID_IDENTIFER, SelectedClaim.ClaimId);
            }

            return sParams;
        }

        public void CopyToClipboard(string clipboardText)
        {
            // Uses the Windows Forms clipboard, whose SetText throws for null or empty text and
            // needs an STA thread.
            System.Windows.Forms.Clipboard.SetText(clipboardText);
        }

        /// <summary>
        /// CanRunClaimStatusList is passed as this command's can-execute delegate; Insurance Data
        /// and Benefits and Coverage pair theirs the same way.
        /// </summary>
        public ICommand RunStatusNotesCommand => runStatusNotesCommand ?? (runStatusNotesCommand = commandFactory.Make(RunClaimStatusList, CanRunClaimStatusList));
        private ICommand runStatusNotesCommand;

        public ICommand RunBatchEraCommand => runBatchEraCommand ?? (runBatchEraCommand = commandFactory.Make(LaunchBatchEraDialog));
        private ICommand runBatchEraCommand;

        public ICommand RunInsuranceDataCommand => runInsuranceDataCommand ?? (runInsuranceDataCommand = commandFactory.Make(LaunchInsuranceData, InsuranceDataCanExecute));
        private ICommand runInsuranceDataCommand;

        public ICommand RunBenefitsAndCoverageCommand => runBenefitsAndCoverageCommand ?? (runBenefitsAndCoverageCommand = commandFactory.Make(LaunchBenefitsAndCoverage, BenefitsAndCoverageCanExecute));
        private ICommand runBenefitsAndCoverageCommand;

        public bool CanRunClaimStatusList()
        {
            return SelectedClaim != null && SelectedClaim.ClaimId != 0;
        }

        public void RunClaimStatusList()
        {
            // The check is repeated because the method is public and can be called outside the
            // command.
            if (CanRunClaimStatusList())
            {
                ClaimStatusListController.Factory.Make().Execute(SelectedClaim.ClaimId);
                // Notes are reloaded afterwards so the panel reflects the status run.
                LoadClaimNotes();
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string GetDataAsString(List<string> propertiesToGet)
        {
            string result = String.Empty;
            // Each claim becomes one CRLF-terminated line: two claims give two lines with a
            // trailing CRLF, and an empty list gives an empty string.
            foreach (var claimModel in ClaimModels)
            {
                result += claimModel.ToStringByProperties(propertiesToGet);
                result += "\r\n";
            }

            return result;
        }

        /// <summary>
        /// Zero stands for no patient, matching the PatId != 0 checks elsewhere.
        /// </summary>
        private int GetPatientId() => SelectedClaim?.PatId ?? 0;

        private bool IsSelectedClaimValid() {
            return _selectedClaim != null && _selectedClaim.ClaimId != 0;
        }

        public List<ButtonBarButtonViewModel> MakeModuleButtons()
        {
            var buttonBuilder = new ButtonBarButtonViewModelBuilder();

            // GetPatientId is passed as a delegate, so the builder can read the current selection
            // when it calls it, rather than a value fixed when the buttons are made.
            var buttons = new List<ButtonBarButtonViewModel>
            {
                buttonBuilder.CreateVerticalButton(EPelneroModule.FamilyFile, 100, GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.Ledger, 75,       GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.Chart, 75,        GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.DocumentCenter, 100, GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.AppointmentBook, 75,   GetPatientId),
                CreateBatchEraButton()
            };

            return buttons;
        }

        public List<ButtonBarButtonViewModel> MakePersonalInformationButtons()
        {
            var buttonBuilder = new ButtonBarButtonViewModelBuilder();

            var buttons = new List<ButtonBarButtonViewModel>
            {
                buttonBuilder.CreateVerticalButton(EPelneroModule.PatientInformation, 60, GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.ClinicalNotesContactNotes, 80, GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.PatientReferrals, 80, GetPatientId),
                buttonBuilder.CreateVerticalButton(EPelneroModule.eServicesSignUpAndPrefs, 80, GetPatientId),
                CreateInsuranceDataButton(),
                CreateBenefitsAndCoverageButton()
            };

            return buttons;
        }

        private ButtonBarButtonViewModel CreateBatchEraButton()
        {
            // Its command is RunBatchEraCommand, which has no can-execute check and launches
            // Ledger with /BATCH_CHECK whether or not a claim is selected.
            return new ButtonBarButtonViewModel("Batch ERA", "Batch ERA", RunBatchEraCommand, ButtonOrientation.Vertical, 75, GetImageUri("BatchERA.png"));
        }

        private static Uri GetImageUri(string imageName)
        {
            // Builds a WPF pack URI into this assembly's Resources folder, ending in
            // ";component/Resources/BatchERA.png" for the Batch ERA icon.
            return new Uri($"pack://application:,,,/{Assembly.GetExecutingAssembly().GetName().Name};component/Resources/{imageName}", UriKind.RelativeOrAbsolute);
        }

        private void LaunchBatchEraDialog()
        {
            string exeParams = "/BATCH_CHECK";
            RallatoLauncherFuncs.LaunchPelneroApp("Ledger.exe", exeParams);
        }

        private ButtonBarButtonViewModel CreateInsuranceDataButton()
        {
            return new ButtonBarButtonViewModel("Insurance Data", "Insurance Data", RunInsuranceDataCommand, ButtonOrientation.Vertical, 75, GetImageUri("Insurance_data_icon.png"));
        }

        private void LaunchInsuranceData()
        {
            // The main window's handle becomes the parent of the carrier window; with no main
            // window, IntPtr.Zero is passed.
            IntPtr childWindowParent = IntPtr.Zero;
            if (Application.Current.MainWindow != null)
            {
                childWindowParent = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            }

            // Only primary and secondary medical claims use the medical carrier lookup; every
            // other insurance type falls back to dental.
            EInsuranceFindFlavor flavor = EInsuranceFindFlavor.DentalCarrier;
            if (SelectedClaim.InsuranceType == EClaimInsType.PrimaryMedicalClaim || SelectedClaim.InsuranceType == EClaimInsType.SecondaryMedicalClaim)
            {
                flavor = EInsuranceFindFlavor.MedicalCarrier;
            }

            LegacyFuncs.LaunchInsuranceCarrierData(
                childWindowParent,
                flavor,
                SelectedClaim.InsuranceId,
                SelectedClaim.EmployerId);
        }

        /// <summary>
        /// Requires a patient but no particular insurance type.
        /// </summary>
        private bool InsuranceDataCanExecute()
        {
            return SelectedClaim != null && SelectedClaim.PatId != 0;
        }

        private ButtonBarButtonViewModel CreateBenefitsAndCoverageButton()
        {
            return new ButtonBarButtonViewModel("Benefits and Coverage", "Benefits and Coverage", RunBenefitsAndCoverageCommand, ButtonOrientation.Vertical, 75, GetImageUri("Benefits_and_coverage_icon.png"));
        }

        private void LaunchBenefitsAndCoverage()
        {
            // Secondary applies only to secondary dental claims. BenefitsAndCoverageCanExecute
            // admits only the two dental types, so a primary dental claim maps to Primary.
            EInsurancePosition insPosition = EInsurancePosition.Primary;
            if (SelectedClaim.InsuranceType == EClaimInsType.SecondaryDentalClaim)
            {
                insPosition = EInsurancePosition.Secondary;
            }
            new InsurancePlanControllerFactory().Make().Execute(SelectedClaim.PatId, insPosition, true, EInsurancePage.OonDribbleFee);
        }

        private bool BenefitsAndCoverageCanExecute()
        {
            return SelectedClaim != null && SelectedClaim.PatId != 0 && (SelectedClaim.InsuranceType == EClaimInsType.PrimaryDentalClaim || SelectedClaim.InsuranceType == EClaimInsType.SecondaryDentalClaim);
        }
    }  
}
