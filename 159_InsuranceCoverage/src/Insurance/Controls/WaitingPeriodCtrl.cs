/*
 * A waiting-period editor made of a numeric count and an interval combo bound to
 * WaitingPeriodsOptions. It is seeded from an InsException, and the Value and Interval properties
 * and ToString read the current entries back. The clear button resets both fields to their empty
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Rallato.Common.Insurance;
using Rallato.Common.Helpers;
using InsuranceCoverage.Models;
using InsuranceCoverage.Properties;


namespace Insurance.Controls
{
    public class WaitingPeriodCtrl : UserControl
    {
        /// <summary>
        /// Kept only for reference; the constructor reads the seed values straight from its
        /// argument.
        /// </summary>
        private InsException _exception;
        private List<EnumeratedValues> _WaitIntervals;

        private System.ComponentModel.IContainer components = null;
        private ComboBox WaitPeriodTypeCB;
        private Button ClearBtn;
        private TextBox ValueTB;

        /// <summary>
        /// The two-digit limit and the digits-only key filter keep the parsed value between 0 and
        /// 99. Assigning 0 blanks the box.
        /// </summary>
        public byte ValuePortion
        {
            get 
            {
                if (!String.IsNullOrWhiteSpace(ValueTB.Text))
                    return Byte.Parse(ValueTB.Text); 
                return 0; 
            }
            set 
            { 
                if (value > 0)
                    ValueTB.Text = value.ToString();
                else
                    ValueTB.Text = String.Empty;
            }
        }
        public byte Interval
        {
            get { return (byte)WaitPeriodTypeCB.SelectedIndex; }
            set { WaitPeriodTypeCB.SelectedIndex = value; }
        }

        /// <summary>
        /// The exception argument is dereferenced here, so it must not be null.
        /// </summary>
        public WaitingPeriodCtrl(InsException exception)
        {
            InitializeComponent();

            //init combo box
            _WaitIntervals = new List<EnumeratedValues>();
            foreach (WaitingPeriodsOptions value in Enum.GetValues(typeof(WaitingPeriodsOptions)).Cast<WaitingPeriodsOptions>().ToList())
                _WaitIntervals.Add(new EnumeratedValues((int)value, EnumHelper.StringValue(value))); ;
            WaitPeriodTypeCB.DataSource = _WaitIntervals;

            _exception = exception;

            if (exception.WaitingPeriodValue > 0)
                ValueTB.Text = exception.WaitingPeriodValue.ToString();
            // The entry is selected by name rather than by index: ValueMember is set to "Name",
            // and SelectedValue is set to the enum value's string form. ValueMember is only set
            // when this branch runs.
            if (exception.WaitingPeriodType >= 0)
            {
                WaitPeriodTypeCB.ValueMember = "Name";
                WaitPeriodTypeCB.SelectedValue = EnumHelper.StringValue(((WaitingPeriodsOptions)exception.WaitingPeriodType));
            }
        }

        public override string ToString()
        {
            // A result is produced only when both an interval past index 0 and a count above 0 are
            // chosen. For example, 3 with an interval selected gives "3 " plus that item's text;
            // any other case gives an empty string.
            if (WaitPeriodTypeCB.SelectedIndex > 0 && ValuePortion > 0)
                return ValuePortion.ToString() + " " + WaitPeriodTypeCB.SelectedItem?.ToString();
            return String.Empty;
        }

        private void ClearBtn_Click(object sender, EventArgs e)
        {
            // Goes through the ValuePortion setter, which turns 0 into an empty box.
            ValuePortion = 0;
            WaitPeriodTypeCB.SelectedIndex = 0;
        }

        private void ValueTB_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.KeyChar)
                    && !Char.IsControl(e.KeyChar);
        }

        private void WaitingPeriodCtrl_Load(object sender, EventArgs e)
        {
            ValueTB.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.WaitPeriodTypeCB = new ComboBox();
            this.ClearBtn = new Button();
            this.ValueTB = new TextBox();
            this.SuspendLayout();
            // 
            // WaitPeriodTypeCB
            // 
            this.WaitPeriodTypeCB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.WaitPeriodTypeCB.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.WaitPeriodTypeCB.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.WaitPeriodTypeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.WaitPeriodTypeCB.FormattingEnabled = true;
            this.WaitPeriodTypeCB.Items.AddRange(new object[] {
            "",
            "Years",
            "Months",
            "Weeks",
            "Days"});
            this.WaitPeriodTypeCB.Location = new System.Drawing.Point(41, 0);
            this.WaitPeriodTypeCB.Name = "WaitPeriodTypeCB";
            this.WaitPeriodTypeCB.Size = new System.Drawing.Size(59, 21);
            this.WaitPeriodTypeCB.TabIndex = 1;
            // 
            // ClearBtn
            // 
            this.ClearBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ClearBtn.BackgroundImage = Resources.RALLATO_insurance_clear;
            this.ClearBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClearBtn.Location = new System.Drawing.Point(102, 0);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(22, 22);
            this.ClearBtn.TabIndex = 2;
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new EventHandler(this.ClearBtn_Click);
            // 
            // ValueTB
            // 
            this.ValueTB.BackColor = System.Drawing.SystemColors.Window;
            this.ValueTB.Location = new System.Drawing.Point(1, 0);
            this.ValueTB.MaximumSize = new System.Drawing.Size(35, 20);
            this.ValueTB.MaxLength = 2;
            this.ValueTB.Name = "ValueTB";
            this.ValueTB.ShortcutsEnabled = false;
            this.ValueTB.Size = new System.Drawing.Size(35, 20);
            this.ValueTB.TabIndex = 0;
            this.ValueTB.KeyPress += new KeyPressEventHandler(this.ValueTB_KeyPress);
            // 
            // WaitingPeriodCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.ValueTB);
            this.Controls.Add(this.ClearBtn);
            this.Controls.Add(this.WaitPeriodTypeCB);
            this.Name = "WaitingPeriodCtrl";
            this.Size = new System.Drawing.Size(126, 22);
            this.Load += new EventHandler(this.WaitingPeriodCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

}
