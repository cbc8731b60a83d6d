/*
 * Treatment Planner variant of the tax discount presenter. The constructor builds a TxPlannedTax
 * for the patient's guarantor and wires in the Treatment Planner allocation presenter as a nested
 * presenter. InitializeView fixes the wording, limits definitions to the two treatment-plan types,
 * dates everything to the server's current date and disables the calculate-for option, the
 * allocation option and saving. Credit balance warning requests are always declined.
 */
using System.Linq;
using Rallato.AccountAPI.Payments;
using Rallato.AccountAPI.TaxDiscounts.Business;
using Rallato.AccountAPI.TaxDiscounts.Views;
using Rallato.Common.MVPCore;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts.Presenters
{
    /// <summary>
    /// This is a presenter class for the management of the treatment planner tax discounts which are accessible
    /// from the treatment planner.
    /// </summary>
    internal class TxPlannerTaxPresenter : TaxDiscountPresenter
    {
        #region Constructors and Destructors

        internal TxPlannerTaxPresenter(ITaxDiscountView view,
                                       ITransactionPatient currentPatient,
                                       IDefaultPaymentOptions paymentOptions,
                                       Common.IOptionsProviderService optionsProvider,
                                       ITaxDiscountDao data,
                                       IFamilyMembersProvider familyMembersProvider,
                                       System.Collections.Generic.IEnumerable<ITaxDiscountProcedure> selectedProcedures)
            : base(view, currentPatient, paymentOptions, optionsProvider, data, familyMembersProvider, selectedProcedures)
        {
            //Tax Discount
            TaxDiscount = new TxPlannedTax(currentPatient.Guarantor, _data);

            // Uses the view's own allocation sub-view and is added to NestedPresenters so it is
            // handled as part of this presenter.
            AllocationSelectionPresenter = new TxPlannerTaxAllocationSelectionPresenter(View.SplitAllocationSelectionView, _data, _familyMembersProvider, paymentOptions);

            NestedPresenters.Add(AllocationSelectionPresenter);
        }

        #endregion

        #region Protected/Overrided Methods

        protected override void OnViewShowCreditBalanceWarningRequest(object sender, ViewActionRequestEventArgs args)
        {
            // Every credit balance warning request is refused here, whatever the amounts.
            args.CanProceed = false;
        }
        #endregion

        protected override void InitializeView()
        {
            using (View.Suspend())
            {
                View.Title = TaxDiscountViewWording.TreatmentPlanner;
                View.HelpMessage = TaxDiscountViewWording.TreatmentPlanner;
                View.DefinitionsHeaderText = TaxDiscountViewWording.TreatmentPlanner;
                View.UnselectedDefinitionWarning = TaxDiscountViewWording.TreatmentPlanner;
                // Only TreatmentPlanned and TreatmentPlanner definitions are offered.
                View.Definitions = _data.LoadTaxDiscountTypes(true).Where(
                                                                          t =>
                                                                          t.Type == TaxDiscountType.TreatmentPlanned || t.Type == TaxDiscountType.TreatmentPlanner);
                // Uses the server's date with the time stripped, so the date stays the same when
                // the client's clock differs from the server's.
                View.ProceduresDate = View.Date = _data.GetServerDateTime().Date;
                View.CalculateForOption = TaxDiscountCalculateForOption.ProceduresOnDate;
                View.IsNotesExpanded = false;
                View.CanChangeCalculateForOption = false;
                View.CanChangeAllocationOption = false;
                View.IsUnselectedDefinitionWarningVisible = true;
                // Saving starts disabled, together with the visible unselected-definition warning.
                View.CanSave = false;
            }
        }
    }
}
