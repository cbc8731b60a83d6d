/*
 * A WinForms user control that lists payment rows, grouped by patient or provider, with an
 * editable Pay amount, above a list of provider balances and a read-only remaining-amount box.
 * Data comes in through the Payments, Providers, RemainingBalance and AllocationType setters. User
 * actions are not acted on here; they are raised as events that are reachable only through the
 * ISplitPaymentView interface (amount edited, priority changed, provider adding). Cell formatting
 * and tooltip handlers turn the raw patient and provider columns into display strings and status
 * hints read from each row object.
 */
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls.Welvavel;
using Rallato.POAssist;
using Rallato.Shared.Forms.SelectProvider;
using Rallato.SettingsEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Properties;
using Rallato.Common.Progress;
using Rallato.Controls.Core.Misc;

using ColumnHeader = System.Windows.Forms.ColumnHeader;
using WelvavelControl = Rallato.Controls.Welvavel.WelvavelControl;
using CellEditKeyEngine = Rallato.Controls.Welvavel.CellEditKeyEngine;
using ObjectListView = Rallato.Controls.Welvavel.ObjectListView;

namespace Rallato.AccountAPI.Payments.Views
{
  public partial class SplitPaymentView : UserControlView, ISettingEngineAware, ISplitPaymentView
  {
    #region Events

    /// <summary>
    /// Backing delegates for the explicitly implemented interface events below. They stay null
    /// until something subscribes, which is why every raise in this class uses ?.Invoke.
    /// </summary>
    private event EventHandler<PaymentDisplayDataEventArgs> _paymentDisplayDataEdited;
    private event ViewEventHandler _paymentPriorityChanged;
    private event ViewEventHandler<IPaymentDisplayData> _providerAdding;

    event EventHandler<PaymentDisplayDataEventArgs> ISplitPaymentView.PaymentDisplayDataEdited
    {
      add { _paymentDisplayDataEdited += value; }
      remove { _paymentDisplayDataEdited -= value; }
    }

    event ViewEventHandler ISplitPaymentView.PaymentPriorityChanged
    {
      add { _paymentPriorityChanged += value; }
      remove { _paymentPriorityChanged -= value; }
    }

    event ViewEventHandler<IPaymentDisplayData> ISplitPaymentView.ProviderAdding
    {
      add { _providerAdding += value; }
      remove { _providerAdding -= value; }
    }
    #endregion

    #region Private Data Members

    /// <summary>
    /// Task link text put on patient groups; the task-click handler compares against this same
    /// constant, so both sides stay in step if it changes.
    /// </summary>
    private const String AddProviderTaskName = "Add Provider";

    private EPaymentAllocationType _allocationType;
    #endregion

    #region Constructors

    /// <summary>
    /// Sorting and the money cell editor are set after InitializeComponent, so they replace the
    /// designer's settings for the payments list. Tooltip texts start from resources but can be
    /// overwritten later through the public properties.
    /// </summary>
    public SplitPaymentView()
    {
      InitializeComponent();

      _paymentsList.PrimarySortColumn = olvColumnPatName;
      _paymentsList.SecondarySortColumn = olvColumnProvId;
      SetupCellEditEngine();

      _providersList.PrimarySortColumn = _providersListProviderIdColumn;

      InactiveProviderToolTip = Resources.InactiveProviderToolTipString;
      ArchivedPatientToolTip = Resources.ArchivedPatientToolTipString;
      GuarantorToolTip = Resources.GuarantorToolTipString;
    }
    #endregion

    #region Properties

    [Bindable(true)]
    [Category("Business")]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string InactiveProviderToolTip { get; set; }

    [Bindable(true)]
    [Category("Business")]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string ArchivedPatientToolTip { get; set; }

    [Bindable(true)]
    [Category("Business")]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string GuarantorToolTip { get; set; }

    [Bindable(true)]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue("Gi&ve payment priority to selected item")]
    public String GivePriorityButtonText
    {
      get { return _changePriorityButton.Text; }
      set { _changePriorityButton.Text = value; }
    }

    /// <summary>
    /// The setter writes the value in the current culture's "c" currency format and the getter
    /// parses it back with NumberStyles.Currency, so the two round-trip; e.g. 12.5 becomes "$12.50"
    /// under en-US and reads back as 12.50. The designer's initial "0.00" also parses.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public decimal RemainingBalance
    {
      get
      {
        return decimal.Parse(_remainingAmountTextBox.Text, System.Globalization.NumberStyles.Currency);
      }
      set { _remainingAmountTextBox.Text = value.ToString("c"); }
    }

