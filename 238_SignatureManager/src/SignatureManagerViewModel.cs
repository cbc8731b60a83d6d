/*
 * Shows clinical notes awaiting signature and lets the user filter, edit and sign them. Refresh
 * loads rows for DateFrom to DateTo through the use case, rebuilds FilterData and replaces
 * ListData. ApplyFiltersAndSearchText is then run per row and stores its verdict in the row's
 * IsFilteredOut flag, which the header checkbox and the print button read. SignClinicalNote signs
 * one row through the signature service. SignMultipleClinicalNotes signs the first unsigned row
 * the same way, then copies that signature onto the rest. Selection lives on each row's IsSelected
 * and CheckboxIsEnabled, so after rows change directly, UpdateHeaderCheckboxState re-raises the
 * dependent properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.PelneroModulesButtonBar;
using Rallato.PORep.Progress;
using Rallato.Persist;
using FeatuerFlipperHelper;
using Brivino.Core.Ui.WinForms;
using Brivino.Logging;
using Logging = Brivino.Logging.Logging;
using Brivino.Gui.Mvvm;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using SignatureManager.Entities;
using SignatureManager.ViewModels;

namespace SignatureManager
{
    public class SignatureManagerViewModel : BaseViewModel, ISignatureManagerViewModel
    {
        private readonly SignatureManagerUseCase _signatureManagerUseCase;
        /// <summary>
        /// Lock object used only around FilterData.SetupFilters in Refresh.
        /// </summary>
        private readonly object _syncObject;
        private readonly ILog _log = Logging.MakeLogger(typeof(SignatureManagerViewModel));

        private bool _isLoading;
        private int _selectedPatientId;
        private int _selectedClaimId;
        private ClinicalNoteStatus _selectedStatus;

        private FilterViewModel _filterData;
        private SignatureManagerSettingsViewModel _signatureManagerSettings;
        /// <summary>
        /// Feature flag name: when the flag is enabled, the settings button is hidden and its
        /// column shrinks to zero width.
        /// </summary>
        private const string FeatureFlipperSettingsButtonName = "DoNotShowPrimaryAppointmentProvidersOption";

        /// <summary>
        /// Date bounds relative to today; this class never checks DateFrom or DateTo against
        /// MinFrom or MaxTo.
        /// </summary>
        public DateTime MinFrom { get; set; } =
            DateTime.Today.AddYears(-10).MonthStart();

        public DateTime MaxTo { get; set; } =
            DateTime.Today.MonthEnd();


        /// <summary>
        /// Both ends default to today, so a Refresh before any change loads a single day.
        /// </summary>
        public DateTime DateFrom { get; set; } =
            DateTime.Today;

        public DateTime DateTo { get; set; } =
            DateTime.Today;

        /// <summary>
        /// Passes a null invoker through to the base view model.
        /// </summary>
        public SignatureManagerViewModel()
            : this(null)
        {
        }

        public SignatureManagerViewModel(IInvoker invoker) : base(invoker)
        {
            // The use case gets null as its first argument and a new list data service; it is the
            // only data source Refresh uses.
            _signatureManagerUseCase = new SignatureManagerUseCase(null, new SignatureManagerListDataService());
            ListData = new ObservableCollection<SignatureManagerListData>();
            FilterData = new FilterViewModel();
            SignatureManagerSettings = new SignatureManagerSettingsViewModel();
            // Buttons are built once, but each holds a GetSelectedPatientId delegate, so a click
            // reads the patient selected at that moment rather than at construction.
            Buttons = MakeButtons();
            _syncObject = new object();
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set 
            { 
                // Notifies only on a real change; ShowLoading and ShowDataGrid are derived from
                // this flag, so exactly one of the loading indicator and the grid is visible.
                if (value != _isLoading)
                {
                    _isLoading = value;
                    NotifyPropertyChanged("IsLoading");
                    NotifyPropertyChanged("ShowLoading");
                    NotifyPropertyChanged("ShowDataGrid");
                }
            }
        }

        public Visibility ShowLoading { get => IsLoading ? Visibility.Visible : Visibility.Collapsed; }


        public Visibility ShowDataGrid { get => !IsLoading ? Visibility.Visible : Visibility.Collapsed; }


        public ObservableCollection<SignatureManagerListData> ListData { get; set; }
        public string SearchText { get; set; }

        /// <summary>
        /// Writes both settings flags so the two provider options stay opposite; only this
        /// property's own change is raised.
        /// </summary>
        public bool IsPrimaryProviderOnyly
        {
            get => _signatureManagerSettings.IsPrivateOnly;
            set
            {
                _signatureManagerSettings.IsPrivateOnly = value;
                _signatureManagerSettings.IsPrivateAndAdditional = !value;
                NotifyPropertyChanged(nameof(IsPrimaryProviderOnyly));
            }
        }

        /// <summary>
        /// Returned as strings for binding: "Visible" when the flag is off, "Hidden" when it is on.
        /// </summary>
        public string ShowSettingsButton
        {
            get
            {
                if (!FeatureFlipperHelper.IsFeatureEnabled(FeatureFlipperSettingsButtonName))
                    return "Visible";

                return "Hidden";
            }
        }

        /// <summary>
        /// Matches ShowSettingsButton: "auto" width while the button shows, "0" while it is hidden.
        /// </summary>
        public string SettingsButtoColumnSize
        {
            get
            {
                if (!FeatureFlipperHelper.IsFeatureEnabled(FeatureFlipperSettingsButtonName))
                    return "auto";

                return "0";
            }
        }


        public FilterViewModel FilterData
        {
            get => _filterData;
            private set
            {
                if (value != _filterData)
                {
                    _filterData = value;
                    NotifyPropertyChanged("FilterData");
                }
            }
        }
        public SignatureManagerSettingsViewModel SignatureManagerSettings
        {
            get => _signatureManagerSettings;
            private set
            {
                if (value != _signatureManagerSettings)
                {
                    _signatureManagerSettings = value;
                    NotifyPropertyChanged("SignatureManagerSettings");
                }
            }
        }

        /// <summary>
        /// Method group handed to every button's patient-id delegate.
        /// </summary>
        private int GetSelectedPatientId()
        {
            return SelectedPatientId;
        }

        public List<ButtonBarButtonViewModel> Buttons { get; }

        private List<ButtonBarButtonViewModel> MakeButtons()
        {
            var vm = new ButtonBarButtonViewModelBuilder();

            return new List<ButtonBarButtonViewModel>() {
                vm.CreateVerticalButton(EPelneroModule.Chart, 60,
                        new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.Ledger, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.ClinicalNotesContactNotes, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.PaymentAgreementManager, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.DocumentCenter, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.OfficeJournal, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.FamilyFile, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.PatientPicture, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.Presenter, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.PatientQuestionnaire, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.CollectionManager, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.Perio, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.TxPlanner, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.eServicesSignUpAndPrefs, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId)),
                vm.CreateHorizontalButton(EPelneroModule.Prescriptions, new PelneroModuleButtonViewModel.GetPatientId(GetSelectedPatientId))
            };
        }

        /// <summary>
        /// The getter is computed from the rows. The setter changes only rows that are visible and
        /// have an enabled checkbox, so filtered-out or disabled rows keep their selection.
        /// </summary>
        public bool AllItemsAreChecked
        {
            get => AreAllCheckableRowsInFilteredListChecked();
            set
            {
                foreach (var rowItem in ListData)
                {
                    if (!rowItem.IsFilteredOut && rowItem.CheckboxIsEnabled)
                    {
                        rowItem.IsSelected = value;
                    }
                }

                NotifyPropertyChanged(nameof(IsSignButtonEnabled));
            }
        }

        /// <summary>
        /// A patient change also raises SelectedClaimId and IsSignButtonEnabled, even though
        /// neither value changes here.
        /// </summary>
        public int SelectedPatientId
        {
            get => _selectedPatientId;
            set
            {
                if (value != _selectedPatientId)
                {
                    _selectedPatientId = value;
                    NotifyPropertyChanged("SelectedPatientId");

                    NotifyPropertyChanged(nameof(SelectedClaimId));
                    NotifyPropertyChanged(nameof(IsSignButtonEnabled));
                }
            }
        }
        public int SelectedClaimId
        {
            get => _selectedClaimId;
            set
            {
                if (value != _selectedClaimId)
                {
                    _selectedClaimId = value;
                    NotifyPropertyChanged("SelectedClaimId");
                }
            }
        }

        public ClinicalNoteStatus SelectedStatus
        {
            get => _selectedStatus;
            set
            {
                if (value != _selectedStatus)
                {
                    _selectedStatus = value;
                    NotifyPropertyChanged(nameof(SelectedStatus));
                    NotifyPropertyChanged(nameof(IsSignButtonEnabled));
                }
            }
        }

        /// <summary>
        /// True when any row is selected, including rows currently filtered out.
        /// </summary>
        public bool IsSignButtonEnabled
        {
            get => ListData.Any(x => x.IsSelected);
        }

        /// <summary>
        /// All is true on an empty list, so the print button is disabled when there are no rows as
        /// well as when every row is filtered out.
        /// </summary>
        public bool IsPrintButtonEnabled
        {
            get => !ListData.All(x => x.IsFilteredOut);
        }


        /// <summary>
        /// All over no rows returns true, so the early return makes the header unchecked when
        /// nothing visible can be checked. Example: visible rows A (enabled, selected) and B
        /// (disabled) give true; adding C (enabled, unselected) gives false.
        /// </summary>
        private bool AreAllCheckableRowsInFilteredListChecked()
        {
            if (NoneOfTheCheckboxesInFilteredListAreEnabled())
                return false;

            return ListData.Where(x => !x.IsFilteredOut).All(x => x.IsSelected || !x.CheckboxIsEnabled);
        }

        private bool NoneOfTheCheckboxesInFilteredListAreEnabled()
        {
            return ListData.Where(x => !x.IsFilteredOut).All(x => !x.CheckboxIsEnabled);
        }

        /// <summary>
        /// Call after changing row selection directly, so the header checkbox and the sign button
        /// re-read the rows.
        /// </summary>
        public void UpdateHeaderCheckboxState()
        {
            NotifyPropertyChanged(nameof(AllItemsAreChecked));
            NotifyPropertyChanged(nameof(IsSignButtonEnabled));
        }

        /// <summary>
        /// Example: (0, 12) gives "12 records"; (3, 12) gives "Selected 3/12 records".
        /// </summary>
        public string GetRowCountText(int selectedItemsCount, int totalItemsCount)
        {
            if (selectedItemsCount == 0)
                return $"{totalItemsCount} records";

            return $"Selected {selectedItemsCount}/{totalItemsCount} records";
        }

        /// <summary>
        /// preserveFilters is passed to SetupFilters to keep the current filter choices. ListData
        /// is replaced with a new collection, not cleared, so bindings only pick up the new rows
        /// through the ListData notification.
        /// </summary>
        public void Refresh(bool preserveFilters = false)
        {
            var model = _signatureManagerUseCase.GetListData(DateFrom, DateTo);
            var list = model.ListData;

            lock (_syncObject)
            {
                FilterData.SetupFilters(model, preserveFilters);
            }

            ListData = new ObservableCollection<SignatureManagerListData>(list);

            NotifyPropertyChanged("AllItemsAreChecked");
            NotifyPropertyChanged("ListData");
            NotifyPropertyChanged("IsPrintButtonEnabled");
        }

        /// <summary>
        /// Sets item.IsFilteredOut as a side effect, and the header checkbox and print button
        /// depend on it, so rows must pass through here before those properties mean anything. A
        /// null item is let through.
        /// </summary>
        public bool ApplyFiltersAndSearchText(SignatureManagerListData item)
        {
            if (item == null)
                return true;

            var lowerCaseSearchText = SearchText?.ToLower();

            var matchesSearchResults = IsRowItemInSearchResults(item, lowerCaseSearchText);
            var matchesStatusFilter = IsRowItemInStatusFilter(item);
            var matchesInactivePatientFilter = IsRowItemInInactivePatientFilter(item);

            // A row whose provider is inactive is judged only by the inactive-provider filter; any
            // other row only by the regular providers filter.
            var rowItemMatchesAllFilters = matchesSearchResults && matchesStatusFilter && matchesInactivePatientFilter &&
                                           (item.ProviderIsInactive
                                               ? IsRowItemInInactiveProviderFilter(item)
                                               : IsRowItemInProviderFilter(item));

            item.IsFilteredOut = !rowItemMatchesAllFilters;

            return rowItemMatchesAllFilters;
        }

        /// <summary>
        /// Active patients always pass; inactive patients pass only while ShowAllPatients is set.
        /// </summary>
        private bool IsRowItemInInactivePatientFilter(SignatureManagerListData item)
        {
            return !item.PatientIsInactive ||
                   item.PatientIsInactive && FilterData.InactiveFiltersData.ShowAllPatients;
        }

        /// <summary>
        /// ShowAllProviders lets every inactive-provider row through. Otherwise, with
        /// ShowSelectProviders, the provider name must be among the selected inactive filters. With
        /// neither set, the row is excluded.
        /// </summary>
        private bool IsRowItemInInactiveProviderFilter(SignatureManagerListData item)
        {
            if (!FilterData.InactiveFiltersData.ShowAllProviders)
            {
                if (FilterData.InactiveFiltersData.ShowSelectProviders)
                {
                    return FilterData.InactiveFiltersData.Filters.Where(f => f.IsSelected).Select(f => f.FilterObject)
                        .Contains(item.ProviderName);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Names are matched only when "all providers" is unchecked and one of the three conditions
        /// holds. Example: all unchecked, CanCheckAllProviders and ShowSelectProviders false, one
        /// filter unselected: no condition holds, so the row passes.
        /// </summary>
        private bool IsRowItemInProviderFilter(SignatureManagerListData item)
        {
            if (!FilterData.ProvidersFilterData.IsAllProvidersChecked &&
                (FilterData.ProvidersFilterData.CanCheckAllProviders ||
                 FilterData.InactiveFiltersData.ShowSelectProviders ||
                 FilterData.ProvidersFilterData.Filters.All(f => f.IsSelected)))
            {
                return FilterData.ProvidersFilterData.Filters.Where(f => f.IsSelected).Select(f => f.FilterObject)
                    .Contains(item.ProviderName);
            }

            return true;
        }

        /// <summary>
        /// Unless every status is checked, the row's status must be among the selected status
        /// filters.
        /// </summary>
        private bool IsRowItemInStatusFilter(SignatureManagerListData item)
        {
            if (!FilterData.StatusesFiltersData.IsAllStatusesChecked)
                return FilterData.StatusesFiltersData.SelectedFilters.Select(f => f.FilterObject).Contains(item.Status);

            return true;
        }

        /// <summary>
        /// The search text is already lower-cased, so text fields are lowered before comparison.
        /// Dates are formatted with the region's short date format and compared as-is. A null
        /// ProvId, ProviderName or NoteText counts as no match through the "== true" checks.
        /// </summary>
        private static bool IsRowItemInSearchResults(SignatureManagerListData item, string lowerCaseSearchText)
        {
            if (string.IsNullOrWhiteSpace(lowerCaseSearchText))
                return true;

            return item.PatientName.ToLower().Contains(lowerCaseSearchText)
                   || item.ProvId?.ToLower().Contains(lowerCaseSearchText) == true
                   || item.ProviderName?.ToLower().Contains(lowerCaseSearchText) == true
                   || item.Status.ToString().ToLower().Contains(lowerCaseSearchText)
                   || item.AppointmentDate.ToString(RegionSpecificStringGetter.GetSmallDateFormat())
                       .Contains(lowerCaseSearchText)
                   || item.NoteEntryDate.ToString(RegionSpecificStringGetter.GetSmallDateFormat())
                       .Contains(lowerCaseSearchText)
                   || item.NoteText?.ToLower().Contains(lowerCaseSearchText) == true;
        }

        /// <summary>
        /// Works on the first row whose details view is open; First throws
        /// InvalidOperationException if no row has its details shown.
        /// </summary>
        public void EditClinicalNote()
        {
            var service = SignatureManagerService.Factory.Make();

            var currentRow = ListData.First(x => x.DisplayRowDetailsView);

            // Status and text are cached before the service call, so the outcome can be compared
            // against what the row held.
            var cachedStatus = currentRow.Status;
            var cachedNote = currentRow.NoteText;

            var editedNoteRecord = service.EditClinicalNote(currentRow.ClinicalNoteId, currentRow.PatientId,
                                                                      currentRow.ProvId, currentRow.AppointmentDate);
            // The edit icon is set whether or not the text changed.
            currentRow.IconStatus = ClinicalNoteIconStatus.EditIcon;
            // The comparison ignores case under the current culture, so a change in letter case
            // alone leaves the row untouched.
            if (EditedNoteHasBeenModified(cachedNote, editedNoteRecord))
            {
                currentRow.NoteText = editedNoteRecord.Text;
                currentRow.ClinicalNoteId = editedNoteRecord.Key;
                currentRow.NoteEntryDate = editedNoteRecord.EntryDate;

                // Order matters: a signature wins first. Then empty text makes the row Missing and
                // uncheckable. Then a previously Missing note with text becomes Unsigned and
                // checkable. Any other status is left unchanged.
                if (NoteWasSignedInsideOfEditWindow(editedNoteRecord))
                {
                    currentRow.Status = ClinicalNoteStatus.Signed;
                }
                else if (editedNoteRecord.Text.Length == 0)
                {
                    currentRow.Status = ClinicalNoteStatus.Missing;
                    currentRow.CheckboxIsEnabled = false;
                }
                else if (cachedStatus == ClinicalNoteStatus.Missing)
                {
                    currentRow.Status = ClinicalNoteStatus.Unsigned;
                    currentRow.CheckboxIsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Any nonzero SignatureId counts as signed.
        /// </summary>
        private static bool NoteWasSignedInsideOfEditWindow(ClinicalNoteRecord editedNoteRecord)
        {
            return editedNoteRecord.SignatureId != 0;
        }

        private static bool EditedNoteHasBeenModified(string cachedClinicalNote,
                                                      ClinicalNoteRecord editedNoteRecord)
        {
            return string.Compare(cachedClinicalNote, editedNoteRecord.Text, StringComparison.CurrentCultureIgnoreCase) != 0;
        }

        /// <summary>
        /// Returns null for a null row or a null service result. Otherwise the record is returned
        /// even when no signature was entered, and the row is only marked signed when
        /// SignatureWasEntered holds.
        /// </summary>
        public ClinicalNoteRecord SignClinicalNote(SignatureManagerListData currentRow)
        {
            if (currentRow == null)
                return null;

            var modifiedSignatureRecord = SignatureManagerService.Factory.Make().SignClinicalNote(currentRow.ClinicalNoteId,
                                                                                  currentRow.PatientId,
                                                                                  currentRow.ProvId);
            if (modifiedSignatureRecord == null)
                return null;

            if (SignatureWasEntered(modifiedSignatureRecord))
            {
                SetRowToSignedStatus(currentRow, modifiedSignatureRecord);
            }

            return modifiedSignatureRecord;
        }

        /// <summary>
        /// Signed rows are deselected and their checkbox disabled, so they drop out of later
        /// multi-sign batches and header-checkbox counts.
        /// </summary>
        private static void SetRowToSignedStatus(SignatureManagerListData data, ClinicalNoteRecord modifiedSignatureRecord)
        {
            data.Status = ClinicalNoteStatus.Signed;
            data.NoteText = modifiedSignatureRecord.Text;
            data.IsSelected = false;
            data.CheckboxIsEnabled = false;
        }

        private static bool SignatureWasEntered(ClinicalNoteRecord modifiedSignatureRecord)
        {
            // Both the record key and the signature id must be nonzero.
            return (modifiedSignatureRecord.Key != 0 && modifiedSignatureRecord.SignatureId != 0);
        }

        /// <summary>
        /// Only Unsigned rows are processed; others in the selection are ignored. Any exception is
        /// logged with its message only and not rethrown, so rows updated before the failure keep
        /// their new state.
        /// </summary>
        public void SignMultipleClinicalNotes(List<SignatureManagerListData> selectedRows)
        {
            try
            {
                var unsignedClinicalNotes = selectedRows.Where(r => r.Status == ClinicalNoteStatus.Unsigned).ToList();
                if (unsignedClinicalNotes.Count == 0)
                    return;

                // The confirmation is asked only when the unsigned rows have more than one ProvId;
                // any answer but Yes stops before anything is signed.
                if (RowsIncludeMultipleProviders(unsignedClinicalNotes) && ShowContinueToSignMessageBox() != BrivinoDialogResult.Yes)
                    return;

                // The first row goes through the full signing call. If it yields no record or a
                // zero SignatureId, no other row is touched.
                var firstElementSignatureResult = SignClinicalNote(unsignedClinicalNotes[0]);
                if (firstElementSignatureResult == null || firstElementSignatureResult.SignatureId == 0)
                    return;

                // The remaining rows reuse the first row's SignatureId and text instead of calling
                // the signing service again.
                for (var i = 1; i < unsignedClinicalNotes.Count; i++)
                {
                    var modifiedSignatureRecord = AddSignatureIdToClinicalNote(unsignedClinicalNotes[i].ClinicalNoteId,
                                                                                firstElementSignatureResult.SignatureId,
                                                                                firstElementSignatureResult.Text);

                    SetRowToSignedStatus(unsignedClinicalNotes[i], modifiedSignatureRecord);
                }
                // Raised once after the loop, not per row.
                NotifyPropertyChanged(nameof(AllItemsAreChecked));
                NotifyPropertyChanged(nameof(IsSignButtonEnabled));
            }
            catch (Exception e)
            {
                _log.Error("An Error occurred whit Signing Multiple Clinical Notes, details: " + e.Message);
            }
        }

        private static BrivinoDialogResult ShowContinueToSignMessageBox()
        {
            return BrivinoMessageBox.Show(new MessageDetails()
            {
                Title = "Signature Manager",
                Message = "Multiple providers are selected. Continue to sign?"
            }, BrivinoMessageBoxButtons.YesNo);
        }

        /// <summary>
        /// Builds the record from the note id and sets the shared SignatureId. It appends CRLF plus
        /// the last '\n'-separated line of the first signed text, then saves when the record is
        /// Persistent. Example: signed text "note\nsig line" appends "\r\nsig line".
        /// </summary>
        private ClinicalNoteRecord AddSignatureIdToClinicalNote(int clinicalNoteId, int signatureId, string signedRecordText)
        {
            var modifiedSignatureRecord = new ClinicalNoteRecord(clinicalNoteId)
            {
                SignatureId = signatureId
            };

            var passphraseString = signedRecordText.Split(new[] { '\n' }).Last();
            modifiedSignatureRecord.Text = modifiedSignatureRecord.Text + "\r\n" + passphraseString;

            (modifiedSignatureRecord as Persistent)?.Update();

            return modifiedSignatureRecord;
        }

        private static bool RowsIncludeMultipleProviders(List<SignatureManagerListData> selectedRows)
        {
            // Each ProvId is compared with the first row's, so the list must not be empty; the
            // caller returns earlier when it is.
            return selectedRows.Any(x => x.ProvId != selectedRows[0].ProvId);
        }

        /// <summary>
        /// Leaves no row with an open details view, which EditClinicalNote relies on to find its
        /// row.
        /// </summary>
        public void CollapseRowDetailsForAllDataItems()
        {
            foreach (var signatureManagerListData in ListData)
            {
                signatureManagerListData.DisplayRowDetailsView = false;
            }
        }

        /// <summary>
        /// Clears every row, including filtered-out ones, but raises only AllItemsAreChecked, not
        /// IsSignButtonEnabled.
        /// </summary>
        public void ResetCheckboxes()
        {
            foreach (var signatureManagerListData in ListData)
            {
                signatureManagerListData.IsSelected = false;
            }

            NotifyPropertyChanged(nameof(AllItemsAreChecked));
        }
    }
}
