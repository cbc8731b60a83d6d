/*
 * Edits a carrier's payment table, the per-procedure Paid (Fee) and Allowed amounts, for either
 * the in-network or the out-of-network table, and tracks whether the grid is dirty and valid. The
 * constructor loads the procedure codes and then calls Refresh, which loads the carrier, the
 * entries and a fresh deleted list. Delete, Clear and the copy commands move removed entries into
 * that deleted list. Save hands the entries and the deleted list to the insurance service
 * together. Update revalidates every row after an edit, and the enabled flags and labels are
 * derived from IsEditMode, IsOutOfNetwork and the current entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using System.Linq;
using Rallato.PORep.ViewModels;
using FeatureFlipper.Controllers;
using InsuranceCoverage.Presenters;

namespace InsuranceCoverage.ViewModels
{
    public class PaymentTableViewModel : BaseViewModel, IPaymentTableViewModel
    {
        private readonly IInsuranceService insuranceService;
        private readonly int carrierId;

        private InsuranceCarrier carrier;

        /// <summary>
        /// Entries taken out of the grid by Delete, Clear or UpdateEntries, passed to
        /// SavePaymentTable beside Entries. Refresh replaces it with an empty list.
        /// </summary>
        private List<PaymentTableEntry> deleted;

        /// <summary>
        /// Static, so the feature lookup is shared by every instance and is queried only while the
        /// value is still null. After the first result it is reused.
        /// </summary>
        public static bool? AllowedAmountsEnabled;

        public PaymentTableViewModel(IInvoker invoker, IInsuranceService insuranceService, int _carrierId, bool isEditMode, bool outOfNetwork)
            : base(invoker)
        {
            // Runs before the argument checks, so the flag may be loaded even when construction
            // then throws.
            GetFeatureFlags();
            IsOutOfNetwork = outOfNetwork;
            if (_carrierId == 0)
            {
                throw new ArgumentException("Invalid Carrier Id");
            }
            if (insuranceService == null)
                throw new ArgumentNullException("insuranceService");
            this.insuranceService = insuranceService;
            carrierId = _carrierId;
            IsEditMode = isEditMode;

            // The two fee schedule lists and ProcedureCodes must exist before Refresh, because
            // Refresh writes to both lists and UpdateEntryDescriptions reads ProcedureCodes.
            PaidFeeSheduleViewModel = CreateFeeScheduleViewModel();
            PaidFeeSheduleViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PaidFeeheduleViewModel_PropertyChanged);

            AllowedFeeScheduleViewModel = CreateFeeScheduleViewModel();
            AllowedFeeScheduleViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AllowedFeeScheduleViewModel_PropertyChanged);

            // Diagnostic and multi-codes are excluded, so entries using them fail validation in
            // Update and get no description.
            ProcedureCodes = insuranceService.GetProcedureCodes().Where(pc => !pc.IsDiagCode && !pc.IsMultiCode)
                .OrderBy(p => p.CategoryId)
                .ThenBy(p => p.ADACode).ToList();

            Refresh();
        }
        
        private void GetFeatureFlags()
        {
            if(AllowedAmountsEnabled == null)
            {
                AllowedAmountsEnabled = FeatureFlipperController.Make().IsDatabaseFeatureEnabled("AllowedAmounts");                
            }            
        }

        /// <summary>
        /// Keeps the Paid copy source in step with the user's choice in the paid fee schedule list.
        /// Other property changes are ignored.
        /// </summary>
        private void PaidFeeheduleViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender != null && e != null && e.PropertyName == "FeeScheduleId")
            {
                FeeScheduleToCopyFeesFrom = PaidFeeSheduleViewModel.FeeScheduleId;
            }
        }

        private void AllowedFeeScheduleViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender != null && e != null && e.PropertyName == "FeeScheduleId")
            {
                FeeScheduleToCopyAllowedAmountsFrom = AllowedFeeScheduleViewModel.FeeScheduleId;
            }
        }

        public bool IsOutOfNetwork
        {
            get
            {
                return _isOutOfNetwork;
            }
            private set
            {
                if (_isOutOfNetwork == value)
                {
                    return;
                }

                _isOutOfNetwork = value;
                NotifyPropertyChanged("IsOutOfNetwork");
            }
        }
        private bool _isOutOfNetwork;

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            private set
            {
                if (_isDirty == value)
                {
                    return;
                }

                _isDirty = value;
                NotifyPropertyChanged("IsDirty");
            }
        }
        private bool _isDirty;

        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            private set
            {
                if (_isValid == value)
                {
                    return;
                }

                _isValid = value;
                NotifyPropertyChanged("IsValid");
            }
        }
        private bool _isValid = true;

        public string Title
        {
            get
            {
                // The '&' marks the following letter as the WinForms access key, so Alt+W focuses
                // this section.
                return IsOutOfNetwork ? "OON Payment Table* and Allo&wed Amounts*" : "Payment Table and Allo&wed Amounts";
            }
        }

        public string FeeColumnHeader
        {
            get
            {
                return IsOutOfNetwork ? "OON Paid*" : "Paid";
            }
        }

        public string AllowedColumnHeader
        {
            get
            {
                // The concatenation binds only to the in-network branch. With the flag null or
                // false the header is "Allowed*"; with it true the header is "Allowed".
                return IsOutOfNetwork ? "OON Allowed*" : "Allowed" + (AllowedAmountsEnabled == true ? "" : "*");
            }
        }

        public string PaymentTableActionsHeader
        {
            get
            {
                return IsOutOfNetwork ? "OON Payment Table*" : "Payment Table";
            }
        }

        public string AllowedAmountActionsHeader
        {
            get
            {
                return IsOutOfNetwork ? "OON Allowed Amounts*" : "Allowed Amounts" + (AllowedAmountsEnabled == true ? "" : "*");
            }
        }

        public string CopyFromText
        {
            get
            {
                return IsOutOfNetwork ? "Copy From In-Network Table" : "Select Insurance Plan to Copy From:";
            }
        }

        /// <summary>
        /// Gets the list of entries to be displayed in the grid
        /// </summary>
        public List<PaymentTableEntry> Entries
        {
            get { return _entries; }
            private set
            {
                _entries = value;
                NotifyPropertyChanged("Entries");
            }
        }
        private List<PaymentTableEntry> _entries;

        public List<object> Selected
        {
            // Builds a new list on each read, so the enabled-button properties pay for a copy
            // whenever they are evaluated.
            get { return selected.Cast<object>().ToList(); }
            set
            {
                // Null clears the selection. Intersect keeps only items that are still in Entries,
                // in Entries' order, and removes duplicates. Entries must already be set, so
                // Refresh assigns Entries before calling this.
                var selectedEntries = value?.Cast<PaymentTableEntry>().ToList() ?? new List<PaymentTableEntry>();

                this.selected = Entries.Intersect(selectedEntries).ToList();

                NotifyPropertyChanged(nameof(this.DeleteButtonEnabled));
                NotifyPropertyChanged(nameof(this.ClearButtonEnabled));
                NotifyPropertyChanged(nameof(this.EditButtonEnabled));
            }
        }

        private List<PaymentTableEntry> selected = new List<PaymentTableEntry>();

        public int FeeScheduleToCopyFeesFrom { get; set; }
        public int FeeScheduleToCopyAllowedAmountsFrom { get; set; }

        public bool CopyFromCarrierEnabled { get { return IsEditMode; } }
        public bool AddButtonEnabled { get { return IsEditMode; } }
        public bool EditButtonEnabled { get { return IsEditMode && Selected.Count == 1; } }
        public bool DeleteButtonEnabled { get { return IsEditMode && Selected.Count > 0; } }
        public bool ClearButtonEnabled { get { return IsEditMode && Entries.Count > 0; } }
        public bool ClearFeesButtonEnabled { get { return IsEditMode && Entries.Count > 0 && Entries.Any(item => item.Fee != null); } }
        public bool ClearAllowedButtonEnabled { get { return IsEditMode && Entries.Count > 0 && Entries.Any(item => item.AllowedAmount != null); } }

        public bool IsEditMode { get; set; }

        public IFeeScheduleListViewModel PaidFeeSheduleViewModel { get; }
        public IFeeScheduleListViewModel AllowedFeeScheduleViewModel { get; }

        public List<ProcedureCode> ProcedureCodes { get; }

        protected virtual IFeeScheduleListViewModel CreateFeeScheduleViewModel()
        {
            return new FeeScheduleListViewModel(new ConnectionDao());
        }

        /// <summary>
        /// The appended row has no procedure code yet. The table is marked invalid until Update
        /// validates it.
        /// </summary>
        public PaymentTableEntry Add()
        {
            var newEntry = new PaymentTableEntry();
            Entries.Add(newEntry);
            IsDirty = true;
            IsValid = false;

            return newEntry;
        }

        public void Refresh()
        {
            carrier = insuranceService.LoadCarrier(carrierId);

            // The chained assignment gives the child list and the copy-source field the same
            // value, the carrier's fee schedule. The child's change notification also sets the
            // field through the handler.
            FeeScheduleToCopyFeesFrom = PaidFeeSheduleViewModel.FeeScheduleId = carrier.FeeScheduleId;
            FeeScheduleToCopyAllowedAmountsFrom = AllowedFeeScheduleViewModel.FeeScheduleId = carrier.FeeScheduleId;

            this.Entries = insuranceService.LoadPaymentTable(carrierId, IsOutOfNetwork);
            UpdateEntryDescriptions();
            this.Selected = null;
            this.deleted = new List<PaymentTableEntry>();
            // A second Entries notification after the descriptions are filled in, so bound views
            // pick up the updated Description values.
            NotifyPropertyChanged("Entries");

            IsDirty = false;
            IsValid = true;
        }

        /// <summary>
        /// Returns true without calling the service when nothing changed. On an exception it
        /// returns false and IsDirty stays true.
        /// </summary>
        public bool Save()
        {
            try
            {
                if (IsDirty)
                {
                    insuranceService.SavePaymentTable(carrierId, Entries, deleted, IsOutOfNetwork);
                    IsDirty = false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[E]{ex.Message}{Environment.NewLine}{ex.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// Returns the entries actually removed, so the caller can update the grid. The list is
        /// empty when nothing is selected or the user cancels.
        /// </summary>
        public List<PaymentTableEntry> Delete()
        {
            var result = new List<PaymentTableEntry>();
            if (selected.Count != 0)
            {
                string message = "Delete the selected Payment Table entr" + ((selected.Count > 1) ? "ies" : "y") + "?";
                string caption = "Delete";
                var response = ShowConfirmMessage(message, caption);
                if (response == DialogResult.OK)
                {
                    deleted.AddRange(selected);
                    result.AddRange(selected);
                    // Removes the items from Entries only. The selected list itself is left
                    // unchanged.
                    foreach (var item in selected)
                    {
                        Entries.Remove(item);
                    }

                    IsDirty = true;
                    NotifyPropertyChanged(nameof(ClearButtonEnabled));
                }
            }
            return result;
        }

        public bool Clear()
        {
            if (Entries.Count != 0)
            {
                string message = "Continue to clear the Payment Table?";
                string caption = "Clear All";
                var response = ShowConfirmMessage(message, caption);
                if (response == DialogResult.OK)
                {
                    deleted.AddRange(Entries);
                    // Iterates over a copy because removing from the list being enumerated would
                    // throw.
                    foreach (var item in Entries.ToList())
                    {
                        Entries.Remove(item);
                    }

                    Selected = null;
                    IsDirty = true;
                    NotifyPropertyChanged(nameof(DeleteButtonEnabled));
                    NotifyPropertyChanged(nameof(ClearButtonEnabled));
                    return true;
                }
            }
            return false;
        }

        public bool ClearFees()
        {
            if (Entries.Count > 0)
            {
                var paidCaption = IsOutOfNetwork ? "OON Paid" : "Paid";
                var message = $"Continue to clear all {paidCaption} amounts?";
                var caption = $"Clear {paidCaption} Amounts";

                var response = ShowConfirmMessage(message, caption);

                if (response == DialogResult.OK)
                {
                    // Blanks only the Fee column. Rows stay in the table even when both amounts
                    // are now null.
                    Entries.ForEach(item => item.Fee = null);

                    IsDirty = true;
                    NotifyPropertyChanged(nameof(ClearFeesButtonEnabled));
                    NotifyPropertyChanged(nameof(Entries));
                    return true;
                }
            }
            return false;
        }
        public bool ClearAllowedAmounts()
        {
            if (Entries.Count > 0)
            {
                var allowedCaption = IsOutOfNetwork ? "OON Allowed" : "Allowed";
                var message = $"Continue to clear all {allowedCaption} amounts?";
                var caption = $"Clear {allowedCaption} Amounts";

                var response = ShowConfirmMessage(message, caption);

                if (response == DialogResult.OK)
                {
                    Entries.ForEach(item => item.AllowedAmount = null);

                    IsDirty = true;
                    NotifyPropertyChanged(nameof(ClearAllowedButtonEnabled));
                    NotifyPropertyChanged(nameof(Entries));
                    return true;
                }
            }
            return false;
        }

        private DialogResult ShowConfirmMessage(string message, string caption)
        {
            return DisplayMessageBoxPresenter.Factory.Make().Display(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
        private DialogResult ShowYesNoMessage(string message, string caption)
        {
            return DisplayMessageBoxPresenter.Factory.Make().Display(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The message and caption for copying one column from another carrier. UpdateEntries
        /// applies the result.
        /// </summary>
        private DialogResult ShowCopyFromCarrierConfirmationMessage(bool allowedAmounts)
        {
            var amountType = allowedAmounts ? "Allowed" : "Paid";
            var message = $"The current {amountType} amounts will be replaced with the {amountType} amounts from the selected insurance plan.\r\n\r\nContinue?";
            return ShowYesNoMessage(message, $"Copy {amountType} Amounts From Another Carrier");
        }

        private DialogResult ShowCopyFromFeeScheduleConfirmationMessage(bool allowedAmounts)
        {
            var amountType = allowedAmounts ? "Allowed" : "Paid";
            var oonCaption = IsOutOfNetwork ? "Out-Of-Network " : "";
            var message = $"The current {oonCaption}{amountType} amounts will be replaced with the amounts from the selected fee schedule.\r\n\r\nContinue?";
            return ShowYesNoMessage(message, $"Copy {amountType} Amounts From Selected Fee Schedule");
        }

        private DialogResult ShowCalculateAmountsConfirmationMessage()
        {
            var message = $"The current {(IsOutOfNetwork ? "Out-Of-Network " : "")}Paid amounts will be replaced with Calculated amounts based off the selected fee schedule and the Coverage Table entries.\r\n\r\nContinue?";
            return ShowYesNoMessage(message, $"Calculate {(IsOutOfNetwork ? "Out-Of-Network " : "")}Paid Amounts");
        }

        private DialogResult ShowCopyFromInNetworkConfirmationMessage(bool allowedAmounts)
        {
            var amountType = allowedAmounts ? "Allowed" : "Paid";
            var message = $"The current Out-Of-Network {amountType} amounts will be replaced with the In-Network {amountType} amounts.\r\n\r\nContinue?";
            return ShowYesNoMessage(message, $"Copy {amountType} Amounts From In-Network");
        }

        public void CopyFromCarrier(bool copyAllowedAmounts)
        {
            var selectedCarrier = SharedSelectionController.Factory.Make().SelectCarrier();

            // The carrier picker opens before this check, so in out-of-network mode a chosen
            // carrier is simply ignored.
            if (selectedCarrier == null || IsOutOfNetwork)
                return;

            if (ShowCopyFromCarrierConfirmationMessage(copyAllowedAmounts) == DialogResult.Yes)
            {
                var updateSource = insuranceService.LoadPaymentTable(selectedCarrier.CarrierId, IsOutOfNetwork);
                UpdateEntries(updateSource, copyAllowedAmounts);
            }
        }

        public void CopyFromFeeSchedule(bool applyCoverageToFeeCopy, bool copyAllowedAmounts)
        {
            // Applying coverage produces calculated Paid amounts only, so a request for Allowed
            // amounts with coverage does nothing and shows no prompt.
            if (applyCoverageToFeeCopy && copyAllowedAmounts)
            {               
                return;
            }
            
            if ((applyCoverageToFeeCopy ? ShowCalculateAmountsConfirmationMessage() : ShowCopyFromFeeScheduleConfirmationMessage(copyAllowedAmounts)) == DialogResult.Yes)
            {
                var copyFromFeeScheduleId = copyAllowedAmounts ? FeeScheduleToCopyAllowedAmountsFrom : FeeScheduleToCopyFeesFrom;

                // Carrier id 0 is passed when coverage is not applied. The selected schedule id
                // depends on which column is being copied.
                var updateSource = insuranceService.LoadPaymentTableFromFeeSchedule(copyFromFeeScheduleId, applyCoverageToFeeCopy ? carrierId : 0);
                UpdateEntries(updateSource, copyAllowedAmounts);
            }
        }

        /// <summary>
        /// Only meaningful for the out-of-network table. It overwrites one column with the same
        /// column from this carrier's in-network table.
        /// </summary>
        public void CopyFromInNetworkTable(bool copyAllowedAmounts)
        {
            if (!IsOutOfNetwork)
            {
                return;
            }
            if (ShowCopyFromInNetworkConfirmationMessage(copyAllowedAmounts) == DialogResult.Yes)
            {
                var updateSource = insuranceService.LoadPaymentTable(carrierId, false);
                UpdateEntries(updateSource, copyAllowedAmounts);
            }
        }

        /// <summary>
        /// Merges one column from updateSource into the current entries by AdaCode, using exact,
        /// case-sensitive equality. Example with allowed amounts: current A(fee 10, allowed 8) and
        /// B(fee null, allowed 5), source A(allowed 9) and C(fee 3, allowed 4). A becomes allowed
        /// 9. B is dropped because it has no match and no Fee. C is added with Fee cleared. The
        /// result is A and C, sorted by code.
        /// </summary>
        private void UpdateEntries(List<PaymentTableEntry> updateSource, bool editingAllowedAmounts)
        {
            // Every current entry is recorded as deleted before the merge, including those that
            // stay in the new list.
            deleted.AddRange(Entries);

            var updatedEntries = new List<PaymentTableEntry>();

            var entriesToUpdate = Entries.ToList();
            foreach (var entry in entriesToUpdate)
            {
                var source = updateSource.FirstOrDefault(s => s.AdaCode == entry.AdaCode);

                if (source != null)
                {
                    if (editingAllowedAmounts)
                    {
                        entry.AllowedAmount = source.AllowedAmount;
                    }
                    else
                    {
                        entry.Fee = source.Fee;
                    }

                    updatedEntries.Add(entry);
                    // The matched source row is consumed from the caller's list, so it is not
                    // appended again below. A later entry with the same code gets no match from
                    // it.
                    updateSource.Remove(source);
                    continue;
                }

                // An unmatched row survives only if its other column still holds a value. The
                // column being copied is blanked. Otherwise the row falls out of updatedEntries.
                if (editingAllowedAmounts && entry.Fee != null)
                {
                    entry.AllowedAmount = default(decimal?);
                    updatedEntries.Add(entry);
                    continue;
                }
                else if(!editingAllowedAmounts && entry.AllowedAmount != null)
                {
                    entry.Fee = default(decimal?);
                    updatedEntries.Add(entry);
                    continue;
                }
            }

            // What remains in updateSource are codes not yet in the table. They are added with the
            // other column cleared, so only the copied column carries over.
            foreach (var entry in updateSource)
            {
                if (editingAllowedAmounts)
                {
                    entry.Fee = default(decimal?);
                }
                else
                {
                    entry.AllowedAmount = default(decimal?);
                }
                updatedEntries.Add(entry);
            }

            Entries = updatedEntries.OrderBy(entry => entry.AdaCode).ToList();
            UpdateEntryDescriptions();
            IsDirty = true;
            // The merged rows are assumed valid without running Update.
            IsValid = true;
        }

        /// <summary>
        /// Recomputes IsValid for every entry and returns the rows whose validity flipped, plus
        /// rowObject when given. Example: codes "D0120" and "d0120" compare equal ignoring case, so
        /// both rows become invalid. A null rowObject revalidates the table without marking it
        /// dirty.
        /// </summary>
        public List<object> Update(object rowObject)
        {
            var invalidEntries = new List<object>();

            foreach (var entry in Entries)
            {
                var oldValue = entry.IsValid;
                // The duplicate check runs first, and the checks below can only turn a row
                // invalid, never valid again.
                entry.IsValid = !Entries.Any(e => (string.Compare(e.AdaCode, entry.AdaCode, StringComparison.OrdinalIgnoreCase) == 0) && e != entry);

                if (string.IsNullOrWhiteSpace(entry.AdaCode))
                {
                    entry.IsValid = false;
                }
                else
                {
                    var procedureCode = ProcedureCodes.FirstOrDefault(pc => string.Compare(pc.ADACode, entry.AdaCode, StringComparison.OrdinalIgnoreCase) == 0);
                    // A matching code whose stored ADACode contains a space is rejected as
                    // misconfigured, even though the case-insensitive comparison found it.
                    if (procedureCode == null || procedureCode.ADACode.Contains(" "))
                    {
                        entry.IsValid = false;
                    }
                }

                if (oldValue != entry.IsValid)
                {
                    invalidEntries.Add(entry);
                }
            }

            if (rowObject != null && !invalidEntries.Contains(rowObject))
            {
                invalidEntries.Add(rowObject);
            }

            IsValid = Entries.All(e => e.IsValid);

            if (rowObject != null)
            {
                IsDirty = true;
            }

            return invalidEntries;
        }

        /// <summary>
        /// Derives the reason in the order Update checks. A blank code is reported first, then an
        /// unknown code, then a code with a space. A known code without a space can only have
        /// failed as a duplicate. This is meaningful only for entries Update marked invalid.
        /// </summary>
        public string GetErrorText(PaymentTableEntry entry)
        {
            var result = "A procedure code must be entered";

            if (!string.IsNullOrWhiteSpace(entry.AdaCode))
            {
                result = "The procedure code cannot be found";

                var procedureCode = ProcedureCodes.FirstOrDefault(pc => string.Compare(pc.ADACode, entry.AdaCode, StringComparison.OrdinalIgnoreCase) == 0);
                if (procedureCode != null)
                {
                    result = procedureCode.ADACode.Contains(" ") ? "The procedure code is configured incorrectly. Open Procedure Code Setup and remove any spaces." : "Duplicate procedure codes entries are not allowed";
                }
            }

            return result;
        }

        private void UpdateEntryDescriptions()
        {
            foreach (var entry in Entries)
            {
                // Reset first so that a row whose code is not in ProcedureCodes shows no stale
                // description.
                entry.Description = string.Empty;
                var procedureCode = ProcedureCodes.FirstOrDefault(pc => string.Compare(pc.ADACode, entry.AdaCode, StringComparison.OrdinalIgnoreCase) == 0);
                if (procedureCode != null)
                {
                    entry.Description = procedureCode.Description;
                }
            }
        }
    }
}