    /// <summary>
    /// Only ProviderPriority labels the balance column "Provider Balance"; every other allocation
    /// type shows "Patient Balance".
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public EPaymentAllocationType AllocationType
    {
      get { return _allocationType; }
      set
      {
        _allocationType = value;

        if (value == EPaymentAllocationType.ProviderPriority)
          olvColumnBalance.Text = "Provider Balance";
        else
          olvColumnBalance.Text = "Patient Balance";
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEnumerable<IPaymentDisplayData> SelectedPayments
    {
      get
      {
        return _paymentsList.SelectedObjects.OfType<IPaymentDisplayData>();
      }
    }

    /// <summary>
    /// Setting selects the row, scrolls it into view when a row was found, then opens the Pay
    /// column editor so an amount can be typed at once.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IPaymentDisplayData SelectedPayment
    {
      get
      {
        return _paymentsList.SelectedObject as IPaymentDisplayData;
      }

      set
      {
        _paymentsList.SelectedObject = value;
        if (_paymentsList.SelectedItem != null)
          _paymentsList.SelectedItem.ListView.EnsureVisible(_paymentsList.SelectedIndex);

        _paymentsList.EditSubItem(_paymentsList.SelectedItem, olvColumnPayAmt.Index);
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEnumerable<IPaymentDisplayData> Payments
    {
      // Because of the as cast, this returns null when the list's objects are not an IEnumerable
      // of IPaymentDisplayData.
      get { return _paymentsList.Objects as IEnumerable<IPaymentDisplayData>; }
      set { _paymentsList.SetObjects(value); }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEnumerable<IProviderBalanceData> Providers
    {
      get { return _providersList.Objects as IEnumerable<IProviderBalanceData>; }
      set { _providersList.SetObjects(value); }
    }
    #endregion
    #region Methods

    /// <summary>
    /// Opens the provider picker. A blank or whitespace id yields a new, empty Provider; otherwise
    /// the provider with that id is looked up in the user cache.
    /// </summary>
    Provider ISplitPaymentView.AddProvider()
    {
      Provider provider = new Provider();

      string id = SelectProviderStaffForm.Launch(EUserFilter.PrimaryAndSecondary, false);
      
      if (!string.IsNullOrWhiteSpace(id))
      {
        provider = RallatoSysCache.Users.FindById(id);
      }  

      return provider;
    }

    /// <summary>
    /// Each group's header comes from its first row, since every row in a group shares the grouped
    /// value; empty groups are skipped. Only grouping by PatientName sets a task, and only when
    /// that first row allows adding a provider; an empty task string shows no link. Grouping by
    /// other columns leaves headers unchanged.
    /// </summary>
    private static void FormatGroupsHeader(IEnumerable<OLVGroup> groups, string columnAspectName)
    {
      bool patientGroupByColumn = columnAspectName.Equals("PatientName");
      bool providerGroupByColumn = columnAspectName.Equals("ProviderId");

      foreach (OLVGroup group in groups)
      {
        IPaymentDisplayData displayData = group.Items.FirstOrDefault()
          ?.RowObject as
          IPaymentDisplayData;

        if (displayData == null)
          continue;

        if (patientGroupByColumn)
        {
          group.Header = displayData.PatientDisplayString;
          group.Task = displayData.CanAddProvider ? AddProviderTaskName : string.Empty;
        }

        if (providerGroupByColumn)
          group.Header = displayData.ProviderDisplayString;
      }
    }

    /// <summary>
    /// Null new values are dropped. The event names the "Amount" property, matching the Pay
    /// column's aspect, and leaves it to the subscriber to apply the value.
    /// </summary>
    private void OnPaymentValueEdited(object sender, ValueChangedEventArgs e)
    {
      IPaymentDisplayData itemToEdit = e.ModelObject as IPaymentDisplayData;
      if (itemToEdit != null && e.NewValue != null)
      {
        PaymentDisplayDataEventArgs eventArgs = new PaymentDisplayDataEventArgs(
          itemToEdit,
          "Amount",
          e.NewValue);

        _paymentDisplayDataEdited?.Invoke(
          this,
          eventArgs);
      }
    }

    private void OnChangePriorityButtonClick(object sender, EventArgs e)
    {
      _paymentPriorityChanged?.Invoke(this, ViewEventArgs.Empty);
    }

    private void OnPaymentsListAboutToCreateGroups(object sender, CreateGroupsEventArgs e)
    {
      FormatGroupsHeader(e.Groups, e.Parameters.GroupByColumn.AspectName);
    }

    /// <summary>
    /// The group's first row stands for the patient passed to subscribers. The cursor is restored
    /// in finally, so an exception thrown by a subscriber does not leave the wait cursor showing.
    /// </summary>
    private void OnPaymentsGroupTaskClicked(object sender, GroupTaskClickedEventArgs e)
    {
      if (e.Group.Task.Equals(SplitPaymentView.AddProviderTaskName))
      {
        Cursor c = Cursor.Current;
        try
        {
          Cursor = Cursors.WaitCursor;
          IPaymentDisplayData paymentData = e.Group.Items.First().RowObject as IPaymentDisplayData;

          _providerAdding?.Invoke(this, new ViewEventArgs<IPaymentDisplayData>(paymentData));
        }
        finally
        {
          Cursor = c;
        }
      }
    }

    /// <summary>
    /// Columns are matched by aspect name rather than column object, so any column bound to
    /// ProviderId or PatientName shows the display string instead of the raw value.
    /// </summary>
    private void OnPaymentsListFormatCell(object sender, FormatCellEventArgs e)
    {
      IPaymentDisplayData displayData = e.Model as IPaymentDisplayData;
      if (displayData == null)
        return;

      if (e.Column.AspectName == "ProviderId")
        e.SubItem.Text = displayData.ProviderDisplayString;

      if (e.Column.AspectName == "PatientName")
        e.SubItem.Text = displayData.PatientDisplayString;
    }

    /// <summary>
    /// Despite its name, this handler is attached to the provider balances list; only the provider
    /// column's text is replaced.
    /// </summary>
    private void OnPaymentListCellFormat(object sender, FormatCellEventArgs e)
    {
      IProviderBalanceData displayData = e.Model as IProviderBalanceData;
      if (displayData == null)
        return;

      if (e.Column == _providersListProviderIdColumn)
        e.SubItem.Text = displayData.ProviderDisplayString;
    }

    /// <summary>
    /// The guarantor check runs after the archived check, so a patient who is both shows the
    /// guarantor text. Setting Handled on the other columns suppresses their tooltips, while
    /// patient or provider cells with no flag keep the default text.
    /// </summary>
    private void OnPaymentsListCellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
      IPaymentDisplayData displayData = e.Model as IPaymentDisplayData;
      if (displayData == null)
        return;

      if (e.Column == olvColumnPatName)
      {
        if (displayData.IsPatientArchived)
          e.Text = ArchivedPatientToolTip;

        if (displayData.IsPatientGuarantor)
          e.Text = GuarantorToolTip;
      }
      else if (e.Column == olvColumnProvId)
      {
        if (displayData.IsProviderInactive)
          e.Text = InactiveProviderToolTip;
      }
      else
        e.Handled = true;
    }

    /// <summary>
    /// Only the provider column can show a tooltip, and only the inactive text; the balance columns
    /// are marked handled.
    /// </summary>
    private void OnProvidersListCellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
      IProviderBalanceData displayData = e.Model as IProviderBalanceData;
      if (displayData == null)
        return;

      if (e.Column == _providersListProviderIdColumn)
      {
        if (displayData.IsInactive)
          e.Text = InactiveProviderToolTip;
      }
      else
        e.Handled = true;
    }

    /// <summary>
    /// Replaces the designer's key engine on the payments list with a MoneyCellEditKeyEngine; Enter
    /// and Tab move editing on to the next row.
    /// </summary>
    private void SetupCellEditEngine()
    {
      MoneyCellEditKeyEngine engine = new MoneyCellEditKeyEngine();
      _paymentsList.CellEditKeyEngine = engine;
      _paymentsList.CellEditEnterChangesRows = true;
      _paymentsList.CellEditTabChangesRows = true;
    }

    /// <summary>
    /// Nothing is persisted: saving returns an empty array and applying ignores its arguments.
    /// </summary>
    public SettingsArray GetSaveSettings() { return new SettingsArray(); }

    public void ApplySavedSettings(SettingInfo info, SettingsArray settings) { }

    #endregion

  }

}
