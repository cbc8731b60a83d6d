/*
 * Binds a receipt-detail view model to the dialog and sends user actions back to it. Title, body
 * text, amount and the Process button's enabled state use data bindings; the payment and
 * adjustment lists get the model's collections directly. Picking an adjustment sets the model's
 * selected id, editing a refund cell calls ChangePaymentAmount, and Process runs ProcessCommand.
 * Form settings are read from the "ReceiptDetail" user settings file on load and written to it
 * just before processing.
 */
using System;
using System.Windows.Forms;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;

namespace Pelnero.DorroRix.Gui.WinForms
{
    public partial class ReceiptDetailView : PosBaseView<ReceiptDetailViewModel>
        , IReceiptDetailView, ISettingEngineAware
    {
        #region Constructor

        public ReceiptDetailView()
        {
            InitializeComponent();
            // Events are wired after InitializeComponent, because the controls they attach to are
            // created there.
            SetupEvents();
        }

        private void SetupEvents()
        {
            processButton.Click += ProcessButton_Click;
            adjustmentTypeSelectionWelvavelControl.SelectionChanged += AdjustmentTypeSelectionWelvavelControl_SelectionChanged;
        }

        #endregion

        #region Event Handlers

        private void ProcessButton_Click(object sender, EventArgs e)
        {
            // Settings are saved before the command runs, so they are stored even if processing
            // then closes the form.
            SettingsEngine.GenerateSettingFile(this, "ReceiptDetail", ESettingFileType.User, "");

            ViewModel.ProcessCommand.Execute(this);
        }

        private void ProcessButton_Cancel(object sender, EventArgs e)
        {
            // Passes the view itself to the view model's cancel command.
            ViewModel.CancelCommand.Execute(this);
        }

        #endregion

        #region Data Binding

        protected override void Bind()
        {
            BindTitle();
            BindBodyText();
            BindSplitDetails();
            BindAdjustmentTypes();
            BindAmount();
            BindProcessButton();
        }

        private void BindTitle()
        {
            DataBindings.Add("Text", ViewModel, nameof(ViewModel.Title), false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindBodyText()
        {
            bodyText.DataBindings.Add("Text", ViewModel, nameof(ViewModel.Body), false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindSplitDetails()
        {
            splitControl.SetObjects(ViewModel.Payments);
        }

        private void BindAdjustmentTypes()
        {
            adjustmentTypeSelectionWelvavelControl.SetObjects(ViewModel.Adjustments);
        }

        private void BindAmount()
        {
            amountControl.DataBindings.Add("Value", ViewModel, nameof(ViewModel.Amount), false,
                DataSourceUpdateMode.OnPropertyChanged);

            // The same view-model label feeds both the summary label, with a colon added, and the
            // refund column header.
            amountLabel.Text = ViewModel.AmountLabel + ":";

            olvRefundAmountColumn.Text = ViewModel.AmountLabel;
            // Refund cells can be edited only when the view model doesn't mark the amount as
            // read-only.
            olvRefundAmountColumn.IsEditable = !ViewModel.AmmountReadOnly;
        }

        private void BindProcessButton()
        {
            processButton.DataBindings.Add("Enabled", ViewModel, nameof(ViewModel.ProcessEnabled), false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        private void AdjustmentTypeSelectionWelvavelControl_SelectionChanged(object sender, EventArgs e)
        {
            if (adjustmentTypeSelectionWelvavelControl.SelectedObject != null)
            {
                var adjustmentType = (IAdjustmentType) adjustmentTypeSelectionWelvavelControl.SelectedObject;
                // The adjustment Id is narrowed to int for the view model.
                ViewModel.SelectedAdjustmentId = (int) adjustmentType.Id;
            }
            else
            {
                // With no adjustment selected, 0 is sent as the selected id.
                ViewModel.SelectedAdjustmentId = 0;
            }
        }

        /// <summary>
        /// Runs after a refund cell edit; the designer hooks this to the refund column's
        /// ValueChanged event.
        /// </summary>
        private void OnAmountValueEdited(object sender, ValueChangedEventArgs e)
        {
            var payment = (Payment) e.ModelObject;
            var amount = payment.RefundAmount;

            decimal parsedAmount;
            // Parsing uses the current culture. If the text doesn't parse, the payment's current
            // refund is sent unchanged: "12.50" gives 12.50, while "abc" keeps the old value.
            if (decimal.TryParse(e.NewValue.ToString(), out parsedAmount))
            {
                amount = parsedAmount;
            }

            ViewModel.ChangePaymentAmount(payment, amount);
        }

        #endregion Data Binding

        #region ISettingsEngineSaveFormInfo Properties & Method(s)

        public SettingsArray GetSaveSettings()
        {
            var settings = new SettingsArray();
            // The two flags are passed to AddFormInfo as they stand.
            settings.AddFormInfo(this, true, true);
            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }

        #endregion ISettingsEngineSaveFormInfo Properties & Method(s)

        private void ReceiptDetailView_Load(object sender, EventArgs e)
        {
            // Reads the same file that ProcessButton_Click writes.
            SettingsEngine.ApplySettingFile(this, "ReceiptDetail", ESettingFileType.User, "");
        }
    }
}
