/*
 * Builds a receipt detail view model, shows it through the view, and returns the result the view
 * model holds once the view call returns.
 */
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ReceiptDetail {
    public class ReceiptDetailPresenter : IReceiptDetailPresenter {
        private readonly IReceiptDetailView view;

        public ReceiptDetailPresenter(IReceiptDetailView view) {
            this.view = view;
        }

        public ViewReceiptResult ShowReceiptDetail(CreditCardTransactionType creditCardTransactionType, CreditCardReceipt creditCardReceipt, List<Payment> linkedPayments, List<IAdjustmentType> adjustmentTypes) {
            var viewModel = CreateViewModel(creditCardTransactionType, creditCardReceipt, linkedPayments, adjustmentTypes);
            // The result is read from the view model only after View returns, so the value
            // recorded on it while shown is the one returned.
            view.View(viewModel);
            return viewModel.Result;
        }

        /// <summary>
        /// Subclasses can override this to supply a different view model built from the same
        /// inputs.
        /// </summary>
        protected virtual ReceiptDetailViewModel CreateViewModel(CreditCardTransactionType type, CreditCardReceipt creditCardReceipt, List<Payment> linkedPayments, List<IAdjustmentType> adjustmentTypes) {
            return new ReceiptDetailViewModel(view, type, creditCardReceipt, linkedPayments, adjustmentTypes);
        }
    }
}
