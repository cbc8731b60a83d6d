using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Rallato.AccountAPI.Settings.Presenters;
using Rallato.AccountAPI.Settings.Models;
using Rallato.Common.Finance;
using Rallato.Common.Helpers;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls;

namespace Rallato.AccountAPI.Settings.Views
{
    /// <summary>
    /// Account settings dialog box for allocating balances.
    /// </summary>
    public partial class AllocateBalancesView : UserControlView, IAllocateBalancesView
    {
        #region Events

        /// <summary>
        /// Occurs when adjustment of allocation type is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ViewEventHandler AdjustmentTypeChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AllocateBalancesView"/> class.
        /// </summary>
        public AllocateBalancesView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the UI control text.
        /// </summary>
        /// <value>
        /// The UI control text.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            // The caption is held by the group box, so the control's own Text is not used for
            // display.
            get { return _mainGroupBox.Text; }
            set { _mainGroupBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to seperatly itemize the allocation adjustments.
        /// </summary>
        /// <value>
        /// <c>true</c> if itemize adjustments; otherwise, <c>false</c>.
        /// </value>
        public bool IsItemizeAllocationAdjustmentsEnabled
        {
            get { return _itemizeAllocatationAdjustmentsCheckBox.Checked; }
            set { _itemizeAllocatationAdjustmentsCheckBox.Checked = value; }
        }

        /// <summary>
        /// Gets or sets a value whether to show the option to separately itmize the allocation adjustments.
        /// </summary>
        /// <value>
        /// <c>true</c> if the option to separately itmize is visible; otherwise, <c>false</c>.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsItemizeAllocationAdjustmentsVisible
        {
            get { return _itemizeAllocatationAdjustmentsCheckBox.Visible; }
            set { _itemizeAllocatationAdjustmentsCheckBox.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the credit adjustment.
        /// </summary>
        /// <value>
        /// The credit adjustment.
        /// </value>
        public IAdjustmentType CreditAdjustment
        {
            // Null when nothing is selected or the selected item is not an IAdjustmentType.
            get { return _creditAdjustmentTypeComboBox.SelectedItem as IAdjustmentType; }
            set { _creditAdjustmentTypeComboBox.SelectedItem = value; }
        }

        /// <summary>
        /// Gets or sets the charge adjustment.
        /// </summary>
        /// <value>
        /// The charge adjustment.
        /// </value>
        public IAdjustmentType ChargeAdjustment
        {
            get { return _chargeAdjustmentTypeComboBox.SelectedItem as IAdjustmentType; }
            set { _chargeAdjustmentTypeComboBox.SelectedItem = value; }
        }

        /// <summary>
        /// Gets the presenter of this view.
        /// </summary>
        /// <value>
        /// The presenter.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPresenter<IAllocateBalancesView> Presenter
        {
            get; private set;
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Generates the default Presenter.
        /// </summary>
        /// <returns>The default Presenter for this View.</returns>
        public IPresenter<IAllocateBalancesView> GenerateDefaultPresenter()
        {
            // Each call builds a new presenter with its own setting source and replaces the one
            // held in Presenter.
            Presenter = new AllocateBalancesPresenter(this, new AllocateBalanceSettingSource());
            return Presenter;
        }

        /// <summary>
        /// Gets the credit adjustments.
        /// </summary>
        /// <value>
        /// The credit adjustments.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IAdjustmentType> CreditAdjustments
        {
            // Returns the sorted list built by SetAdjustments, not the sequence that was assigned.
            get { return _creditAdjustmentTypeComboBox.DataSource as IEnumerable<IAdjustmentType>; }
            set { SetAdjustments(_creditAdjustmentTypeComboBox, value); }
        }

        /// <summary>
        /// Gets the charge adjustments.
        /// </summary>
        /// <value>
        /// The charge adjustments.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IAdjustmentType> ChargeAdjustments
        {
            get { return _chargeAdjustmentTypeComboBox.DataSource as IEnumerable<IAdjustmentType>; }
            set { SetAdjustments(_chargeAdjustmentTypeComboBox, value); }
        }

        #endregion Public Methods

        #region Private Methods

        private void SetAdjustments(ComboBox comboBox, IEnumerable<IAdjustmentType> adjustments)
        {
            // The list is sorted by Description with AdjustmentsTypesComparer and copied into a
            // list, so the combo box binds to a fixed snapshot. A null sequence throws from
            // OrderBy, and an empty one leaves the combo box with no items.
            IList<IAdjustmentType> displayedList = adjustments.OrderBy(t => t.Description, new AdjustmentsTypesComparer()).ToList();;
        
            // Assigning DataSource can change the selection, which raises SelectedValueChanged and
            // therefore AdjustmentTypeChanged while the list is being filled.
            comboBox.DataSource = displayedList;
            // Format still replaces this text with the signed form, so DisplayMember only sets the
            // base value passed to that handler.
            comboBox.DisplayMember = nameof(IAdjustmentType.Description);
            comboBox.ValueMember = nameof(IAdjustmentType.Id);
        }

        private static string GetAdjustmentTypeDisplayText(IAdjustmentType item)
        {
            // A charge type described as "Refund" shows as " + Refund", and a credit type shows as
            // " - Refund".
            return (item.IsChargeType ? AdjustmentChargePrefix : AdjustmentCreditPrefix) + item.Description;
        }

        private void OnAdjustmentTypeItemFormat(object sender, ListControlConvertEventArgs e)
        {
            // Items that are not IAdjustmentType keep the text the combo box already produced.
            IAdjustmentType type = e.ListItem as IAdjustmentType;
            if (type != null)
            {
                e.Value = GetAdjustmentTypeDisplayText(type);
            }
        }

        private void OnAdjustmentTypeComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // Both combo boxes share this handler, so listeners learn only that one of the two
            // selections changed, not which one. The event also fires when the selection is set
            // from code.
            AdjustmentTypeChanged?.Invoke(this, ViewEventArgs.Empty);
        }

        private void OnAdjustmentTypeComboBoxSizeChanged(object sender, EventArgs e)
        {
            // Resetting cursor to beginning of text so user can always see label part of "- Credit Text" / "+ Charge Text"
            var comboBox = sender as ComboBox;
            // The table panel also routes SizeChanged here. In that case sender is not a ComboBox,
            // so nothing happens.
            comboBox?.Select(0, 0);
        }

        #endregion Private Methods

        #region Private Members

        private const string AdjustmentChargePrefix = " + ";
        private const string AdjustmentCreditPrefix = " - ";
        #endregion Private Members
    }
}
