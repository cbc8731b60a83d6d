/*
 * Shows a grid of credit card payment agreements for confirmation, lets the user drop rows, and
 * then runs the view model's process command and shows a status image and response message for
 * each row. The constructor builds the designer controls, applies saved window settings and sets
 * up column getters. Bind then loads the view model's eligible agreements into the grid and hooks
 * its update event. Clicking Process switches the grid to the outcome layout and runs processing
 * off the UI thread. Window settings are saved on close under the class name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Pelnero.DorroRix.Gui.WinForms.Properties;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.DorroRix.Gui.WinForms
{
    /// <summary>
    /// A view to ask for confirmation of the payment agreements that are about
    /// to be processed.  After confirmation, will process those payment agreements
    /// and present the outcome of each process to the user.
    /// </summary>
    public class PaymentAgreementsWithCreditCardsToProcess
        : PosBaseView<ShowCreditCardPaymentsAgreementsToProcessViewModel>,
            IShowCreditCardPaymentAgreementsToProcessView,
            ISettingEngineAware
    {
        /// <summary>
        /// Container for the values within the grid.
        /// </summary>
        private WelvavelControl paymentAgreementList;

        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The <see cref="Label"/> indicating the current actions and status.
        /// </summary>
        private Label statusText;

        /// <summary>
        /// Every column is in AllColumns, but only the first nine are added to Columns; Status and
        /// ResponseMessage start hidden and appear once processing begins.
        /// </summary>
        private OLVColumn PatientNameColumn;
        private Button cancelButton;
        private Button processButton;
        private OLVColumn CardColumn;
        private OLVColumn ExpirationColumn;
        private OLVColumn PaymentAmountColumn;
        private OLVColumn AmountPastDueColumn;
        private OLVColumn PaymentDueColumn;
        private OLVColumn StatusColumn;
        private OLVColumn ResponseMessageColumn;
        private OLVColumn RemoveColumn;
        private OLVColumn bufferColumn;
        private OLVColumn DueDateColumn;

        /// <summary>
        /// Initialize a new instance of the <see cref="PaymentAgreementsWithCreditCardsToProcess"/> class.
        /// </summary>
        public PaymentAgreementsWithCreditCardsToProcess()
        {
            // Designer controls must exist before saved settings are applied to the form and
            // before the column setup below touches them.
            InitializeComponent();
            ApplyWindowStateSettings();

            InitializeColumns();
            // Visibility changes made by InitializeColumns take effect through this rebuild;
            // UpdateViewForProcessingCards follows the same pattern.
            paymentAgreementList.RebuildColumns();
        }

        /// <summary>
        /// Add column formatting and delegates.
        /// </summary>
        private void InitializeColumns()
        {
            paymentAgreementList.OwnerDraw = true;

            // Renders the card type abbreviation, nine asterisks and the last four digits; a
            // LastFour of "1234" shows as the abbreviation followed by " *********1234".
            CardColumn.AspectGetter = 
                rowObject => $"{CreditCardTypeUtility.GetAbbreviation((CreditCardType)((PaymentAgreementToProcess)rowObject).CardType)} *********{((PaymentAgreementToProcess)rowObject).LastFour}";

            DueDateColumn.AspectGetter =
                rowObject => $"{((PaymentAgreementToProcess)rowObject).DueDate.ToShortDateString()}";

            StatusColumn.Renderer =new ImageRenderer();
            // The cell value is an image picked from the view model's status for this agreement,
            // so refreshing the row refreshes the icon.
            StatusColumn.AspectGetter = rowObject => GetImage(((PaymentAgreementToProcess)rowObject).AgreementId);
  
            SetupRemoveColumn();

            SetColumnVisibilities();
        }

        private void SetupRemoveColumn()
        {
            RemoveColumn.Renderer = new ImageRenderer();
            // A single click starts a cell edit, which the CellEditStarting handler below
            // intercepts to act as a click on the remove icon.
            paymentAgreementList.CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick;

            // Every edit is cancelled, so no cell in the grid can be typed into; the event only
            // serves to detect clicks on the remove column.
            paymentAgreementList.CellEditStarting += (sender, args) =>
            {
                // disable the standard text editor for this column.
                args.Cancel = true;

                //If the remove column has been selected, remove the item from the list and the view model.
                if (args.Column == RemoveColumn)
                {
                    var paymentAgreementToProcess = (PaymentAgreementToProcess)args.RowObject;
                    paymentAgreementList.RemoveObject(paymentAgreementToProcess);
                    // Removing from both the grid and the view model's collection keeps the two
                    // lists matching.
                    ViewModel.PaymentAgreementsEligibleForPayment.Remove(paymentAgreementToProcess);

                    //Close the overlay if there are no items remaining to process.
                    if (paymentAgreementList.GetObjectCount() == 0)
                    {
                        // With nothing left to confirm, the view closes as if Cancel had been
                        // pressed.
                        ViewModel.CloseCommand.Execute(this);
                    }
                }
            };

            RemoveColumn.IsEditable = true;
            // Every row shows the same remove icon regardless of its data.
            RemoveColumn.AspectGetter = rowObject => Resources.remove2;
        }

        /// <summary>
        /// Sets the confirmation layout: removable rows with amounts shown, outcome columns hidden
        /// until processing.
        /// </summary>
        private void SetColumnVisibilities()
        {
            RemoveColumn.IsVisible = true;
            StatusColumn.IsVisible = false;
            ResponseMessageColumn.IsVisible = false;
            PaymentAmountColumn.IsVisible = true;
            AmountPastDueColumn.IsVisible = true;
            PaymentDueColumn.IsVisible = true;
        }

        /// <inheritdoc />
        protected override void Bind()
        {
            base.Bind();
            // When the view model reports a changed agreement, its row is redrawn so the status
            // image and response message getters run again.
            ViewModel.PaymentAgreementUpdatedEvent += (sender, args) => paymentAgreementList.UpdateObject(args.UpdatedPaymentAgreement);

            ResponseMessageColumn.AspectGetter = rowObject => ViewModel.GetMessage(((PaymentAgreementToProcess)rowObject).AgreementId);

            // The grid receives the agreements in the order the view model's collection holds
            // them.
            paymentAgreementList.AddObjects(ViewModel.PaymentAgreementsEligibleForPayment);
            // Animations stay paused until UpdateViewForProcessingCards resumes them after
            // switching to the outcome layout.
            paymentAgreementList.PauseAnimations(true);

            // The header label follows ViewModel.Status, so status changes from processing appear
            // there.
            CreateBinding(statusText.DataBindings, "Text", ViewModel, nameof(ViewModel.Status), true);
        }

        /// <summary>
        /// Given the agreement id from the value of the ProcessStatus column,
        /// return the image which reflects processing is not yet complete, complete, 
        /// or unavailable.
        /// </summary>
        /// <param name="agreementId">The reccuring_transaction_id</param>
        /// <returns>An image reflecting the status of the process.</returns>
        private object GetImage(int agreementId)
        {
            ProcessStatus status = ViewModel.GetStatus(agreementId);

            if (status == ProcessStatus.Success)
                return Resources.approved;

            // Error and Unsuccessful share the declined image; any other status, including one not
            // yet processed, falls through to the processing image.
            if (status == ProcessStatus.Error || status == ProcessStatus.Unsuccessful)
                return Resources.declined;

            return Resources.processing;
        }

        /// <summary>
        /// Close the view when the cancel button is clicked or
        /// after processing is complete.
        /// </summary>
        /// <param name="sender"> Sender Method.</param>
        /// <param name="e"> Click Event.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            ViewModel.CloseCommand.Execute(this);
        }

        /// <summary>
        /// Update the view and process the payment agreements.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private async void processButton_Click(object sender, EventArgs e)
        {
            // The layout switch happens before the work starts so the user sees the outcome
            // columns while cards are charged.
            UpdateViewForProcessingCards();

            var currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;

            // Processing runs on a pool thread to keep the window responsive; the await resumes on
            // the UI thread so the cursor and button can be updated.
            await Task.Run(() => ViewModel.ProcessCommand.Execute(this));

            Cursor = currentCursor;
            // The button, now titled Close, reappears after the process command completes, so the
            // view can be closed only then.
            cancelButton.Visible = true;
        }

        /// <summary>
        /// Update the view after the process button has been clicked.
        /// </summary>
        private void UpdateViewForProcessingCards()
        {
            // Animations are paused while columns are swapped and resumed once the new layout is
            // built.
            paymentAgreementList.PauseAnimations(true);
            StatusColumn.IsVisible = true;
            ResponseMessageColumn.IsVisible = true;
            PaymentAmountColumn.IsVisible = false;
            AmountPastDueColumn.IsVisible = false;
            RemoveColumn.IsVisible = false;

            //Need to specifically format the payment due column until all the processing is complete.
            paymentAgreementList.AllColumns.FirstOrDefault(column => column.AspectName == nameof(PaymentAgreementToProcess.AmountToCharge)).Text = "Amount";
            // Rebuilding applies the visibility changes and the shorter "Amount" header set on the
            // AmountToCharge column just above.
            paymentAgreementList.RebuildColumns();

            // Process is hidden so processing cannot be started twice; Cancel is retitled Close
            // and hidden until processing finishes.
            processButton.Visible = false;
            cancelButton.Text = "Close";
            cancelButton.Visible = false;
            paymentAgreementList.PauseAnimations(false);
            // Pumps pending messages so the new layout paints before the long-running processing
            // starts.
            Application.DoEvents();
        }

        /// <summary>
        /// Format if past due is greater than zero or expirationdate is before today so the
        /// cards in arrears or past expiration are easily identified.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">FormatCellEventArgs</param>
        private void paymentAgreementList_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.ColumnIndex == AmountPastDueColumn.Index)
            {
                // Only a positive past-due amount is marked; zero or negative stays in the default
                // color.
                if (((PaymentAgreementToProcess)e.Model).AmountPastDue > 0M)
                {
                    e.SubItem.ForeColor = Color.Red;
                }
            }

            if (e.ColumnIndex == ExpirationColumn.Index)
            {
                // Red when the expiration is on or before the date one month back from today; with
                // today on the 15th, an expiration on the 1st of last month is red, while one on
                // the 1st of this month is not.
                if (DateTime.Compare(((PaymentAgreementToProcess)e.Model).Expiration, DateTime.Today.AddMonths(-1)) <= 0)
                {
                    e.SubItem.ForeColor = Color.Red;
                }
            }
        }

        private void CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            // Response messages can be longer than the column, so the tooltip shows the full cell
            // text.
            if (e.ColumnIndex == ResponseMessageColumn.Index)
            {
                e.Text = e.SubItem.Text;
            }
        }

        #region ISettingEngineAware Implementation

        /// <inheritdoc />
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, true);
            return settings;
        }

        /// <inheritdoc />
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // Restores form placement from the saved settings array passed in by the settings
            // engine.
            settings.ApplyFormInfo(this);
        }

        #endregion

        private void ApplyWindowStateSettings()
        {
            // Loads the settings file keyed by the class name, the same key used when saving on
            // close.
            SettingsEngine.ApplySettingFile(this, nameof(PaymentAgreementsWithCreditCardsToProcess));
        }

        /// <summary>
        /// Register the save settings for the form when it closes.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">FormClosedEventArgs</param>
        private void PaymentAgreementsWithCreditCardsToProcess_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Writes the settings file under the same key that ApplyWindowStateSettings reads at
            // construction.
            SettingsEngine.GenerateSettingFile(this, nameof(PaymentAgreementsWithCreditCardsToProcess));
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // The designer container is only disposed when it was created and disposal is
            // explicit.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.paymentAgreementList = new Rallato.Controls.Welvavel.WelvavelControl();
            this.bufferColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.RemoveColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.PatientNameColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.CardColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.ExpirationColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.DueDateColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.PaymentAmountColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.AmountPastDueColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.PaymentDueColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.StatusColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.ResponseMessageColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.statusText = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.processButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.paymentAgreementList)).BeginInit();
            this.SuspendLayout();
            // 
            // paymentAgreementList
            // 
            this.paymentAgreementList.AllColumns.Add(this.bufferColumn);
            this.paymentAgreementList.AllColumns.Add(this.RemoveColumn);
            this.paymentAgreementList.AllColumns.Add(this.PatientNameColumn);
            this.paymentAgreementList.AllColumns.Add(this.CardColumn);
            this.paymentAgreementList.AllColumns.Add(this.ExpirationColumn);
            this.paymentAgreementList.AllColumns.Add(this.DueDateColumn);
            this.paymentAgreementList.AllColumns.Add(this.PaymentAmountColumn);
            this.paymentAgreementList.AllColumns.Add(this.AmountPastDueColumn);
            this.paymentAgreementList.AllColumns.Add(this.PaymentDueColumn);
            this.paymentAgreementList.AllColumns.Add(this.StatusColumn);
            this.paymentAgreementList.AllColumns.Add(this.ResponseMessageColumn);
            this.paymentAgreementList.AlternateRowBackColor = System.Drawing.SystemColors.ControlLight;
            this.paymentAgreementList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.paymentAgreementList.CellEditEnterChangesRows = true;
            this.paymentAgreementList.CheckBoxes = false;
            this.paymentAgreementList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.bufferColumn,
            this.RemoveColumn,
            this.PatientNameColumn,
            this.CardColumn,
            this.ExpirationColumn,
            this.DueDateColumn,
            this.PaymentAmountColumn,
            this.AmountPastDueColumn,
            this.PaymentDueColumn});
            this.paymentAgreementList.Cursor = System.Windows.Forms.Cursors.Default;
            this.paymentAgreementList.FullRowSelect = true;
            this.paymentAgreementList.GrandTotalTextDefault = null;
            this.paymentAgreementList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.paymentAgreementList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.paymentAgreementList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.paymentAgreementList.Location = new System.Drawing.Point(12, 49);
            this.paymentAgreementList.MultiRowSelect = true;
            this.paymentAgreementList.Name = "paymentAgreementList";
            this.paymentAgreementList.ShowGroups = false;
            this.paymentAgreementList.Size = new System.Drawing.Size(893, 311);
            this.paymentAgreementList.SubTotalTextDefault = null;
            this.paymentAgreementList.TabIndex = 0;
            this.paymentAgreementList.TileSize = new System.Drawing.Size(0, 0);
            this.paymentAgreementList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.paymentAgreementList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.paymentAgreementList.UseAlternatingBackColors = true;
            this.paymentAgreementList.UseCellFormatEvents = true;
            this.paymentAgreementList.View = System.Windows.Forms.View.Details;
            this.paymentAgreementList.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.paymentAgreementList_FormatCell);
            this.paymentAgreementList.CellToolTipShowing += CellToolTipShowing;
            // 
            // bufferColumn
            // 
            this.bufferColumn.MinimumWidth = 0;
            this.bufferColumn.Width = 0;
            // 
            // RemoveColumn
            // 
            this.RemoveColumn.ButtonSizing = Rallato.Controls.Welvavel.OLVColumn.ButtonSizingMode.Custom;
            this.RemoveColumn.MinimumWidth = 25;
            this.RemoveColumn.MaximumWidth = 25;
            this.RemoveColumn.Text = "";
            this.RemoveColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.RemoveColumn.Width = 25;
            // 
            // PatientNameColumn
            // 
            this.PatientNameColumn.AspectName = "Name_LFM";
            this.PatientNameColumn.MinimumWidth = 100;
            this.PatientNameColumn.Text = "Guarantor";
            this.PatientNameColumn.UseInitialLetterForGroup = true;
            this.PatientNameColumn.Width = 150;
            // 
            // CardColumn
            // 
            this.CardColumn.AspectName = "LastFour";
            this.CardColumn.AspectToStringFormat = "";
            this.CardColumn.MinimumWidth = 20;
            this.CardColumn.Text = "Card";
            this.CardColumn.Width = 120;
            // 
            // ExpirationColumn
            // 
            this.ExpirationColumn.AspectName = "Expiration";
            this.ExpirationColumn.AspectToStringFormat = "{0:MM/yyyy}";
            this.ExpirationColumn.MinimumWidth = 3;
            this.ExpirationColumn.Text = "Expiration";
            this.ExpirationColumn.Width = 80;
            // 
            // DueDateColumn
            // 
            this.DueDateColumn.MinimumWidth = 3;
            this.DueDateColumn.Text = "Due Date";
            this.DueDateColumn.Width = 80;
            // 
            // PaymentAmountColumn
            // 
            this.PaymentAmountColumn.AspectName = "PaymentAmount";
            this.PaymentAmountColumn.AspectToStringFormat = "{0:F2}";
            this.PaymentAmountColumn.MinimumWidth = 3;
            this.PaymentAmountColumn.Text = "Payment Amount";
            this.PaymentAmountColumn.TextAlign = HorizontalAlignment.Right;
            this.PaymentAmountColumn.Width = 100;
            // 
            // AmountPastDueColumn
            // 
            this.AmountPastDueColumn.AspectName = "AmountPastDue";
            this.AmountPastDueColumn.AspectToStringFormat = "{0:F2}";
            this.AmountPastDueColumn.MinimumWidth = 3;
            this.AmountPastDueColumn.Text = "Amount Past Due";
            this.AmountPastDueColumn.TextAlign = HorizontalAlignment.Right;
            this.AmountPastDueColumn.Width = 100;
            // 
            // PaymentDueColumn
            // 
            this.PaymentDueColumn.AspectName = nameof(PaymentAgreementToProcess.AmountToCharge);
            this.PaymentDueColumn.AspectToStringFormat = "{0:F2}";
            this.PaymentDueColumn.MinimumWidth = 3;
            this.PaymentDueColumn.Text = "Amount to Charge";
            this.PaymentDueColumn.TextAlign = HorizontalAlignment.Right;
            this.PaymentDueColumn.Width = 100;
            // 
            // StatusColumn
            // 
            this.StatusColumn.DisplayIndex = 9;
            this.StatusColumn.IsVisible = false;
            this.StatusColumn.MinimumWidth = 3;
            this.StatusColumn.Text = "Status";
            this.StatusColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ResponseMessageColumn
            // 
            this.ResponseMessageColumn.DisplayIndex = 10;
            this.ResponseMessageColumn.FillsFreeSpace = true;
            this.ResponseMessageColumn.IsVisible = false;
            this.ResponseMessageColumn.MinimumWidth = 3;
            this.ResponseMessageColumn.Text = "Response Message";
            this.ResponseMessageColumn.Width = 239;
            // 
            // statusText
            // 
            this.statusText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusText.Location = new System.Drawing.Point(7, 9);
            this.statusText.Name = "statusText";
            this.statusText.Size = new System.Drawing.Size(898, 37);
            this.statusText.TabIndex = 1;
            this.statusText.Text = "Credit card payments to be processed";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(830, 369);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 29);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // processButton
            // 
            this.processButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.processButton.Location = new System.Drawing.Point(749, 369);
            this.processButton.Name = "processButton";
            this.processButton.Size = new System.Drawing.Size(75, 29);
            this.processButton.TabIndex = 3;
            this.processButton.Text = "Process";
            this.processButton.UseVisualStyleBackColor = true;
            this.processButton.Click += new System.EventHandler(this.processButton_Click);
            // 
            // PaymentAgreementsWithCreditCardsToProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 407);
            this.Controls.Add(this.processButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.statusText);
            this.Controls.Add(this.paymentAgreementList);
            this.Name = "PaymentAgreementsWithCreditCardsToProcess";
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Process Due Amounts";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PaymentAgreementsWithCreditCardsToProcess_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.paymentAgreementList)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
