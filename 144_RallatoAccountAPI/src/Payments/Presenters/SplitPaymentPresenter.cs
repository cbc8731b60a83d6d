/*
 * Shows the rows of a split payment and the provider balances, and relays row edits to the split
 * payment manager. Amount edits, priority changes and provider additions go through the manager.
 * Whenever the manager raises SplitPaymentChangedEvent, the whole view is reloaded, so the view's
 * lists always come from the manager.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Finance;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Payments.Presenters
{
    public class SplitPaymentPresenter : Presenter<ISplitPaymentView>
    {
        private readonly ISplitPaymentManager _paymentManager;

        public SplitPaymentPresenter(ISplitPaymentView view, ISplitPaymentManager paymentManager)
            : base(view)
        {
            _paymentManager = paymentManager;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            // Loaded once before subscribing; later reloads come from the manager's change event.
            LoadData();
            _paymentManager.SplitPaymentChangedEvent += OnPaymentManagerItemsChanged;

            View.PaymentDisplayDataEdited += OnPaymentDisplayDataEdited;
            View.PaymentPriorityChanged += OnPaymentPriorityCanged;
            View.ProviderAdding += OnProviderAdding;
        }

        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            _paymentManager.SplitPaymentChangedEvent -= OnPaymentManagerItemsChanged;
            View.PaymentDisplayDataEdited -= OnPaymentDisplayDataEdited;
            View.PaymentPriorityChanged -= OnPaymentPriorityCanged;
            View.ProviderAdding -= OnProviderAdding;
        }

        private void OnProviderAdding(object sender, ViewEventArgs<IPaymentDisplayData> args)
        {
            var paymentData = args.Parameter;
            // Finds the row's patient among the family members, or null when none matches.
            var patient = _paymentManager.FamilyMembers.FirstOrDefault(p => p.PatientId == paymentData.PatientId);
            var provider = View.AddProvider();
            // Nothing is added when AddProvider returns null or a provider with a blank id.
            // Otherwise the new row becomes the selected payment.
            if (!string.IsNullOrWhiteSpace(provider?.ProviderId))
            {
                var patientData = PatientDisplayData.FromPatient(patient);
                var providerData = ProviderDisplayData.FromProvider(provider);
                View.SelectedPayment = _paymentManager.AddNewPayment(providerData, patientData);
            }
        }

        private void OnPaymentPriorityCanged(object sender, ViewEventArgs args)
        {
            // With rows selected, the full payment amount is redistributed among just those rows;
            // with none selected, the manager redistributes over all rows. The remaining balance
            // is then refreshed and the selection cleared.
            var amount = _paymentManager.GetPaymentAmount();
            if (View.SelectedPayments.Any())
            {
                _paymentManager.RedistributeAmounts(View.SelectedPayments, amount);
            }
            else
            {
                _paymentManager.RedistributeAmounts();
            }

            View.RemainingBalance = _paymentManager.GetRemainingAmount();
            View.SelectedPayment = null;
        }

        private void OnPaymentDisplayDataEdited(object sender, PaymentDisplayDataEventArgs e)
        {
            // Only Amount edits are handled. Text such as "12.50" sets 12.50 through TrySetAmount,
            // while unparsable or null values are ignored.
            if (e.PropertyName == "Amount")
            {
                decimal newAmount;
                if (decimal.TryParse(e.NewValue?.ToString(), out newAmount))
                {
                    _paymentManager.TrySetAmount(e.PaymentDisplayData, newAmount);
                }
            }
        }

        private void OnPaymentManagerItemsChanged(IEnumerable<IPaymentDisplayData> dataItems)
        {
            LoadData();
        }

        private void LoadData()
        {
            // Rows are ordered by patient name, then provider id; provider balances are ordered by
            // provider id.
            View.Payments = _paymentManager.Payments.OrderBy(p => p.PatientName).ThenBy(p => p.ProviderId);
            View.Providers = _paymentManager.ProviderBalances.OrderBy(p => p.ProviderId);
            View.RemainingBalance = _paymentManager.GetRemainingAmount();
            View.AllocationType = _paymentManager.PaymentAllocationType;
        }
    }
}
