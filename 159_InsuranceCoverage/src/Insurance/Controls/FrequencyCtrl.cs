/*
 * Two-part frequency editor: a count with a frequency type, then an interval count with a time
 * unit. Both combos are bound to lists built from the FreqTypeOptions and FreqTimeOptions enums.
 * The text boxes accept only digits, up to two of them. The byte properties and ToString read the
 * current entries back, with blank fields treated as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Rallato.Common.Helpers;
using Rallato.Common.Insurance;
using InsuranceCoverage.Properties;


namespace Insurance.Controls
{
    public class FrequencyCtrl : UserControl
    {
        private List<EnumeratedValues> _FreqTypes;
        private List<EnumeratedValues> _FreqTimeOptions;

        private System.ComponentModel.IContainer components = null;
        private ComboBox TypeCB;
        private Label PerAfterLbl;
        private ComboBox TimeCB;
        private Button ClearBtn;
        private TextBox TypeValueTB;
        private TextBox TimeValueTB;

        /// <summary>
        /// The two-digit limit and the key filter keep the parsed value at 99 or below. Assigning 0
        /// blanks the box, so 0 and blank mean the same thing.
        /// </summary>
        public byte TypeVal
        {
            get 
            {
                if (!String.IsNullOrWhiteSpace(TypeValueTB.Text))
                    return Byte.Parse(TypeValueTB.Text);
                return 0;
            }
            set
            {
                if (value > 0)
                    TypeValueTB.Text = value.ToString();
                else
                    TypeValueTB.Text = String.Empty;
            }
        }
        /// <summary>
        /// The selected position in the bound type list, cast to byte.
        /// </summary>
        public byte TypeSel { get { return (byte)TypeCB.SelectedIndex; } }
        public byte TimeVal
        {
            get 
            {
                if (!String.IsNullOrWhiteSpace(TimeValueTB.Text))
                    return Byte.Parse(TimeValueTB.Text);
                return 0;
            }
            set
            {
                if (value > 0)
                    TimeValueTB.Text = value.ToString();
                else
                    TimeValueTB.Text = String.Empty;
            }
        }
        public byte TimeSel { get { return (byte)TimeCB.SelectedIndex; } }
        
        /// <summary>
        /// The selection indexes are applied after the DataSource is set, so they refer to
        /// positions in the enum-built lists. Each index must be -1 or a valid position, or the
        /// ComboBox throws.
        /// </summary>
        public FrequencyCtrl(int typeValue, int typeSelection, int timeValue, int timeSelection)
        {
            InitializeComponent();

            //init frequency type combo box
            _FreqTypes = new List<EnumeratedValues>();
            foreach (FreqTypeOptions value in Enum.GetValues(typeof(FreqTypeOptions)).Cast<FreqTypeOptions>().ToList())
                _FreqTypes.Add(new EnumeratedValues((int)value, EnumHelper.StringValue(value))); ;

            TypeCB.DataSource = _FreqTypes;
            // Only ValueMember is set here. The text shown for each entry depends on the
            // EnumeratedValues objects themselves.
            TypeCB.ValueMember = "Name";

            //init frequency time combo box
            _FreqTimeOptions = new List<EnumeratedValues>();
            foreach (FreqTimeOptions value in Enum.GetValues(typeof(FreqTimeOptions)).Cast<FreqTimeOptions>().ToList())
                _FreqTimeOptions.Add(new EnumeratedValues((int)value, EnumHelper.StringValue(value))); ;

            TimeCB.DataSource = _FreqTimeOptions;            
            TimeCB.ValueMember = "Name";

            if (typeValue > 0)
                TypeValueTB.Text = typeValue.ToString();
            else
                TypeValueTB.Text = string.Empty;
            TypeCB.SelectedIndex = typeSelection;            
            
            if (timeValue > 0)
                TimeValueTB.Text = timeValue.ToString();
            else
                TimeValueTB.Text = string.Empty;
            TimeCB.SelectedIndex = timeSelection;


        }

        private void ClearBtn_Click(object sender, EventArgs e)
        {
            TypeValueTB.Text = string.Empty;
            // Index 0 is the first entry of each bound list, which Clear treats as the empty
            // choice.
            TypeCB.SelectedIndex = 0;

            TimeValueTB.Text = string.Empty;
            TimeCB.SelectedIndex = 0;
        }

        public override string ToString()
        {
            string _TotalInterval = " per ";

            StringBuilder sb = new StringBuilder();

            // Any type other than "replaced" puts the count in front and joins with " after ";
            // "replaced" joins with " per ". For example, count "2", type text T, interval "6" and
            // unit U give "2 T after 6 U".
            if (TypeCB.SelectedText != "replaced")
            {
                sb.Append(TypeValueTB.Text + " ");
                _TotalInterval = " after ";
            }
            sb.Append(TypeCB.Text + _TotalInterval);

            sb.Append(TimeValueTB.Text + " ");
            sb.Append(TimeCB.Text);

            return sb.ToString();
        }

        private void NumericFieldCheck_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits pass through. Control characters such as Backspace also pass so that editing
            // still works. Every other key is swallowed.
            e.Handled = !Char.IsDigit(e.KeyChar)
                    && !Char.IsControl(e.KeyChar);
        }

        private void FrequencyCtrl_Load(object sender, EventArgs e)
        {
            TypeValueTB.Focus();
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
            this.TypeCB = new ComboBox();
            this.PerAfterLbl = new Label();
            this.TimeCB = new ComboBox();
            this.ClearBtn = new Button();
            this.TypeValueTB = new TextBox();
            this.TimeValueTB = new TextBox();
            this.SuspendLayout();
            // 
            // TypeCB
            // 
            this.TypeCB.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.TypeCB.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.TypeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TypeCB.FormattingEnabled = true;
            this.TypeCB.Items.AddRange(new object[] {
            "",
            "per patient",
            "per tooth",
            "per visit",
            "replaced",
            "visit/s"});
            this.TypeCB.Location = new System.Drawing.Point(45, 2);
            this.TypeCB.Name = "TypeCB";
            this.TypeCB.Size = new System.Drawing.Size(121, 21);
            this.TypeCB.TabIndex = 1;
            // 
            // PerAfterLbl
            // 
            this.PerAfterLbl.AutoSize = true;
            this.PerAfterLbl.Location = new System.Drawing.Point(173, 6);
            this.PerAfterLbl.Name = "PerAfterLbl";
            this.PerAfterLbl.Size = new System.Drawing.Size(48, 13);
            this.PerAfterLbl.TabIndex = 2;
            this.PerAfterLbl.Text = "per/after";
            // 
            // TimeCB
            // 
            this.TimeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TimeCB.FormattingEnabled = true;
            this.TimeCB.Items.AddRange(new object[] {
            "",
            "Days",
            "Weeks",
            "Months",
            "Years"});
            this.TimeCB.Location = new System.Drawing.Point(270, 2);
            this.TimeCB.Name = "TimeCB";
            this.TimeCB.Size = new System.Drawing.Size(105, 21);
            this.TimeCB.TabIndex = 4;
            // 
            // ClearBtn
            // 
            this.ClearBtn.BackgroundImage = Resources.RALLATO_insurance_clear;
            this.ClearBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClearBtn.Location = new System.Drawing.Point(381, 1);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(22, 22);
            this.ClearBtn.TabIndex = 5;
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new EventHandler(this.ClearBtn_Click);
            // 
            // TypeValueTB
            // 
            this.TypeValueTB.BackColor = System.Drawing.SystemColors.Window;
            this.TypeValueTB.Location = new System.Drawing.Point(4, 3);
            this.TypeValueTB.MaximumSize = new System.Drawing.Size(35, 20);
            this.TypeValueTB.MaxLength = 2;
            this.TypeValueTB.Name = "TypeValueTB";
            this.TypeValueTB.ShortcutsEnabled = false;
            this.TypeValueTB.Size = new System.Drawing.Size(35, 20);
            this.TypeValueTB.TabIndex = 0;
            this.TypeValueTB.KeyPress += new KeyPressEventHandler(this.NumericFieldCheck_KeyPress);
            // 
            // TimeValueTB
            // 
            this.TimeValueTB.BackColor = System.Drawing.SystemColors.Window;
            this.TimeValueTB.Location = new System.Drawing.Point(229, 3);
            this.TimeValueTB.MaximumSize = new System.Drawing.Size(35, 20);
            this.TimeValueTB.MaxLength = 2;
            this.TimeValueTB.Name = "TimeValueTB";
            this.TimeValueTB.ShortcutsEnabled = false;
            this.TimeValueTB.Size = new System.Drawing.Size(35, 20);
            this.TimeValueTB.TabIndex = 3;
            this.TimeValueTB.KeyPress += new KeyPressEventHandler(this.NumericFieldCheck_KeyPress);
            // 
            // FrequencyCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.TimeValueTB);
            this.Controls.Add(this.TypeValueTB);
            this.Controls.Add(this.ClearBtn);
            this.Controls.Add(this.TimeCB);
            this.Controls.Add(this.PerAfterLbl);
            this.Controls.Add(this.TypeCB);
            this.Name = "FrequencyCtrl";
            this.Size = new System.Drawing.Size(401, 26);
            this.Load += new EventHandler(this.FrequencyCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
