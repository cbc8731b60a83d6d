/*
 * Holds the in-memory state behind a screen that edits an insurance plan's deductibles and
 * maximums, each split into current-year and previous-year lists and optionally scoped to one
 * patient and insured. Rows are loaded from IInsuranceService at construction and on Refresh. Grid
 * edits come in through AddItem, CancelItem, DeleteValidation and ValidateCellEntry, which change
 * the in-memory lists and record pending work in six add, update and delete queues. Save replays
 * those queues through the service, deductibles before maximums, and then empties them.
 * CopyFromCarrier queues the shown rows for deletion, loads another plan's rows in their place and
 * queues those as new.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Input;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.Presenters;
using InsuranceCoverage.Views;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

namespace InsuranceCoverage.ViewModels
{
    public class InsuranceMaxAndDedViewModel : BaseViewModel, IInsuranceMaxAndDedViewModel
    {
        /// <summary>
        /// Reset to false by Refresh; set to true by every accepted add or delete and by a copy
        /// from another carrier.
        /// </summary>
        private bool _isDirty;
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                // IsValid is raised on every set, even when the value does not change, because
                // InvalidData has no change notification of its own. This is the only place in the
                // class where bindings are told to re-read IsValid.
                NotifyPropertyChanged("IsValid");
                if (_isDirty == value)
                {
                    return;
                }
                _isDirty = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// False only while the last cell checked by ValidateCellEntry was rejected.
        /// HandleViewCancel makes it true again.
        /// </summary>
        public bool IsValid
        {
            get { return !InvalidData; }
        }

        /// <summary>
        /// Read and write point for all rows. Reads happen on construction, Refresh and copy, and
        /// writes happen only in Save.
        /// </summary>
        protected readonly IInsuranceService _insuranceService;
        /// <summary>
        /// Fixed at construction. It stamps loaded and added rows as out of network, changes which
        /// headers get an asterisk, and makes CopyFromCarrier copy this plan's in-network rows
        /// instead of asking for a carrier.
        /// </summary>
        private readonly bool _isOutOfNetwork;
        private bool _currentYearDeductibleEditInProgress;
        private bool _currentYearMaximumEditInProgress;
        protected List<InsPlanCoverageDeductibleAmounts> _currentYearDeductibles;
        protected List<InsPlanCoverageDeductibleAmounts> _previousYearDeductibles;
        protected List<InsPlanCoverageMaximumAmounts> _currentYearMaximums;
        protected List<InsPlanCoverageMaximumAmounts> _previousYearMaximums;
        /// <summary>
        /// The six queues below are filled by edits, deletes and copies, sent to the service by
        /// Save, and emptied by ClearLists after Save and on Refresh. A record is meant to sit in
        /// only one of a type's add or delete queues for a given description, which is why adding
        /// and deleting each drop opposite entries.
        /// </summary>
        protected readonly List<InsPlanCoverageDeductibleAmounts> _deductibleToAdd;
        protected readonly List<InsPlanCoverageDeductibleAmounts> _deductiblesToDelete;
        protected readonly List<InsPlanCoverageDeductibleAmounts> _deductibleToUpdate;
        protected readonly List<InsPlanCoverageMaximumAmounts> _maximumsToAdd;
        protected readonly List<InsPlanCoverageMaximumAmounts> _maximumsToDelete;
        protected readonly List<InsPlanCoverageMaximumAmounts> _maximumsToUpdate;

        public int CarrierId { get; set; }
        public int PatientId { get; set; }
        public int InsuredId { get; set; }
        public IMaxDedControl FocusedControl { get; set; }

        /// <summary>
        /// A PatientId of 0 means the screen shows plan-level rows rather than one patient's rows.
        /// </summary>
        public bool ViewByPatient
        {
            get { return PatientId != 0; }
        }

        public bool IsOutOfNetwork
        {
            get { return _isOutOfNetwork; }
        }

        public bool CopyFromCarrierEnabled
        {
            // Copying is offered only in edit mode and never for an out-of-network view.
            get { return IsEditMode && !_isOutOfNetwork; }
        }

        public bool IsEditMode { get; set; }

        public InsPlanCoverageDeductibleAmounts SelectedCurrentYearDeductible { get; set; }
        public InsPlanCoverageDeductibleAmounts SelectedPreviousYearDeductible { get; set; }

        public bool CurrentYearDeductibleTabDeleteButtonEnabled
        {
            // Legacy rows can never be deleted, and deletion is blocked while a current-year
            // deductible row is being edited. Editing itself only needs a selection.
            get { return SelectedCurrentYearDeductible != null && !SelectedCurrentYearDeductible.IsLegacy && !CurrentYearDeductibleEditInProgress; }
        }
        public bool CurrentYearDeductibleTabEditButtonEnabled
        {
            get { return SelectedCurrentYearDeductible != null; }
        }
        public bool PreviousYearDeductibleTabEditButtonEnabled
        {
            get { return SelectedPreviousYearDeductible != null; }
        }

        public InsPlanCoverageMaximumAmounts SelectedCurrentYearMaximum { get; set; }
        public InsPlanCoverageMaximumAmounts SelectedPreviousYearMaximum { get; set; }


        public bool CurrentYearMaximumTabDeleteButtonEnabled
        {
            // Same rule as for deductibles: a selected row that is not legacy, with no
            // current-year maximum edit open.
            get { return SelectedCurrentYearMaximum != null && !SelectedCurrentYearMaximum.IsLegacy && !CurrentYearMaximumEditInProgress; }
        }
        public bool CurrentYearMaximumTabEditButtonEnabled
        {
            get { return SelectedCurrentYearMaximum != null; }
        }
        public bool PreviousYearMaximumTabEditButtonEnabled
        {
            get { return SelectedPreviousYearMaximum != null; }
        }

        public bool CurrentYearDeductibleEditInProgress
        {
            get { return _currentYearDeductibleEditInProgress; }
            set
            {
                _currentYearDeductibleEditInProgress = value;
                NotifyPropertyChanged();
            }
        }
        public bool CurrentYearMaximumEditInProgress
        {
            get { return _currentYearMaximumEditInProgress; }
            set
            {
                _currentYearMaximumEditInProgress = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Each setter replaces the whole list and raises its own property name. Views that bind to
        /// the ForCarrier projections therefore depend on these notifications, or on
        /// NotifyCachesHaveBeenUpdated, to re-read.
        /// </summary>
        public List<InsPlanCoverageDeductibleAmounts> CurrentYearDeductibles
        {
            get { return _currentYearDeductibles; }
            set
            {
                _currentYearDeductibles = value;
                NotifyPropertyChanged();
            }
        }
        public List<InsPlanCoverageDeductibleAmounts> PreviousYearDeductibles
        {
            get { return _previousYearDeductibles; }
            set
            {
                _previousYearDeductibles = value;
                NotifyPropertyChanged();
            }
        }

        public List<InsPlanCoverageDeductibleAmounts> CurrentYearDeductiblesForCarrier
        {
            get
            {
                // Builds a new list on every call, filtered to rows whose PlanId matches CarrierId
                // and ordered by HiddenSort. Adding to or removing from the returned list leaves
                // the source untouched, but the rows are the same objects. Returns null while the
                // source list is null.
                return CurrentYearDeductibles?.Where(deductible => deductible.PlanId == CarrierId).OrderBy(deductible => deductible.HiddenSort).ToList();
            }
        }
        public List<InsPlanCoverageDeductibleAmounts> PreviousYearDeductiblesForCarrier
        {
            get
            {
                // Previous-year counterpart of the projection above, with the same filtering,
                // ordering and new-list-per-call behaviour.
                return PreviousYearDeductibles?.Where(deductible => deductible.PlanId == CarrierId).OrderBy(deductible => deductible.HiddenSort).ToList();
            }
        }

        public List<InsPlanCoverageMaximumAmounts> CurrentYearMaximums
        {
            get { return _currentYearMaximums; }
            set
            {
                _currentYearMaximums = value;
                NotifyPropertyChanged();
            }
        }
        public List<InsPlanCoverageMaximumAmounts> PreviousYearMaximums
        {
            get { return _previousYearMaximums; }
            set
            {
                _previousYearMaximums = value;
                NotifyPropertyChanged();
            }
        }
        public List<InsPlanCoverageMaximumAmounts> CurrentYearMaximumsForCarrier
        {
            get
            {
                // Maximums projection, built the same way as the deductible ones.
                return CurrentYearMaximums?.Where(maximum => maximum.PlanId == CarrierId).OrderBy(maximum => maximum.HiddenSort).ToList();
            }
        }

        public List<InsPlanCoverageMaximumAmounts> PreviousYearMaximumsForCarrier
        {
            get
            {
                return PreviousYearMaximums?.Where(maximum => maximum.PlanId == CarrierId).OrderBy(maximum => maximum.HiddenSort).ToList();
            }
        }


        /// <summary>
        /// Raised only through NotifyParent, which passes its enableSave flag straight through.
        /// </summary>
        public event InsurancePlanInformationView.NotifyParentDelegate NotifyParentEvent;

        public delegate void PassMnemonicDelegate(KeyEventArgs keyEventArgs);
        /// <summary>
        /// Raised by PassMnemonic for the Alt key combinations it lets through.
        /// </summary>
        public event PassMnemonicDelegate PassingMnemonicsEvent;

        public bool InvalidData { get; set; }
        public void NotifyParent(bool enableSave)
        {
            // Does nothing when no parent has subscribed.
            NotifyParentEvent?.Invoke(enableSave);
        }

        /// <summary>
        /// The order matters here. The queues must exist before Refresh runs, because Refresh first
        /// calls ClearLists on them and then loads rows from the service.
        /// </summary>
        public InsuranceMaxAndDedViewModel(IInvoker invoker, IInsuranceService insuranceService, int carrierId, int patientId, int insuredId, bool viewMode, bool isOutOfNetwork) : base(invoker)
        {
            CarrierId = carrierId;
            PatientId = patientId;
            InsuredId = insuredId;
            IsEditMode = viewMode;
            _isOutOfNetwork = isOutOfNetwork;
            _insuranceService = insuranceService;
            _deductibleToAdd = new List<InsPlanCoverageDeductibleAmounts>();
            _deductiblesToDelete = new List<InsPlanCoverageDeductibleAmounts>();
            _deductibleToUpdate = new List<InsPlanCoverageDeductibleAmounts>();
            _maximumsToAdd = new List<InsPlanCoverageMaximumAmounts>();
            _maximumsToDelete = new List<InsPlanCoverageMaximumAmounts>();
            _maximumsToUpdate = new List<InsPlanCoverageMaximumAmounts>();
            Refresh();
        }

        public void DeleteValidation(InsPlanCoverageDeductibleAmounts insurancePlanCoverageDeductibleAmounts)
        {
            var dialog = DisplayMessageBoxPresenter.Factory.Make();
            // Permanent and legacy rows are refused before the user is asked anything.
            if (insurancePlanCoverageDeductibleAmounts.IsPermanent || insurancePlanCoverageDeductibleAmounts.IsLegacy)
            {
                dialog.Display("This deductible type cannot be deleted.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (dialog.Display("Delete the selected deductible type and all amounts for ALL patients on this Insurance plan?", "Delete plan deductible type", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                // Removes, from the current-year and previous-year lists, the first row for this
                // carrier with exactly the same description. When no row matches, FirstOrDefault
                // yields null and Remove removes nothing.
                CurrentYearDeductibles.Remove(CurrentYearDeductiblesForCarrier.FirstOrDefault(deductible => deductible.Description == insurancePlanCoverageDeductibleAmounts.Description));
                PreviousYearDeductibles.Remove(PreviousYearDeductiblesForCarrier.FirstOrDefault(deductible => deductible.Description == insurancePlanCoverageDeductibleAmounts.Description));
                NotifyPropertyChanged("CurrentYearDeductibles");
                // The record is queued for deletion even if it was only added in this session. Any
                // pending add or update with the same description is then dropped, so Save sends
                // only the delete.
                _deductiblesToDelete.Add(insurancePlanCoverageDeductibleAmounts);
                _deductibleToAdd.RemoveAll(deductible => deductible.Description == insurancePlanCoverageDeductibleAmounts.Description);
                _deductibleToUpdate.RemoveAll(deductible => deductible.Description == insurancePlanCoverageDeductibleAmounts.Description);
                IsDirty = true;
            }
        }

        public void DeleteValidation(InsPlanCoverageMaximumAmounts maximumAmounts)
        {
            var dialog = DisplayMessageBoxPresenter.Factory.Make();
            // Mirrors the deductible overload: permanent and legacy maximums are refused, and
            // other rows are removed from both years' lists and queued for deletion after
            // confirmation.
            if (maximumAmounts.IsPermanent || maximumAmounts.IsLegacy)
            {
                dialog.Display("This maximum type cannot be deleted.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (dialog.Display("Delete the selected maximum type and all amounts for ALL patients on this Insurance plan?", "Delete plan maximum type", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                CurrentYearMaximums.Remove(CurrentYearMaximumsForCarrier.FirstOrDefault(maximum => maximum.Description == maximumAmounts.Description));
                PreviousYearMaximums.Remove(PreviousYearMaximumsForCarrier.FirstOrDefault(maximum => maximum.Description == maximumAmounts.Description));
                NotifyPropertyChanged("CurrentYearMaximums");
                _maximumsToDelete.Add(maximumAmounts);
                _maximumsToAdd.RemoveAll(maximum => maximum.Description == maximumAmounts.Description);
                _maximumsToUpdate.RemoveAll(maximum => maximum.Description == maximumAmounts.Description);
                IsDirty = true;
            }
        }
        private ICommand _saveCommand;
        private ICommand _refreshCommand;
        public ICommand SaveCommand
        {
            // Each command is created on first access and then cached, so bindings always see the
            // same instance.
            get { return _saveCommand ?? (_saveCommand = CommandFactory.Make(() => { Save(); })); }
        }
        public ICommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = CommandFactory.Make(Refresh)); }
        }
        private ICommand _loadInsuranceCoverageDeductiblesCommand;
        public ICommand LoadInsuranceCoverageDeductiblesCommand
        {
            get
            {
                return _loadInsuranceCoverageDeductiblesCommand ??
                       (_loadInsuranceCoverageDeductiblesCommand = CommandFactory.Make(InitMaximumsAndDeductiblesFromDatabase));
            }
        }
        public bool HideTabControls
        {
            get { return !ViewByPatient; }
        }

        private void InitMaximumsAndDeductiblesFromDatabase()
        {
            // Loads this plan's own rows with the view's network setting, as opposed to the copy
            // path, which passes another carrier and patient-free conditions.
            GetMaximumsAndDeductiblesFromDatabase(CarrierId, _isOutOfNetwork, false);
        }

        private void GetMaximumsAndDeductiblesFromDatabase(int carrierId, bool isOutOfNetwork, bool copyFromCarrier)
        {
            var conditions = GetInitMaxAndDedConditions(carrierId, isOutOfNetwork, copyFromCarrier);
            // The list is set to an empty one before the service call, so bindings are first
            // handed an empty list; the loaded list then replaces it with a second notification.
            CurrentYearDeductibles = new List<InsPlanCoverageDeductibleAmounts>();
            var deductibles = _insuranceService.GetDeductibles(conditions);
            // The flag is stamped when this view model is out of network, whatever isOutOfNetwork
            // value was put into the query. On the out-of-network copy path the query asks for
            // in-network rows, and those rows come back marked as out of network.
            if (_isOutOfNetwork)
            {
                UpdateOutOfNetworkFlagsForDeductibles(deductibles);
            }
            CurrentYearDeductibles = deductibles.CurrentYearDeductibles;
            PreviousYearDeductibles = deductibles.PreviousYearDeductibles;

            // The same conditions object is reused with the flag switched from 1 to 0. The
            // maximums query therefore uses the same carrier, patient, insured and network values
            // as the deductibles query.
            conditions.DeductibleOrMaximumFlag = 0;
            CurrentYearMaximums = new List<InsPlanCoverageMaximumAmounts>();
            var maximums = _insuranceService.GetMaximums(conditions);
            if (_isOutOfNetwork)
            {
                UpdateOutofNetworkFlagsForMaximums(maximums);
            }
            CurrentYearMaximums = maximums.CurrentYearMaximums;
            PreviousYearMaximums = maximums.PreviousYearMaximums;
        }

        private void UpdateOutofNetworkFlagsForMaximums(InsuranceMaximumCoverages maximums)
        {
            maximums.CurrentYearMaximums.ForEach(maximum => { maximum.IsOutOfNetwork = true; });
            maximums.PreviousYearMaximums.ForEach(maximum => { maximum.IsOutOfNetwork = true; });
        }

        private void UpdateOutOfNetworkFlagsForDeductibles(InsuranceDeductibleCoverages deductibles)
        {
            deductibles.CurrentYearDeductibles.ForEach(deductible => { deductible.IsOutOfNetwork = true; });
            deductibles.PreviousYearDeductibles.ForEach(deductible => { deductible.IsOutOfNetwork = true; });
        }

        private MaximumDeductibleConditions GetInitMaxAndDedConditions(int carrierId, bool isOutOfNetwork, bool copyFromCarrier)
        {
            MaximumDeductibleConditions conditions;
            // A normal load reads the rows for this view's patient and insured. A copy zeroes both
            // so that the source plan's plan-level rows are read.
            if (!copyFromCarrier)
            {
                conditions = new MaximumDeductibleConditions
                {
                    CarrierId = carrierId,
                    PatientId = PatientId,
                    InsuredId = InsuredId,
                    DeductibleOrMaximumFlag = 1,
                    IsOutOfNetwork = isOutOfNetwork
                };
            }
            else
            {
                conditions = new MaximumDeductibleConditions
                {
                    CarrierId = carrierId,
                    PatientId = 0,
                    InsuredId = 0,
                    DeductibleOrMaximumFlag = 1,
                    IsOutOfNetwork = isOutOfNetwork
                };
            }
            return conditions;
        }
        /// <summary>
        /// Returns true when the entry is rejected, after showing an error and setting InvalidData.
        /// Returns false when it is accepted. A null value returns false without touching
        /// InvalidData.
        /// </summary>
        public bool ValidateCellEntry(string columnName, object oldValue, object value, bool isDeductible)
        {
            if (value == null)
            {
                return false;
            }
            var dialog = DisplayMessageBoxPresenter.Factory.Make();
            if (columnName == "Description")
            {
                if (value.ToString() == string.Empty)
                {
                    dialog.Display("A description must be entered.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    InvalidData = true;
                    return true;
                }
                // Fifteen characters is already too long: "Orthodontic Max" is 11 letters, a space
                // and 3 more, so it is rejected.
                if (value.ToString().Length > 14)
                {
                    dialog.Display("Description length must be 14 characters or less.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    InvalidData = true;
                    return true;
                }
                // Runs only after the empty and length checks have passed, so uniqueness is
                // checked only for descriptions that fit.
                if (!IsDescriptionUnique(oldValue, value, isDeductible))
                {
                    dialog.Display("Description must be unique.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    InvalidData = true;
                    return true;
                }
            }
            else
            {
                if (value.ToString() == string.Empty)
                {
                    dialog.Display("A value must be entered.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    InvalidData = true;
                    return true;
                }
                // The amount must be between 0.00 and 999999.99, both included. Text that is not a
                // number, such as a lone ".", counts as 0.
                decimal amount;
                decimal.TryParse(value.ToString(), out amount);
                if (!(amount >= 0.00M && amount <= 999999.99M))
                {
                    dialog.Display("Amount entered must be between 0.00 and 999999.99", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    InvalidData = true;
                    return true;
                }
            }
            // Clearing the flag on acceptance lets a corrected cell make IsValid true again.
            InvalidData = false;
            return false;
        }

        private bool IsDescriptionUnique(object oldValue, object value, bool isDeductible)
        {
            var descriptionIsUnique = true;
            // Asterisks are stripped and whitespace trimmed before any comparison. " Ortho* " and
            // "Ortho" are therefore the same description.
            var newValue = value.ToString().Replace("*", "").Trim();
            if (oldValue != null)
            {
                var oldDescription = oldValue.ToString().Replace("*", "").Trim();
                // This comparison is ordinal and case-sensitive, so only an unchanged description,
                // ignoring asterisks and spaces, skips the list scan. For example, old "Ortho*"
                // with new "Ortho" is accepted here.
                if (String.Compare(newValue, oldDescription, StringComparison.Ordinal) == 0)
                {
                    return descriptionIsUnique; //they didnt change the description
                }
            }
            if (isDeductible)
            {
                descriptionIsUnique = DeductibleUnique(descriptionIsUnique, newValue);
            }
            else
            {
                descriptionIsUnique = MaximumUnique(descriptionIsUnique, newValue);
            }
            return descriptionIsUnique;
        }


        private bool MaximumUnique(bool descriptionIsUnique, string description)
        {
            // "Standard" is reserved for maximums using a case-sensitive comparison. Other names
            // are matched case-insensitively against current-year maximums for this carrier only.
            if (String.Compare(description, "Standard", StringComparison.Ordinal) == 0)
            {
                descriptionIsUnique = false;
            }
            else
            {
                foreach (var maximumRecord in CurrentYearMaximumsForCarrier)
                {
                    if (String.Compare(description, maximumRecord.Description.Replace("*", "").Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        descriptionIsUnique = false;
                        break;
                    }
                }
            }
            return descriptionIsUnique;
        }

        private bool DeductibleUnique(bool descriptionIsUnique, string description)
        {
            // Deductibles reserve three names, "Standard", "Preventive" and "Other", in any letter
            // case. Every other name is checked only against this carrier's current-year
            // deductibles, with their asterisks stripped and whitespace trimmed.
            if (String.Compare(description, "Standard", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(description, "Preventive", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(description, "Other", StringComparison.OrdinalIgnoreCase) == 0)
            {
                descriptionIsUnique = false;
            }
            else
            {
                foreach (var deductibleRecord in CurrentYearDeductiblesForCarrier)
                {
                    if (String.Compare(description, deductibleRecord.Description.Replace("*", "").Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        descriptionIsUnique = false;
                        break;
                    }
                }
            }
            return descriptionIsUnique;
        }

        /// <summary>
        /// The two calls share one conditions object: the flag is 1 for deductibles and 0 for
        /// maximums. Save returns true whenever it gets past both service passes, and it empties
        /// the queues only after both have run.
        /// </summary>
        public bool Save()
        {
            var deductibleConditions = new MaximumDeductibleConditions { CarrierId = CarrierId, PatientId = PatientId, InsuredId = InsuredId, DeductibleOrMaximumFlag = 1 };
            SaveDeductiblesOrMaximums(deductibleConditions);
            deductibleConditions.DeductibleOrMaximumFlag = 0;
            SaveDeductiblesOrMaximums(deductibleConditions);
            ClearLists();
            return true;
        }

        private void SaveDeductiblesOrMaximums(MaximumDeductibleConditions conditions)
        {
            // Within each type the order is delete, then add, then update. A description that was
            // deleted and re-added in one session has had its delete entry removed by the add
            // path.
            if (conditions.DeductibleOrMaximumFlag == 1)
            {
                _insuranceService.DeleteDeductibles(_deductiblesToDelete);
                _insuranceService.AddDeductible(_deductibleToAdd, conditions);
                _insuranceService.UpdateDeductible(_deductibleToUpdate, conditions);
            }
            else
            {
                _insuranceService.DeleteMaximums(_maximumsToDelete);
                _insuranceService.AddMaximum(_maximumsToAdd, conditions);
                _insuranceService.UpdateMaximum(_maximumsToUpdate, conditions);
            }
        }

        public void AddItem(InsPlanCoverageDeductibleAmounts deductibleRecord)
        {
            if (deductibleRecord == null)
            {
                return;
            }
            // Rows with an empty description are ignored without marking the screen dirty.
            if (deductibleRecord.Description.Length > 0)
            {
                deductibleRecord.IsOutOfNetwork = _isOutOfNetwork;
                // Stamps the view's insured and patient ids onto the row before it is routed, so
                // plan-level rows carry 0 for both.
                CorrectInsuredAndPatientForRecord(deductibleRecord);
                if (deductibleRecord.IsCurrentYear)
                {
                    UpdateCurrentYearItem(deductibleRecord);
                }
                else
                {
                    UpdatePreviousYearItem(deductibleRecord);
                }
                IsDirty = true;
            }
        }

        public void AddItem(InsPlanCoverageMaximumAmounts maximumRecord)
        {
            if (maximumRecord == null)
            {
                return;
            }
            if (maximumRecord.Description.Length > 0)
            {
                // Same steps as the deductible overload: network flag, ids, then routing by year.
                maximumRecord.IsOutOfNetwork = _isOutOfNetwork;
                CorrectInsuredAndPatientForRecord(maximumRecord);
                if (maximumRecord.IsCurrentYear)
                {
                    UpdateCurrentYearItem(maximumRecord);
                }
                else
                {
                    UpdatePreviousYearItem(maximumRecord);
                }
                IsDirty = true;
            }
        }

        /// <summary>
        /// Removes only the given instance from its year's list. Queues and IsDirty are left as
        /// they were.
        /// </summary>
        public void CancelItem(InsPlanCoverageDeductibleAmounts deductibleRecord)
        {
            if (deductibleRecord == null)
            {
                return;
            }
            if (deductibleRecord.IsCurrentYear)
            {
                CurrentYearDeductibles.Remove(deductibleRecord);
            }
            else
            {
                PreviousYearDeductibles.Remove(deductibleRecord);
            }
        }

        public void CancelItem(InsPlanCoverageMaximumAmounts maximumRecord)
        {
            if (maximumRecord == null)
            {
                return;
            }
            if (maximumRecord.IsCurrentYear)
            {
                CurrentYearMaximums.Remove(maximumRecord);
            }
            else
            {
                PreviousYearMaximums.Remove(maximumRecord);
            }
        }

        private void UpdateCurrentYearItem(InsPlanCoverageDeductibleAmounts deductibleRecord)
        {
            // New-row branch. A current-year deductible is new when no current-year row has
            // exactly this description, and a lone "*" is never added. Its previous-year
            // counterpart is created and routed as well, so both years gain a row. For example,
            // adding "Ortho" queues both the current-year and the previous-year "Ortho" for
            // insertion.
            if (!CurrentYearDeductibles.Exists(record => record.Description == deductibleRecord.Description) && deductibleRecord.Description != "*")
            {
                CurrentYearDeductibles.Add(deductibleRecord);
                UpdatePreviousYearItem(deductibleRecord.GetPreviousYearDeductibleForAdd()); // updates the previousYear object as well
                _deductibleToAdd.Add(deductibleRecord);
                // A pending delete for the same name, compared without asterisks, is cancelled.
                // Deleting "Ortho" and then adding "Ortho*" leaves only an add.
                _deductiblesToDelete.RemoveAll(ded => TrimDescriptionAsterisk(ded.Description) == TrimDescriptionAsterisk(deductibleRecord.Description));
            }
            else if (CurrentYearDeductibles.Exists(record => TrimDescriptionAsterisk(record.Description) == TrimDescriptionAsterisk(deductibleRecord.Description)))
            {
                // The matching previous-year row is either the record's LinkedObject or, when
                // there is none, the first previous-year row for this carrier with the same name.
                // In both cases that row receives the new requirements and is queued for update.
                if (deductibleRecord.LinkedObject == null)
                {
                    var deductible = PreviousYearDeductiblesForCarrier.FirstOrDefault(d => TrimDescriptionAsterisk(d.Description) == TrimDescriptionAsterisk(deductibleRecord.Description));
                    if (deductible != null)
                    {
                        _deductibleToUpdate.Remove(deductible); // if this record is in the update list, just update that object with the data from the current year so it wont remove the met but keep the required/benefits                                                             
                        deductible.UpdateRequirementsForPreviousYearDeductible(deductibleRecord);
                        _deductibleToUpdate.Add(deductible);
                    }
                }
                else
                {
                    var deductible = deductibleRecord.LinkedObject as InsPlanCoverageDeductibleAmounts;
                    _deductibleToUpdate.Remove(deductible);
                    deductible.UpdateRequirementsForPreviousYearDeductible(deductibleRecord);
                    _deductibleToUpdate.Add(deductible);
                }
                _deductibleToUpdate.Remove(deductibleRecord); // remove the current year from the update list so it doesnt override the met amount to 0
                // Remove followed by Add keeps the record in the update queue at most once,
                // however many times the same row is edited.
                _deductibleToUpdate.Add(deductibleRecord);
            }
        }

        private void UpdateCurrentYearItem(InsPlanCoverageMaximumAmounts maximumRecord)
        {
            // Unlike the deductible overload, the new-row test here also ignores asterisks.
            // "Ortho*" is therefore treated as an existing maximum when "Ortho" is present.
            if (!CurrentYearMaximums.Exists(record => TrimDescriptionAsterisk(record.Description) == TrimDescriptionAsterisk(maximumRecord.Description)) && maximumRecord.Description != "*")
            {
                CurrentYearMaximums.Add(maximumRecord);
                UpdatePreviousYearItem(maximumRecord.GetPreviousYearMaximumForAdd()); // updates the previousYear object as well
                _maximumsToAdd.Add(maximumRecord);
                _maximumsToDelete.RemoveAll(max => TrimDescriptionAsterisk(max.Description) == TrimDescriptionAsterisk(maximumRecord.Description));
            }
            else if (CurrentYearMaximums.Exists(record => TrimDescriptionAsterisk(record.Description) == TrimDescriptionAsterisk(maximumRecord.Description)))
            {
                // The linked or description-matched previous-year maximum is updated from the
                // current-year row, as in the deductible version.
                if (maximumRecord.LinkedObject == null)
                {
                    var maximum = PreviousYearMaximumsForCarrier.FirstOrDefault(m => TrimDescriptionAsterisk(m.Description) == TrimDescriptionAsterisk(maximumRecord.Description));
                    if (maximum != null)
                    {
                        _maximumsToUpdate.Remove(maximum); // if this record is in the update list, just update that object with the data from the current year so it wont remove the met but keep the required/benefits                                                             
                        maximum.UpdateRequirementsForPreviousYearMaximum(maximumRecord);
                        _maximumsToUpdate.Add(maximum);
                    }
                }
                else
                {
                    var maximum = maximumRecord.LinkedObject as InsPlanCoverageMaximumAmounts;
                    _maximumsToUpdate.Remove(maximum);
                    maximum.UpdateRequirementsForPreviousYearMaximum(maximumRecord);
                    _maximumsToUpdate.Add(maximum);
                }
                _maximumsToUpdate.Remove(maximumRecord); // remove the current year from the update list so it doesnt override the met amount to 0
                // The current-year maximum is queued for update once, after its previous-year
                // partner.
                _maximumsToUpdate.Add(maximumRecord);
            }
        }

        /// <summary>
        /// A virtual hook that forwards straight to NotifyPropertyChanged, so a subclass can change
        /// how list changes are announced.
        /// </summary>
        protected virtual void SendNotificationForListChange(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }

        private void CorrectInsuredAndPatientForRecord(InsPlanCoverageMaximumAmounts maximumRecord)
        {
            maximumRecord.InsuredId = InsuredId;
            maximumRecord.PatientId = PatientId;
        }

        private void CorrectInsuredAndPatientForRecord(InsPlanCoverageDeductibleAmounts deductibleRecord)
        {
            deductibleRecord.InsuredId = InsuredId;
            deductibleRecord.PatientId = PatientId;
        }

        private void UpdatePreviousYearItem(InsPlanCoverageDeductibleAmounts deductibleRecord)
        {
            // A previous-year row is new when no previous-year row has exactly this description.
            // Otherwise it is queued for update only when this very instance is already in the
            // list.
            if (!PreviousYearDeductibles.Exists(record => record.Description == deductibleRecord.Description) && deductibleRecord.Description != "*")
            {
                PreviousYearDeductibles.Add(deductibleRecord);
                _deductibleToAdd.Add(deductibleRecord);
                _deductiblesToDelete.RemoveAll(ded => TrimDescriptionAsterisk(ded.Description) == TrimDescriptionAsterisk(deductibleRecord.Description));
            }
            else if (PreviousYearDeductibles.Contains(deductibleRecord))
            {
                _deductibleToUpdate.Remove(deductibleRecord); // remove the previous year from the update list so it doesnt override the current years amounts setting the met/required amounts to 0
                _deductibleToUpdate.Add(deductibleRecord);
            }
        }

        private void UpdatePreviousYearItem(InsPlanCoverageMaximumAmounts maximumRecord)
        {
            if (!PreviousYearMaximums.Exists(record => record.Description == maximumRecord.Description) && maximumRecord.Description != "*")
            {
                PreviousYearMaximums.Add(maximumRecord);
                _maximumsToAdd.Add(maximumRecord);
                _maximumsToDelete.RemoveAll(max => TrimDescriptionAsterisk(max.Description) == TrimDescriptionAsterisk(maximumRecord.Description));
            }
            else if (PreviousYearMaximums.Contains(maximumRecord))
            {
                _maximumsToUpdate.Remove(maximumRecord); // remove the previous year from the update list so it doesnt override the current years amounts setting the met/required amounts to 0
                _maximumsToUpdate.Add(maximumRecord);
            }
        }

        /// <summary>
        /// Empties all six queues. The loaded lists are not touched.
        /// </summary>
        protected virtual void ClearLists()
        {
            _deductibleToUpdate.Clear();
            _deductibleToAdd.Clear();
            _deductiblesToDelete.Clear();
            _maximumsToUpdate.Clear();
            _maximumsToAdd.Clear();
            _maximumsToDelete.Clear();
        }

        public void Refresh()
        {
            // The order matters here. Pending work is discarded first, rows are then reloaded, and
            // the screen becomes clean, which also re-raises IsValid. Only then are the four list
            // names announced again.
            ClearLists();
            InitMaximumsAndDeductiblesFromDatabase();
            IsDirty = false;
            NotifyCachesHaveBeenUpdated();
        }

        private void NotifyCachesHaveBeenUpdated()
        {
            NotifyPropertyChanged("CurrentYearDeductibles");
            NotifyPropertyChanged("PreviousYearDeductibles");
            NotifyPropertyChanged("CurrentYearMaximums");
            NotifyPropertyChanged("PreviousYearMaximums");
        }

        #region Copy Carrier
        public void CopyFromCarrier()
        {
            // An out-of-network view copies from its own CarrierId, so the query built later asks
            // for this plan's in-network rows. An in-network view asks the user to pick a carrier.
            // A cancelled pick gives null, becomes 0, and ends here with nothing changed.
            int carrierId = !_isOutOfNetwork ? SharedSelectionController.Factory.Make().SelectCarrier()?.CarrierId ?? 0 : CarrierId;
            if (carrierId == 0)
            {
                return;
            }
            var dialog = DisplayMessageBoxPresenter.Factory.Make();
            var message = $"The current maximums and deductibles will be replaced with the {(_isOutOfNetwork ? "In-network maximums and deductibles" : "maximums and deductibles from the selected plan")}.\r\n\r\nContinue?";
            if (dialog.Display(message, $"Copy Maximums and Deductibles{(_isOutOfNetwork ? "" : " From Another Carrier")}", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                CopyMaximumsAndDeductiblesForCarrier(carrierId);
            }
        }

        private void CopyMaximumsAndDeductiblesForCarrier(int carrier)
        {
            // The order matters here. Deletions must be queued while the current rows are still
            // loaded, because ClearMaximumAndDeductibleCaches empties those lists. The copied rows
            // are loaded next and moved onto this carrier. Only after that can
            // SetCopiedItemsToBeAdded find them through the CarrierId filter.
            DeleteAllCurrentMaximumsAndDeductibles();
            ClearMaximumAndDeductibleCaches();
            GetMaximumsAndDeductiblesFromDatabase(carrier, false, true);
            UpdateItemsWithCurrentCarrierId();
            SetCopiedItemsToBeAdded();
            IsDirty = true;
            // Raised by hand because the IsDirty setter stays silent when the screen is already
            // dirty.
            NotifyPropertyChanged("IsDirty");
            NotifyCachesHaveBeenUpdated();
        }

        private void UpdateItemsWithCurrentCarrierId()
        {
            // Copied rows are moved onto this plan, and every met amount is reset to 0, so no
            // usage is carried over from the source plan.
            CurrentYearDeductibles.ForEach(ded =>
                                   {
                                       ded.PlanId = CarrierId;
                                       ded.IndividualAnnualMet = 0;
                                       ded.IndividualLifetimeMet = 0;
                                       ded.FamilyAnnualMet = 0;
                                   });
            PreviousYearDeductibles.ForEach(ded =>
                                    {
                                        ded.PlanId = CarrierId;
                                        ded.IndividualAnnualMet = 0;
                                        ded.IndividualLifetimeMet = 0;
                                        ded.FamilyAnnualMet = 0;
                                    });
            CurrentYearMaximums.ForEach(max =>
                                {
                                    max.PlanId = CarrierId;
                                    max.IndividualAnnualMet = 0;
                                    max.IndividualLifetimeMet = 0;
                                    max.FamilyAnnualMet = 0;
                                });
            PreviousYearMaximums.ForEach(max =>
                                 {
                                     max.PlanId = CarrierId;
                                     max.IndividualAnnualMet = 0;
                                     max.IndividualLifetimeMet = 0;
                                     max.FamilyAnnualMet = 0;
                                 });
        }

        private void SetCopiedItemsToBeAdded()
        {
            if (CurrentYearDeductiblesForCarrier != null)
            {
                // Non-legacy copied rows are queued as inserts, while legacy rows are queued as
                // updates. The four list pairs repeat this split for current and previous years of
                // both types.
                _deductibleToAdd.AddRange(CurrentYearDeductiblesForCarrier.Where(d => !d.IsLegacy).ToList());
            }
            if (CurrentYearDeductiblesForCarrier != null)
            {
                _deductibleToUpdate.AddRange(CurrentYearDeductiblesForCarrier.Where(d => d.IsLegacy).ToList());
            }
            if (PreviousYearDeductiblesForCarrier != null)
            {
                _deductibleToAdd.AddRange(PreviousYearDeductiblesForCarrier.Where(d => !d.IsLegacy).ToList());
            }
            if (PreviousYearDeductiblesForCarrier != null)
            {
                _deductibleToUpdate.AddRange(PreviousYearDeductiblesForCarrier.Where(d => d.IsLegacy).ToList());
            }
            if (CurrentYearMaximumsForCarrier != null)
            {
                _maximumsToAdd.AddRange(CurrentYearMaximumsForCarrier.Where(m => !m.IsLegacy).ToList());
            }
            if (CurrentYearMaximumsForCarrier != null)
            {
                _maximumsToUpdate.AddRange(CurrentYearMaximumsForCarrier.Where(m => m.IsLegacy).ToList());
            }
            if (PreviousYearMaximumsForCarrier != null)
            {
                _maximumsToAdd.AddRange(PreviousYearMaximumsForCarrier.Where(m => !m.IsLegacy).ToList());
            }
            if (PreviousYearMaximumsForCarrier != null)
            {
                _maximumsToUpdate.AddRange(PreviousYearMaximumsForCarrier.Where(m => m.IsLegacy).ToList());
            }
        }

        /// <summary>
        /// The delete queues are deliberately left alone, so the deletions queued just before still
        /// reach Save.
        /// </summary>
        private void ClearMaximumAndDeductibleCaches()
        {
            CurrentYearDeductibles?.Clear();
            PreviousYearDeductibles?.Clear();
            CurrentYearMaximums?.Clear();
            PreviousYearMaximums?.Clear();
            _deductibleToAdd?.Clear();
            _deductibleToUpdate?.Clear();
            _maximumsToAdd?.Clear();
            _maximumsToUpdate?.Clear();
        }

        /// <summary>
        /// Queues every row for this carrier in both years and both types. The rows stay visible
        /// until the caches are cleared.
        /// </summary>
        private void DeleteAllCurrentMaximumsAndDeductibles()
        {
            if (CurrentYearDeductiblesForCarrier != null)
            {
                _deductiblesToDelete.AddRange(CurrentYearDeductiblesForCarrier);
            }
            if (PreviousYearDeductiblesForCarrier != null)
            {
                _deductiblesToDelete.AddRange(PreviousYearDeductiblesForCarrier);
            }
            if (CurrentYearMaximumsForCarrier != null)
            {
                _maximumsToDelete.AddRange(CurrentYearMaximumsForCarrier);
            }
            if (PreviousYearMaximumsForCarrier != null)
            {
                _maximumsToDelete.AddRange(PreviousYearMaximumsForCarrier);
            }
        }

        #endregion

        private string TrimDescriptionAsterisk(string description)
        {
            // Removes asterisks anywhere in the text but does not trim spaces, unlike the
            // uniqueness check. A null description comes back as null.
            return description?.Replace("*", "");
        }

        public string AddColumnHeaderAsterisk(string headerText)
        {
            // Existing asterisks are stripped first, so calling this again on a marked header
            // keeps a single trailing "*".
            headerText = headerText.Replace("*", "");
            // For example, out of network, "Family Annual Required" becomes "Family Annual
            // Required*", but "Individual Lifetime Met" stays unmarked. In network, only headers
            // containing "Lifetime Benefit" or "Lifetime Used" are marked.
            if ((!_isOutOfNetwork && (headerText.Contains("Lifetime Benefit") || headerText.Contains("Lifetime Used"))) ||
                (_isOutOfNetwork && (!headerText.Contains("Individual Lifetime Met") && (headerText.Contains("Lifetime") || headerText.Contains("Benefit") || headerText.Contains("Required")))))
            {
                headerText += "*";
            }
            return headerText;
        }

        public void HandleViewCancel()
        {
            // Cancelling the view clears the error state, so IsValid reads true again.
            InvalidData = false;
        }

        public void PassMnemonic(KeyEventArgs keyEventArgs)
        {
            // No key combinations are forwarded while either current-year grid has an edit open.
            var editInProg = CurrentYearDeductibleEditInProgress || CurrentYearMaximumEditInProgress;
            // Alt+N and Alt+P are forwarded only when the tab controls are shown, that is when
            // viewing by patient. With the tabs hidden they also fail the second check and are
            // dropped.
            if (!editInProg && !HideTabControls && keyEventArgs.Alt && (keyEventArgs.KeyCode == Keys.N || keyEventArgs.KeyCode == Keys.P))
            {
                PassingMnemonicsEvent?.Invoke(keyEventArgs);
                return;
            }
            // Alt+L, X, A, D and E are forwarded whether or not the tabs are shown.
            if (!editInProg && keyEventArgs.Alt && (keyEventArgs.KeyCode == Keys.L || keyEventArgs.KeyCode == Keys.X || keyEventArgs.KeyCode == Keys.A || keyEventArgs.KeyCode == Keys.D || keyEventArgs.KeyCode == Keys.E))
            {
                PassingMnemonicsEvent?.Invoke(keyEventArgs);
            }
        }
    }
}
