using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Views;
using Rallato.AccountAPI.Properties;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;

namespace Rallato.AccountAPI.Payments.Forms
{
    /// <summary>
    /// The adjustment window that AdjustmentController opens (credit and charge share it): date, amount, adjustment
    /// type, where it is applied (144's allocation control), note; OK asks first when the presenter says the account
    /// would go into credit, Cancel when an edited adjustment has changes, Delete before it deletes.
    /// </summary>
    public abstract class EnterAdjustmentForm : FormView, IEnterAdjustmentView
    {
        protected readonly TableLayoutPanel Fields = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoScroll = true };
        private readonly DateTimePicker _datePicker = new DateTimePicker { Name = "_datePicker", Format = DateTimePickerFormat.Short };
        private readonly TextBox _amountBox = new TextBox { Name = "_amountBox", Width = 100 };
        private readonly ComboBox _typeCombo = new ComboBox { Name = "_typeCombo", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DisplayMember = "Description" };
        private readonly SplitAllocationSelectionControl _allocation = new SplitAllocationSelectionControl { Name = "_allocation" };
        private readonly TextBox _noteBox = new TextBox { Name = "_noteBox", Multiline = true, Height = 48, Width = 320 };
        private readonly CheckBox _manualPostRefund = new CheckBox { Name = "_manualPostRefund", Text = "Manually post refund", AutoSize = true, Visible = false };
        private readonly Label _offsettingLabel = new Label { Name = "_offsettingLabel", AutoSize = true, MaximumSize = new Size(420, 0), Visible = false };
        private readonly ErrorProvider _typeWarning = new ErrorProvider();
        private readonly Button _okButton = new Button { Name = "_okButton", Text = "OK" };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };
        private readonly Button _deleteButton = new Button { Name = "_deleteButton", Text = "Delete" };
        private TransactionViewTitle _title;
        private TransactionViewButtons _buttons;
        private bool _notesExpanded = true;
        // Edits count from the moment the window shows; the presenter's own filling of the fields is none.
        private bool _shown;

        protected EnterAdjustmentForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 360);
            Padding = new Padding(8);
            AddField("&Date:", _datePicker);
            AddField("&Amount:", _amountBox);
            AddField("&Type:", _typeCombo);
            AddField("", _allocation);
            AddField("", _manualPostRefund);
            AddField("&Note:", _noteBox);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _cancelButton, _okButton, _deleteButton });
            Controls.Add(_offsettingLabel);
            _offsettingLabel.Dock = DockStyle.Top;
            Controls.Add(buttons);
            Controls.Add(Fields);
            Fields.BringToFront();
            CancelButton = _cancelButton;
            _typeWarning.SetIconAlignment(_typeCombo, ErrorIconAlignment.MiddleRight);

            _datePicker.ValueChanged += OnDataChanged;
            _amountBox.TextChanged += OnDataChanged;
            _typeCombo.SelectedIndexChanged += OnDataChanged;
            _noteBox.TextChanged += OnDataChanged;
            _manualPostRefund.CheckedChanged += OnDataChanged;
            _allocation.AllocationDataChanged += OnDataChanged;
            _okButton.Click += OnOkClick;
            _deleteButton.Click += OnDeleteClick;
            FormClosing += OnFormClosing;
            Shown += (s, e) => _shown = true;
            Text = TitleText(TransactionViewTitle.New);
        }

        protected void AddField(string label, Control control)
        {
            Fields.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Right });
            Fields.Controls.Add(control);
        }

        /// <summary>The four titles of the kind: enter, edit, history.</summary>
        protected abstract string TitleText(TransactionViewTitle title);

        public event ViewActionRequestEventHandler ShowCreditBalanceWarningRequest;
        public event ViewActionRequestEventHandler ShowCancelWarningRequest;
        public event ViewEventHandler AdjustmentDataChanged;
        public event ViewEventHandler Save;
        public event ViewEventHandler Delete;

        public DateTime Date { get => _datePicker.Value; set => _datePicker.Value = value == DateTime.MinValue ? DateTime.Today : value; }

        public decimal Amount
        {
            get => decimal.TryParse(_amountBox.Text, out decimal amount) ? amount : 0m;
            set => _amountBox.Text = value.ToString("0.00");
        }

        public IAdjustmentType SelectedAdjustmentType
        {
            get => _typeCombo.SelectedItem as IAdjustmentType;
            set => _typeCombo.SelectedItem = value == null ? null : _typeCombo.Items.Cast<IAdjustmentType>().FirstOrDefault(t => t.Id == value.Id);
        }

        public IEnumerable<IAdjustmentType> AdjustmentTypes
        {
            get => _typeCombo.Items.Cast<IAdjustmentType>();
            set
            {
                _typeCombo.Items.Clear();
                _typeCombo.Items.AddRange(value.Cast<object>().ToArray());
            }
        }

        public ISplitAllocationSelectionView SplitAllocationSelectionView => _allocation;
        public string Note { get => _noteBox.Text; set => _noteBox.Text = value; }
        public bool CanDelete { get => _deleteButton.Enabled; set => _deleteButton.Enabled = value; }
        public bool CanSave { get => _okButton.Enabled; set => _okButton.Enabled = value; }

        public bool ShowOffsettingAdjustmentMessage
        {
            get => _offsettingLabel.Visible;
            set
            {
                _offsettingLabel.Text = value ? new AdjustmentViewHelper(this).BuildOffsettingAdjustmentMessage() : string.Empty;
                _offsettingLabel.Visible = value;
            }
        }

        public void HideOffsettingAdjustmentForm() => _offsettingLabel.Visible = false;
        public bool CanEditDate { get => _datePicker.Enabled; set => _datePicker.Enabled = value; }
        public bool CanEditAmount { get => !_amountBox.ReadOnly; set => _amountBox.ReadOnly = !value; }
        public bool CanEditNote { get => !_noteBox.ReadOnly; set => _noteBox.ReadOnly = !value; }
        public bool CanSelectType { get => _typeCombo.Enabled; set => _typeCombo.Enabled = value; }

        public bool IsNotesExpanded
        {
            get => _notesExpanded;
            set => _noteBox.Height = (_notesExpanded = value) ? 96 : 48;
        }

        public bool IsManualPostRefund => _manualPostRefund.Visible && _manualPostRefund.Checked;
        public bool CanSelectManualPostRefund { get => _manualPostRefund.Visible; set => _manualPostRefund.Visible = value; }

        public bool IsUnselectedTypeWarningVisible
        {
            get => _typeWarning.GetError(_typeCombo).Length > 0;
            set => _typeWarning.SetError(_typeCombo, value ? Resources.AdjustmentDialogUnselectedTypeWarningMessage : string.Empty);
        }

        public int CareCreditAdjustmentId { get; set; }

        public TransactionViewTitle Title
        {
            get => _title;
            set => Text = TitleText(_title = value);
        }

        public TransactionViewButtons ButtonsSet
        {
            get => _buttons;
            set
            {
                _buttons = value;
                _okButton.Visible = value != TransactionViewButtons.Close;
                _deleteButton.Visible = value == TransactionViewButtons.SaveCloseDelete;
                _cancelButton.Text = value == TransactionViewButtons.OkCancel ? "Cancel" : "Close";
            }
        }

        public bool IsDorroRixAdjustment { get; set; }

        public void CloseView() => Close();

        protected void RaiseDataChanged() => AdjustmentDataChanged?.Invoke(this, new ViewEventArgs());

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (_shown)
                RaiseDataChanged();
        }

        /// <summary>Asks the presenter whether the action leaves the account in credit; then asks the user.</summary>
        private bool ConfirmCreditBalance(TransactionViewAction action)
        {
            var request = new ViewActionRequestEventArgs(action);
            ShowCreditBalanceWarningRequest?.Invoke(this, request);
            return !request.CanProceed || MessageBox.Show(this, Resources.TransactionCreditBalanceMessage, Resources.RallatoMessageTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            if (!ConfirmCreditBalance(TransactionViewAction.Save))
                return;
            try
            {
                Save?.Invoke(this, new ViewEventArgs());
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is LedgerTransactionException)
            {
                MessageBox.Show(this, ex.Message, Resources.RallatoMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            string question = IsDorroRixAdjustment ? Resources.AdjustmentDialogDeleteDorroRixWarningMessage : Resources.AdjustmentDialogDeleteWarningMessage;
            if (MessageBox.Show(this, question, Resources.RallatoMessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes
                || !ConfirmCreditBalance(TransactionViewAction.Delete))
                return;
            Delete?.Invoke(this, new ViewEventArgs());
            DialogResult = DialogResult.OK;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.Cancel)
                return;
            var request = new ViewActionRequestEventArgs(null);
            ShowCancelWarningRequest?.Invoke(this, request);
            if (request.CanProceed && MessageBox.Show(this, Resources.AdjustmentDialogCancelWarningMessage, Resources.RallatoMessageTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }
    }
}
