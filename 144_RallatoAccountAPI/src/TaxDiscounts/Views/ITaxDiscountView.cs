/*
 * Declares the view contract for a tax discount under the MVP core. The view raises events when
 * the user changes the definition, allocation, calculate-for option or procedures date, or saves.
 * Its listener then reads and sets the dates, note, definitions, selection, warning flags and
 * enable flags.
 */
using System;
using System.Collections.Generic;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.MVPCore;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts.Views
{
    internal interface ITaxDiscountView : IView
    {
        event ViewActionRequestEventHandler ShowCreditBalanceWarningRequest;

        event ViewEventHandler DefinitionChanged;

        event ViewEventHandler AllocationChanged;

        event ViewEventHandler CalculateForOptionChanged;

        event ViewEventHandler ProceduresDateChanged;

        event ViewEventHandler Save;

        DateTime Date { get; set; }

        DateTime ProceduresDate { get; set; }

        string Note { get; set; }
        
        /// <summary>
        /// This property has a getter only, so callers can use the nested allocation view but
        /// cannot replace it.
        /// </summary>
        ISplitAllocationSelectionView SplitAllocationSelectionView { get; }

        IEnumerable<ITaxDiscountDefinition> Definitions { get; set; }

        ITaxDiscountDefinition SelectedDefinition { get; set; }

        TaxDiscountCalculateForOption CalculateForOption { get; set; }

        bool IsNotesExpanded { get; set; }

        bool IsUnselectedDefinitionWarningVisible { get; set; }

        bool IsProceduresDatedWarningVisible { get; set; }

        bool IsSelectedProceduresWarningVisible { get; set; }

        bool IsZeroAmountWarningVisible { get; set; }

        bool CanSave { get; set; }

        bool CanChangeCalculateForOption { get; set; }

        bool CanChangeAllocationOption { get; set; }

        bool IsSelectedProceduresOptionAvaliable { get; set; }

        /// <summary>
        /// These four wording properties hold an enum value rather than text, so the view picks its
        /// own strings for the chosen context.
        /// </summary>
        TaxDiscountViewWording Title { get; set; }

        TaxDiscountViewWording HelpMessage { get; set; }

        TaxDiscountViewWording DefinitionsHeaderText { get; set; }

        TaxDiscountViewWording UnselectedDefinitionWarning { get; set; }
    }

    public enum TaxDiscountViewWording
    {
        Ledger,

        TreatmentPlanner
    }
}
