/*
 * Contract for a view model that edits insurance maximums and deductibles. Each is kept as a
 * current-year list and a previous-year list, and each list also has a per-carrier variant, a
 * selected row, and button-enable flags for its tab. A view drives rows through the AddItem,
 * CancelItem and DeleteValidation overloads, one for each record type, and checks grid edits with
 * ValidateCellEntry. FocusedControl is typed as IMaxDedControl, so whatever grid it holds exposes
 * AddRow, EditRow and DeleteRow. Dirty tracking comes from IDirtySupportViewModel, and two events
 * reach the parent view and forward mnemonic keys.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using Pelnero.Common.Entities;
using Rallato.Common.Insurance;
using InsuranceCoverage.Helper;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceMaxAndDedViewModel : IDirtySupportViewModel
    {
        int CarrierId { get; set; }
        List<InsPlanCoverageDeductibleAmounts> CurrentYearDeductibles { get; set; }
        bool InvalidData { get; set; }
        int PatientId { get; set; }
        List<InsPlanCoverageDeductibleAmounts> PreviousYearDeductibles { get; set; }

        /// <summary>
        /// The delegate type is declared on the InsurancePlanInformationView class, so implementers
        /// and subscribers of this event depend on that view type.
        /// </summary>
        event Views.InsurancePlanInformationView.NotifyParentDelegate NotifyParentEvent;

        ICommand SaveCommand { get; }
        ICommand RefreshCommand { get; }

        List<InsPlanCoverageDeductibleAmounts> CurrentYearDeductiblesForCarrier { get; }
        List<InsPlanCoverageDeductibleAmounts> PreviousYearDeductiblesForCarrier { get; }
        InsPlanCoverageDeductibleAmounts SelectedCurrentYearDeductible { get; set; }
        InsPlanCoverageDeductibleAmounts SelectedPreviousYearDeductible { get; set; }
        bool CurrentYearDeductibleTabDeleteButtonEnabled { get; }
        bool CurrentYearDeductibleTabEditButtonEnabled { get; }
        /// <summary>
        /// Previous-year tabs expose only an edit-enabled flag, with no delete flag, unlike the
        /// current-year tabs.
        /// </summary>
        bool PreviousYearDeductibleTabEditButtonEnabled { get; }
        int InsuredId { get; set; }
        bool IsEditMode { get; set; }
        List<InsPlanCoverageMaximumAmounts> CurrentYearMaximums { get; set; }
        List<InsPlanCoverageMaximumAmounts> PreviousYearMaximums { get; set; }
        List<InsPlanCoverageMaximumAmounts> CurrentYearMaximumsForCarrier { get; }
        List<InsPlanCoverageMaximumAmounts> PreviousYearMaximumsForCarrier { get; }
        InsPlanCoverageMaximumAmounts SelectedCurrentYearMaximum { get; set; }
        InsPlanCoverageMaximumAmounts SelectedPreviousYearMaximum { get; set; }
        bool CurrentYearMaximumTabDeleteButtonEnabled { get; }
        bool CurrentYearMaximumTabEditButtonEnabled { get; }
        bool PreviousYearMaximumTabEditButtonEnabled { get; }
        bool ViewByPatient { get; }
        /// <summary>
        /// Only the current-year grids have an edit-in-progress flag.
        /// </summary>
        bool CurrentYearDeductibleEditInProgress { get; set; }
        bool CurrentYearMaximumEditInProgress { get; set; }
        bool CopyFromCarrierEnabled { get; }
        bool HideTabControls { get; }

        IMaxDedControl FocusedControl { get; set; }
        /// <summary>
        /// Gets both the old and the new cell value, so a check can compare them. isDeductible says
        /// which record type the column belongs to, since columnName alone does not.
        /// </summary>
        bool ValidateCellEntry(string columnName, object oldValue, object value, bool isDeductible);
        void DeleteValidation(InsPlanCoverageMaximumAmounts maximumAmounts);
        void DeleteValidation(InsPlanCoverageDeductibleAmounts insurancePlanCoverageDeductibleAmounts);
        void AddItem(InsPlanCoverageDeductibleAmounts deductibleRecord);
        void AddItem(InsPlanCoverageMaximumAmounts maximumRecord);
        void CancelItem(InsPlanCoverageDeductibleAmounts deductibleRecord);
        void CancelItem(InsPlanCoverageMaximumAmounts maximumRecord);
        void CopyFromCarrier();
        string AddColumnHeaderAsterisk(string headerText);
        void HandleViewCancel();
        void PassMnemonic(KeyEventArgs keyEventArgs);
        /// <summary>
        /// This delegate type is declared on the concrete InsuranceMaxAndDedViewModel class, so the
        /// interface is tied to that class.
        /// </summary>
        event InsuranceMaxAndDedViewModel.PassMnemonicDelegate PassingMnemonicsEvent;
        bool IsOutOfNetwork { get; }
    }
}
