/*
 * Windows Forms dialog that acts as the view for applying a tax or discount. Through the explicit
 * ITaxDiscountView members, a handler reads and sets control state and subscribes to view events
 * that the control handlers re-raise. Enum wording values pick resource strings for the caption,
 * help text, column header and unselected-definition warning. Warnings are shown through error
 * providers, and each warning's visibility is read back by comparing the provider's current text
 * with the expected message. Pressing OK asks subscribers whether a credit-balance warning
 * applies, asks the user to confirm, then raises Save; user settings are applied on load and
 * written only when the dialog closes with OK.
 */
namespace Rallato.AccountAPI.TaxDiscounts.Views
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Rallato.AccountAPI.Payments.Views;
	using Rallato.AccountAPI.Properties;
	using Rallato.Common.Finance;
	using Rallato.Common.MVPCore;
	using Rallato.Common.MVPCore.Forms;
	using Rallato.Controls.Core.Misc;
	using Rallato.Controls.Core.Text;
	using Rallato.Controls.Welvavel;
	using Rallato.POAssist.Account;
	using Rallato.SettingsEngine;
	using static System.ComponentModel.DesignerSerializationVisibility;

	public class TaxDiscountForm : FormView, ITaxDiscountView, ISettingEngineAware
	{
		#region Member Variables

		/// <summary>
		/// These hold the last wording set through the public properties. The constructor applies
		/// Ledger wording to the controls directly without assigning them, so the getters return
		/// the enum's default value until a setter runs.
		/// </summary>
		private TaxDiscountViewWording _title;
		private TaxDiscountViewWording _helpMessage;
		private TaxDiscountViewWording _definitionColumnText;
		private TaxDiscountViewWording _unselectedDefinitionWarning;

		/// <summary>
		/// Recomputed by SetCurrentZeroAmountWarningText every time IsZeroAmountWarningVisible is
		/// set.
		/// </summary>
		private string _currentZeroAmountWarningText;
		/// <summary>
		/// Assigned in the constructor and replaced whenever UnselectedDefinitionWarning is set.
		/// IsUnselectedDefinitionWarningVisible uses it both to show the warning and to detect that
		/// it is shown.
		/// </summary>
		private string _unselectedDefinitionWarningText;

		/// <summary>
		/// Backing delegates for the explicitly implemented events. The control handlers invoke
		/// them with null-conditional calls, so a raise with no subscriber does nothing.
		/// </summary>
		private event ViewActionRequestEventHandler _showCreditBalanceWarningRequest;
		private event ViewEventHandler _definitionChanged;
		private event ViewEventHandler _calculateForOptionChanged;
		private event ViewEventHandler _allocationChanged;
		private event ViewEventHandler _proceduresDateChanged;
		private event ViewEventHandler _save;

		#endregion

		#region Constructor

		public TaxDiscountForm()
		{
			this.InitializeComponent();

			// Initial wording is Ledger. The SetUnselectedDefinitionWarning call also gives
			// _unselectedDefinitionWarningText a value before any warning property uses it.
			this.SetHelpMessage(TaxDiscountViewWording.Ledger);
			this.SetTitle(TaxDiscountViewWording.Ledger);
			this.SetUnselectedDefinitionWarning(TaxDiscountViewWording.Ledger);
			this.SetDefinitionHeader(TaxDiscountViewWording.Ledger);
			
			// The Definitions setter calls Sort, which orders rows by this description column.
			_definitionsList.PrimarySortColumn = _typeDefinitionColumn;

			// The procedures date can be edited only while "Procedures Dated" is checked. Checking
			// "Selected Procedures" unchecks it, which disables the picker.
			_proceduresDateTimePicker.DataBindings.Add("Enabled", _proceduresDatedRadioButton, "Checked");
		}

		#endregion

		#region ITaxDiscountView

		/// <summary>
		/// The accessors route subscriptions to private delegates, so these events are reachable
		/// only through the interface.
		/// </summary>
		event ViewActionRequestEventHandler ITaxDiscountView.ShowCreditBalanceWarningRequest
		{
			add { _showCreditBalanceWarningRequest += value; }
			remove { _showCreditBalanceWarningRequest -= value; }
		}

		event ViewEventHandler ITaxDiscountView.ProceduresDateChanged
		{
			add { _proceduresDateChanged += value; }
			remove { _proceduresDateChanged -= value; }
		}

		event ViewEventHandler ITaxDiscountView.Save
		{
			add { _save += value; }
			remove { _save -= value; }
		}

		event ViewEventHandler ITaxDiscountView.DefinitionChanged
		{
			add { _definitionChanged += value; }
			remove { _definitionChanged -= value; }
		}

		event ViewEventHandler ITaxDiscountView.AllocationChanged
		{
			add { _allocationChanged += value; }
			remove { _allocationChanged -= value; }
		}

		event ViewEventHandler ITaxDiscountView.CalculateForOptionChanged
		{
			add { _calculateForOptionChanged += value; }
			remove { _calculateForOptionChanged -= value; }
		}

		#endregion

		#region Editor Properties

		/// <summary>
		/// Browsable(false) and Hidden serialization keep these properties out of the designer grid
		/// and out of generated code, so they are set only at run time.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public DateTime Date
		{
			get { return _mainDateTimePicker.Value; }
			set { _mainDateTimePicker.Value = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public DateTime ProceduresDate
		{
			get { return _proceduresDateTimePicker.Value; }
			set { _proceduresDateTimePicker.Value = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public string Note
		{
			get { return _noteTextEditor.Text; }
			set { _noteTextEditor.Text = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public ISplitAllocationSelectionView SplitAllocationSelectionView => _splitAllocationSelectionControl;

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public IEnumerable<ITaxDiscountDefinition> Definitions
		{
			// The cast uses as, so if the list's objects are not an
			// IEnumerable<ITaxDiscountDefinition>, the getter returns null instead of throwing.
			get { return _definitionsList.Objects as IEnumerable<ITaxDiscountDefinition>; } 
			set
			{
				_definitionsList.Objects = value;
				_definitionsList.Sort();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public ITaxDiscountDefinition SelectedDefinition
		{
			get { return _definitionsList.SelectedObject as ITaxDiscountDefinition; }
			set { _definitionsList.SelectedObject = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public TaxDiscountCalculateForOption CalculateForOption
		{
			get
			{
				// Only the procedures-dated button is checked here. Any other state, including
				// neither button checked, reads as SelectedProcedures.
				return _proceduresDatedRadioButton.Checked
						? TaxDiscountCalculateForOption.ProceduresOnDate
						: TaxDiscountCalculateForOption.SelectedProcedures;
			}
			// Changing a radio's Checked state from code raises CheckedChanged, so setting this
			// property also fires CalculateForOptionChanged.
			set { this.SetCalculateForOption(value); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool IsNotesExpanded
		{
			get { return _noteTextEditor.IsExpaneded; }
			set { _noteTextEditor.IsExpaneded = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool IsUnselectedDefinitionWarningVisible
		{
			// The warning counts as visible only if the provider's text for the search bar equals
			// the current message. If the wording changes while the warning is shown, the old text
			// no longer matches and this returns false.
			get { return _unselectedDefinitionWarningText.Equals(_definitionsErrorProvider.GetError(_typesSearchBar)); }
			set
			{
				// The padding is applied before every SetError call. Hiding the warning passes an
				// empty string, which clears the icon.
				_definitionsErrorProvider.SetIconPadding(_typesSearchBar, 5);
				_definitionsErrorProvider.SetError(_typesSearchBar, value ? _unselectedDefinitionWarningText : string.Empty);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool IsProceduresDatedWarningVisible
		{
			// Same pattern as the definitions warning, but compared against a single fixed
			// resource message.
			get { return Resources.TaxDiscountDialogProceduresDatedWarningMessage.Equals(_proceduresDatedErrorProvider.GetError(_proceduresDatedRadioButton)); }
			set
			{
				_proceduresDatedErrorProvider.SetError(_proceduresDatedRadioButton, value ? Resources.TaxDiscountDialogProceduresDatedWarningMessage : string.Empty);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool IsSelectedProceduresWarningVisible
		{
			get { return Resources.TaxDiscountDialogSelectedProceduresWarningMessage.Equals(_selectedProceduresErrorProvider.GetError(_selectedProceduresRadioButton)); }
			set
			{
				_selectedProceduresErrorProvider.SetError(_selectedProceduresRadioButton, value ? Resources.TaxDiscountDialogSelectedProceduresWarningMessage : string.Empty);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool IsZeroAmountWarningVisible
		{
			// The comparison uses the text computed at the last set, so the result reflects the
			// definition and option that were current at that time.
			get { return _currentZeroAmountWarningText.Equals(_zeroAmountErrorProvider.GetError(_okButton)); }
			set
			{
				// The text is recomputed before the error is set, even when hiding, so a shown
				// warning matches the current definition and calculate-for option.
				SetCurrentZeroAmountWarningText();
				_zeroAmountErrorProvider.SetError(_okButton, value ? _currentZeroAmountWarningText : string.Empty);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool CanSave
		{
			get { return _okButton.Enabled; }
			set { _okButton.Enabled = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool CanChangeCalculateForOption
		{
			// Disabling the group box disables both radio buttons and the procedures date picker
			// inside it.
			get { return _calculateForGroupBox.Enabled; }
			set { _calculateForGroupBox.Enabled = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool CanChangeAllocationOption
		{
			get { return _splitAllocationSelectionControl.Enabled; }
			set { _splitAllocationSelectionControl.Enabled = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public bool IsSelectedProceduresOptionAvaliable
		{
			// Disabling this button leaves the procedures-dated option usable.
			get { return _selectedProceduresRadioButton.Enabled; }
			set { _selectedProceduresRadioButton.Enabled = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public TaxDiscountViewWording Title
		{
			// A value other than Ledger or TreatmentPlanner is stored, but the caption stays
			// unchanged.
			get { return _title; }
			set
			{
				_title = value;
				this.SetTitle(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public TaxDiscountViewWording HelpMessage
		{
			get { return _helpMessage; }
			set
			{
				_helpMessage = value;
				this.SetHelpMessage(_helpMessage);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(Hidden)]
		public TaxDiscountViewWording DefinitionsHeaderText
		{
			get { return _definitionColumnText; }
			set
			{
				_definitionColumnText = value;
				this.SetDefinitionHeader(_definitionColumnText);
			}
		}

		/// <summary>
		/// Setting this only swaps the stored text. A warning already on screen keeps its old
		/// message until IsUnselectedDefinitionWarningVisible is set again.
		/// </summary>
		public TaxDiscountViewWording UnselectedDefinitionWarning
		{
			get { return _unselectedDefinitionWarning; }
			set
			{
				_unselectedDefinitionWarning = value;
				this.SetUnselectedDefinitionWarning(_unselectedDefinitionWarning);
			}
		}

		#endregion

		#region ISettingEngineAware

		/// <summary>
		/// Packs this form's info into a new SettingsArray for the settings engine.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			var settings = new SettingsArray();
			settings.AddFormInfo(this, true, false);
			return settings;
		}

		/// <summary>
		/// Applies the form info stored in settings back onto this form.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
		}

		#endregion

		#region Windows Events

		/// <summary>
		/// The base handler runs first. Settings are written only after an OK close, so Cancel
		/// leaves stored settings unchanged.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			if (this.DialogResult == DialogResult.OK)
			{
				SettingsEngine.GenerateSettingFile(this, nameof(TaxDiscountForm), ESettingFileType.User);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The settings are applied after base OnLoad, so stored values override the designer
			// layout.
			SettingsEngine.ApplySettingFile(this, nameof(TaxDiscountForm), ESettingFileType.User);
		}

		#endregion

		#region Control Events

		/// <summary>
		/// Wired only to the procedures-dated button. Both radios share a group box, so that button
		/// changes state on every switch, and each switch raises the event once.
		/// </summary>
		private void OnCalculateForOptionCheckedChanged(object sender, EventArgs e)
		{
			_calculateForOptionChanged?.Invoke(this, ViewEventArgs.Empty);
		}

		private void OnTypeItemSelectionChanged(object sender, EventArgs e)
		{
			_definitionChanged?.Invoke(this, ViewEventArgs.Empty);
		}

		/// <summary>
		/// The order is credit-balance request, then confirmation, then save. The OK button's
		/// DialogResult closes the form after this handler unless DialogResult is reset to None.
		/// </summary>
		private void OnOkButtonClick(object sender, EventArgs args)
		{
			// The warning box appears only if CanProceed is true after all subscribers have run.
			var showCreditBalanceEventArgs = new ViewActionRequestEventArgs(null);

			_showCreditBalanceWarningRequest?.Invoke(this, showCreditBalanceEventArgs);

			if (showCreditBalanceEventArgs.CanProceed)
			{
				if (MessageBox.Show(Resources.TransactionCreditBalanceMessage,
									Resources.RallatoMessageTitle,
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Warning) == DialogResult.No)
				{
					// Resetting to None cancels the close triggered by OK, so the dialog stays
					// open and nothing is saved.
					DialogResult = DialogResult.None;
					return;
				}
			}

			try
			{
				// Subscribers perform the save. Exceptions other than the two caught types
				// propagate out of the click handler.
				_save?.Invoke(this, ViewEventArgs.Empty);
			}
			catch (LedgerTransactionException exception)
			{
				MessageBox.Show(exception.Message, Resources.RallatoMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (InvalidOperationException e)
			{
				// Unlike the ledger exception, this path resets DialogResult, so the dialog stays
				// open.
				MessageBox.Show("Error on apply Tax/Discount:" + Environment.NewLine + e.Message, Resources.RallatoMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
			}
		}

		private void OnAllocationDataChanged(object sender, EventArgs e)
		{
			_allocationChanged?.Invoke(this, ViewEventArgs.Empty);
		}

		/// <summary>
		/// Forwards the picker's ValueChangeCommitted event as ProceduresDateChanged.
		/// </summary>
		private void OnProceduresDateChangeCommitted(object sender, EventArgs e)
		{
			_proceduresDateChanged?.Invoke(this, ViewEventArgs.Empty);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Any other enum value leaves both radio buttons as they were.
		/// </summary>
		private void SetCalculateForOption(TaxDiscountCalculateForOption value)
		{
			switch (value) {
				case TaxDiscountCalculateForOption.ProceduresOnDate:
					_proceduresDatedRadioButton.Checked = true;
					break;
				case TaxDiscountCalculateForOption.SelectedProcedures:
					_selectedProceduresRadioButton.Checked = true;
					break;
			}
		}

		private void SetTitle(TaxDiscountViewWording title)
		{
			switch (title) {
				case TaxDiscountViewWording.Ledger:
					this.Text = Resources.TaxDiscountDialogTitleLedger;
					break;
				case TaxDiscountViewWording.TreatmentPlanner:
					this.Text = Resources.TaxDiscountDialogTitleTreatmentPlanner;
					break;
			}
		}

		/// <summary>
		/// Each known wording maps to one resource string. Other values leave the label's text
		/// unchanged.
		/// </summary>
		private void SetHelpMessage(TaxDiscountViewWording message)
		{
			switch (message) {
				case TaxDiscountViewWording.Ledger:
					_helpTextLabel.Text = Resources.TaxDiscountDialogLedgerHelpMessage;
					break;
				case TaxDiscountViewWording.TreatmentPlanner:
					_helpTextLabel.Text = Resources.TaxDiscountDialogTreatmentPlannerHelpMessage;
					break;
			}
		}

		private void SetDefinitionHeader(TaxDiscountViewWording message)
		{
			switch (message) {
				case TaxDiscountViewWording.Ledger:
					_typeDefinitionColumn.Text = Resources.TaxDiscountLedgerDefinitionHeader;
					break;
				case TaxDiscountViewWording.TreatmentPlanner:
					_typeDefinitionColumn.Text = Resources.TaxDiscountTxPlannerDefinitionHeader;
					break;
			}
		}

		/// <summary>
		/// Only the stored text changes here. The error provider is not refreshed.
		/// </summary>
		private void SetUnselectedDefinitionWarning(TaxDiscountViewWording message)
		{
			switch (message) {
				case TaxDiscountViewWording.Ledger:
					_unselectedDefinitionWarningText = Resources.TaxDiscountDialogUnselectedDefinitionWarningMessage;
					break;
				case TaxDiscountViewWording.TreatmentPlanner:
					_unselectedDefinitionWarningText = Resources.TaxDiscountDialogUnselectedDefinitionTxPlannerWarningMessage;
					break;
			}
		}

		/// <summary>
		/// Rounding takes priority, then the calculate-for option, then the fee schedule. Example:
		/// a non-rounded definition with UseFeeSchedule false under ProceduresOnDate gives the
		/// dated no-fee message. With no selection, both ?. checks compare null to true and fail,
		/// so SelectedProcedures gives the selected no-fee message.
		/// </summary>
		private void SetCurrentZeroAmountWarningText()
		{
			if (SelectedDefinition?.IsRounded == true) {
				_currentZeroAmountWarningText = Resources.TaxDiscountDialogZeroAmountRoundingMessage;
				return;
			}

			if (CalculateForOption == TaxDiscountCalculateForOption.ProceduresOnDate) {
				_currentZeroAmountWarningText = SelectedDefinition?.UseFeeSchedule == true
													? Resources.TaxDiscountDialogZeroAmountDatedFeeWarningMessage
													: Resources.TaxDiscountDialogZeroAmountDatedNoFeeWarningMessage;
				return;
			}

			_currentZeroAmountWarningText = SelectedDefinition?.UseFeeSchedule == true
												? Resources.TaxDiscountDialogZeroAmountSelectedFeeWarningMessage
												: Resources.TaxDiscountDialogZeroAmountSelectedNoFeeWarningMessage;
		}
		#endregion

		#region Designer

		/// <summary>
		/// components owns the four error providers, which Dispose releases.
		/// </summary>
		private IContainer components;
		private WelvavelControl _definitionsList;
		private TableLayoutPanel _mainTableLayoutPanel;
		private Panel _adjustmentTypesPanel;
		private SearchBar _typesSearchBar;
		private ExpandableRichTextEditor _noteTextEditor;
		private Label _helpTextLabel;
		private Panel _buttonPanel;
		private Button _cancelButton;
		private Button _okButton;
		private Panel _calculateForPanel;
		private RadioButton _selectedProceduresRadioButton;
		private RadioButton _proceduresDatedRadioButton;
		private SplitAllocationSelectionControl _splitAllocationSelectionControl;
		private GroupBox _calculateForGroupBox;
		private OLVColumn _typeDefinitionColumn;
		private RallatoErrorProvider _definitionsErrorProvider;
		private Label _dateLabel;
		private Rallato.Controls.DateTimePicker _mainDateTimePicker;
		private RallatoErrorProvider _selectedProceduresErrorProvider;
		private RallatoErrorProvider _proceduresDatedErrorProvider;
		private Rallato.Controls.DateTimePicker _proceduresDateTimePicker;
		private RallatoErrorProvider _zeroAmountErrorProvider;

		/// <summary>
		/// Disposes the components container when disposing; the base class then disposes the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the calculate-for panel and the definitions panel in the top row, with the note
		/// and button panel spanning both columns. It wires the control events to the handlers
		/// above, gives OK a DialogResult of OK, makes Cancel the CancelButton, and attaches the
		/// zero-amount warning to the OK button.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			var cellEditKeyEngine = new CellEditKeyEngine();
			var resources = new ComponentResourceManager(typeof(TaxDiscountForm));
			this._definitionsList = new WelvavelControl();
			this._typeDefinitionColumn = new OLVColumn();
			this._mainTableLayoutPanel = new TableLayoutPanel();
			this._adjustmentTypesPanel = new Panel();
			this._typesSearchBar = new SearchBar();
			this._noteTextEditor = new ExpandableRichTextEditor();
			this._calculateForPanel = new Panel();
			this._dateLabel = new Label();
			this._mainDateTimePicker = new Rallato.Controls.DateTimePicker();
			this._calculateForGroupBox = new GroupBox();
			this._proceduresDateTimePicker = new Rallato.Controls.DateTimePicker();
			this._proceduresDatedRadioButton = new RadioButton();
			this._selectedProceduresRadioButton = new RadioButton();
			this._splitAllocationSelectionControl = new SplitAllocationSelectionControl();
			this._buttonPanel = new Panel();
			this._helpTextLabel = new Label();
			this._cancelButton = new Button();
			this._okButton = new Button();
			this._definitionsErrorProvider = new RallatoErrorProvider(this.components);
			this._selectedProceduresErrorProvider = new RallatoErrorProvider(this.components);
			this._proceduresDatedErrorProvider = new RallatoErrorProvider(this.components);
			this._zeroAmountErrorProvider = new RallatoErrorProvider(this.components);
			((ISupportInitialize)this._definitionsList).BeginInit();
			this._mainTableLayoutPanel.SuspendLayout();
			this._adjustmentTypesPanel.SuspendLayout();
			this._calculateForPanel.SuspendLayout();
			this._calculateForGroupBox.SuspendLayout();
			this._buttonPanel.SuspendLayout();
			((ISupportInitialize)this._definitionsErrorProvider).BeginInit();
			((ISupportInitialize)this._selectedProceduresErrorProvider).BeginInit();
			((ISupportInitialize)this._proceduresDatedErrorProvider).BeginInit();
			((ISupportInitialize)this._zeroAmountErrorProvider).BeginInit();
			this.SuspendLayout();
			// 
			// _definitionsList
			// 
			this._definitionsList.AllColumns.Add(this._typeDefinitionColumn);
			this._definitionsList.AlternateRowBackColor = Color.FromArgb(238, 248, 249);
			this._definitionsList.CellEditEnterChangesRows = true;
			this._definitionsList.CellEditKeyEngine = cellEditKeyEngine;
			this._definitionsList.CheckBoxes = false;
			this._definitionsList.Columns.AddRange(new ColumnHeader[] { this._typeDefinitionColumn });
			this._definitionsList.FocusedItem = null;
			this._definitionsList.FullRowSelect = true;
			this._definitionsList.GrandTotalTextDefault = null;
			this._definitionsList.HeaderStyle = ColumnHeaderStyle.Clickable;
			this._definitionsList.HighlightBackgroundColor = SystemColors.Highlight;
			this._definitionsList.HighlightForegroundColor = SystemColors.HighlightText;
			this._definitionsList.HighlightSelectedItemWhenDisabled = true;
			this._definitionsList.Location = new Point(3, 33);
			this._definitionsList.Margin = new Padding(0);
			this._definitionsList.MultiRowSelect = false;
			this._definitionsList.Name = "_definitionsList";
			this._definitionsList.RowHeight = -1;
			this._definitionsList.ShowCommandMenuOnRightClick = true;
			this._definitionsList.ShowGroups = false;
			this._definitionsList.Size = new Size(254, 162);
			this._definitionsList.SubTotalTextDefault = null;
			this._definitionsList.TabIndex = 1;
			this._definitionsList.TileSize = new Size(0, 0);
			this._definitionsList.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
			this._definitionsList.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
			this._definitionsList.UseAlternatingBackColors = true;
			this._definitionsList.UseCellFormatEvents = true;
			this._definitionsList.View = System.Windows.Forms.View.Details;
			this._definitionsList.SelectionChanged += new EventHandler(this.OnTypeItemSelectionChanged);
			// 
			// _typeDefinitionColumn
			// 
			this._typeDefinitionColumn.AspectName = "Description";
			this._typeDefinitionColumn.FillsFreeSpace = true;
			this._typeDefinitionColumn.Groupable = false;
			this._typeDefinitionColumn.IsEditable = false;
			this._typeDefinitionColumn.MinimumWidth = 3;
			this._typeDefinitionColumn.Text = "Tax / Discount Type";
			this._typeDefinitionColumn.Width = 250;
			// 
			// _mainTableLayoutPanel
			// 
			this._mainTableLayoutPanel.AutoSize = true;
			this._mainTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._mainTableLayoutPanel.ColumnCount = 2;
			this._mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._mainTableLayoutPanel.Controls.Add(this._adjustmentTypesPanel, 1, 0);
			this._mainTableLayoutPanel.Controls.Add(this._noteTextEditor, 0, 1);
			this._mainTableLayoutPanel.Controls.Add(this._calculateForPanel, 0, 0);
			this._mainTableLayoutPanel.Controls.Add(this._buttonPanel, 0, 2);
			this._mainTableLayoutPanel.Dock = DockStyle.Fill;
			this._mainTableLayoutPanel.Location = new Point(0, 0);
			this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
			this._mainTableLayoutPanel.RowCount = 3;
			this._mainTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._mainTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._mainTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this._mainTableLayoutPanel.Size = new Size(574, 402);
			this._mainTableLayoutPanel.TabIndex = 1;
			// 
			// _adjustmentTypesPanel
			// 
			this._adjustmentTypesPanel.AutoSize = true;
			this._adjustmentTypesPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._adjustmentTypesPanel.Controls.Add(this._typesSearchBar);
			this._adjustmentTypesPanel.Controls.Add(this._definitionsList);
			this._adjustmentTypesPanel.Dock = DockStyle.Fill;
			this._adjustmentTypesPanel.Location = new Point(306, 11);
			this._adjustmentTypesPanel.Margin = new Padding(0, 11, 11, 0);
			this._adjustmentTypesPanel.Name = "_adjustmentTypesPanel";
			this._adjustmentTypesPanel.Size = new Size(257, 195);
			this._adjustmentTypesPanel.TabIndex = 1;
			// 
			// _typesSearchBar
			// 
			this._typesSearchBar.BoundControl = this._definitionsList;
			this._typesSearchBar.ClearSelectionOnSearch = false;
			this._typesSearchBar.Location = new Point(3, 7);
			this._typesSearchBar.Name = "_typesSearchBar";
			this._typesSearchBar.Size = new Size(140, 20);
			this._typesSearchBar.TabIndex = 0;
			// 
			// _noteTextEditor
			// 
			this._noteTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._mainTableLayoutPanel.SetColumnSpan(this._noteTextEditor, 2);
			this._noteTextEditor.LabelText = " &Note";
			this._noteTextEditor.Location = new Point(11, 209);
			this._noteTextEditor.Margin = new Padding(11, 3, 11, 3);
			this._noteTextEditor.Name = "_noteTextEditor";
			this._noteTextEditor.ShowCopyBtn = true;
			this._noteTextEditor.ShowCutBtn = true;
			this._noteTextEditor.ShowPasteBtn = true;
			this._noteTextEditor.Size = new Size(552, 150);
			this._noteTextEditor.TabIndex = 2;
			this._noteTextEditor.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _calculateForPanel
			// 
			this._calculateForPanel.AutoSize = true;
			this._calculateForPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._calculateForPanel.Controls.Add(this._dateLabel);
			this._calculateForPanel.Controls.Add(this._mainDateTimePicker);
			this._calculateForPanel.Controls.Add(this._calculateForGroupBox);
			this._calculateForPanel.Controls.Add(this._splitAllocationSelectionControl);
			this._calculateForPanel.Dock = DockStyle.Fill;
			this._calculateForPanel.Location = new Point(11, 11);
			this._calculateForPanel.Margin = new Padding(11, 11, 0, 0);
			this._calculateForPanel.Name = "_calculateForPanel";
			this._calculateForPanel.Size = new Size(295, 195);
			this._calculateForPanel.TabIndex = 0;
			// 
			// _dateLabel
			// 
			this._dateLabel.AutoSize = true;
			this._dateLabel.Location = new Point(52, 9);
			this._dateLabel.Margin = new Padding(8, 0, 0, 3);
			this._dateLabel.Name = "_dateLabel";
			this._dateLabel.Size = new Size(33, 13);
			this._dateLabel.TabIndex = 0;
			this._dateLabel.Text = "&Date:";
			this._dateLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _mainDateTimePicker
			// 
			this._mainDateTimePicker.CustomFormat = "";
			this._mainDateTimePicker.Format = DateTimePickerFormat.Short;
			this._mainDateTimePicker.Location = new Point(87, 7);
			this._mainDateTimePicker.MaxDate = new DateTime(2070, 12, 31, 0, 0, 0, 0);
			this._mainDateTimePicker.MinDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			this._mainDateTimePicker.Name = "_mainDateTimePicker";
			this._mainDateTimePicker.Size = new Size(101, 20);
			this._mainDateTimePicker.TabIndex = 1;
			this._mainDateTimePicker.Value = new DateTime(2018, 11, 22, 0, 0, 0, 0);
			// 
			// _calculateForGroupBox
			// 
			this._calculateForGroupBox.Controls.Add(this._proceduresDateTimePicker);
			this._calculateForGroupBox.Controls.Add(this._proceduresDatedRadioButton);
			this._calculateForGroupBox.Controls.Add(this._selectedProceduresRadioButton);
			this._calculateForGroupBox.Location = new Point(9, 36);
			this._calculateForGroupBox.Name = "_calculateForGroupBox";
			this._calculateForGroupBox.Size = new Size(268, 76);
			this._calculateForGroupBox.TabIndex = 2;
			this._calculateForGroupBox.TabStop = false;
			this._calculateForGroupBox.Text = "Calculate for:";
			// 
			// _proceduresDateTimePicker
			// 
			this._proceduresDateTimePicker.Format = DateTimePickerFormat.Short;
			this._proceduresDateTimePicker.Location = new Point(163, 22);
			this._proceduresDateTimePicker.MaxDate = new DateTime(2070, 12, 31, 0, 0, 0, 0);
			this._proceduresDateTimePicker.MinDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			this._proceduresDateTimePicker.Name = "_proceduresDateTimePicker";
			this._proceduresDateTimePicker.Size = new Size(96, 20);
			this._proceduresDateTimePicker.TabIndex = 3;
			this._proceduresDateTimePicker.ValueChangeCommitted += new EventHandler(this.OnProceduresDateChangeCommitted);
			// 
			// _proceduresDatedRadioButton
			// 
			this._proceduresDatedRadioButton.AutoSize = true;
			this._proceduresDatedRadioButton.Checked = true;
			this._proceduresDatedRadioButton.Location = new Point(18, 23);
			this._proceduresDatedRadioButton.Name = "_proceduresDatedRadioButton";
			this._proceduresDatedRadioButton.Size = new Size(111, 17);
			this._proceduresDatedRadioButton.TabIndex = 0;
			this._proceduresDatedRadioButton.TabStop = true;
			this._proceduresDatedRadioButton.Text = "P&rocedures Dated";
			this._proceduresDatedRadioButton.UseVisualStyleBackColor = true;
			this._proceduresDatedRadioButton.CheckedChanged += new EventHandler(this.OnCalculateForOptionCheckedChanged);
			// 
			// _selectedProceduresRadioButton
			// 
			this._selectedProceduresRadioButton.AutoSize = true;
			this._selectedProceduresRadioButton.Location = new Point(18, 47);
			this._selectedProceduresRadioButton.Name = "_selectedProceduresRadioButton";
			this._selectedProceduresRadioButton.Size = new Size(124, 17);
			this._selectedProceduresRadioButton.TabIndex = 2;
			this._selectedProceduresRadioButton.Text = "S&elected Procedures";
			this._selectedProceduresRadioButton.UseVisualStyleBackColor = true;
			// 
			// _splitAllocationSelectionControl
			// 
			this._splitAllocationSelectionControl.DialogType = TransactionDialogType.TaxDiscount;
			this._splitAllocationSelectionControl.Location = new Point(10, 114);
			this._splitAllocationSelectionControl.Name = "_splitAllocationSelectionControl";
			this._splitAllocationSelectionControl.Size = new Size(261, 62);
			this._splitAllocationSelectionControl.TabIndex = 3;
			this._splitAllocationSelectionControl.AllocationDataChanged += new EventHandler(this.OnAllocationDataChanged);
			// 
			// _buttonPanel
			// 
			this._buttonPanel.AutoSize = true;
			this._buttonPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._mainTableLayoutPanel.SetColumnSpan(this._buttonPanel, 2);
			this._buttonPanel.Controls.Add(this._helpTextLabel);
			this._buttonPanel.Controls.Add(this._cancelButton);
			this._buttonPanel.Controls.Add(this._okButton);
			this._buttonPanel.Dock = DockStyle.Fill;
			this._buttonPanel.Location = new Point(11, 362);
			this._buttonPanel.Margin = new Padding(11, 0, 11, 0);
			this._buttonPanel.Name = "_buttonPanel";
			this._buttonPanel.Size = new Size(552, 40);
			this._buttonPanel.TabIndex = 5;
			// 
			// _helpTextLabel
			// 
			this._helpTextLabel.AutoSize = true;
			this._helpTextLabel.Dock = DockStyle.Left;
			this._helpTextLabel.Location = new Point(0, 0);
			this._helpTextLabel.MaximumSize = new Size(380, 100);
			this._helpTextLabel.Name = "_helpTextLabel";
			this._helpTextLabel.Padding = new Padding(0, 3, 0, 0);
			this._helpTextLabel.Size = new Size(59, 16);
			this._helpTextLabel.TabIndex = 3;
			this._helpTextLabel.Text = "<help text>";
			this._helpTextLabel.TextAlign = ContentAlignment.MiddleLeft;
			this._helpTextLabel.UseMnemonic = false;
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._cancelButton.DialogResult = DialogResult.Cancel;
			this._cancelButton.Location = new Point(477, 6);
			this._cancelButton.Margin = new Padding(0, 0, 0, 11);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new Size(75, 23);
			this._cancelButton.TabIndex = 1;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _okButton
			// 
			this._okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._okButton.DialogResult = DialogResult.OK;
			this._okButton.Location = new Point(397, 6);
			this._okButton.Margin = new Padding(0, 0, 0, 11);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new Size(75, 23);
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new EventHandler(this.OnOkButtonClick);
			// 
			// _definitionsErrorProvider
			// 
			this._definitionsErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this._definitionsErrorProvider.ContainerControl = this;
			this._definitionsErrorProvider.Icon = (Icon)resources.GetObject("_definitionsErrorProvider.Icon");
			// 
			// _selectedProceduresErrorProvider
			// 
			this._selectedProceduresErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this._selectedProceduresErrorProvider.ContainerControl = this;
			this._selectedProceduresErrorProvider.Icon = (Icon)resources.GetObject("_selectedProceduresErrorProvider.Icon");
			// 
			// _proceduresDatedErrorProvider
			// 
			this._proceduresDatedErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this._proceduresDatedErrorProvider.ContainerControl = this;
			this._proceduresDatedErrorProvider.Icon = (Icon)resources.GetObject("_proceduresDatedErrorProvider.Icon");
			// 
			// _zeroAmountErrorProvider
			// 
			this._zeroAmountErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this._zeroAmountErrorProvider.ContainerControl = this;
			this._zeroAmountErrorProvider.Icon = (Icon)resources.GetObject("_zeroAmountErrorProvider.Icon");
			this._zeroAmountErrorProvider.RightToLeft = true;
			// 
			// TaxDiscountForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new Size(574, 402);
			this.ControlBox = false;
			this.Controls.Add(this._mainTableLayoutPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximumSize = new Size(590, 450);
			this.Name = "TaxDiscountForm";
			this.ShowInTaskbar = false;
			this.Text = "<Title>";
			((ISupportInitialize)this._definitionsList).EndInit();
			this._mainTableLayoutPanel.ResumeLayout(false);
			this._mainTableLayoutPanel.PerformLayout();
			this._adjustmentTypesPanel.ResumeLayout(false);
			this._calculateForPanel.ResumeLayout(false);
			this._calculateForPanel.PerformLayout();
			this._calculateForGroupBox.ResumeLayout(false);
			this._calculateForGroupBox.PerformLayout();
			this._buttonPanel.ResumeLayout(false);
			this._buttonPanel.PerformLayout();
			((ISupportInitialize)this._definitionsErrorProvider).EndInit();
			((ISupportInitialize)this._selectedProceduresErrorProvider).EndInit();
			((ISupportInitialize)this._proceduresDatedErrorProvider).EndInit();
			((ISupportInitialize)this._zeroAmountErrorProvider).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
