/*
 * Declares the event delegates and the contract for the credit balance allocation form. The code
 * driving the form fills it through the Set methods (patient combo box, credit balance and family
 * provider lists, OK/Post button text). It reads back the selected items, the list rows and the
 * adjustment date. It reacts to the events the form raises for patient choice, guarantor estimate,
 * FIFO, priority, help, posting, clearing, list and selection changes, setup and first show. Most
 * of these delegates carry no arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;

namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    /// <summary>
    /// Carries both the selected combo box index and the patient id, the id as a string.
    /// </summary>
    public delegate void PatientSelectedDelegate(int SelectedIndex, string patid);

    #region Delegates

    public delegate void GuarantorEstimateDelegate();

    public delegate void FifoDelegate();

    public delegate void SelectInactiveDelegate();

    public delegate void SelectArchivedDelegate();

    public delegate void PriorityToSelectedItemDelegate();

    public delegate void HelpDelegate();

    public delegate void OKPostDelegate();

    public delegate void ClearAllAdjustmentsDelegate();

    public delegate void ListViewChangedDelegate();

    public delegate void OffsettingAdjTotalChangedDelegate(string amount);

    public delegate void ItemSelectionChangedDelegate();

    #endregion

    public interface IAllocateCreditBalanceForm
    {
        #region Methods

        void SetPatientComboBox(int selectedPatientIndex, string[] patientsDisplayString);

        /// <summary>
        /// The two totals are passed together with the rows that are shown.
        /// </summary>
        void SetCreditBalanceWelvavelControl(List<IFillListView> list, decimal totalBalance, decimal totalGuarEst);

        void SetFamilyProviderBalancesWelvavelControl(List<IFillListView> list);

        void SetOkPostButton(string amount);

        IList GetSelectedCreditBalanceItems();
        List<IFillListView> GetListValues();

        #endregion

        #region Properties

        DateTime AdjustmentDate { get; }

        #endregion

        #region EventHandlers
        event PatientSelectedDelegate PatientSelectedEvent;

        event GuarantorEstimateDelegate GuarantorEstimateEvent;

        event FifoDelegate FifoEvent;
        event PriorityToSelectedItemDelegate PriorityToSelectedItemEvent;
        event HelpDelegate HelpEvent;
        event OKPostDelegate OKPostEvent;
        event ClearAllAdjustmentsDelegate ClearAllAdjustmentsEvent;
        event ListViewChangedDelegate ListViewChangedEvent;
        event OffsettingAdjTotalChangedDelegate OffsettingAdjTotalChangedEvent;
        event ItemSelectionChangedDelegate ItemSelectionChangedEvent;
        event EventHandler SetupEvent;
        event EventHandler FormShown;

        #endregion
    }
}
