using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.Payments.Views;
using Rallato.AccountAPI.Properties;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Payments.Forms
{
    /// <summary>
    /// The credit adjustment window: the adjustment window with the split details (144's split payment grid), shown
    /// for a split allocation, and the default allocation settings.
    /// </summary>
    internal class CreditAdjustmentForm : EnterAdjustmentForm, ICreditAdjustmentView
    {
        private readonly SplitPaymentView _splitPaymentView = new SplitPaymentView { Name = "_splitPaymentView" };
        private readonly CheckBox _detailsButton = new CheckBox { Name = "_detailsButton", Text = "&Details", Appearance = Appearance.Button, AutoSize = true };
        private readonly Button _settingsButton = new Button { Name = "_settingsButton", Text = "&Settings...", AutoSize = true };
        private readonly Label _warningLabel = new Label { Name = "_warningLabel", AutoSize = true, ForeColor = System.Drawing.Color.DarkRed };
        private bool _zeroSplitWarning, _remainingWarning, _collapsedWarning;

        public CreditAdjustmentForm()
        {
            var row = new FlowLayoutPanel { AutoSize = true };
            row.Controls.AddRange(new Control[] { _detailsButton, _settingsButton, _warningLabel });
            AddField("", row);
            AddField("", _splitPaymentView);
            _detailsButton.CheckedChanged += (s, e) =>
            {
                _splitPaymentView.Visible = _detailsButton.Checked && _detailsButton.Visible;
                DetailsStateChanged?.Invoke(this, new ViewEventArgs());
            };
            _settingsButton.Click += (s, e) =>
            {
                if (DefaultPaymentOptionsForm.Launch() == DialogResult.OK)
                    PaymentAllocationSettingsChanged?.Invoke(this, new ViewEventArgs<IDefaultPaymentOptions>(new DefaultPaymentOptionsManager()));
            };
            IsDetailsVisible = false;
            ClientSize = new System.Drawing.Size(640, 560);
        }

        protected override string TitleText(TransactionViewTitle title)
        {
            switch (title)
            {
                case TransactionViewTitle.Edit: return Resources.AdjustmentDialogTitleEditCredit;
                case TransactionViewTitle.History: return Resources.AdjustmentDialogTitleHistoryCredit;
                case TransactionViewTitle.EditDorroRixRefund: return Resources.AdjustmentDialogTitleEditDorroRixRefund;
                case TransactionViewTitle.EditDorroRixVoid: return Resources.AdjustmentDialogTitleEditDorroRixVoid;
                default: return Resources.AdjustmentDialogTitleEnterCredit;
            }
        }

        public event ViewEventHandler DetailsStateChanged;
        public event ViewEventHandler<IDefaultPaymentOptions> PaymentAllocationSettingsChanged;
        public ISplitPaymentView SplitPaymentView => _splitPaymentView;
        public int PaymentsCount { get; set; }
        public bool CanEditSettings { get => _settingsButton.Enabled; set => _settingsButton.Enabled = value; }

        public bool IsDetailsVisible
        {
            get => _detailsButton.Visible;
            set
            {
                _detailsButton.Visible = value;
                _splitPaymentView.Visible = value && _detailsButton.Checked;
            }
        }

        public bool IsDetailsExpanded { get => _detailsButton.Checked; set => _detailsButton.Checked = value; }
        public bool IsDetailsCollapsedWarningVisible { get => _collapsedWarning; set { _collapsedWarning = value; ShowWarning(); } }
        public bool IsZeroSplitWarningVisible { get => _zeroSplitWarning; set { _zeroSplitWarning = value; ShowWarning(); } }
        public bool IsRamainingAmountWarningVisible { get => _remainingWarning; set { _remainingWarning = value; ShowWarning(); } }

        private void ShowWarning()
        {
            _warningLabel.Text = _remainingWarning ? Resources.AdjustmentDialogRemainingAmountWarningMessage
                : _zeroSplitWarning ? Resources.AdjustmentDialogZeroSplitWarningMessage
                : _collapsedWarning ? (PaymentsCount > 1 ? Resources.AdjustmentDialogSplitWarningMessageMulti : Resources.AdjustmentDialogSplitWarningMessageSingle)
                : string.Empty;
        }
    }
}
