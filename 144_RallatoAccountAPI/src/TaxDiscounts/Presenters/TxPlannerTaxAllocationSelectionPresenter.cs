/*
 * Provides the Treatment Planner allocation presenter, whose charge defaults keep the family
 * member fixed on the current patient. Split entries are still removed, as in the base class.
 */
using Rallato.AccountAPI.Payments;
using Rallato.AccountAPI.Payments.Views;

namespace Rallato.AccountAPI.TaxDiscounts.Presenters
{
    public class TxPlannerTaxAllocationSelectionPresenter : TaxDiscountAllocationSelectionPresenter
    {
        internal TxPlannerTaxAllocationSelectionPresenter(ISplitAllocationSelectionView view, ITaxDiscountDao data, IFamilyMembersProvider familyMembersProvider, IDefaultPaymentOptions paymentOptions) 
            : base(view, data, familyMembersProvider, paymentOptions)
        {
        }

        // The family member is locked on the current patient
        // when the tax discount is entered from Treatment Planner. [DCS-7174]
        public override void ApplyChargeAllocationDefaults(Rallato.POAssist.Account.ITransactionPatient currentPatient, bool isFamilyContext)
        {
            using (View.Suspend())
            {
                UnlockProviderSelection();
                // The provider is chosen before the lists are rebuilt; the show and hide calls
                // re-apply it, or fall back to the first real provider if it is absent.
                SelectProvider(currentPatient.PrimaryProviderId);
                ShowAllFamilyMembersItems();
                // The lock needs the full member list rebuilt just before it, or the patient may
                // not be found and the lock then does nothing.
                LockOnFamilyMember(currentPatient);
                HideSplitItems();
            }
        }
    }
}
