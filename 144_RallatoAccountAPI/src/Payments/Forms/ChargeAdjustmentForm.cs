using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Views;
using Rallato.AccountAPI.Properties;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Payments.Forms
{
    /// <summary>
    /// The charge adjustment window: the adjustment window with the card refund through DorroRix (Process Card,
    /// which asks first for a zero amount), the refunded card's order and number, and Print Receipt.
    /// </summary>
    internal class ChargeAdjustmentForm : EnterAdjustmentForm, IChargeAdjustmentView
    {
        private readonly Button _processCardButton = new Button { Name = "_processCardButton", Text = "&Process Card", AutoSize = true };
        private readonly Button _printReceiptButton = new Button { Name = "_printReceiptButton", Text = "P&rint Receipt", AutoSize = true };
        private readonly CheckBox _manualEntry = new CheckBox { Name = "_manualEntry", Text = "&Manual card entry", AutoSize = true };
        private readonly Label _orderLabel = new Label { Name = "_orderLabel", AutoSize = true };
        private readonly Label _cardLabel = new Label { Name = "_cardLabel", AutoSize = true };
        private string _orderId, _cardNumber;

        public ChargeAdjustmentForm()
        {
            var row = new FlowLayoutPanel { AutoSize = true };
            row.Controls.AddRange(new Control[] { _processCardButton, _manualEntry, _printReceiptButton, _orderLabel, _cardLabel });
            AddField("", row);
            _processCardButton.Click += (s, e) =>
            {
                if (Amount == 0m)
                {
                    var request = new ViewActionRequestEventArgs(null);
                    ShowProcessCardZeroAmountRequest?.Invoke(this, request);
                    if (request.CanProceed && MessageBox.Show(this, Resources.AdjustmentDialogProcessCardZeroAmountMessage, Resources.RallatoMessageTitle,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                }
                ProcessCard?.Invoke(this, new ViewEventArgs());
            };
            _printReceiptButton.Click += (s, e) => PrintReceipt?.Invoke(this, new ViewEventArgs());
            CanProcessDorroRix = CanReprintDorroRixReceipt = IsDorroRixOrderInfoVisible = IsCCInfoVisible = false;
        }

        protected override string TitleText(TransactionViewTitle title)
        {
            switch (title)
            {
                case TransactionViewTitle.Edit: return Resources.AdjustmentDialogTitleEditCharge;
                case TransactionViewTitle.History: return Resources.AdjustmentDialogTitleHistoryCharge;
                case TransactionViewTitle.EditDorroRixRefund: return Resources.AdjustmentDialogTitleEditDorroRixRefund;
                case TransactionViewTitle.EditDorroRixVoid: return Resources.AdjustmentDialogTitleEditDorroRixVoid;
                default: return Resources.AdjustmentDialogTitleEnterCharge;
            }
        }

        public event ViewActionRequestEventHandler ShowProcessCardZeroAmountRequest;
        public event ViewEventHandler ProcessCard;
        public event ViewEventHandler PrintReceipt;

        public bool CanProcessDorroRix
        {
            get => _processCardButton.Visible;
            set => _processCardButton.Visible = _manualEntry.Visible = value;
        }

        public bool IsDorroRixOrderInfoVisible { get => _orderLabel.Visible; set => _orderLabel.Visible = value; }
        public bool IsCCInfoVisible { get => _cardLabel.Visible; set => _cardLabel.Visible = value; }
        public bool IsManualCreditCardEntry => _manualEntry.Checked;
        public bool CanReprintDorroRixReceipt { get => _printReceiptButton.Visible; set => _printReceiptButton.Visible = value; }
        public bool IsCreditCardColumnVisible { get; set; }
        public string DorroRixOrderID { get => _orderId; set => _orderLabel.Text = "Order: " + (_orderId = value); }
        public string DorroRixCreditCardNumber { get => _cardNumber; set => _cardLabel.Text = "Card: " + (_cardNumber = value); }
    }
}
