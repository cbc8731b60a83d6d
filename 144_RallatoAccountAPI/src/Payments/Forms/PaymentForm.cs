/*
 * Runs a modal WinForms dialog that edits one payment held in an IPaymentManager. On load it
 * copies the manager's date, amount, check and bank numbers, note and payment type into the
 * controls, and each control handler writes its value back to the manager. Buttons and fields are
 * shown or hidden through PaymentViewModel bindings set up in the constructor, while the posting
 * controls depend on whether the selected type is a DorroRix type, a PowerPay transaction, a
 * CareCredit type or a standard one. Split allocation goes through two presenters that share the
 * same manager, and the manager's SplitPaymentChangedEvent drives revalidation and the title until
 * the form closes. OK, Process Card, the saved-card menu and Process Manually each build a use
 * case and a controller around the manager and pass this form in as the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Presenters;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.AccountAPI.Payments.Views;
using Rallato.AccountAPI.PaymentAgreement.Business;
using Rallato.AccountAPI.Properties;
using CareCredit;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.Forms;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core.Misc;
using Rallato.Controls.Core.Text;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Core.Ui.WinForms;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Main;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms.Controls;
using Rallato.Controls;
using Rallato.Controls.Core.Panels;
using Rallato.POAssist.Account;
using Pelnero.Finance.Presentation;
using System.ComponentModel;
using System.Data;
using Pelnero.Common.Entities;
using IPaymentType = Brivino.Pos.Entities.IPaymentType;

namespace Rallato.AccountAPI.Payments.Forms
{
   /// <summary>
   /// Dialog for adding or editing one patient payment. It keeps the amount, date, payment type,
   /// check and bank numbers, note and allocation in the IPaymentManager, and posts through one of
   /// several controllers: standard, CareCredit, Pelnero Pay card, or saved-card token.
   /// </summary>
   public class PaymentForm : Form, ISettingEngineAware, IPaymentView
   {
      #region Fields

      /// <summary>
      /// GetLastError returns this value and resets it to zero.
      /// </summary>
      internal static int _lastError;
      /// <summary>
      /// The same name is used to apply user settings in OnLoad and to write them back in
      /// OnClosing, so both calls work on one settings file.
      /// </summary>
      const string SETTINGS_FILE_NAME = "Payment";
      /// <summary>
      /// Shared with both presenters and with every posting use case, so all of them see the same
      /// in-progress payment. It is assigned after Bind runs.
      /// </summary>
      private readonly IPaymentManager _manager;
      /// <summary>
      /// Wraps the same manager. SetPatientOrGuarantorForTitle and ProcessNewCreditCardPayment read
      /// the allocation type from it.
      /// </summary>
      private readonly ISplitAllocationSelectionData _splitAllocationSelectionData;
      /// <summary>
      /// Set to true by NoteTextBox_Leave when the note differs from _orgNoteText, and reset in
      /// OnLoad. Once set, nothing clears it again. ChangesOccurred reads it.
      /// </summary>
      private bool _noteChanged;
      /// <summary>
      /// Snapshot taken at construction. ApplyToPACheckBox_CheckedChanged compares against it to
      /// decide whether to show the history-payment warning.
      /// </summary>
      private bool _orginalyAppliedToPayAgree;
      /// <summary>
      /// The list last passed to the payment-type list. SelectPaymentType searches it by Id, so it
      /// must be replaced whenever the list's objects are replaced.
      /// </summary>
      private List<IPaymentType> _currentPaymentTypes;
      private PaymentViewModel _viewModel;
      private SplitPaymentPresenter _spitPaymentPresenter;
      private SplitAllocationSelectionPresenter _splitAllocationSelectionPresenter;
      /// <summary>
      /// Note text as it was at the end of OnLoad. It is the baseline for detecting note edits.
      /// </summary>
      private string _orgNoteText = string.Empty;
      /// <summary>
      /// The last date the user chose. SetDisplayAccessForStandardPayments and
      /// SetDisplayAccessForPowerPay restore it for new payments.
      /// </summary>
      private DateTime _previouslySelecteDateTime = DateTime.Today;
      
      /// <summary>
      /// False only while SetDateValueWithoutEvents is assigning the picker. This stops
      /// ApptDatePicker_ValueChanged from overwriting the remembered date.
      /// </summary>
      private bool _saveDate = true;

      private System.ComponentModel.IContainer components;
      private RallatoDateTimePicker _paymentDatePicker;
      private RallatoErrorProvider rallatoErrorProvider1;
      private TextBox _checkNumberEditBox;
      private Label _checkNumberLabel;
      private Label _bankNumberLabel;
      private MoneyControl _paymentAmountControl;
      private Label amountLabel;
      private Label dateLabel;
      private Button _btnCancel;
      private Button _btnOK;
      private SplitPaymentView _splitPaymentControl;
      private ExpandableRichTextEditor _noteTextBox;
      private CheckBox _applyToPACheckBox;
      private RallatoErrorProvider rallatoErrorProvider2;
      private SettingsButton _allocationTypeSettingButton;
      private WelvavelControl _paymentTypesListBox;
      private Label label6;
      private ToolTip toolTip1;
      private ProgressBar progressBar1;
      private Label label7;
      private SplitAllocationSelectionControl _splitAllocationControl;
      private DropDownButton _processCardBtn;
      private CheckBox _manualCCPaymentCKB;
      private ContextMenuStrip _settingsContextMenuStrip;
      private ToolStripMenuItem defaultSettingsMenuItem;
      private ToolStripMenuItem dorroRixMenuItem;
      private OLVColumn dorroRixTypeColumn;
      private ImageList creditCardImageList;
      private OLVColumn descriptionsPaymentTypesColumn;
      private OLVColumn creditCardColumn;
      private SearchBar paymentTypesSearchBar;
      private Button buttonVoid;
      private Label dorroRixOrderIdLbl;
      private TextBox dorroRixOrderIdTb;
      private Label ccDetailLbl;
      private ContextMenuStrip savedCardsContextMenuStrip;
      private ToolStripMenuItem defaultMenuItem;
      private Label CareCreditFinancingText;
      private Label _careCreditFinancingLabel;
      private TableLayoutPanel _mainLayoutPanel;
      private Panel panel1;
      private Button CareCreditProcessManualBtn;
      private Button printButton;
      private Button _deleteButton;
      private Button buttonRefund;
      private ExpanderPanel expanderPanel1;
      private Panel panel3;
      private TableLayoutPanel _bottomLayoutPanel;
      private TextBox ccDetailTb;
      private TextBox _bankNumberEditBox;
      private ErrorProvider rallatoErrorProvider3;
      private ErrorProvider rallatoErrorProvider4;
      private ToolStripMenuItem paymentAgreementSettingsToolStripMenuItem;

      #endregion

      #region Constructors

      /// <summary>
      /// The order matters here. Controls must exist before Bind adds bindings to them, and
      /// _viewModel and IsPowerPayPayment must be set before Bind reads them. Bind runs before
      /// _manager is assigned, so the Bind* methods may use only _viewModel.
      /// </summary>
      public PaymentForm(IPaymentManager manager, PaymentViewModel viewModel)
      {
          InitializeComponent();
          _viewModel = viewModel;
          // A nonzero transaction id is the same test that IsPowerPayTransaction uses later.
          _viewModel.IsPowerPayPayment = manager.PowerPayTransactionId != 0;
          Bind();

          _manager = manager;

          // The presenter gets the same manager instance, so split edits it makes are what the
          // posting use cases later read.
          _spitPaymentPresenter = new SplitPaymentPresenter(_splitPaymentControl, _manager);

          _orginalyAppliedToPayAgree = _manager.ApplyToPaymentAgreement;
           // Removed again in OnClosing, so the manager does not keep calling into a closed form.
           _manager.SplitPaymentChangedEvent += OnPaymentSpitValuesChanged;

           // One data object is shared by the presenter and by this form, so the allocation type
           // read for the title and for card transactions matches what the allocation control
           // shows.
           _splitAllocationSelectionData = new SplitAllocationSelectionData(_manager);
           _splitAllocationSelectionPresenter = new SplitAllocationSelectionPresenter(_splitAllocationControl,
                                                                                     _splitAllocationSelectionData);

           if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
           {
              // We need to manipulate the locations of controls on the Payment dialog.
              // "Check/Payment #" label is changed to "Cheque/Payment #" label.

              var originalWidth = _checkNumberLabel.Width;
              // The leading '&' turns the first letter of the label into a keyboard mnemonic, as
              // in the designer's text.
              _checkNumberLabel.Text = '&' + RegionSpecificStringGetter.GetCheckString() + "/Payment #:";
              // Moves the label left by as much as its width grew, so its right edge stays next to
              // the edit box. For example, if the width grows from 97 to 103, X moves from 6 to 0.
              _checkNumberLabel.Location = new Point(
                  _checkNumberLabel.Location.X - (_checkNumberLabel.Width - originalWidth),
                  _checkNumberLabel.Location.Y);
           }
      }
      /// <summary>
      /// Each Bind* method adds a formatting-enabled binding that updates on PropertyChanged, so
      /// view-model changes show up at once. The two methods that move buttons read the view model
      /// only once, here.
      /// </summary>
      private void Bind()
      {
         BindVoidButton();
         BindCheckNumber();
         BindBankNumber();
         BindOrderId();
         BindCreditCardNumber();
         BindRefundButton();
         BindDeleteButton();
         BindFormTitle();
         BindPrintButton();
         BindProcessManuallyButton();
      }
      private void BindVoidButton()
      {
         // Void is shown only while the view model's IsVoidVisible is true.
         buttonVoid.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsVoidVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      private void BindCheckNumber()
      {
         // The label and the edit box are bound to the same property, so they always hide and show
         // together.
         _checkNumberEditBox.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsCheckNumberVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         _checkNumberLabel.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsCheckNumberVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }
      private void BindBankNumber()
      {
         _bankNumberEditBox.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsBankNumberVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         _bankNumberLabel.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsBankNumberVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      private void BindOrderId()
      {
         dorroRixOrderIdLbl.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsDorroRixOrderIdVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         dorroRixOrderIdTb.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsDorroRixOrderIdVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         // The text box is read-only in the designer, so this binding only displays the order id.
         dorroRixOrderIdTb.DataBindings.Add(new Binding("Text", _viewModel, nameof(_viewModel.DorroRixOrderId), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      private void BindCreditCardNumber()
      {
         ccDetailLbl.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsLastFourVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         ccDetailTb.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsLastFourVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         // Shows the card's last four digits in the read-only detail box.
         ccDetailTb.DataBindings.Add(new Binding("Text", _viewModel, nameof(_viewModel.LastFour), true, DataSourceUpdateMode.OnPropertyChanged));
      }
      private void BindRefundButton()
      {
         buttonRefund.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsRefundVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      private void BindDeleteButton()
      {
         _deleteButton.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsDeleteVisible), true, DataSourceUpdateMode.OnPropertyChanged));
         // Delete is both hidden and disabled from the same flag, so it can't be clicked or
         // triggered by its mnemonic while hidden.
         _deleteButton.DataBindings.Add(new Binding("Enabled", _viewModel, nameof(_viewModel.IsDeleteVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      private void BindProcessManuallyButton()
      {
         // Decided once, at construction. If delete is hidden then, Process Manually takes
         // delete's slot, and a later change to IsDeleteVisible does not move it back.
         if (!_viewModel.IsDeleteVisible)
         {
            CareCreditProcessManualBtn.Location = _deleteButton.Location;
         }
         CareCreditProcessManualBtn.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsCareCreditProcessManualBtnVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      private void BindFormTitle()
      {
         // The form caption follows PaymentFormTitle. SetPatientOrGuarantorForTitle raises the
         // change that refreshes it.
         this.DataBindings.Add(new Binding("Text", _viewModel, nameof(_viewModel.PaymentFormTitle), true, DataSourceUpdateMode.OnPropertyChanged));
      }
      private void BindPrintButton()
      {
         // When neither Refund nor Void is visible at construction, Print moves into Refund's slot
         // so the button row has no gap.
         if (!_viewModel.IsRefundVisible && !_viewModel.IsVoidVisible)
         {
            printButton.Location = buttonRefund.Location;
         }
         printButton.DataBindings.Add(new Binding("Visible", _viewModel, nameof(_viewModel.IsPrintVisible), true, DataSourceUpdateMode.OnPropertyChanged));
      }

      #endregion

      #region Methods

      #region - Protected Overrides -

      /// <summary>
      /// Display access is set before payment types are loaded into the list, so at that point its
      /// type checks see no selected list item. The list is filled and selected only by
      /// InitializePaymentTypes, after saved user settings have been applied.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         InitializeDisplayAccessForControls();
         // Assigning the picker value raises ValueChanged, which writes the same date back to the
         // manager.
         InitializeDatePicker();
         InitializePaymentAmount();
         InitializeCheckNumber();
         InitializeBankNumber();
         InitializeNote();
         InitializeErrorIcons();
         InitializeCareCreditControls();
         InitializeSettingsContextMenu();
         SetupPaymentAgreementControls();
         HandleIinitalFormTweaks();
         HandleHistoryInitialization();
         // Restores the user's saved form layout through ApplySavedSettings before the list is
         // filled.
         Rallato.SettingsEngine.SettingsEngine.ApplySettingFile(this, SETTINGS_FILE_NAME, ESettingFileType.User);
         InitializePaymentTypes();

         if (_viewModel.ShowSavedCards)
         {
             // Adds saved cards to the drop-down menu that Process Card opens for new DorroRix
             // payments.
             PopulatedDropDownWithSavedCards();
         }


         // Taken after InitializeNote has filled the editor, so leaving the note unedited does not
         // count as a change.
         _orgNoteText = _noteTextBox.Text;
         _noteChanged = false;

         SetPatientOrGuarantorForTitle();
      }
      /// <summary>
      /// Focusing and selecting the whole amount after the form is shown lets the user type a new
      /// amount over the old one.
      /// </summary>
      protected override void OnShown(System.EventArgs e)
      {
         base.OnShown(e);
         _paymentAmountControl.Focus();
         _paymentAmountControl.SelectAll();
      }


      /// <summary>
      /// User settings are saved only when the dialog ends with OK. The event handler is removed
      /// and the manager's memory is cleaned on every close.
      /// </summary>
      protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
      {
         base.OnClosing(e);
         if (DialogResult == DialogResult.OK)
         {
            Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile(this, SETTINGS_FILE_NAME, ESettingFileType.User);
         }
         if (_manager != null)
         {
            _manager.SplitPaymentChangedEvent -= OnPaymentSpitValuesChanged;
            _manager.CleanMemory();
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion
      #region - View Event Handlers -

      /// <summary>
      /// Raised by the manager whenever split values change. Button state and the title are rebuilt
      /// from the manager's current state.
      /// </summary>
      private void OnPaymentSpitValuesChanged(IEnumerable<IPaymentDisplayData> dataItems)
      {
         DoValidationStuff();
         SetPatientOrGuarantorForTitle();
      }

      /// <summary>
      /// ByMultiPatient and ByAccount use the first family member's guarantor name plus a suffix.
      /// Any other type looks up the selected family member by patient id. With an empty family
      /// list, the ?. yields null, so the title becomes just the suffix, for example " [Family
      /// Account]".
      /// </summary>
      private void SetPatientOrGuarantorForTitle()
      {
          if(_splitAllocationSelectionData.PaymentAllocationType== EPaymentAllocationType.ByMultiPatient)
          {
            _viewModel.PatientOrGuarantorName = _manager.FamilyMembers.FirstOrDefault()?.Guarantor.Name_LFM + " [Split by Family Members]";
          }
          else if(_splitAllocationSelectionData.PaymentAllocationType== EPaymentAllocationType.ByAccount)
          {
             _viewModel.PatientOrGuarantorName = _manager.FamilyMembers.FirstOrDefault()?.Guarantor.Name_LFM + " [Family Account]";
          }
          else
          {
             _viewModel.PatientOrGuarantorName = _manager.FamilyMembers.FirstOrDefault(c => c.PatientId == _splitAllocationSelectionData.SelectedFamilyMember.ID)?.Name_LFM;
          }
          // Raises the change for PaymentFormTitle so the binding on the form caption reads it
          // again.
          _viewModel.NotifyPropertyChanged(nameof(_viewModel.PaymentFormTitle));
      }
      /// <summary>
      /// The financing label and text depend on IsCareCreditPayment, the flag for the payment as
      /// loaded. They do not depend on IsCareCreditPaymentType, which follows the list selection.
      /// </summary>
      private void InitializeCareCreditControls()
      {

         // OK is reset to the default button here. The payment-type handlers may later hide it for
         // a new Pelnero Pay payment.
         _btnOK.Visible = true;

         // Enter triggers OK unless a later display-access call makes Process Card the accept
         // button.
         this.AcceptButton = _btnOK;
         bool isCareCredit = false;
         isCareCredit = _viewModel.IsCareCreditPayment;
         _careCreditFinancingLabel.Visible = isCareCredit;
         CareCreditFinancingText.Visible = isCareCredit;
         if (isCareCredit)
         {
            this.CareCreditFinancingText.Text = _manager.CareCreditFinanceOptionText;
         }
      }

      /// <summary>
      /// Runs once from OnLoad for new and existing payments alike.
      /// SetDisplayAccessForControlsOnSelectionChanged repeats the same chain only for new
      /// payments.
      /// </summary>
      private void InitializeDisplayAccessForControls()
      {
          // Precedence is Pelnero Pay, then PowerPay, then CareCredit, then standard. A PowerPay
          // transaction is never treated as Pelnero Pay, because IsDorroRixPaymentType
          // excludes it.
          if (IsDorroRixPaymentType())
          {
              SetDisplayAccessForDorroRix();
          }
          else if (IsPowerPayTransaction())
          {
              SetDisplayAccessForPowerPay();
          }
          else if (IsCareCreditPaymentType())
          {
              SetDisplayAccessForCareCredit();
          }
          else
          {
              SetDisplayAccessForStandardPayments();
          }
      }

      /// <summary>
      /// Menu items are added at run time rather than in the designer. Payment Agreement Settings
      /// is always added last.
      /// </summary>
      private void InitializeSettingsContextMenu()
      {
         // Context menu items
         _settingsContextMenuStrip.Items.Add(defaultSettingsMenuItem);
         // The Pelnero Pay setup entry is left out of the menu in the Brazil region.
         if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.Canada)
         {
            _settingsContextMenuStrip.Items.Add(dorroRixMenuItem);
         }
         _settingsContextMenuStrip.Items.Add(paymentAgreementSettingsToolStripMenuItem);
      }

      private void SetDisplayAccessForControlsOnSelectionChanged()
      {
         if (!_manager.IsNewPayment)
         {
            // Only interested in actions the user can take on a new payment selection as it pertains to accurately displaying
            // controls at the time of payment.  For history payments, there are no actions the user can take to effect the display
            // of controls.
            return;
         }

         // Same precedence as InitializeDisplayAccessForControls, so a change of selection gives
         // the same layout that loading that type would.
         if (IsDorroRixPaymentType())
         {
            SetDisplayAccessForDorroRix();
         }
         else if (IsPowerPayTransaction())
         {
            SetDisplayAccessForPowerPay();
         }
         else if (IsCareCreditPaymentType())
         {
            SetDisplayAccessForCareCredit();
         }
         else
         {
            SetDisplayAccessForStandardPayments();
         }
      }

      private void SetDisplayAccessForDorroRix()
      {
         // NOTE: we have to be careful about in which order we set these properties. Don't change the order unless you know
         //       what you are doing.
        
         _paymentDatePicker.Enabled = false;
         // For a new payment the date is forced to today without touching the remembered date. OK
         // is swapped for Process Card, which also becomes the Enter key target.
         if (_manager.IsNewPayment)
         {
            SetDateValueWithoutEvents(DateTime.Today);
            _processCardBtn.Visible = true;
            _manualCCPaymentCKB.Visible = true;
            _btnOK.Visible = false;
            CareCreditProcessManualBtn.Visible = false;
            AcceptButton = _processCardBtn;
            if (_viewModel.ShowSavedCards)
            {
                // With a menu attached, processCardBtn_Click opens the saved-card menu instead of
                // starting a new card transaction.
                _processCardBtn.Menu = savedCardsContextMenuStrip;
            }
         }
         else
         {
            // An existing DorroRix payment can't be processed again, so it falls back to the plain
            // OK button.
            _processCardBtn.Visible = false;
            _manualCCPaymentCKB.Visible = false;
            _btnOK.Visible = true;
            AcceptButton = _btnOK;
         }
      }

      private void SetDisplayAccessForCareCredit()
      {
         // NOTE: we have to be careful about in which order we set these properties. Don't change the order unless you know
         //       what you are doing.
         _paymentDatePicker.Enabled = true;
         // CareCredit payments post through OK, so the card-processing controls are hidden and the
         // date stays editable.
         _manualCCPaymentCKB.Visible = false;
         _processCardBtn.Visible = false;
         _btnOK.Visible = true;
         AcceptButton = _btnOK;
      }
        /// <summary>
        /// Each card is inserted at index 0, so cards end up above "Process a different card" in
        /// reverse order of SavedCards. For example, cards A then B show as B, A, then the default
        /// item. Tag carries the CreditCardTokenData that the click handler reads back.
        /// </summary>
        private void PopulatedDropDownWithSavedCards()
        {
            foreach (var c in this._viewModel.SavedCards)
            {
                var menuItem = new ToolStripMenuItem();
                menuItem.Tag = c;
                // The text masks the card with eleven asterisks followed by its last four digits.
                menuItem.Text = $"Saved Card: {c.CardType} ***********{c.LastFour}";
                savedCardsContextMenuStrip.Items.Insert(0, menuItem);
            }
        }

      private void SetDisplayAccessForPowerPay()
      {
         // NOTE: we have to be careful about in which order we set these properties. Don't change the order unless you know
         //       what you are doing.

         _paymentDatePicker.Enabled = false;
         // For a PowerPay transaction the date, check number and bank number are locked. Only the
         // amount, type and allocation stay editable here.
         _checkNumberEditBox.ReadOnly = true;
         _bankNumberEditBox.ReadOnly = true;
         _processCardBtn.Visible = false;
         _manualCCPaymentCKB.Visible = false;
         _btnOK.Visible = true;
         AcceptButton = _btnOK;

         if (_manager.IsNewPayment)
         {
            // This restores the date the user last chose. Leaving Pelnero Pay, which forced
            // today, therefore brings back the earlier date.
            SetDateValueWithoutEvents(_previouslySelecteDateTime);
         }
      }

      /// <summary>
      /// The one layout that clears every read-only flag set by SetDisplayAccessForPowerPay, amount
      /// included.
      /// </summary>
      private void SetDisplayAccessForStandardPayments()
      {
         // NOTE: we have to be careful about in which order we set these properties. Don't change the order unless you know
         //       what you are doing.
         _paymentDatePicker.Enabled = true;
         _paymentAmountControl.ReadOnly = false;
         _checkNumberEditBox.ReadOnly = false;
         _bankNumberEditBox.ReadOnly = false;
         _processCardBtn.Visible = false;
         _manualCCPaymentCKB.Visible = false;
         _btnOK.Visible = true;
         AcceptButton = _btnOK;

         if (_manager.IsNewPayment)
         {
            // Restores the date the user last picked, so switching away from a DorroRix type
            // undoes its forced today.
            SetDateValueWithoutEvents(_previouslySelecteDateTime);
         }
      }

      /// <summary>
      /// The picker still raises ValueChanged, so _manager.PaymentDate is updated. Only the
      /// remembered date is left alone. Example: the user picks the 3rd, selects Pelnero Pay
      /// (today), then selects Cash, and the date returns to the 3rd.
      /// </summary>
      private void SetDateValueWithoutEvents(DateTime _previouslySelecteDateTime)
      {
         // The parameter has the same name as the field and hides it, so the picker gets the
         // argument that was passed in. ValueChanged runs during the assignment while _saveDate is
         // false.
         _saveDate = false;
         _paymentDatePicker.Value = _previouslySelecteDateTime;
         _saveDate = true;
      }

      /// <summary>
      /// Besides returning the answer, this updates _viewModel.IsCareCreditPaymentType, which
      /// BtnOK_Click reads. When the feature or MID check fails, it returns false and leaves that
      /// flag as it was.
      /// </summary>
      private bool IsCareCreditPaymentType()
      {
          if (CareCreditHelper.IsCareCreditFeatureAvailable() && CareCreditHelper.IsMidInDatabase())
          {
              _viewModel.IsCareCreditPaymentType = false;
              if (_paymentTypesListBox.SelectedObject != null)
              {
                  // The configured CareCredit payment type id is stored as text and parsed with
                  // Convert.ToByte. For example, "12" matches a type whose Id is 12, while
                  // non-numeric text or a value above 255 throws.
                  string ccPaymentTypeId = CareCreditHelper.GetValuesFromOptionsTable("PaymentType");
                  if (!string.IsNullOrEmpty(ccPaymentTypeId) && ((IPaymentType)_paymentTypesListBox.SelectedObject).Id == Convert.ToByte(ccPaymentTypeId))
                  {
                      _viewModel.IsCareCreditPaymentType = true;
                  }
              }
              return _viewModel.IsCareCreditPaymentType;
          }
          return false;
      }

      private bool IsDorroRixPaymentType()
      {
          // Pelnero Pay is never chosen while the feature is off or a PowerPay transaction
          // exists.
          if (!_viewModel.IsDorroRixEnabled || IsPowerPayTransaction())
          {
              return false;
          }

          // An existing Pelnero Pay payment counts as one whatever type is selected in the list.
          if (_viewModel.IsDorroRixPayment)
          {
              return true;
          }

          // Updates the view-model flag from the selected type's DorroRixPayment. With no
          // selection, it returns false and leaves the flag untouched.
          if (_viewModel.IsDorroRixEnabled && _paymentTypesListBox.SelectedObject != null)
          {
              _viewModel.IsDorroRixPaymentType = ((IPaymentType) (_paymentTypesListBox.SelectedObject)).DorroRixPayment;
              return _viewModel.IsDorroRixPaymentType;
          }

          return false;
      }

      private bool IsPowerPayTransaction()
      {
          // Any nonzero id means a PowerPay authorization exists for this payment.
          return _manager.PowerPayTransactionId != 0;
      }

      /// <summary>
      /// Runs once in OnLoad. Changing the date later does not reevaluate whether the checkbox is
      /// enabled.
      /// </summary>
      private void SetupPaymentAgreementControls()
      {
         // The handler is detached while Checked is loaded, so loading doesn't write back to the
         // manager or raise the history-payment warning.
         _applyToPACheckBox.CheckedChanged -= ApplyToPACheckBox_CheckedChanged;
         _applyToPACheckBox.Checked = _manager.ApplyToPaymentAgreement;
         _applyToPACheckBox.CheckedChanged += ApplyToPACheckBox_CheckedChanged;

         if (_applyToPACheckBox.Checked)
         {
            // We are allowing it to be checked if it is already that way even when datechanged is more than the
            // payment agreement creation date.
            return;
         }

         // Unchecked case: with no agreement, or a payment dated before the agreement date, the
         // box is disabled. For example, a payment dated two days before the agreement is
         // disabled. On or after that date, it is enabled for new payments, and existing payments
         // keep their designer state.
         if (_manager.HasPaymentAgreement)
         {
            if (_manager.PaymentDate >= _manager.PaymentAgreementDate)
            {
               if (_manager.IsNewPayment)
               {
                  _applyToPACheckBox.Enabled = true;
               }
            }
            else
            {
               _applyToPACheckBox.Enabled = false;
               return;
            }
         }
         else
         {
            _applyToPACheckBox.Enabled = false;
            return;
         }
      }

      /// <summary>
      /// The Value assignment raises ValueChanged when the date differs. The explicit assignment
      /// below keeps the remembered date correct even when no event fires.
      /// </summary>
      private void InitializeDatePicker()
      {
         _paymentDatePicker.Value = _manager.PaymentDate;
         _previouslySelecteDateTime = _manager.PaymentDate;
      }

      /// <summary>
      /// The column is configured before objects are loaded and shown or hidden before the
      /// selection is made. The selection comes last so the CareCredit check sees the manager's
      /// payment type.
      /// </summary>
      private void InitializePaymentTypes()
      {
         this.InitializeCreditCardColumn();
         this.LoadPaymentTypesIntoListBox(this.GetDorroRixmentTypes());
         this.ShowOrHideCreditCardColumn();
         this.SelectPaymentType(_manager.PaymentType);
      }

      private void ShowOrHideCreditCardColumn()
      {
         // The card-image column appears only when DorroRix is enabled and there is no PowerPay
         // transaction. RebuildColumns applies the IsVisible change.
         if (_viewModel.IsDorroRixEnabled && !IsPowerPayTransaction())
         {
            creditCardColumn.IsVisible = true;
         }
         else
         {
            creditCardColumn.IsVisible = false;
         }

         _paymentTypesListBox.RebuildColumns();
      }

      private void InitializeCreditCardColumn()
      {
         // This column contains a payment type image that will serve as an indication to the user about the payment type that is 
         // associated with the class.
         this.creditCardColumn.HeaderImageKey = "creditcard";
         // One getter serves both as the aspect and as the image. It returns an image key that
         // matches a key name in creditCardImageList.
         this.creditCardColumn.AspectGetter = CreditCardImageGetter;
         // Setting the AspectToStringConverter to read string.Empty disables text on column and only allows the image to be displayed.
         this.creditCardColumn.AspectToStringConverter = EmptyTextForImageOnlyColumn;
         this.creditCardColumn.ImageGetter = CreditCardImageGetter;
      }

      private void LoadPaymentTypesIntoListBox(List<IPaymentType> list)
      {

         // Kept in step with the list contents so SelectPaymentType can find types by Id.
         this._currentPaymentTypes = list;
         _paymentTypesListBox.SetObjects(list);
      }

      private void SelectPaymentType(short paymentType)
      {
         // When no loaded type has this Id, the selection is cleared and EnsureVisible is skipped
         // because SelectedIndex is negative.
         var selected = this._currentPaymentTypes.FirstOrDefault(o => o.Id == paymentType);

         _paymentTypesListBox.SelectedObject = selected;
         if (_paymentTypesListBox.SelectedIndex >= 0)
         {
            _paymentTypesListBox.EnsureVisible(_paymentTypesListBox.SelectedIndex);
         }

         // Called for its side effect of refreshing _viewModel.IsCareCreditPaymentType; the return
         // value is ignored.
         this.IsCareCreditPaymentType();
      }

      private void InitializePaymentAmount()
      {
         // The manager supplies the amount. OnShown later moves focus back here and selects the
         // text.
         _paymentAmountControl.Value = _manager.GetPaymentAmount();
         _paymentAmountControl.Focus();
      }

      private void InitializeCheckNumber()
      {
         // Setting Text raises CheckNumberEditBox_TextChanged, which writes the same value back to
         // the manager.
         _checkNumberEditBox.Text = _manager.CheckNumber;
      }

      private void InitializeBankNumber()
      {
         _bankNumberEditBox.Text = _manager.BankNumber;
      }

      private void InitializeNote()
      {
        // A blank or whitespace-only note collapses the editor and leaves its text empty.
        if (string.IsNullOrWhiteSpace(_manager.NoteText))
        {
            _noteTextBox.IsExpaneded = false;
            return;
        }

        _noteTextBox.Text = _manager.NoteText;
      }

      private void InitializeErrorIcons()
      {
         // Error icons sit to the left of the two posting buttons with 5 pixels of padding, so
         // they don't cover the buttons.
         rallatoErrorProvider2.SetIconAlignment(_processCardBtn, ErrorIconAlignment.MiddleLeft);
         rallatoErrorProvider2.SetIconAlignment(_btnOK, ErrorIconAlignment.MiddleLeft);
         rallatoErrorProvider2.SetIconPadding(_processCardBtn, 5);
         rallatoErrorProvider2.SetIconPadding(_btnOK, 5);
      }
      #endregion

      /// <summary>
      /// Used as the column's string converter. It returns empty text for every row, so only the
      /// image shows.
      /// </summary>
      public string EmptyTextForImageOnlyColumn(object rowObject)
      {
         return string.Empty;
      }
      public object CreditCardImageGetter(object rowObject)
      {
         // "creditcard" marks DorroRix types in the list; every other type gets "blank".
         if (((IPaymentType)rowObject).DorroRixPayment)
         {
            return "creditcard";
         }
         return "blank";
      }

      private void HandleIinitalFormTweaks()
      {
         // Non-split allocations have nothing to show in Details, so the panel is collapsed and
         // its toggle hidden. Split ones open only for a new payment with money left to allocate.
         // For example, 100 paid with 60 allocated leaves 40, so the panel opens.
         if (!_manager.PaymentAllocationType.IsSplitType())
         {
            expanderPanel1.IsExpanded = false;
            expanderPanel1.ToggleButton.Visible = false;
         }
         else
         {
            expanderPanel1.ToggleButton.Visible = true;

            if (_manager.IsNewPayment && _manager.GetRemainingAmount() != 0)
            {
               expanderPanel1.IsExpanded = true;
            }
            else
            {
               expanderPanel1.IsExpanded = false;
            }
         }

         // Show an error if user changed the payment or allocations so that the total of payment additions is not equal to the payment amount.
         UpdateErrorMessage();

         DoValidationStuff();
      }

      private void HandleHistoryInitialization()
      {
         // Date, amount, split grid, check number and type are locked for history payments. The
         // bank number, note and allocation control stay editable. The caption is assigned
         // directly here.
         if (_manager.IsHistoryPayment)
         {
            this.Text = "Edit History Payment";
            _paymentDatePicker.Enabled = false;
            _paymentAmountControl.Enabled = false;
            _splitPaymentControl.Enabled = _splitPaymentControl.Visible = false;
            _checkNumberEditBox.Enabled = false;
            _paymentTypesListBox.Enabled = false;
            expanderPanel1.ToggleButton.Visible = false; // don't show expander panel for payment allocations at the moment for history payments
         }
      }

      /// <summary>
      /// Starts all three posting buttons from ArePaymentsValid and then narrows. For a split, a
      /// nonzero remainder only adds an error, while a zero amount disables all three. Without a
      /// split, a zero amount blocks only card processing and leaves OK as ArePaymentsValid set it.
      /// Every path sets both error texts, so old messages are cleared.
      /// </summary>
      private void DoValidationStuff()
      {
         _btnOK.Enabled = _manager.ArePaymentsValid;
         _processCardBtn.Enabled = _manager.ArePaymentsValid;
         CareCreditProcessManualBtn.Enabled = _manager.ArePaymentsValid;

         if (_manager.PaymentAllocationType.IsSplitType())
         {
            if (_manager.GetRemainingAmount() != 0)
            {
               expanderPanel1.ToggleButton.Visible = true;
               rallatoErrorProvider2.SetError(_btnOK, "Remaining amount must be zero");
               rallatoErrorProvider2.SetError(_processCardBtn, "Remaining amount must be zero");
            }
            else if (_manager.GetPaymentAmount() == 0)
            {
               rallatoErrorProvider2.SetError(_btnOK, "A zero payment may not be split");
               _btnOK.Enabled = false;
               rallatoErrorProvider2.SetError(_processCardBtn, "A zero payment may not be split");
               _processCardBtn.Enabled = false;
               CareCreditProcessManualBtn.Enabled = false;
            }
            else
            {
               rallatoErrorProvider2.SetError(_btnOK, string.Empty);
               rallatoErrorProvider2.SetError(_processCardBtn, string.Empty);
            }
         }
         else
         {
            if (_manager.GetPaymentAmount() == 0)
            {
               rallatoErrorProvider2.SetError(_processCardBtn, "Cannot process a $0 credit card transaction");
               rallatoErrorProvider2.SetError(_btnOK, string.Empty);
               _processCardBtn.Enabled = false;
            }
            else
            {
               rallatoErrorProvider2.SetError(_btnOK, string.Empty);
               rallatoErrorProvider2.SetError(_processCardBtn, string.Empty);
            }
         }
      }

      #region - Control Event Handlers-

     private void AllocationTypeSettingButton_Click(object sender, System.EventArgs e)
     {
       ShowContextPopupMenu();
     }

     private void ShowContextPopupMenu()
     {
       // Opens the menu just below the settings button, in the button's own coordinates.
       _settingsContextMenuStrip.Show(_allocationTypeSettingButton, new Point(0, _allocationTypeSettingButton.Height));
     }

     private void defaultSettingsMenuItem_Click(object sender, System.EventArgs e)
     {
        // After the options dialog is accepted, the setting is read again. When "disabled" equals
        // the manager's auto-allocate flag, the two disagree, so the flag is inverted and the
        // allocation type recomputed. For example, disabled=true with auto=true sets auto to
        // false.
        if (DefaultPaymentOptionsForm.Launch() == DialogResult.OK)
        {
           DefaultPaymentOptionsManager defaultPaymentOptionsManager = new DefaultPaymentOptionsManager();
           if (defaultPaymentOptionsManager.IsAutoAllocateToInactiveProviderDisabled == _manager.AutoAllocateToInactiveProvider)
           {
              _manager.AutoAllocateToInactiveProvider = !defaultPaymentOptionsManager.IsAutoAllocateToInactiveProviderDisabled;

              // Recalculate the default allocation type in case it would be a provider.
              _manager.SetPaymentAllocationType(_splitAllocationSelectionPresenter.PaymentAllocationType, true);
           }
        }
     }

      private void paymentAgreementSettingsToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // Passes whether DorroRix is enabled on to the payment-agreement settings controller.
         ApplyToPaymentAgreementDefaultSettingsController.Execute(_viewModel.IsDorroRixEnabled);
      }

      private void dorroRixMenuItem_Click(object sender, System.EventArgs e)
     {
         // When DorroRix is not enabled, an information message is shown instead of the settings.
         if (_viewModel.IsDorroRixEnabled)
         {
            ShowDorroRixSettings();
         }
         else
         {
            ShowDorroRixMarketingMessage();
         }
      }

      private void ShowDorroRixSettings()
      {
         // The list is reloaded after the settings dialog because it may change the types. The
         // selection is restored by position, not by Id.
         int lastStoredIndex = _paymentTypesListBox.SelectedIndex;
         LaunchDorroRixSettings();
         LoadPaymentTypesIntoListBox(this.GetDorroRixmentTypes());
         _paymentTypesListBox.SelectedIndex = lastStoredIndex;
      }

      private static void LaunchDorroRixSettings()
      {
         SettingsController.Factory.Make().Execute(new DorroRixDataId());
      }

      private List<IPaymentType> GetDorroRixmentTypes()
      {
         // Asks the payment-type service for the types, passing whether DorroRix is enabled.
         return PaymentTypeService.Factory.Make().GetPaymentTypes(_viewModel.IsDorroRixEnabled, new DorroRixDataId());

      }

      public static List<IPaymentType> GetDorroRixmentTypes(PaymentViewModel viewModel)
      {
          // Static form of the query above for callers that have only a view model. It gives the
          // same result as the instance method for the same view model.
          return PaymentTypeService.Factory.Make().GetPaymentTypes(viewModel.IsDorroRixEnabled, new DorroRixDataId());

      }


      private void ShowDorroRixMarketingMessage()
      {
         // Shown with this form as owner, so the message stays on top of the dialog.
         MessageBox.Show(this, "With Pelnero Pay, processing credit card payments is an integrated part of Pelnero. It allows your office to accept EMV (chip card), credit and debit card, and NFC/contactless transactions directly through your Pelnero Ledger.\n\nWith Pelnero Pay, there is no additional software to buy and no upfront or registration fees. Hardware devices are sold separately. Call 800-555-0100 for more information.\n\nPelnero Pay has not been enabled. If you have purchased your payment devices and have registered for Pelnero Pay, you can go to Office Manager | Maintenance | Practice Setup | Pelnero Pay to enable it.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      /// <summary>
      /// Cancelling Validating keeps focus in the amount box until a non-negative value is entered.
      /// Non-negative values revalidate the posting buttons.
      /// </summary>
      private void PaymentAmountControl_Validating(object sender, CancelEventArgs e)
      {
         //can't allow payment to be negative
         if (_paymentAmountControl.Value < 0)
         {
            MessageBox.Show("Amount must be positive");
            e.Cancel = true;
         }
         else
         {
            DoValidationStuff();
         }
      }

      private void BtnOK_Click(object sender, EventArgs e)
      {
         // New CareCredit payments post through the CareCredit controller. IsDeleteVisible marks
         // an existing payment, so updates take the standard path. CloseView also runs through
         // here.
         if (_viewModel.IsCareCreditPaymentType && !_viewModel.IsDeleteVisible)
         {
            // do not process if this is an Update, only for new ones.
            CreateOrUpdatePaymentThroughCareCredit();
         }
         else
         {
            CreateOrUpdatePayment();
         }
      }

      private void CreateOrUpdatePaymentThroughCareCredit(CareCreditAPI.LandingPage operationType = CareCreditAPI.LandingPage.Purchase)
      {
         // The note editor isn't bound to the manager, so its text is copied in before every post.
         _manager.NoteText = _noteTextBox.Text;

         var postCareCreditPaymentUseCase = new PostCareCreditPaymentUseCase(_manager);
         // The guarantor id comes from GetPatientData, and the amount from the control, converted
         // to double.
         var postCareCreditPaymentController = new PostCareCreditPaymentController(new MessageProvider(), postCareCreditPaymentUseCase, this, GetPatientData().GuarantorId, operationType, (double)_paymentAmountControl.Value);

         postCareCreditPaymentController.Execute();
      }

      private void RefundCareCreditPayment()
      {
         // Refunds reuse the same CareCredit flow with the Refund landing page instead of
         // Purchase.
         CreateOrUpdatePaymentThroughCareCredit(CareCreditAPI.LandingPage.Refund);
      }

      private void CreateOrUpdatePayment()
      {
         _manager.NoteText = _noteTextBox.Text;

         var postPaymentUseCase = new PostPaymentUseCase(_manager);
         // The controller gets the manager, the use case and this form as its view.
         var postPaymentController = new PostPaymentController(_manager, postPaymentUseCase, this);

         postPaymentController.Execute();
      }

      public void Close(DialogResult result)
      {
         // DialogResult is set before Close, so OnClosing sees it and saves settings only for OK.
         DialogResult = result;
         this.Close();
      }

      public void Close(BrivinoDialogResult result)
      {
         // Converts the platform's dialog result to the WinForms one and closes through the
         // overload above.
         Close(BrivinoToFormsConverter.Result(result));
      }
      /// <summary>
      /// New payments ask for confirmation only when a PowerPay authorization exists. Existing
      /// payments ask only when ChangesOccurred is true. A new payment without PowerPay closes with
      /// no prompt, even if it was edited.
      /// </summary>
      private void Cancel_Click(object sender, EventArgs e)
      {
         DialogResult dr = DialogResult.None;
         bool isOkToClose = true;

         var changesOccurred = ChangesOccurred();

         if (_manager.IsNewPayment)
         {
            if (_manager.PowerPayTransactionId != 0)
            {
               dr = MessageBox.Show("This payment has been authorized in PowerPay, but has NOT been posted to Pelnero.\n Cancel payment in Pelnero anyway?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
               if (dr == DialogResult.No)
               {
                  // Flips true to false, so answering No keeps the dialog open.
                  isOkToClose = !isOkToClose;
               }
            }
         }
         else
         {
            if (changesOccurred)
            {
               dr = MessageBox.Show("Are you sure?  Your changes will not be saved.", "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

               if (dr == DialogResult.No)
               {
                  isOkToClose = !isOkToClose;
               }
            }
         }

         if (isOkToClose)
         {
            DialogResult = DialogResult.Cancel;

            Close();
         }
         else
         {
            // The Cancel button's DialogResult is Cancel in the designer. Resetting it to None
            // stops the modal dialog from closing after the user answers No.
            DialogResult = DialogResult.None;
         }
      }

      private void ApptDatePicker_ValueChanged(object sender, EventArgs e)
      {
         // The manager always receives the new date. The remembered date changes only outside
         // SetDateValueWithoutEvents.
         _manager.PaymentDate = _paymentDatePicker.Value;
         SaveSetDateForWhenSelectingBetweenDorroRixmentTypeAndStandardPaymentType(_paymentDatePicker.Value);
      }

        private void SaveSetDateForWhenSelectingBetweenDorroRixmentTypeAndStandardPaymentType(DateTime value)
        {
            // Skipped while a display-access method forces the date, so a forced today is not
            // remembered as the user's choice.
            if (_saveDate)
            {
                _previouslySelecteDateTime = _paymentDatePicker.Value;
            }
        }

        private void PaymentAmountControl_OnMoneyValueChanged(object sender, MoneyEventArgs e)
      {
         // The manager recalculates from the new amount first, so validation and the expander
         // message see the updated remainder.
         _manager.ChangePaymentAmount(_paymentAmountControl.Value);

         DoValidationStuff();

         //update error message in expander panel
         UpdateErrorMessage();
      }

      private void CheckNumberEditBox_TextChanged(object sender, EventArgs e)
      {
         // The check number goes to the manager on every keystroke. The bank number goes only on
         // Validated.
         _manager.CheckNumber = _checkNumberEditBox.Text;
      }

      private void BankNumberEditBox_Validated(object sender, EventArgs e)
      {
         _manager.BankNumber = _bankNumberEditBox.Text;
      }

      private void ApplyToPACheckBox_CheckedChanged(object sender, EventArgs e)
      {
         _manager.ApplyToPaymentAgreement = _applyToPACheckBox.Checked;

         // For history payments, a warning appears when the checkbox differs from its loaded state
         // and clears when it is set back.
         if (_manager.IsHistoryPayment)
         {
            if (_applyToPACheckBox.Checked != _orginalyAppliedToPayAgree)
            {
               rallatoErrorProvider1.SetError(_applyToPACheckBox, "Changing this option may affect Payment Agreements and Practice Analysis Totals.");
            }
            else
            {
               rallatoErrorProvider1.SetError(_applyToPACheckBox, string.Empty);
            }
         }
      }

      private bool ChangesOccurred()
      {
         bool changesOccurred = false;
         // Note edits and allocation changes are decided here without asking the manager. Only
         // when both are unchanged does the manager compare its own fields.
         if (_noteChanged || !_splitAllocationSelectionPresenter.IsInOrginalState)
         {
            changesOccurred = true;
         }
         else
         {
            changesOccurred =  _manager.ChangesOccurred();
         }
         return changesOccurred;
      }
      private void UpdateErrorMessage()
      {
         string errorMessage = string.Empty;

         // The message shows only for a positive amount with a split allocation while Details is
         // collapsed. It counts payment lines with a nonzero amount. For example, 3 such lines use
         // the multi message with 3, and 0 lines leave the text empty, which clears the icon.
         if (_paymentAmountControl.Value > 0)
         {
            if (_manager.PaymentAllocationType.IsSplitType() && !expanderPanel1.IsExpanded)
            {
               int count = _manager.Payments.Where(p => p.Amount != 0).Count();

               if (count == 1)
               {
                  errorMessage = string.Format(Resources.PaymentDialogSplitPaymentLogicSingle, count);
               }

               if (count > 1)
               {
                  errorMessage = string.Format(Resources.PaymentDialogSplitPaymentLogicMulti, count);
               }
            }
         }

         rallatoErrorProvider1.SetError(expanderPanel1.ToggleButton, errorMessage);
      }

      public SettingsArray GetSaveSettings()
      {
         SettingsArray settings = new SettingsArray();
         // Records this form's info in the settings array that is saved to the user settings file.
         settings.AddFormInfo(this, true, false);
         return settings;
      }

      public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
      {
         // Applies the saved form info back to this form. The info argument is not read.
         settings.ApplyFormInfo(this);
      }

      private void PaymentTypesListBox_SelectionChanged(object sender, EventArgs e)
      {
         // A null selection is ignored. Display access reads the list selection rather than the
         // manager, so it can run before PaymentType is updated.
         if (_paymentTypesListBox.SelectedObject != null)
         {
            SetDisplayAccessForControlsOnSelectionChanged();
            _manager.PaymentType = ((IPaymentType)this._paymentTypesListBox.SelectedObject).Id;
         }
      }

      private void NoteTextBox_Leave(object sender, EventArgs e)
      {
          // Culture-sensitive, case-sensitive comparison against the note loaded in OnLoad.
          if(string.Compare(_orgNoteText, _noteTextBox.Text) != 0)
          {
              _noteChanged = true;
          }
      }

      public static int GetLastError()
      {
         // Read-and-clear, so a second call right after returns zero.
         int result = _lastError;
         _lastError = 0;
         return result;
      }

      private void SplitAllocationControl_AllocationDataChanged(object sender, System.EventArgs e)
      {
         // Allocation events that arrive before a patient is selected are ignored.
         if (_splitAllocationSelectionPresenter.SelectedPatient == null)
         {
            return;
         }

         RunPaymentAllocation(_splitAllocationSelectionPresenter.AllocationElement);
      }

      private void RunPaymentAllocation(IPaymentAllocationElement splitData)
      {
         // A provider from the allocation element is applied only for non-split types that carry
         // one.
         if (!splitData.PaymentAllocationType.IsSplitType() && splitData.ProviderId != null)
         {
            _manager.ProviderId = splitData.ProviderId;
         }

         // only run the SetPaymentAllocationType method if the PaymentAllocationType is different than what our manager's PaymentAllocationType has saved
         // AND that the new PaymentAllocationType is not equal to unassigned - as there is no need to reset the same value to itself or that 
         // if the passed in PaymentAllocationType is unassigned, we will handle that case in the manager / unit of work
         if (_manager.PaymentAllocationType != splitData.PaymentAllocationType && splitData.PaymentAllocationType != EPaymentAllocationType.Undefined)
         {
            _manager.SetPaymentAllocationType(splitData.PaymentAllocationType);
         }

            // Family-account and multi-patient allocations have no single patient, so only other
            // types set the specific patient.
            if (!splitData.PaymentAllocationType.IsFamilyAccountAllocation() && splitData.PaymentAllocationType != EPaymentAllocationType.ByMultiPatient)
            {
               // Initialize the new patient choice in the Unit Of Work
               _manager.SetApplyToSpecificPatient(splitData.ApplyToSpecificPatient);
            }

            // Initialize the new split method in the Unit Of Work
            if (_manager.PaymentSplitMethod != splitData.PaymentSplitMethod && splitData.PaymentSplitMethod != EPaymentSplitMethod.Undefined)
            {
               _manager.SetPaymentSplitMethod(splitData.PaymentSplitMethod);
            }

         //set expander panel state
         expanderPanel1.ToggleButton.Visible = splitData.PaymentAllocationType.IsSplitType();

         // The Details toggle shows only for split types, and the panel is collapsed otherwise.
         // The error message then runs against that new state.
         if (!splitData.PaymentAllocationType.IsSplitType())
         {
            expanderPanel1.IsExpanded = false;
         }

         //show error
         UpdateErrorMessage();

         DoValidationStuff();
      }

        private void processCardBtn_Click(object sender, System.EventArgs e)
        {
            // With saved cards attached, the click opens the menu below the button. Otherwise a
            // new card transaction starts at once.
            if (_processCardBtn.Menu != null)
            {
                _processCardBtn.Menu.Show(this._processCardBtn, new Point(0, this._processCardBtn.Height));
            }
            else
            {
                ProcessNewCreditCardPayment();
            }

        }

      private void ProcessNewCreditCardPayment()
      {
         // The note is copied, and the bank number, check number and date are cleared in the
         // manager before the card transaction is built.
         _manager.NoteText = _noteTextBox.Text;
         //set other fields to null/default/empty
         ClearNonCreditCardFields();

         var postCreditCardTransactionUseCase = new PostCreditCardTransactionUseCase(_manager);
         IProcessCreditCardPaymentController processCreditCardPaymentController = Standard_and_Split.Business.PostPayment.ProcessCreditCardPaymentController.Factory.Make(postCreditCardTransactionUseCase, this);


         var patientData = GetPatientData();

         // ByAccount gives IsGuarantor and IsFamilyAccount true and IsSplit false. ByMultiPatient
         // gives IsGuarantor and IsSplit true. Any other type gives all three false. The
         // manual-entry checkbox decides whether the card number is typed in.
         TransactionRequest trans = new TransactionRequest()
         {
            Amount = _paymentAmountControl.Value,
            DoManualCardEntry = this._manualCCPaymentCKB.Checked,
            TransactionType = TransactionType.Charge,
            NamedReceiptEntityData = patientData,
            DataId = new DorroRixDataId() { PatientId = patientData.PatientId },
            IsGuarantor = _splitAllocationSelectionData.PaymentAllocationType == EPaymentAllocationType.ByMultiPatient || _splitAllocationSelectionData.PaymentAllocationType == EPaymentAllocationType.ByAccount,
            IsFamilyAccount = _splitAllocationSelectionData.PaymentAllocationType == EPaymentAllocationType.ByAccount,
            IsSplit = _splitAllocationSelectionData.PaymentAllocationType == EPaymentAllocationType.ByMultiPatient
         };
         processCreditCardPaymentController.Execute(trans);
      }

      private PatientData GetPatientData()
      {
         // Matches the family member whose id equals ApplyToSpecificPatient. The guarantor's name,
         // id and zip come from the first member, and the list is non-empty here since a match was
         // found. It returns null when nothing matches.
         var singlePatient = _manager.FamilyMembers.FirstOrDefault(pat => pat.PatientId == _manager.ApplyToSpecificPatient);
         if (singlePatient != null)
         {
            return new PatientData()
            {
               PatientName = singlePatient.Name_FML,
               PatientId = _manager.ApplyToSpecificPatient,
               GuarantorId = _manager.FamilyMembers.First().GuarantorId,
               GuarantorName = _manager.FamilyMembers.First().Guarantor.Name_FML,
               ZipCode = _manager.FamilyMembers.First().Address.Zip
            };
         }

         return null;
      }

      private void ClearNonCreditCardFields()
      {
         // Only the manager's values change. The boxes and the picker keep showing what they had.
         _manager.BankNumber = string.Empty;
         _manager.CheckNumber = string.Empty;
         _manager.PaymentDate = DateTime.Today;
      }

      public void ExecuteOrInvoke(Action method)
      {
         // On the UI thread the action runs at once. From another thread, BeginInvoke queues it
         // and returns before it runs.
         bool invokingNeeded = InvokeRequired;
         switch (invokingNeeded)
         {
            case false:
               method.Invoke();
               break;
            default:
               BeginInvoke(method);
               break;
         }
      }

      public void CloseView()
      {
         // Closing the view runs the same posting path as clicking OK.
         BtnOK_Click(this, EventArgs.Empty);
      }

      public nint ViewHandle => Handle;
      /// <summary>
      /// Always reports true.
      /// </summary>
      public bool IsShowing => true;

        #endregion

        private void buttonVoid_Click(object sender, EventArgs e)
        {
            // Each command receives this form as its parameter.
            _viewModel.VoidCommand.Execute(this);
        }

        private void buttonRefund_Click(object sender, EventArgs e)
        {
            // The CareCredit check is run again, which also refreshes the view-model flag, before
            // choosing the refund path.
            if (!IsCareCreditPaymentType())
            {
                _viewModel.RefundCommand.Execute(this);
            }
            else
            {
                RefundCareCreditPayment();
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            _viewModel.DeleteCommand.Execute(this);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            _viewModel.ReprintCommand.Execute(this);
        }

        private void savedCardsContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            var postCreditCardTransactionUseCase = new PostCreditCardTransactionUseCase(_manager);

            // The default item has no Tag, so card is null and a new card transaction starts
            // instead.
            var card = (CreditCardTokenData)e.ClickedItem.Tag;
            if (card != null)
            {
                if (DisplaySavedCardWarning(card) == DialogResult.OK)
                {
                    // The amount is formatted with two decimals in the current culture, so 12.5
                    // becomes "12.50". The patient data is looked up twice, once for the receipt
                    // and once for the data id.
                    ProcessTokenRequest pt = new ProcessTokenRequest()
                    {
                        Amount = string.Format("{0:0.00}", _paymentAmountControl.Value),
                        Token = card.Token,
                        PatientData = GetPatientData(),
                        LastFour = card.LastFour,
                        DataId = new DorroRixDataId() { PatientId = GetPatientData().PatientId }
                    };
                    var useCase = new PostTokenPaymentController(postCreditCardTransactionUseCase, this);
                    useCase.Execute(pt);
                }
            }
            else
            {
                ProcessNewCreditCardPayment();
            }
        }

        private static DialogResult DisplaySavedCardWarning(CreditCardTokenData clickedCard)
        {
            // A new top-most form owns the message box, so it stays above other windows. Anything
            // other than OK skips the charge.
            return MessageBox.Show(new Form { TopMost = true }, "You are about to charge the following saved card:"
                                                                + $"\r\n\r\n{clickedCard.CardType} "
                                                                + "************" + clickedCard.LastFour +
                                                                "\r\n\r\nClick OK to continue.", "Pelnero Pay", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Exclamation);
        }

        private void PaymentForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so Ctrl+P reaches the form from any control and
            // clicks Print.
            if (e.KeyData == (Keys.Control | Keys.P))
            {
                printButton.PerformClick();
            }
        }

      private void CareCreditProcessManualBtn_Click(object sender, EventArgs e)
      {
         // The payment posts through the standard path first. Then the CareCredit use case applies
         // its notes with "None" and an empty string.
         var postCareCreditPaymentUseCase = new PostCareCreditPaymentUseCase(_manager);
         this.CreateOrUpdatePayment();
         postCareCreditPaymentUseCase.ApplyCareCreditNotes("None", string.Empty);
      }

      private void OnDetailsExpanderStateChanged(object sender, EventArgs e)
      {
         // Expanding or collapsing Details changes whether the split message applies, so it is
         // recomputed.
         this.UpdateErrorMessage();
      }

      #endregion

      #region Windows Form Designer generated code

      /// <summary>
      /// Creates every control, sets its layout and wires the event handlers used above. The
      /// constructor calls this before any binding, so all control fields are set from then on.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentForm));
         this.dateLabel = new System.Windows.Forms.Label();
         this.amountLabel = new System.Windows.Forms.Label();
         this._bankNumberLabel = new System.Windows.Forms.Label();
         this._checkNumberLabel = new System.Windows.Forms.Label();
         this._checkNumberEditBox = new System.Windows.Forms.TextBox();
         this._btnCancel = new System.Windows.Forms.Button();
         this._btnOK = new System.Windows.Forms.Button();
         this._applyToPACheckBox = new System.Windows.Forms.CheckBox();
         this.progressBar1 = new System.Windows.Forms.ProgressBar();
         this.label7 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.printButton = new System.Windows.Forms.Button();
         this.CareCreditProcessManualBtn = new System.Windows.Forms.Button();
         this.creditCardImageList = new System.Windows.Forms.ImageList(this.components);
         this._manualCCPaymentCKB = new System.Windows.Forms.CheckBox();
         this._settingsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.defaultSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.dorroRixMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.paymentAgreementSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.buttonVoid = new System.Windows.Forms.Button();
         this.dorroRixOrderIdTb = new System.Windows.Forms.TextBox();
         this.dorroRixOrderIdLbl = new System.Windows.Forms.Label();
         this._paymentTypesListBox = new Rallato.Controls.Welvavel.WelvavelControl();
         this.descriptionsPaymentTypesColumn = new Rallato.Controls.Welvavel.OLVColumn();
         this.creditCardColumn = new Rallato.Controls.Welvavel.OLVColumn();
         this.dorroRixTypeColumn = new Rallato.Controls.Welvavel.OLVColumn();
         this.ccDetailLbl = new System.Windows.Forms.Label();
         this.savedCardsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.defaultMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.paymentTypesSearchBar = new Rallato.Controls.Welvavel.SearchBar();
         this._processCardBtn = new Brivino.Pos.Gui.WinForms.Controls.DropDownButton();
         this._careCreditFinancingLabel = new System.Windows.Forms.Label();
         this.CareCreditFinancingText = new System.Windows.Forms.Label();
         this._allocationTypeSettingButton = new Rallato.Controls.Core.Buttons.SettingsButton();
         this._noteTextBox = new Rallato.Controls.Core.Text.ExpandableRichTextEditor();
         this._paymentAmountControl = new Rallato.Controls.Core.Text.MoneyControl();
         this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
         this.rallatoErrorProvider2 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
         this._mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.panel1 = new System.Windows.Forms.Panel();
         this._deleteButton = new System.Windows.Forms.Button();
         this.buttonRefund = new System.Windows.Forms.Button();
         this.expanderPanel1 = new Rallato.Controls.Core.Panels.ExpanderPanel();
         this._splitPaymentControl = new Rallato.AccountAPI.Payments.Views.SplitPaymentView();
         this.panel3 = new System.Windows.Forms.Panel();
         this._paymentDatePicker = new Rallato.Controls.RallatoDateTimePicker();
         this.ccDetailTb = new System.Windows.Forms.TextBox();
         this._bankNumberEditBox = new System.Windows.Forms.TextBox();
         this._splitAllocationControl = new Rallato.AccountAPI.Payments.Views.SplitAllocationSelectionControl();
         this._bottomLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.rallatoErrorProvider3 = new System.Windows.Forms.ErrorProvider(this.components);
         this.rallatoErrorProvider4 = new System.Windows.Forms.ErrorProvider(this.components);
         this._settingsContextMenuStrip.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._paymentTypesListBox)).BeginInit();
         this.savedCardsContextMenuStrip.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider2)).BeginInit();
         this._mainLayoutPanel.SuspendLayout();
         this.panel1.SuspendLayout();
         this.expanderPanel1.Content.SuspendLayout();
         this.expanderPanel1.HeaderContent.SuspendLayout();
         this.panel3.SuspendLayout();
         this._bottomLayoutPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider3)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider4)).BeginInit();
         this.SuspendLayout();
         // 
         // dateLabel
         // 
         this.dateLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.dateLabel.Location = new System.Drawing.Point(70, 10);
         this.dateLabel.Name = "dateLabel";
         this.dateLabel.Size = new System.Drawing.Size(33, 13);
         this.dateLabel.TabIndex = 14;
         this.dateLabel.Text = "&Date:";
         this.dateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // amountLabel
         // 
         this.amountLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.amountLabel.Location = new System.Drawing.Point(57, 38);
         this.amountLabel.Name = "amountLabel";
         this.amountLabel.Size = new System.Drawing.Size(46, 13);
         this.amountLabel.TabIndex = 0;
         this.amountLabel.Text = "&Amount:";
         this.amountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _bankNumberLabel
         // 
         this._bankNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._bankNumberLabel.Location = new System.Drawing.Point(19, 94);
         this._bankNumberLabel.Name = "_bankNumberLabel";
         this._bankNumberLabel.Size = new System.Drawing.Size(84, 13);
         this._bankNumberLabel.TabIndex = 5;
         this._bankNumberLabel.Text = "&Bank/Branch #:";
         this._bankNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _checkNumberLabel
         // 
         this._checkNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._checkNumberLabel.Location = new System.Drawing.Point(6, 66);
         this._checkNumberLabel.Name = "_checkNumberLabel";
         this._checkNumberLabel.Size = new System.Drawing.Size(97, 13);
         this._checkNumberLabel.TabIndex = 2;
         this._checkNumberLabel.Text = "&Check/Payment #:";
         this._checkNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _checkNumberEditBox
         // 
         this._checkNumberEditBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._checkNumberEditBox.Location = new System.Drawing.Point(109, 63);
         this._checkNumberEditBox.MaxLength = 19;
         this._checkNumberEditBox.Name = "_checkNumberEditBox";
         this._checkNumberEditBox.Size = new System.Drawing.Size(166, 20);
         this._checkNumberEditBox.TabIndex = 4;
         this._checkNumberEditBox.TextChanged += new System.EventHandler(this.CheckNumberEditBox_TextChanged);
         // 
         // _btnCancel
         // 
         this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._btnCancel.Location = new System.Drawing.Point(489, 5);
         this._btnCancel.Name = "_btnCancel";
         this._btnCancel.Size = new System.Drawing.Size(75, 23);
         this._btnCancel.TabIndex = 25;
         this._btnCancel.Text = "Cancel";
         this._btnCancel.UseVisualStyleBackColor = true;
         this._btnCancel.Click += new System.EventHandler(this.Cancel_Click);
         // 
         // _btnOK
         // 
         this._btnOK.Location = new System.Drawing.Point(410, 5);
         this._btnOK.Name = "_btnOK";
         this._btnOK.Size = new System.Drawing.Size(75, 23);
         this._btnOK.TabIndex = 24;
         this._btnOK.Text = "OK";
         this._btnOK.UseVisualStyleBackColor = true;
         this._btnOK.Click += new System.EventHandler(this.BtnOK_Click);
         // 
         // _applyToPACheckBox
         // 
         this._applyToPACheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._applyToPACheckBox.AutoSize = true;
         this._applyToPACheckBox.BackColor = System.Drawing.Color.Transparent;
         this._applyToPACheckBox.Location = new System.Drawing.Point(295, 184);
         this._applyToPACheckBox.Name = "_applyToPACheckBox";
         this._applyToPACheckBox.Size = new System.Drawing.Size(166, 17);
         this._applyToPACheckBox.TabIndex = 11;
         this._applyToPACheckBox.Text = "Appl&y To Payment Agreement";
         this._applyToPACheckBox.UseVisualStyleBackColor = false;
         this._applyToPACheckBox.CheckedChanged += new System.EventHandler(this.ApplyToPACheckBox_CheckedChanged);
         // 
         // progressBar1
         // 
         this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.progressBar1.Location = new System.Drawing.Point(114, 10);
         this.progressBar1.Name = "progressBar1";
         this.progressBar1.Size = new System.Drawing.Size(280, 13);
         this.progressBar1.TabIndex = 3;
         this.progressBar1.TabStop = false;
         this.progressBar1.Visible = false;
         // 
         // label7
         // 
         this.label7.AutoSize = true;
         this.label7.Location = new System.Drawing.Point(21, 10);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(87, 13);
         this.label7.TabIndex = 2;
         this.label7.Text = "Calculating Splits";
         this.label7.Visible = false;
         // 
         // label6
         // 
         this.label6.AutoSize = true;
         this.label6.Enabled = false;
         this.label6.Location = new System.Drawing.Point(26, 182);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(69, 13);
         this.label6.TabIndex = 12;
         this.label6.Text = "Split &Method:";
         this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.label6.Visible = false;
         // 
         // printButton
         // 
         this.printButton.Location = new System.Drawing.Point(167, 5);
         this.printButton.Name = "printButton";
         this.printButton.Size = new System.Drawing.Size(93, 23);
         this.printButton.TabIndex = 21;
         this.printButton.Text = "Print Receipt";
         this.toolTip1.SetToolTip(this.printButton, "Print Receipt (Ctrl + P)");
         this.printButton.UseVisualStyleBackColor = true;
         this.printButton.Click += new System.EventHandler(this.printButton_Click);
         // 
         // CareCreditProcessManualBtn
         // 
         this.CareCreditProcessManualBtn.Location = new System.Drawing.Point(266, 5);
         this.CareCreditProcessManualBtn.Name = "CareCreditProcessManualBtn";
         this.CareCreditProcessManualBtn.Size = new System.Drawing.Size(112, 23);
         this.CareCreditProcessManualBtn.TabIndex = 96;
         this.CareCreditProcessManualBtn.Text = "Process Manually";
         this.toolTip1.SetToolTip(this.CareCreditProcessManualBtn, "Process the CareCredit payment manually");
         this.CareCreditProcessManualBtn.UseVisualStyleBackColor = true;
         this.CareCreditProcessManualBtn.Click += new System.EventHandler(this.CareCreditProcessManualBtn_Click);
         // 
         // creditCardImageList
         // 
         this.creditCardImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("creditCardImageList.ImageStream")));
         this.creditCardImageList.TransparentColor = System.Drawing.Color.Transparent;
         this.creditCardImageList.Images.SetKeyName(0, "blank");
         this.creditCardImageList.Images.SetKeyName(1, "creditcard");
         // 
         // _manualCCPaymentCKB
         // 
         this._manualCCPaymentCKB.AutoSize = true;
         this._manualCCPaymentCKB.Location = new System.Drawing.Point(205, 8);
         this._manualCCPaymentCKB.Name = "_manualCCPaymentCKB";
         this._manualCCPaymentCKB.Size = new System.Drawing.Size(157, 17);
         this._manualCCPaymentCKB.TabIndex = 22;
         this._manualCCPaymentCKB.Text = "Manually en&ter card number";
         this._manualCCPaymentCKB.UseVisualStyleBackColor = true;
         // 
         // _settingsContextMenuStrip
         // 
         this._settingsContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
         this._settingsContextMenuStrip.Name = "_settingsContextMenuStrip";
         this._settingsContextMenuStrip.Size = new System.Drawing.Size(275, 70);
         // 
         // defaultSettingsMenuItem
         // 
         this.defaultSettingsMenuItem.Name = "defaultSettingsMenuItem";
         this.defaultSettingsMenuItem.Size = new System.Drawing.Size(274, 22);
         this.defaultSettingsMenuItem.Text = "Default Payment/Adjustment Options";
         this.defaultSettingsMenuItem.Click += new System.EventHandler(this.defaultSettingsMenuItem_Click);
         // 
         // dorroRixMenuItem
         // 
         this.dorroRixMenuItem.Name = "dorroRixMenuItem";
         this.dorroRixMenuItem.Size = new System.Drawing.Size(274, 22);
         this.dorroRixMenuItem.Text = "Pelnero Pay Setup";
         this.dorroRixMenuItem.Click += new System.EventHandler(this.dorroRixMenuItem_Click);
         // 
         // paymentAgreementSettingsToolStripMenuItem
         // 
         this.paymentAgreementSettingsToolStripMenuItem.Name = "paymentAgreementSettingsToolStripMenuItem";
         this.paymentAgreementSettingsToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
         this.paymentAgreementSettingsToolStripMenuItem.Text = "Payment Agreement Settings";
         this.paymentAgreementSettingsToolStripMenuItem.Click += new System.EventHandler(this.paymentAgreementSettingsToolStripMenuItem_Click);
         // 
         // buttonVoid
         // 
         this.buttonVoid.Location = new System.Drawing.Point(87, 5);
         this.buttonVoid.Name = "buttonVoid";
         this.buttonVoid.Size = new System.Drawing.Size(75, 23);
         this.buttonVoid.TabIndex = 20;
         this.buttonVoid.Text = "&Void";
         this.buttonVoid.UseVisualStyleBackColor = true;
         this.buttonVoid.Click += new System.EventHandler(this.buttonVoid_Click);
         // 
         // dorroRixOrderIdTb
         // 
         this.dorroRixOrderIdTb.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.dorroRixOrderIdTb.Location = new System.Drawing.Point(109, 63);
         this.dorroRixOrderIdTb.MaxLength = 64;
         this.dorroRixOrderIdTb.Name = "dorroRixOrderIdTb";
         this.dorroRixOrderIdTb.ReadOnly = true;
         this.dorroRixOrderIdTb.Size = new System.Drawing.Size(166, 20);
         this.dorroRixOrderIdTb.TabIndex = 5;
         // 
         // dorroRixOrderIdLbl
         // 
         this.dorroRixOrderIdLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.dorroRixOrderIdLbl.AutoSize = true;
         this.dorroRixOrderIdLbl.Location = new System.Drawing.Point(55, 66);
         this.dorroRixOrderIdLbl.Name = "dorroRixOrderIdLbl";
         this.dorroRixOrderIdLbl.Size = new System.Drawing.Size(48, 13);
         this.dorroRixOrderIdLbl.TabIndex = 3;
         this.dorroRixOrderIdLbl.Text = "O&rder Id:";
         this.dorroRixOrderIdLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _paymentTypesListBox
         // 
         this._paymentTypesListBox.AllColumns.Add(this.descriptionsPaymentTypesColumn);
         this._paymentTypesListBox.AllColumns.Add(this.creditCardColumn);
         this._paymentTypesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._paymentTypesListBox.CellEditEnterChangesRows = true;
         this._paymentTypesListBox.CheckBoxes = false;
         this._paymentTypesListBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descriptionsPaymentTypesColumn,
            this.creditCardColumn});
         this._paymentTypesListBox.FullRowSelect = true;
         this._paymentTypesListBox.GrandTotalTextDefault = null;
         this._paymentTypesListBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
         this._paymentTypesListBox.HighlightSelectedItemWhenDisabled = true;
         this._paymentTypesListBox.Location = new System.Drawing.Point(295, 35);
         this._paymentTypesListBox.LowLevelScroll = new System.Drawing.Point(0, 0);
         this._paymentTypesListBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this._paymentTypesListBox.MultiRowSelect = false;
         this._paymentTypesListBox.Name = "_paymentTypesListBox";
         this._paymentTypesListBox.ShowCommandMenuOnRightClick = true;
         this._paymentTypesListBox.ShowGroups = false;
         this._paymentTypesListBox.Size = new System.Drawing.Size(265, 146);
         this._paymentTypesListBox.SmallImageList = this.creditCardImageList;
         this._paymentTypesListBox.SubTotalTextDefault = null;
         this._paymentTypesListBox.TabIndex = 10;
         this._paymentTypesListBox.TileSize = new System.Drawing.Size(0, 0);
         this._paymentTypesListBox.View = System.Windows.Forms.View.Details;
         this._paymentTypesListBox.SelectionChanged += new System.EventHandler(this.PaymentTypesListBox_SelectionChanged);
         // 
         // descriptionsPaymentTypesColumn
         // 
         this.descriptionsPaymentTypesColumn.AspectName = "Description";
         this.descriptionsPaymentTypesColumn.FillsFreeSpace = true;
         this.descriptionsPaymentTypesColumn.Hideable = false;
         this.descriptionsPaymentTypesColumn.IsEditable = false;
         this.descriptionsPaymentTypesColumn.MinimumWidth = 3;
         this.descriptionsPaymentTypesColumn.Text = "Payment Types";
         this.descriptionsPaymentTypesColumn.Width = 221;
         // 
         // creditCardColumn
         // 
         this.creditCardColumn.HeaderImageKey = "(none)";
         this.creditCardColumn.Hideable = false;
         this.creditCardColumn.IsEditable = false;
         this.creditCardColumn.MaximumWidth = 40;
         this.creditCardColumn.MinimumWidth = 40;
         this.creditCardColumn.ShowTextInHeader = false;
         this.creditCardColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.creditCardColumn.Width = 40;
         // 
         // dorroRixTypeColumn
         // 
         this.dorroRixTypeColumn.DisplayIndex = 1;
         this.dorroRixTypeColumn.MinimumWidth = 3;
         this.dorroRixTypeColumn.ShowTextInHeader = false;
         this.dorroRixTypeColumn.Text = "";
         // 
         // ccDetailLbl
         // 
         this.ccDetailLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.ccDetailLbl.AutoSize = true;
         this.ccDetailLbl.Location = new System.Drawing.Point(41, 94);
         this.ccDetailLbl.Name = "ccDetailLbl";
         this.ccDetailLbl.Size = new System.Drawing.Size(62, 13);
         this.ccDetailLbl.TabIndex = 6;
         this.ccDetailLbl.Text = "&Credit Card:";
         this.ccDetailLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // savedCardsContextMenuStrip
         // 
         this.savedCardsContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
         this.savedCardsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultMenuItem});
         this.savedCardsContextMenuStrip.Name = "savedCardsContextMenuStrip";
         this.savedCardsContextMenuStrip.Size = new System.Drawing.Size(198, 26);
         this.savedCardsContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.savedCardsContextMenuStrip_ItemClicked);
         // 
         // defaultMenuItem
         // 
         this.defaultMenuItem.Name = "defaultMenuItem";
         this.defaultMenuItem.Size = new System.Drawing.Size(197, 22);
         this.defaultMenuItem.Text = "Process a different card";
         this.defaultMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // paymentTypesSearchBar
         // 
         this.paymentTypesSearchBar.BoundControl = this._paymentTypesListBox;
         this.paymentTypesSearchBar.ClearSelectionOnSearch = false;
         this.paymentTypesSearchBar.CueText = "Search";
         this.paymentTypesSearchBar.Location = new System.Drawing.Point(295, 7);
         this.paymentTypesSearchBar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this.paymentTypesSearchBar.Name = "paymentTypesSearchBar";
         this.paymentTypesSearchBar.Size = new System.Drawing.Size(140, 20);
         this.paymentTypesSearchBar.TabIndex = 9;
         // 
         // _processCardBtn
         // 
         this._processCardBtn.Location = new System.Drawing.Point(394, 5);
         this._processCardBtn.Name = "_processCardBtn";
         this._processCardBtn.Size = new System.Drawing.Size(91, 23);
         this._processCardBtn.TabIndex = 23;
         this._processCardBtn.Text = "Process Card";
         this._processCardBtn.UseVisualStyleBackColor = true;
         this._processCardBtn.Click += new System.EventHandler(this.processCardBtn_Click);
         // 
         // _careCreditFinancingLabel
         // 
         this._careCreditFinancingLabel.AutoSize = true;
         this._careCreditFinancingLabel.Dock = System.Windows.Forms.DockStyle.Top;
         this._careCreditFinancingLabel.Location = new System.Drawing.Point(7, 158);
         this._careCreditFinancingLabel.Name = "_careCreditFinancingLabel";
         this._careCreditFinancingLabel.Size = new System.Drawing.Size(142, 13);
         this._careCreditFinancingLabel.TabIndex = 1;
         this._careCreditFinancingLabel.Text = "CareCredit Financing Option:";
         // 
         // CareCreditFinancingText
         // 
         this.CareCreditFinancingText.AutoSize = true;
         this.CareCreditFinancingText.BackColor = System.Drawing.SystemColors.Control;
         this.CareCreditFinancingText.Location = new System.Drawing.Point(155, 158);
         this.CareCreditFinancingText.Name = "CareCreditFinancingText";
         this.CareCreditFinancingText.Size = new System.Drawing.Size(0, 13);
         this.CareCreditFinancingText.TabIndex = 2;
         // 
         // _allocationTypeSettingButton
         // 
         this._allocationTypeSettingButton.Dock = System.Windows.Forms.DockStyle.Right;
         this._allocationTypeSettingButton.IconAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._allocationTypeSettingButton.LabelText = "Settings";
         this._allocationTypeSettingButton.Location = new System.Drawing.Point(407, 0);
         this._allocationTypeSettingButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
         this._allocationTypeSettingButton.Name = "_allocationTypeSettingButton";
         this._allocationTypeSettingButton.Size = new System.Drawing.Size(71, 32);
         this._allocationTypeSettingButton.TabIndex = 4;
         this._allocationTypeSettingButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this._allocationTypeSettingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
         this._allocationTypeSettingButton.ToolTipText = "";
         this._allocationTypeSettingButton.Click += new System.EventHandler(this.AllocationTypeSettingButton_Click);
         // 
         // _noteTextBox
         // 
         this._bottomLayoutPanel.SetColumnSpan(this._noteTextBox, 2);
         this._noteTextBox.Dock = System.Windows.Forms.DockStyle.Top;
         this._noteTextBox.LabelText = " &Note";
         this._noteTextBox.Location = new System.Drawing.Point(8, 4);
         this._noteTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this._noteTextBox.MaxLength = 99999;
         this._noteTextBox.Name = "_noteTextBox";
         this._noteTextBox.Size = new System.Drawing.Size(552, 150);
         this._noteTextBox.TabIndex = 0;
         this._noteTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._noteTextBox.Leave += new System.EventHandler(this.NoteTextBox_Leave);
         // 
         // _paymentAmountControl
         // 
         this._paymentAmountControl.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._paymentAmountControl.Location = new System.Drawing.Point(109, 35);
         this._paymentAmountControl.LowerRange = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._paymentAmountControl.Name = "_paymentAmountControl";
         this._paymentAmountControl.Size = new System.Drawing.Size(105, 20);
         this._paymentAmountControl.TabIndex = 1;
         this._paymentAmountControl.UpperRange = new decimal(new int[] {
            99999999,
            0,
            0,
            131072});
         this._paymentAmountControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._paymentAmountControl.OnMoneyValueChanged += new Rallato.Controls.Core.Text.MoneyControl.MoneyValueChanged(this.PaymentAmountControl_OnMoneyValueChanged);
         this._paymentAmountControl.Validating += new System.ComponentModel.CancelEventHandler(this.PaymentAmountControl_Validating);
         // 
         // rallatoErrorProvider1
         // 
         this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
         this.rallatoErrorProvider1.ContainerControl = this;
         this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
         // 
         // rallatoErrorProvider2
         // 
         this.rallatoErrorProvider2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
         this.rallatoErrorProvider2.ContainerControl = this;
         this.rallatoErrorProvider2.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider2.Icon")));
         // 
         // _mainLayoutPanel
         // 
         this._mainLayoutPanel.AutoSize = true;
         this._mainLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._mainLayoutPanel.ColumnCount = 1;
         this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this._mainLayoutPanel.Controls.Add(this.panel1, 0, 3);
         this._mainLayoutPanel.Controls.Add(this.expanderPanel1, 0, 1);
         this._mainLayoutPanel.Controls.Add(this.panel3, 0, 0);
         this._mainLayoutPanel.Controls.Add(this._bottomLayoutPanel, 0, 2);
         this._mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this._mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
         this._mainLayoutPanel.Name = "_mainLayoutPanel";
         this._mainLayoutPanel.RowCount = 4;
         this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._mainLayoutPanel.Size = new System.Drawing.Size(574, 781);
         this._mainLayoutPanel.TabIndex = 0;
         // 
         // panel1
         // 
         this.panel1.AutoSize = true;
         this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.panel1.Controls.Add(this._btnOK);
         this.panel1.Controls.Add(this.CareCreditProcessManualBtn);
         this.panel1.Controls.Add(this._btnCancel);
         this.panel1.Controls.Add(this.printButton);
         this.panel1.Controls.Add(this._deleteButton);
         this.panel1.Controls.Add(this.buttonVoid);
         this.panel1.Controls.Add(this.buttonRefund);
         this.panel1.Controls.Add(this._processCardBtn);
         this.panel1.Controls.Add(this._manualCCPaymentCKB);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel1.Location = new System.Drawing.Point(0, 740);
         this.panel1.Margin = new System.Windows.Forms.Padding(0);
         this.panel1.Name = "panel1";
         this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
         this.panel1.Size = new System.Drawing.Size(574, 39);
         this.panel1.TabIndex = 3;
         // 
         // _deleteButton
         // 
         this._deleteButton.Location = new System.Drawing.Point(9, 5);
         this._deleteButton.Name = "_deleteButton";
         this._deleteButton.Size = new System.Drawing.Size(75, 23);
         this._deleteButton.TabIndex = 18;
         this._deleteButton.Text = "D&elete";
         this._deleteButton.UseVisualStyleBackColor = true;
         this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
         // 
         // buttonRefund
         // 
         this.buttonRefund.Location = new System.Drawing.Point(84, 5);
         this.buttonRefund.Name = "buttonRefund";
         this.buttonRefund.Size = new System.Drawing.Size(75, 23);
         this.buttonRefund.TabIndex = 19;
         this.buttonRefund.Text = "Ref&und";
         this.buttonRefund.UseVisualStyleBackColor = true;
         this.buttonRefund.Click += new System.EventHandler(this.buttonRefund_Click);
         // 
         // expanderPanel1
         // 
         this.expanderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.expanderPanel1.CollapsedImage = ((System.Drawing.Image)(resources.GetObject("expanderPanel1.CollapsedImage")));
         // 
         // expanderPanel1.Content
         // 
         this.expanderPanel1.Content.Controls.Add(this._splitPaymentControl);
         this.expanderPanel1.ExpandedImage = ((System.Drawing.Image)(resources.GetObject("expanderPanel1.ExpandedImage")));
         // 
         // expanderPanel1.HeaderContent
         // 
         this.expanderPanel1.HeaderContent.AutoSize = true;
         this.expanderPanel1.HeaderContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.expanderPanel1.HeaderContent.Controls.Add(this._allocationTypeSettingButton);
         this.expanderPanel1.HeaderContent.Controls.Add(this.progressBar1);
         this.expanderPanel1.HeaderContent.Controls.Add(this.label7);
         this.expanderPanel1.HeaderContent.Dock = System.Windows.Forms.DockStyle.Fill;
         this.expanderPanel1.HeaderContent.Location = new System.Drawing.Point(72, 0);
         this.expanderPanel1.HeaderContent.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
         this.expanderPanel1.HeaderContent.Name = "HeaderContent";
         this.expanderPanel1.HeaderContent.Size = new System.Drawing.Size(478, 32);
         this.expanderPanel1.HeaderContent.TabIndex = 1;
         this.expanderPanel1.Location = new System.Drawing.Point(10, 213);
         this.expanderPanel1.Margin = new System.Windows.Forms.Padding(10, 3, 10, 0);
         this.expanderPanel1.Name = "expanderPanel1";
         this.expanderPanel1.Size = new System.Drawing.Size(554, 350);
         this.expanderPanel1.TabIndex = 1;
         this.expanderPanel1.Text = " Detai&ls";
         this.expanderPanel1.StateChanged += new System.EventHandler(this.OnDetailsExpanderStateChanged);
         // 
         // _splitPaymentControl
         // 
         this._splitPaymentControl.ArchivedPatientToolTip = "Archived Patient";
         this._splitPaymentControl.DataContext = null;
         this._splitPaymentControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this._splitPaymentControl.GuarantorToolTip = "Guarantor/Head-of-House";
         this._splitPaymentControl.InactiveProviderToolTip = "Inactive Provider";
         this._splitPaymentControl.Location = new System.Drawing.Point(0, 0);
         this._splitPaymentControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this._splitPaymentControl.Name = "_splitPaymentControl";
         this._splitPaymentControl.Size = new System.Drawing.Size(554, 317);
         this._splitPaymentControl.TabIndex = 1;
         // 
         // panel3
         // 
         this.panel3.AutoSize = true;
         this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.panel3.Controls.Add(this._applyToPACheckBox);
         this.panel3.Controls.Add(this._paymentTypesListBox);
         this.panel3.Controls.Add(this._paymentDatePicker);
         this.panel3.Controls.Add(this.dateLabel);
         this.panel3.Controls.Add(this.amountLabel);
         this.panel3.Controls.Add(this._paymentAmountControl);
         this.panel3.Controls.Add(this._bankNumberLabel);
         this.panel3.Controls.Add(this.ccDetailTb);
         this.panel3.Controls.Add(this._checkNumberLabel);
         this.panel3.Controls.Add(this.ccDetailLbl);
         this.panel3.Controls.Add(this._checkNumberEditBox);
         this.panel3.Controls.Add(this.dorroRixOrderIdLbl);
         this.panel3.Controls.Add(this._bankNumberEditBox);
         this.panel3.Controls.Add(this.dorroRixOrderIdTb);
         this.panel3.Controls.Add(this._splitAllocationControl);
         this.panel3.Controls.Add(this.paymentTypesSearchBar);
         this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panel3.Location = new System.Drawing.Point(0, 0);
         this.panel3.Margin = new System.Windows.Forms.Padding(0);
         this.panel3.Name = "panel3";
         this.panel3.Padding = new System.Windows.Forms.Padding(10, 10, 10, 3);
         this.panel3.Size = new System.Drawing.Size(574, 210);
         this.panel3.TabIndex = 0;
         // 
         // _paymentDatePicker
         // 
         this._paymentDatePicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._paymentDatePicker.Checked = true;
         this._paymentDatePicker.CustomFormat = "MM/dd/yyyy";
         this._paymentDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this._paymentDatePicker.Location = new System.Drawing.Point(109, 7);
         this._paymentDatePicker.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this._paymentDatePicker.MaxValue = new System.DateTime(2070, 12, 31, 0, 0, 0, 0);
         this._paymentDatePicker.MinValue = new System.DateTime(1971, 1, 1, 0, 0, 0, 0);
         this._paymentDatePicker.Name = "_paymentDatePicker";
         this._paymentDatePicker.ShowCheckBox = false;
         this._paymentDatePicker.Size = new System.Drawing.Size(105, 20);
         this._paymentDatePicker.TabIndex = 15;
         this._paymentDatePicker.Value = new System.DateTime(2013, 12, 18, 9, 15, 0, 578);
         this._paymentDatePicker.ValueChanged += new System.EventHandler(this.ApptDatePicker_ValueChanged);
         // 
         // ccDetailTb
         // 
         this.ccDetailTb.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.ccDetailTb.Location = new System.Drawing.Point(109, 91);
         this.ccDetailTb.MaxLength = 19;
         this.ccDetailTb.Name = "ccDetailTb";
         this.ccDetailTb.ReadOnly = true;
         this.ccDetailTb.Size = new System.Drawing.Size(166, 20);
         this.ccDetailTb.TabIndex = 7;
         // 
         // _bankNumberEditBox
         // 
         this._bankNumberEditBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._bankNumberEditBox.Location = new System.Drawing.Point(109, 91);
         this._bankNumberEditBox.MaxLength = 19;
         this._bankNumberEditBox.Name = "_bankNumberEditBox";
         this._bankNumberEditBox.Size = new System.Drawing.Size(166, 20);
         this._bankNumberEditBox.TabIndex = 7;
         this._bankNumberEditBox.Validated += new System.EventHandler(this.BankNumberEditBox_Validated);
         // 
         // _splitAllocationControl
         // 
         this._splitAllocationControl.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._splitAllocationControl.AutoSize = true;
         this._splitAllocationControl.DataContext = null;
         this._splitAllocationControl.Location = new System.Drawing.Point(30, 116);
         this._splitAllocationControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this._splitAllocationControl.Name = "_splitAllocationControl";
         this._splitAllocationControl.Size = new System.Drawing.Size(247, 87);
         this._splitAllocationControl.TabIndex = 8;
         this._splitAllocationControl.AllocationDataChanged += new System.EventHandler(this.SplitAllocationControl_AllocationDataChanged);
         // 
         // _bottomLayoutPanel
         // 
         this._bottomLayoutPanel.AutoSize = true;
         this._bottomLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._bottomLayoutPanel.ColumnCount = 2;
         this._bottomLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._bottomLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this._bottomLayoutPanel.Controls.Add(this._noteTextBox, 0, 0);
         this._bottomLayoutPanel.Controls.Add(this._careCreditFinancingLabel, 0, 1);
         this._bottomLayoutPanel.Controls.Add(this.CareCreditFinancingText, 1, 1);
         this._bottomLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
         this._bottomLayoutPanel.Location = new System.Drawing.Point(3, 566);
         this._bottomLayoutPanel.Name = "_bottomLayoutPanel";
         this._bottomLayoutPanel.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
         this._bottomLayoutPanel.RowCount = 2;
         this._bottomLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._bottomLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._bottomLayoutPanel.Size = new System.Drawing.Size(568, 171);
         this._bottomLayoutPanel.TabIndex = 2;
         // 
         // rallatoErrorProvider3
         // 
         this.rallatoErrorProvider3.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
         this.rallatoErrorProvider3.ContainerControl = this;
         this.rallatoErrorProvider3.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider3.Icon")));
         // 
         // rallatoErrorProvider4
         // 
         this.rallatoErrorProvider4.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
         this.rallatoErrorProvider4.ContainerControl = this;
         this.rallatoErrorProvider4.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider4.Icon")));
         // 
         // PaymentForm
         // 
         this.AcceptButton = this._btnOK;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoSize = true;
         this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.CancelButton = this._btnCancel;
         this.ClientSize = new System.Drawing.Size(574, 781);
         this.ControlBox = false;
         this.Controls.Add(this._mainLayoutPanel);
         this.ForeColor = System.Drawing.SystemColors.WindowText;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.MinimumSize = new System.Drawing.Size(579, 298);
         this.Name = "PaymentForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Add Payment";
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PaymentForm_KeyDown);
         this._settingsContextMenuStrip.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._paymentTypesListBox)).EndInit();
         this.savedCardsContextMenuStrip.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider2)).EndInit();
         this._mainLayoutPanel.ResumeLayout(false);
         this._mainLayoutPanel.PerformLayout();
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.expanderPanel1.Content.ResumeLayout(false);
         this.expanderPanel1.HeaderContent.ResumeLayout(false);
         this.expanderPanel1.HeaderContent.PerformLayout();
         this.panel3.ResumeLayout(false);
         this.panel3.PerformLayout();
         this._bottomLayoutPanel.ResumeLayout(false);
         this._bottomLayoutPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider4)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion
   }
}
