using System;
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Core.UI;
using Brivino.Pos.Core.Main;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Core.Security;
using Brivino.Pos.Entities;
using Pelnero.Common.Entities;
using Pelnero.DorroRix.Core.DeletePayment;
using Pelnero.Finance.Core;
using Rallato.PORep.Finance;
using Xunit;

namespace Pelnero.Finance.Presentation.Tests
{
    /// <summary>
    /// The payment form's view model (173) as 144's PaymentForm uses it. The controllers' factories
    /// are the host's (077, not built): here they build 181's and 155's controllers with a user who
    /// lacks the rights, so a void or delete that gets through the form's checks ends there.
    /// </summary>
    public class PaymentViewModelTests : IPaymentView, ITime, IPermissionsService,
        IFactory<IReceiptDetailController>, IFactory<IDeletePaymentController>
    {
        private readonly DateTime now = new DateTime(2026, 12, 4, 15, 0, 0);
        private readonly List<string> calls = new List<string>();
        private BrivinoDialogResult? closed;

        public PaymentViewModelTests()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
            ReceiptDetailController.Factory = this;
            DeletePaymentController.Factory = this;
        }

        private PaymentModel CardPayment(CreditCardType card, CreditCardReceiptTransactionStatus status, bool inHistory = false) =>
            new PaymentModel(new DorroRixment
            {
                PaymentRecord = new PaymentRecord { IsDorroRix = true, IsInHistory = inHistory },
                CreditCardReceipt = new CreditCardReceipt { CardType = card, TransactionStatus = status, TransactionType = CreditCardTransactionType.Payment, TransactionDateTime = now.AddHours(-2), OrderId = "P77", LastFour = "1111" },
            }, true, true, true, true, true, true, this);

        [Fact]
        public void TheTitleAndTheCardButtonsFollowThePayment()
        {
            var entry = new PaymentViewModel(new PaymentModel(true, true, true, true, true, this)) { PatientOrGuarantorName = "Ann Lee" };
            Assert.Equal("Enter Payment - Ann Lee", entry.PaymentFormTitle);
            Assert.False(entry.IsDeleteVisible);

            var sale = new PaymentViewModel(CardPayment(CreditCardType.Visa, CreditCardReceiptTransactionStatus.None));
            Assert.Equal("View or Change Credit Card Payment", sale.PaymentFormTitle);
            Assert.True(sale.IsVoidVisible);
            Assert.False(sale.IsRefundVisible);

            // Voided already: the title says so and neither void nor refund is offered.
            var voided = new PaymentViewModel(CardPayment(CreditCardType.Visa, CreditCardReceiptTransactionStatus.Voided));
            Assert.Equal("View or Change Credit Card Payment - Voided", voided.PaymentFormTitle);
            Assert.False(voided.IsVoidVisible || voided.IsRefundVisible);
        }

        [Fact]
        public void VoidGoesToTheReceiptDetailAndAReferredSaleOnlyToARefund()
        {
            new PaymentViewModel(CardPayment(CreditCardType.Visa, CreditCardReceiptTransactionStatus.None)).VoidCommand.Execute(this);
            // A referred sale can't be voided: the void command does nothing, the refund runs.
            var referred = new PaymentViewModel(CardPayment(CreditCardType.ReferredOemv, CreditCardReceiptTransactionStatus.None));
            referred.VoidCommand.Execute(this);
            referred.RefundCommand.Execute(this);

            Assert.Equal(new[] { "permission EditPayment", "permission EditPayment" }, calls);
            Assert.Null(closed);
        }

        [Fact]
        public void DeleteRunsOnlyForAPaymentNotInHistory()
        {
            new PaymentViewModel(CardPayment(CreditCardType.Visa, CreditCardReceiptTransactionStatus.None, inHistory: true)).DeleteCommand.Execute(this);
            Assert.Empty(calls);

            new PaymentViewModel(CardPayment(CreditCardType.Visa, CreditCardReceiptTransactionStatus.None)).DeleteCommand.Execute(this);
            Assert.Equal(new[] { "permission DeletePayment" }, calls);
            Assert.Null(closed);
        }

        public void Close(BrivinoDialogResult result) => closed = result;
        public DateTime GetCurrentTime() => now;

        public bool CheckPermissions(EPermission permission)
        {
            calls.Add("permission " + permission);
            return false;
        }

        IReceiptDetailController IFactory<IReceiptDetailController>.Make() => new ReceiptDetailController(null, this);
        IDeletePaymentController IFactory<IDeletePaymentController>.Make() => new DeletePaymentController(null, this);

        private class Commands : Brivino.Gui.Mvvm.ICommandFactory
        {
            private class Command : System.Windows.Input.ICommand
            {
                private readonly Action<object> execute;
                public Command(Action<object> execute) => this.execute = execute;
                public event EventHandler CanExecuteChanged { add { } remove { } }
                public bool CanExecute(object parameter) => true;
                public void Execute(object parameter) => execute(parameter);
            }
            public System.Windows.Input.ICommand Make(Action execute) => new Command(p => execute());
            public System.Windows.Input.ICommand Make(Action execute, Func<bool> canExecute) => new Command(p => execute());
            public System.Windows.Input.ICommand Make<T>(Action<T> execute) => new Command(p => execute((T)p));
            public System.Windows.Input.ICommand Make<T>(Action<T> execute, Func<T, bool> canExecute) => new Command(p => execute((T)p));
        }
    }
}
