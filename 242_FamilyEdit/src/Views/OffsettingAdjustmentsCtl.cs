/*
 * Lets the user pick one credit and one charge adjustment type from two drop-down lists. The
 * presenter fills the lists through the CreditAdjustments and ChargeAdjustments setters, which
 * sort the items by description and bind them. The host reads back the picks through
 * CreditAdjustment and ChargeAdjustment. Whenever a pick changes, the control raises
 * AdjustmentTypeChanged, and the host then re-reads both properties. Text is redirected to the
 * surrounding group box caption. Presenter stays null until GenerateDefaultPresenter is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Finance;
using Rallato.Common.Helpers;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using FamilyEdit.Models;
using FamilyEdit.Presenters;

namespace FamilyEdit.Views
{
    public class OffsettingAdjustmentsCtl : UserControlView, IOffsettingAdjustmentsCtl
    {
        #region Private Constants

        private const string AdjustmentChargePrefix = " + "; // add
        private const string AdjustmentCreditPrefix = " - "; // subtract

        #endregion Private Constants

        #region Private Fields

        private IContainer components;
        private GroupBox _mainGroupBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblCredAdjType;
        private Label lblChargeAdjType;
        private ComboBox _chargeAdjustmentTypeComboBox;
        private ComboBox _creditAdjustmentTypeComboBox;

        #endregion Private Fields

        #region Events

        /// <summary>
        /// Raised with ViewEventArgs.Empty for both boxes. The credit box fires on
        /// SelectedIndexChanged, which also covers changes made in code or by rebinding. The charge
        /// box fires on SelectionChangeCommitted, which covers only picks made by the user.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ViewEventHandler AdjustmentTypeChanged;

        #endregion Events

        #region Public Constructor

        public OffsettingAdjustmentsCtl()
        {
            InitializeComponent();
        }

        #endregion Public Constructor

        #region Public Properties

        /// <summary>
        /// The base Text is bypassed, so the value shows as the group box title. Setting it to an
        /// empty string leaves the box with no caption.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => _mainGroupBox.Text;
            set => _mainGroupBox.Text = value;
        }

        public IAdjustmentType CreditAdjustment
        {
            // The "as" cast yields null when nothing is selected, which the host treats as "no
            // type chosen".
            get => _creditAdjustmentTypeComboBox.SelectedItem as IAdjustmentType;
            set => _creditAdjustmentTypeComboBox.SelectedItem = value;
        }

        public IAdjustmentType ChargeAdjustment
        {
            get => _chargeAdjustmentTypeComboBox.SelectedItem as IAdjustmentType;
            set => _chargeAdjustmentTypeComboBox.SelectedItem = value;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPresenter<IOffsettingAdjustmentsCtl> Presenter { get; private set; }

        /// <summary>
        /// Builds a new presenter over this view each time it is called and replaces any earlier
        /// one. The presenter is given a fresh AllocateBalanceSettingSource.
        /// </summary>
        public IPresenter<IOffsettingAdjustmentsCtl> GenerateDefaultPresenter()
        {
            Presenter = new OffsettingAdjustmentsCtlPresenter(this, new AllocateBalanceSettingSource());
            return Presenter;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IAdjustmentType> CreditAdjustments
        {
            // Returns the sorted list that SetAdjustments bound, or null before any list has been
            // assigned.
            get => _creditAdjustmentTypeComboBox.DataSource as IEnumerable<IAdjustmentType>;
            set => SetAdjustments(_creditAdjustmentTypeComboBox, value);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IAdjustmentType> ChargeAdjustments
        {
            get => _chargeAdjustmentTypeComboBox.DataSource as IEnumerable<IAdjustmentType>;
            set => SetAdjustments(_chargeAdjustmentTypeComboBox, value);
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Null adjustments make OrderBy throw ArgumentNullException. ToList gives the combo box a
        /// materialized, indexable list.
        /// </summary>
        private void SetAdjustments(ComboBox comboBox, IEnumerable<IAdjustmentType> adjustments)
        {
            // Sort by description first.
            comboBox.DataSource = adjustments.OrderBy(t => t.Description, new AdjustmentsTypesComparer()).ToList();

            // These are property names on the bound items: Description is shown in the list and Id
            // becomes SelectedValue.
            comboBox.DisplayMember = "Description";
            comboBox.ValueMember = "Id";
        }

        private static string GetAdjustmentTypeDisplayText(IAdjustmentType item)
        {
            return (item.IsChargeType ? AdjustmentChargePrefix : AdjustmentCreditPrefix) + item.Description;
        }

        #endregion Private Methods

        #region Event Handlers

        private void OnAdjustmentTypeItemFormat(object sender, ListControlConvertEventArgs e)
        {
            // The is the data bound item, in this case Type.
            if (e.ListItem is IAdjustmentType type)
            {
                e.Value = GetAdjustmentTypeDisplayText(type);
            }
        }

        private void OnAdjustmentTypeComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // The sender is the control itself, not the combo box, so handlers cannot tell which
            // list changed.
            AdjustmentTypeChanged?.Invoke(this, ViewEventArgs.Empty);
        }

        private void OnAdjustmentTypeComboBoxSizeChanged(object sender, EventArgs e)
        {
            if (sender is ComboBox comboCharge)
            {
                comboCharge.Select(0,0);
            }
        }

        #endregion Event Handlers

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table stacks five rows: credit label, credit box, charge label, charge box, and an
        /// empty last row. The ampersands make Alt+C and Alt+H mnemonics that move focus to the
        /// combo box that follows each label in tab order.
        /// </summary>
        private void InitializeComponent()
        {
            _mainGroupBox = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblCredAdjType = new Label();
            lblChargeAdjType = new Label();
            _chargeAdjustmentTypeComboBox = new ComboBox();
            _creditAdjustmentTypeComboBox = new ComboBox();
            _mainGroupBox.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _mainGroupBox
            // 
            _mainGroupBox.AutoSize = true;
            _mainGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _mainGroupBox.Controls.Add(tableLayoutPanel1);
            _mainGroupBox.Dock = DockStyle.Fill;
            _mainGroupBox.Location = new Point(0, 0);
            _mainGroupBox.Name = "_mainGroupBox";
            _mainGroupBox.Size = new Size(344, 148);
            _mainGroupBox.TabIndex = 1;
            _mainGroupBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lblCredAdjType, 0, 0);
            tableLayoutPanel1.Controls.Add(lblChargeAdjType, 0, 2);
            tableLayoutPanel1.Controls.Add(_chargeAdjustmentTypeComboBox, 0, 3);
            tableLayoutPanel1.Controls.Add(_creditAdjustmentTypeComboBox, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(15, 10, 17, 3);
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(338, 129);
            tableLayoutPanel1.TabIndex = 5;
            // 
            // lblCredAdjType
            // 
            lblCredAdjType.AutoSize = true;
            lblCredAdjType.Dock = DockStyle.Fill;
            lblCredAdjType.Location = new Point(15, 10);
            lblCredAdjType.Margin = new Padding(0);
            lblCredAdjType.Name = "lblCredAdjType";
            lblCredAdjType.Size = new Size(306, 13);
            lblCredAdjType.TabIndex = 0;
            lblCredAdjType.Text = "- &Credit Adjustment Type:";
            // 
            // lblChargeAdjType
            // 
            lblChargeAdjType.AutoSize = true;
            lblChargeAdjType.Dock = DockStyle.Fill;
            lblChargeAdjType.Location = new Point(15, 55);
            lblChargeAdjType.Margin = new Padding(0, 5, 0, 0);
            lblChargeAdjType.Name = "lblChargeAdjType";
            lblChargeAdjType.Size = new Size(306, 13);
            lblChargeAdjType.TabIndex = 2;
            lblChargeAdjType.Text = "+ C&harge Adjustment Type:";
            // 
            // _chargeAdjustmentTypeComboBox
            // 
            _chargeAdjustmentTypeComboBox.Dock = DockStyle.Fill;
            _chargeAdjustmentTypeComboBox.FormattingEnabled = true;
            _chargeAdjustmentTypeComboBox.Location = new Point(18, 71);
            _chargeAdjustmentTypeComboBox.Name = "_chargeAdjustmentTypeComboBox";
            _chargeAdjustmentTypeComboBox.Size = new Size(300, 21);
            _chargeAdjustmentTypeComboBox.TabIndex = 3;
            _chargeAdjustmentTypeComboBox.SelectionChangeCommitted += OnAdjustmentTypeComboBoxSelectedValueChanged;
            // 
            // _creditAdjustmentTypeComboBox
            // 
            _creditAdjustmentTypeComboBox.Dock = DockStyle.Fill;
            _creditAdjustmentTypeComboBox.FormattingEnabled = true;
            _creditAdjustmentTypeComboBox.Location = new Point(18, 26);
            _creditAdjustmentTypeComboBox.Name = "_creditAdjustmentTypeComboBox";
            _creditAdjustmentTypeComboBox.Size = new Size(300, 21);
            _creditAdjustmentTypeComboBox.TabIndex = 1;
            _creditAdjustmentTypeComboBox.SelectedIndexChanged += OnAdjustmentTypeComboBoxSelectedValueChanged;
            // 
            // OffsettingAdjustmentsCtl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_mainGroupBox);
            Name = "OffsettingAdjustmentsCtl";
            Size = new Size(344, 148);
            _mainGroupBox.ResumeLayout(false);
            _mainGroupBox.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Dispose
    }
}
