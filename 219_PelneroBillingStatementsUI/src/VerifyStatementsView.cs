/*
 * Shows the billing statements waiting to be sent and lets the user pick, per row, whether each
 * goes by mail, email or text. The user can also edit a guarantor's email, birth date and mobile
 * phone in place, preview the formatted statement, and then send or cancel. Bind connects controls
 * to VerifyStatementsViewModel: some values are copied once, the rest are live bindings that
 * update on property change. Load restores saved layout, syncs send types and header checkboxes,
 * then selects the first row. FormClosed writes the layout back under the same "VerifyStatements"
 * name. The guarantorConsentCheckboxViewModel field is created when a consent editor opens and
 * read when that edit is validated.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.VerifyStatements;
using Rallato.Common.Security;
using Rallato.Controls.Welvavel;
using Rallato.Shared.Legacy;
using Rallato.SettingsEngine;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnero.BillingStatements.UI
{
    public partial class VerifyStatementsView : BaseView<VerifyStatementsViewModel>, IVerifyStatementsView, ISettingEngineAware
    {
        public VerifyStatementsView()
        {
            // Only the designer layout is built here; nothing in the constructor reads ViewModel,
            // whose members every Bind step depends on.
            InitializeComponent();
        }

        /// <summary>
        /// The title, the button tooltips and the Text column tooltip are copied from the view
        /// model once, so later changes to those properties do not reach the screen. Every
        /// CreateBinding call is a live binding with OnPropertyChanged.
        /// BindBillingStatementsListControl attaches the grid's rows, checkbox putters and edit
        /// handlers.
        /// </summary>
        protected override void Bind()
        {
            // A one-time copy: the caption does not follow later changes to ViewModel.Title.
            BindTitleControl();
            BindBillingStatementsListControl();
            BindQuickBillUserControl();
            BindToSendCount();
            BindSendButton();
            BindWebBrowserText();
            BindGuarantorNotesLabel();
            BindGuarantorAccountAndBillingNoteTextAndDate();
            SetButtonToolTips();
            BindEditButtonEnabled();
            BindManageQbUsersButton();
            BindWarningText();
            BindErrorText();
            BindPreviewButtonImages();
            BindTextColumnToolTip();
        }

        private void BindTextColumnToolTip()
        {
            // The designer gives columnText no tooltip text, so this is its only source, and it is
            // read once.
            this.columnText.ToolTipText = ViewModel.TextColumnToolTipText;
        }

        private void BindPreviewButtonImages()
        {
            // The preview buttons' images follow the view model. The click handlers only set
            // MailPreviewSelected, and the on/off look comes back through these bindings.
            CreateBinding(buttonMailPreview.DataBindings, nameof(Button.Image), ViewModel, nameof(VerifyStatementsViewModel.MailPreviewButtonImage), true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(buttonEmailPreview.DataBindings, nameof(Button.Image), ViewModel, nameof(VerifyStatementsViewModel.EmailPreviewButtonImage), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindWarningText()
        {
            // labelWarning and labelError sit at almost the same spot in the bottom panel, so
            // these visibility flags decide which one the user sees.
            CreateBinding(labelWarning.DataBindings, nameof(Label.Text), ViewModel, nameof(VerifyStatementsViewModel.WarningText), true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(labelWarning.DataBindings, nameof(Label.Visible), ViewModel, nameof(VerifyStatementsViewModel.ShowWarningLabel), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindErrorText()
        {
            // Only visibility is bound, so the error label always keeps the text set in the
            // designer.
            CreateBinding(labelError.DataBindings, nameof(Label.Visible), ViewModel, nameof(VerifyStatementsViewModel.ShowErrorLabel), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindManageQbUsersButton()
        {
            CreateBinding(buttonManageQbAccounts.DataBindings, nameof(Button.Image), ViewModel, nameof(VerifyStatementsViewModel.ManageQBUsersButtonImage), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindEditButtonEnabled()
        {
            // buttonEditNotes_Click also returns early when more than one row is selected, so this
            // flag is not the only guard.
            CreateBinding(buttonEditNotes.DataBindings, nameof(Button.Enabled), ViewModel, nameof(VerifyStatementsViewModel.EditButtonEnabled), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void SetButtonToolTips()
        {
            // These tooltips are set from the view model once and are not refreshed later.
            this.toolTipMain.SetToolTip(this.buttonLedger, ViewModel.LaunchLedgerToolTipText);
            this.toolTipMain.SetToolTip(this.buttonCollapseNotes, ViewModel.HideGuarantorNotesPanelToolTipText);
            this.toolTipMain.SetToolTip(this.buttonCollapsePreviewPanel, ViewModel.HidePreviewPanelToolTipText);
            this.toolTipMain.SetToolTip(this.buttonManageQbAccounts, ViewModel.ManageQbAccountsToolTipText);
            this.toolTipMain.SetToolTip(this.buttonMailPreview, ViewModel.MailPreviewToolTipText);
            this.toolTipMain.SetToolTip(this.buttonEmailPreview, ViewModel.EmailPreviewToolTipText);
        }

        private void BindGuarantorAccountAndBillingNoteTextAndDate()
        {
            // The note boxes are RichTextBoxes, and nameof(TextBox.Text) is just the string
            // "Text", which matches their property too. The designer makes them read-only, so in
            // practice values only flow from the view model to the controls.
            CreateBinding(textBoxAccountNote.DataBindings, nameof(TextBox.Text), ViewModel, nameof(VerifyStatementsViewModel.AccountNoteText), true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(textBoxBillingStatementNote.DataBindings, nameof(TextBox.Text), ViewModel, nameof(VerifyStatementsViewModel.BillingStatementNoteText), true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(textBoxPrintUntil.DataBindings, nameof(TextBox.Text), ViewModel, nameof(VerifyStatementsViewModel.BillingStatementNoteDate), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindGuarantorNotesLabel()
        {
            CreateBinding(groupBoxNotes.DataBindings, nameof(groupBoxNotes.Text), ViewModel, nameof(VerifyStatementsViewModel.GroupBoxNotesLabel), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindWebBrowserText()
        {
            // The preview pane shows whatever the view model's FormattedStatement holds. The
            // preview buttons and the account-switch refresh change it by calling
            // GetFormattedStatement.
            CreateBinding(webBrowser.DataBindings, nameof(webBrowser.DocumentText),
                ViewModel, nameof(VerifyStatementsViewModel.FormattedStatement), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindToSendCount()
        {
            // Replaces the designer caption "Statements to be sent" with the view model's label.
            CreateBinding(groupBoxStatements.DataBindings, nameof(GroupBox.Text), ViewModel, nameof(VerifyStatementsViewModel.GroupBoxStatementsLabel),
                true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindSendButton()
        {
            // buttonSend is also the form's AcceptButton and has DialogResult OK, so this binding
            // controls whether Enter can send as well as clicks.
            CreateBinding(buttonSend.DataBindings, nameof(Button.Enabled), ViewModel, nameof(VerifyStatementsViewModel.SendEnabled),
                true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindTitleControl()
        {
            Text = ViewModel.Title;
        }

        private void BindQuickBillUserControl()
        {
            // The list items must expose Name and Id properties. SelectedValue is bound to the
            // view model's Id, not to the item object.
            comboBoxQuickBillUser.DataSource = ViewModel.QuickBillUsers;
            comboBoxQuickBillUser.DisplayMember = "Name";
            comboBoxQuickBillUser.ValueMember = "Id";
            CreateBinding(comboBoxQuickBillUser.DataBindings, nameof(comboBoxQuickBillUser.SelectedValue),
              ViewModel, nameof(VerifyStatementsViewModel.SelectedQuickBillUserId), true, DataSourceUpdateMode.OnPropertyChanged);

            // The combo box is disabled unless the view model reports multiple users.
            CreateBinding(comboBoxQuickBillUser.DataBindings, nameof(comboBoxQuickBillUser.Enabled),
              ViewModel, nameof(VerifyStatementsViewModel.MultipleUsersEnabled), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Order matters here. ConfigureGrid assigns the row objects before the column delegates
        /// and header images are set, and the edit handlers are attached last.
        /// </summary>
        private void BindBillingStatementsListControl()
        {
            ConfigureGrid();
            ConfigureCheckboxes();

            // Clicking a cell checkbox sends the new bool to the view model instead of writing the
            // row property directly. The view model may then adjust other flags. The headers are
            // recomputed afterwards so the header box reflects all rows.
            columnEmail.AspectPutter = (rowObject, value) =>
            {
                ViewModel.SetSendElectronically((VerifyBillingStatement)rowObject, (bool)value);
                SetColumnHeaderCheckStates();
            };
            columnMail.AspectPutter = (rowObject, value) =>
            {
                ViewModel.SetSendByMail((VerifyBillingStatement)rowObject, (bool)value);
                SetColumnHeaderCheckStates();
            };
            columnText.AspectPutter = (rowObject, value) =>
            {
                ViewModel.SetSendByText((VerifyBillingStatement)rowObject, (bool)value);
                SetColumnHeaderCheckStates();
            };
            // The birth date putter turns the editor's value into a MM/dd/yyyy string before
            // storing it on the row.
            columnBirthdate.AspectPutter = this.BirthdateAspectPutter();
            // The cell value must be an Address. When Line2 is blank or whitespace it is left out
            // together with its space. For example, Line1 "L1", blank Line2, City "C", State "S",
            // Zip "Z" gives "L1, C, S Z".
            columnAddress.AspectToStringConverter = value =>
            {
                var address = (Address)value;
                var line2 = (string.IsNullOrWhiteSpace(address.Line2)) ? string.Empty : " " + address.Line2;
                return address.Line1 + line2 + ", " + address.City + ", " + address.State + " " + address.Zip;
            };
            // "pencil" is a key of imageListColumnHeaders. It marks the only three columns that
            // HandleCellEditStarting lets the user edit.
            columnEmailAddress.HeaderImageKey = "pencil";
            columnBirthdate.HeaderImageKey = "pencil";
            columnMobilePhone.HeaderImageKey = "pencil";

            SetupCellEditing();
        }

        private void ConfigureCheckboxes()
        {
            // One renderer instance is shared by all three delivery columns.
            BaseRenderer renderer = new BaseRenderer();

            columnEmail.Renderer = renderer;
            // Returning an empty string hides the true/false text, so only the checkbox is drawn.
            columnEmail.AspectToStringConverter = rowObject => { return string.Empty; };

            columnMail.Renderer = renderer;
            columnMail.AspectToStringConverter = rowObject => { return string.Empty; };

            columnText.Renderer = renderer;
            columnText.AspectToStringConverter = rowObject => { return string.Empty; };
        }

        private void ConfigureGrid()
        {
            // The grid shows the view model's list directly. Rows the control treats as disabled
            // are drawn in IndianRed.
            welvavelControlStatements.Objects = ViewModel.BillingStatements;
            welvavelControlStatements.PrimarySortColumn = columnName;
            welvavelControlStatements.DisabledItemStyle = new SimpleItemStyle { ForeColor = Color.IndianRed };
            // Subscribed here rather than in the designer, so header checkbox clicks go through
            // the custom filtered check/uncheck logic.
            welvavelControlStatements.HeaderCheckBoxChanging += WelvavelControlStatements_HeaderCheckBoxChanging;
            AddColorToHeader();
        }

        private void AddColorToHeader()
        {
            // Gives the header a fixed dark blue theme with white text in its normal, hot and
            // pressed states.
            welvavelControlStatements.HeaderFormatStyle = new HeaderFormatStyle
            {
                Normal = new HeaderStateStyle { BackColor = Color.FromArgb(27, 54, 104), ForeColor = Color.White },
                Hot = new HeaderStateStyle { BackColor = Color.FromArgb(37, 74, 141), ForeColor = Color.White },
                Pressed = new HeaderStateStyle { BackColor = Color.FromArgb(42, 84, 255), ForeColor = Color.White }
            };
        }

        private void WelvavelControlStatements_HeaderCheckBoxChanging(object sender, HeaderCheckBoxChangingEventArgs e)
        {
            // The previous cursor is saved and put back after every filtered row has been updated.
            Cursor cursor = Cursor;
            Cursor = Cursors.WaitCursor;
            HeaderCheckBoxOnlyChecksOrUnchecksFilteredObjects(e);
            Cursor = cursor;
        }

        /// <summary>
        /// Only FilteredObjects change, so rows hidden by the search bar keep their flags. Each row
        /// goes through the view model setter and is redrawn. The header value set directly is then
        /// replaced by SetColumnHeaderCheckStates, which recomputes all three headers from the view
        /// model. With no filtered rows the loop does nothing, and SelectFirstRow clears the
        /// selection if the grid is empty.
        /// </summary>
        private void HeaderCheckBoxOnlyChecksOrUnchecksFilteredObjects(HeaderCheckBoxChangingEventArgs e)
        {
            foreach (object model in welvavelControlStatements.FilteredObjects)
            {
                if (e.Column == columnEmail)
                {
                    ViewModel.SetSendElectronically((VerifyBillingStatement)model, e.NewCheckState == CheckState.Checked);
                    welvavelControlStatements.RefreshObject(model);
                    e.Column.HeaderCheckState = (ViewModel.EStatementsEnabled) ? e.NewCheckState : CheckState.Unchecked;
                    SetColumnHeaderCheckStates();
                }
                else if (e.Column == columnMail)
                {
                    ViewModel.SetSendByMail((VerifyBillingStatement)model, e.NewCheckState == CheckState.Checked);
                    welvavelControlStatements.RefreshObject(model);
                    e.Column.HeaderCheckState = (ViewModel.MailedStatementsEnabled) ? e.NewCheckState : CheckState.Unchecked;
                    SetColumnHeaderCheckStates();
                }
                else if (e.Column == columnText)
                {
                    ViewModel.SetSendByText((VerifyBillingStatement)model, e.NewCheckState == CheckState.Checked);
                    welvavelControlStatements.RefreshObject(model);
                    e.Column.HeaderCheckState = (ViewModel.TextStatementsEnabled) ? e.NewCheckState : CheckState.Unchecked;
                    SetColumnHeaderCheckStates();
                }
            }
            // A header click can leave no focused row, so the first row is selected to keep the
            // preview filled.
            if (welvavelControlStatements.FocusedItem == null)
            {
                SelectFirstRow();
            }
            ShowFocusedItem();
            // Cancelling stops the control from applying its own check-all to every object. The
            // rows and header states have already been set above.
            e.Cancel = true;
        }

        protected void CreateBinding(ControlBindingsCollection bindings, string propertyName,
            object dataSource, string dataMember, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode)
        {
            // Every binding in this view is created through BindingHelper with the same arguments.
            BindingHelper.CreateBinding(bindings, propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode);
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // The form itself is the command parameter. Because buttonSend has DialogResult OK, a
            // modal form closes after this handler returns.
            ViewModel.SendCommand.Execute(this);
        }

        private void VerifyStatementsView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DialogResult is Cancel for the Cancel button, for Escape (the CancelButton) and for
            // closing a modal form from the title bar, so all of these run CancelCommand. Closing
            // after Send does not.
            if (base.DialogResult == DialogResult.Cancel)
            {
                ViewModel.CancelCommand.Execute(this);
            }
        }

        public SettingsArray GetSaveSettings()
        {
            // The keys "Splitter", "CollapsedButton" and "CollapsedNotesButton" must match those
            // read in ApplySavedSettings.
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, true);
            settings.AddItem("Splitter", splitContainer.SplitterDistance);
            settings.AddItem("CollapsedButton", splitContainer.Panel2Collapsed);
            // The notes state is taken from the measured row height, not the row style, so a row
            // collapsed to zero is saved as collapsed.
            settings.AddItem("CollapsedNotesButton", tableLayoutPanelLeft.GetRowHeights()[1] == 0);
            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
            // Restores the splitter and preview collapse first, then resets the toggle button
            // image so it matches the restored panel.
            splitContainer.SplitterDistance = settings.GetItem<int>("Splitter");
            splitContainer.Panel2Collapsed = settings.GetItem<bool>("CollapsedButton");
            buttonCollapsePreviewPanel.Image = GetNewButtonImage(buttonCollapsePreviewPanel, !splitContainer.Panel2Collapsed);
            bool collapsed = settings.GetItem<bool>("CollapsedNotesButton");
            // NOTES_ROW_HEIGHT (240) equals the designer's absolute height for the notes row, so
            // expanding restores the original layout.
            tableLayoutPanelLeft.RowStyles[1].Height = (collapsed) ? 0 : NOTES_ROW_HEIGHT;
            buttonCollapseNotes.Image = GetNewButtonImage(buttonCollapseNotes, !collapsed);
        }

        private void VerifyStatementsView_Load(object sender, EventArgs e)
        {
            // If no saved settings could be applied, every row, filtered or not, is redrawn
            // instead.
            if (!SettingsEngine.ApplySettingFile(this, "VerifyStatements", ESettingFileType.Startup)) { RefreshObjects(); }

            // Send types are updated first because the header states and row checkbox redraw that
            // follow read those flags. SelectFirstRow then fills the preview and notes for row 0.
            ViewModel.UpdateStatementSendType();
            SetColumnHeaderCheckStates();
            RefreshRowCheckboxes();
            ViewModel.DelayedUpdateCount();
            SelectFirstRow();
            ShowAndHideColumns();
        }

        private void ShowAndHideColumns()
        {
            // Columns for available channels cannot be hidden by the user. Unavailable ones are
            // both invisible and hideable.
            columnEmail.Hideable = !ViewModel.EmailIsAvailable;
            columnMail.Hideable = !ViewModel.MailIsAvailable;
            columnText.Hideable = !ViewModel.TextIsAvailable;

            columnEmail.IsVisible = ViewModel.EmailIsAvailable;
            columnMail.IsVisible = ViewModel.MailIsAvailable;
            columnText.IsVisible = ViewModel.TextIsAvailable;
            // The IsVisible changes only take effect once the columns are rebuilt.
            welvavelControlStatements.RebuildColumns();
        }

        private void SetColumnHeaderCheckStates()
        {
            // A header is checked only when the view model says all rows are checked and the
            // channel is enabled. For example, every row set to email but EStatementsEnabled false
            // still gives Unchecked.
            columnEmail.HeaderCheckState = (ViewModel.EmailColumnHeaderCheckState && ViewModel.EStatementsEnabled) ?
                CheckState.Checked : CheckState.Unchecked;
            columnMail.HeaderCheckState = (ViewModel.MailColumnHeaderCheckState && ViewModel.MailedStatementsEnabled) ?
                CheckState.Checked : CheckState.Unchecked;
            columnText.HeaderCheckState = (ViewModel.TextColumnHeaderCheckState && ViewModel.TextStatementsEnabled) ?
                CheckState.Checked : CheckState.Unchecked;
        }

        private void SelectFirstRow()
        {
            // GetItem(0) is the first row in the current sort and filter order, not the first
            // element of the view model's list.
            if (welvavelControlStatements.GetItemCount() > 0)
            {
                welvavelControlStatements.SelectedObject = welvavelControlStatements.GetItem(0).RowObject;
            }
            else
            {
                // With no rows, the view model clears its selected statement instead of showing
                // one.
                ViewModel.ClearSelected();
            }
        }

        private void SetupCellEditing()
        {
            // The designer already sets UseCellFormatEvents. The start and validate handlers are
            // attached here, while CellEditFinishing is wired in the designer.
            welvavelControlStatements.UseCellFormatEvents = true;
            welvavelControlStatements.CellEditStarting += new CellEditEventHandler(this.HandleCellEditStarting);
            welvavelControlStatements.CellEditValidating += new CellEditEventHandler(this.CellEditValidating);
        }

        private void RefreshObjects()
        {
            // Walks Objects, meaning all rows, unlike RefreshRowCheckboxes, which walks only the
            // filtered rows.
            foreach (object model in welvavelControlStatements.Objects)
            {
                welvavelControlStatements.RefreshObject(model);
            }
        }

        private AspectPutterDelegate BirthdateAspectPutter()
        {
            return (rowObject, value) =>
            {
                // The editor value is parsed through its string form and stored as text. For
                // example, a date of 4 March 2020 becomes "03/04/2020". If parsing fails, the row
                // keeps its previous DateOfBirth.
                try { ((VerifyBillingStatement)rowObject).DateOfBirth = DateTime.Parse(value.ToString()).ToString("MM/dd/yyyy"); }
                catch { //Do nothing, datetime format exceptions. The user will see no value when they return to the list
                };
            };
        }

        private void HandleCellEditStarting(object sender, CellEditEventArgs e)
        {
            // Without the EditPatientInformation permission every edit is cancelled, including
            // those in the three pencil columns.
            if (Password.CheckRights(EPermission.EditPatientInformation))
            {
                if (e.Column == columnBirthdate)
                {
                    // IsEditing is set before the editor control is built and is cleared in
                    // welvavelControlStatements_CellEditFinishing.
                    ViewModel.IsEditing = true;
                    Control dateControl = this.DateTimeEditor(e);
                    e.Control = dateControl;
                }
                else if (e.Column == columnEmailAddress)
                {
                    ViewModel.IsEditing = true;
                    Control textBox = this.ShowEmailAddressEntryBox(e);
                    e.Control = textBox;
                }
                else if (e.Column == columnMobilePhone)
                {
                    ViewModel.IsEditing = true;
                    Control view = this.ShowGuarantorConsentCheckBox(e);
                    e.Control = view;
                }
                else//user cant edit any other value
                {
                    // Any other column is refused here, even if the designer left it editable.
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void CellEditValidating(object sender, CellEditEventArgs e)
        {
            try
            {
                // Any exception in this block, such as a null NewValue or a failed cast, cancels
                // the edit through the catch below.
                VerifyBillingStatement verifyBillingStatement = (VerifyBillingStatement)e.RowObject;
                string newValue = e.NewValue.ToString();

                // An invalid email or birth date does not match its branch and falls through to
                // the final else, which cancels the edit.
                if (e.Column == columnEmailAddress && ViewModel.IsValidEmail(newValue))
                {
                    e.Cancel = false;
                }
                else if (e.Column == columnBirthdate && ViewModel.IsValidDate(newValue))
                {
                    e.Cancel = false;
                }
                else if (e.Column == columnMobilePhone)
                {
                    // The editor type is compared exactly. A plain TextBox means a number is being
                    // typed and must pass IsValidPhoneNumber. The consent view means the consent
                    // choice is being confirmed.
                    if (e.Control.GetType() == typeof(TextBox) && ViewModel.IsValidPhoneNumber(newValue))
                    {
                        // The row-level IsEditing flag is separate from ViewModel.IsEditing.
                        // SetConsentDecorator sets it when a mobile number has no consent.
                        verifyBillingStatement.IsEditing = false;
                        e.Cancel = false;
                    }
                    else if (e.Control.GetType() == typeof(GuarantorConsentCheckboxView))
                    {
                        // Reads the view model that ShowGuarantorConsentCheckBox created for this
                        // same edit.
                        ViewModel.SetGuarantorConsent(verifyBillingStatement, guarantorConsentCheckboxViewModel.GaveConsent);
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void welvavelControlStatements_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // Clears the flag that HandleCellEditStarting set before building any of the three
            // editors.
            ViewModel.IsEditing = false;
        }

        private TextBox ShowEmailAddressEntryBox(CellEditEventArgs e)
        {
            // Turns off the control's own temporary text box so the editor built here is the one
            // used.
            welvavelControlStatements.UseTempTextBoxForCellEditting = false;
            TextBox textBox = new TextBox();
            Rectangle r = new Rectangle();
            r.Height = e.CellBounds.Height;
            r.Width = e.CellBounds.Width;
            r.X = e.CellBounds.X;
            r.Y = e.CellBounds.Y;
            textBox.Bounds = r;
            textBox.Text = e.Value.ToString();
            // The box covers the cell exactly, starts with the current value, and allows at most
            // 59 characters.
            textBox.MaxLength = 59;

            return textBox;
        }

        private Control ShowGuarantorConsentCheckBox(CellEditEventArgs e)
        {
            welvavelControlStatements.UseTempTextBoxForCellEditting = false;
            VerifyBillingStatement verifyStatement = (VerifyBillingStatement)e.RowObject;

            // A plain text box is offered when there is no number to consent for, or when consent
            // already exists. Otherwise a consent view opens instead.
            if (string.IsNullOrWhiteSpace(verifyStatement.MobilePhone) || verifyStatement.PhoneTextConsent)
            {
                TextBox textBox = new TextBox();
                Rectangle r = new Rectangle();
                r.Height = e.CellBounds.Height;
                r.Width = e.CellBounds.Width;
                r.X = e.CellBounds.X;
                r.Y = e.CellBounds.Y;
                textBox.Bounds = r;
                textBox.Text = e.Value.ToString();
                textBox.MaxLength = 59;
                return textBox;
            }

            // A new view model is created for each consent edit and kept in the field so
            // CellEditValidating can read GaveConsent.
            guarantorConsentCheckboxViewModel = new LaunchGuarantorConsentCheckboxDialogViewModel(this);

            int xPosition = GetXPositionToNotHideControl(e, CONSENT_CHECKBOX_VIEW_WIDTH);

            GuarantorConsentCheckboxView view = new GuarantorConsentCheckboxView(guarantorConsentCheckboxViewModel);
            Rectangle r2 = new Rectangle();
            // The view is fixed at 160 by 30 and placed just below the cell, starting at the
            // cell's bottom edge.
            r2.Height = CONSENT_CHECKBOX_VIEW_HEIGHT;
            r2.Width = CONSENT_CHECKBOX_VIEW_WIDTH;
            r2.X = xPosition;
            r2.Y = e.CellBounds.Y + e.CellBounds.Height;
            view.Bounds = r2;

            return view;
        }

        private int GetXPositionToNotHideControl(CellEditEventArgs e, int CheckboxViewWidth)
        {
            // Sums the widths of the first (DisplayIndex − 1) columns in display order and adds
            // the view width.
            int widthAfter = 0;
            for (int i = 0; i < columnMobilePhone.DisplayIndex - 1; i++)
            {
                widthAfter += welvavelControlStatements.ColumnsInDisplayOrder[i].Width;
            }
            int xPosition = e.CellBounds.X;
            // If that total is wider than the grid, the view is right-aligned to the cell. For
            // example, a cell at X 500 with width 90 and a view width of 160 gives 500 − 160 + 90
            // = 430, so both right edges meet at 590.
            if ((widthAfter + CheckboxViewWidth) > welvavelControlStatements.Width)
            {
                xPosition = e.CellBounds.X - CheckboxViewWidth + e.CellBounds.Width;
            }
            return xPosition;
        }

        private DateTimePicker DateTimeEditor(CellEditEventArgs e)
        {
            DateTimePicker myDateTimePicker = new DateTimePicker();
            myDateTimePicker.Format = DateTimePickerFormat.Short;
            Rectangle r = new Rectangle();
            r.Height = e.CellBounds.Height;
            // The picker is never narrower than 100. A 70-wide birthdate cell gets a 100-wide
            // picker.
            r.Width = Math.Max(100, e.CellBounds.Width);
            r.X = e.CellBounds.X;
            r.Y = e.CellBounds.Y;
            myDateTimePicker.Bounds = r;
            // MaxDate of today blocks future birth dates. An empty cell starts at today, and a
            // non-empty one is parsed from its string.
            myDateTimePicker.MaxDate = DateTime.Today;
            myDateTimePicker.Value = (string.IsNullOrEmpty(e.Value as string)) ? DateTime.Today : DateTime.Parse((string)e.Value);

            return myDateTimePicker;
        }

        private void VerifyStatementsView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Written under the same name and type that Load reads through ApplySettingFile.
            SettingsEngine.GenerateSettingFile(this, "VerifyStatements", ESettingFileType.Startup);
        }

        private void welvavelControlStatements_SelectionChanged(object sender, EventArgs e)
        {
            // When nothing is focused, the first row is selected. A multi-row selection clears the
            // shown statement, and a single selection shows the focused row.
            if (welvavelControlStatements.FocusedItem == null)
            {
                SelectFirstRow();
            }
            else
            {
                if (welvavelControlStatements.SelectedObjects.Count > 1)
                {
                    ViewModel.ClearSelected();
                }
                else
                {
                    ShowFocusedItem();
                }
            }
        }

        private void ShowFocusedItem()
        {
            // With at most one row selected, the selection is moved to the focused row, so
            // keyboard focus and selection agree before the view model is told which row to show.
            if (welvavelControlStatements.SelectedObjects.Count <= 1 && welvavelControlStatements.SelectedItem != welvavelControlStatements.FocusedItem)
            {
                welvavelControlStatements.SelectedItem = (OLVListItem)welvavelControlStatements.FocusedItem;
            }
            if (welvavelControlStatements.FocusedItem != null)
            {
                ViewModel.ShowSelected((VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.FocusedItem.Index));
            }
        }

        private void welvavelControlStatements_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            // The menu appears only when at least one row is selected.
            if (welvavelControlStatements.SelectedObjects.Count > 0)
            {
                this.contextMenuStrip.Show(this.welvavelControlStatements, e.Location);
            }
        }

        private void menuItemCheckedToBeEmailed_Click(object sender, EventArgs e)
        {
            SetSendElectronicallyForSelectedObjects(true);
        }

        private void menuItemUnCheckedToBeEmailed_Click(object sender, EventArgs e)
        {
            SetSendElectronicallyForSelectedObjects(false);
        }

        private void menuItemCheckedToBeMailed_Click(object sender, EventArgs e)
        {
            SetSendByMailForSelectedObjects(true);
            // The mail handlers also re-show the focused row through ShowSelected; the email and
            // text handlers do not.
            ViewModel.ShowSelected((VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.FocusedItem.Index));
        }

        private void menuItemUnCheckedToBeMailed_Click(object sender, EventArgs e)
        {
            SetSendByMailForSelectedObjects(false);
            ViewModel.ShowSelected((VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.FocusedItem.Index));
        }

        private void menuItemCheckedToBeSentByText_Click(object sender, EventArgs e)
        {
            SetSendByTextForSelectedObjects(true);
        }

        private void menuItemUnCheckedToBeSentByText_Click(object sender, EventArgs e)
        {
            SetSendByTextForSelectedObjects(false);
        }

        private void SetSendByMailForSelectedObjects(bool value)
        {
            // Uses SelectedObjects, so selected rows hidden by a filter are still changed. Headers
            // are recomputed once after the loop.
            foreach (object model in welvavelControlStatements.SelectedObjects)
            {
                ViewModel.SetSendByMail((VerifyBillingStatement)model, value);
                welvavelControlStatements.RefreshObject(model);
            }
            //Update Header checkbox
            SetColumnHeaderCheckStates();
        }

        private void SetSendElectronicallyForSelectedObjects(bool value)
        {
            foreach (object model in welvavelControlStatements.SelectedObjects)
            {
                ViewModel.SetSendElectronically((VerifyBillingStatement)model, value);
                welvavelControlStatements.RefreshObject(model);
            }
            //Update Header checkbox
            SetColumnHeaderCheckStates();
        }

        private void SetSendByTextForSelectedObjects(bool value)
        {
            // Without office consent, the whole text action is ignored, unmarking included.
            if (!ViewModel.OfficeConsent)
            {
                return;
            }
            foreach (object model in welvavelControlStatements.SelectedObjects)
            {
                ViewModel.SetSendByText((VerifyBillingStatement)model, value);
                welvavelControlStatements.RefreshObject(model);
            }
            //Update Header checkbox
            SetColumnHeaderCheckStates();
        }

        private void buttonCollapsePreviewPanel_Click(object sender, EventArgs e)
        {
            // The button image shows "On" while the preview panel is visible.
            splitContainer.Panel2Collapsed = !splitContainer.Panel2Collapsed;
            buttonCollapsePreviewPanel.Image = GetNewButtonImage(buttonCollapsePreviewPanel, !splitContainer.Panel2Collapsed);
            DeselectButton();
        }

        private void buttonCollapseNotes_Click(object sender, EventArgs e)
        {
            // Expand or collapse is decided from the measured row height, then the row is set to
            // 240 or 0.
            bool expand = tableLayoutPanelLeft.GetRowHeights()[1] == 0;
            tableLayoutPanelLeft.RowStyles[1].Height = (expand) ? NOTES_ROW_HEIGHT : 0;
            buttonCollapseNotes.Image = GetNewButtonImage(buttonCollapseNotes, expand);
            DeselectButton();
        }

        private Image GetNewButtonImage(Button button, bool buttonOn)
        {
            string resourceName;
            // Only the two collapse buttons have On/Off resources. Any other button keeps its
            // current image. For example, the notes button with buttonOn true loads
            // "qbGuarantorNotesOn".
            if (button == buttonCollapseNotes) resourceName = "qbGuarantorNotes";
            else if (button == buttonCollapsePreviewPanel) resourceName = "qbEStatementsPreview";
            else return button.Image;
            resourceName += buttonOn ? "On" : "Off";
            return (Image)UI.Properties.Resources.ResourceManager.GetObject(resourceName);
        }

        private void buttonEditNotes_Click(object sender, EventArgs e)
        {
            // Notes are edited for a single row only. The row comes from the focused item, not the
            // selection list.
            if (welvavelControlStatements.SelectedObjects.Count > 1)
            {
                return;
            }

            VerifyBillingStatement verifyBillingStatement = (VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.FocusedItem.Index);

            ViewModel.EditGuarantorNotes(verifyBillingStatement);
        }

        private void buttonLedger_Click(object sender, EventArgs e)
        {
            // Focus goes back to the grid before the checks, so it moves even when the ledger is
            // not opened.
            DeselectButton();
            if (welvavelControlStatements.SelectedObject == null || welvavelControlStatements.SelectedObjects.Count > 1 || welvavelControlStatements.FocusedItem == null)
            {
                return;
            }

            VerifyBillingStatement verifyBillingStatement = (VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.FocusedItem.Index);

            // The ledger opens for the row's PatientId, and only when exactly one row is selected
            // and one is focused.
            ViewModel.LaunchLedgerCommand.Execute(verifyBillingStatement.PatientId);
        }

        private void buttonManageQbAccounts_Click(object sender, EventArgs e)
        {
            DeselectButton();

            // Managing accounts can change the QuickBill account, so the focused row is refreshed
            // afterwards, or the selection cleared if nothing is focused.
            ViewModel.ManageAccountsCommand.Execute(this);

            VerifyBillingStatement verifyBillingStatement = (welvavelControlStatements.FocusedItem == null) ? null : (VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.FocusedItem.Index);

            RefreshAfterSwitchingQbAccount(verifyBillingStatement);
        }

        private void comboBoxQuickBillUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is refreshed while the user list is empty. Otherwise the grid's selected row
            // is reformatted for the newly chosen account.
            if (ViewModel.QuickBillUsers.Count > 0)
            {
                VerifyBillingStatement selectedStatement = (VerifyBillingStatement)welvavelControlStatements.GetObjectAt(welvavelControlStatements.SelectedIndex);
                RefreshAfterSwitchingQbAccount(selectedStatement);
            }
        }

        private void RefreshAfterSwitchingQbAccount(VerifyBillingStatement billingStatement)
        {
            if (billingStatement != null)
            {
                // The statement is reformatted first, then send types are updated, and the row
                // checkboxes and headers are redrawn from those updated flags.
                ViewModel.GetFormattedStatement(billingStatement);
                ViewModel.UpdateStatementSendType();
                RefreshRowCheckboxes();
                SetColumnHeaderCheckStates();
            }
            else
            {
                ViewModel.ClearSelected();
            }
        }

        private void RefreshRowCheckboxes()
        {
            // Redraws only the rows that pass the current filter, under a wait cursor.
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            foreach (object model in welvavelControlStatements.FilteredObjects)
            {
                welvavelControlStatements.RefreshObject(model);
            }
            this.Cursor = cursor;
        }

        private void welvavelControlStatements_FormatCell(object sender, FormatCellEventArgs e)
        {
            // Blank email, birth date and mobile cells get an "<Add>" decoration. A mobile number
            // without consent gets "<Consent>" instead, and a consented number gets no decoration.
            VerifyBillingStatement verifyBillingStatement = (VerifyBillingStatement)e.Model;

            if (e.Column == columnEmailAddress)
            {
                SetDecorator(e, verifyBillingStatement.Email);
            }

            if (e.Column == columnBirthdate)
            {
                SetDecorator(e, verifyBillingStatement.DateOfBirth);
            }

            if (e.Column == columnMobilePhone)
            {
                if (string.IsNullOrWhiteSpace(verifyBillingStatement.MobilePhone))
                {
                    SetDecorator(e, verifyBillingStatement.MobilePhone);
                }
                else if (!verifyBillingStatement.PhoneTextConsent)
                {
                    SetConsentDecorator(e, verifyBillingStatement.PhoneTextConsent);
                }
            }
        }

        private void SetConsentDecorator(FormatCellEventArgs e, bool consent)
        {
            // A mobile number without consent has its cell text blanked so only the "<Consent>"
            // decoration shows. The row is also marked as editing.
            TextDecoration addCell = new TextDecoration("<Consent>", 255);
            addCell.TextColor = Color.Gray;
            addCell.Font = new Font(this.Font.Name, 9);
            VerifyBillingStatement verifyBillingStatement = (VerifyBillingStatement)e.Model;

            if (!consent)
            {
                addCell.Alignment = ContentAlignment.MiddleLeft;
                e.SubItem.Decoration = addCell;
                verifyBillingStatement.IsEditing = true;
                e.SubItem.Text = string.Empty;
            }
            else
            {
                verifyBillingStatement.IsEditing = false;
            }
        }

        private void SetDecorator(FormatCellEventArgs e, string value)
        {
            // The "<Add>" decoration is attached only when the value is null, empty or whitespace.
            TextDecoration addCell = new TextDecoration("<Add>", 255);

            addCell.TextColor = Color.Gray;
            addCell.Font = new Font(this.Font.Name, 9);
            if (string.IsNullOrWhiteSpace(value))
            {
                addCell.Alignment = ContentAlignment.MiddleLeft;
                e.SubItem.Decoration = addCell;
            }
        }

        private void welvavelControlStatements_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            if (e.Column == columnEmail)
            {
                // The flag is true when the row's value is null, not when the row is set to send.
                // Only then is the column tooltip replaced.
                bool sendElectronically = ((VerifyBillingStatement)e.Model).SendElectronically == null;
                if (sendElectronically)
                {
                    e.Text = ViewModel.EmailSelectedToolTip;
                }
            }
            if (e.Column == columnMail)
            {
                bool sendByMail = ((VerifyBillingStatement)e.Model).SendByMail == null;
                if (sendByMail)
                {
                    e.Text = ViewModel.MailSelectedToolTip;
                }
            }
            if (e.Column == columnText)
            {
                bool sendByText = ((VerifyBillingStatement)e.Model).SendByText == null;
                // The text tooltip is also replaced only when office consent is given.
                if (sendByText && ViewModel.OfficeConsent)
                {
                    e.Text = ViewModel.TextSelectedToolTip;
                }
            }
        }

        private void buttonMailPreview_Click(object sender, EventArgs e)
        {
            // Switches the preview type and regenerates the grid's selected row. The button images
            // then update through their bindings.
            ViewModel.MailPreviewSelected = true;
            ViewModel.GetFormattedStatement((VerifyBillingStatement)this.welvavelControlStatements.GetObjectAt(this.welvavelControlStatements.SelectedIndex));
            DeselectButton();
        }

        private void buttonEmailPreview_Click(object sender, EventArgs e)
        {
            ViewModel.MailPreviewSelected = false;
            ViewModel.GetFormattedStatement((VerifyBillingStatement)this.welvavelControlStatements.GetObjectAt(this.welvavelControlStatements.SelectedIndex));
            DeselectButton();
        }

        private void DeselectButton()
        {
            // Moves keyboard focus back to the grid after a toolbar or preview button click.
            welvavelControlStatements.Select();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            DeselectButton();
            ViewModel.HelpCommand.Execute(this);
        }

        private void addTextConsentButton_Click(object sender, EventArgs e)
        {
            // The form is passed as the command parameter.
            ViewModel.AddTextConsentCommand.Execute(this);
        }
    }
}
