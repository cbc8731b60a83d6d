/*
 * A user control for a range of procedure codes, with From and To text boxes filled by typing or
 * by the code picker that each chevron button opens. Both boxes send TextChanged and LostFocus to
 * one handler, which swaps their texts whenever From sorts after To. The range therefore becomes
 * ordered once the box being edited is no longer focused. enableControls switches boxes, buttons
 * and labels together, and the two string properties read and write the box texts directly.
 */
using System;
using System.Windows.Forms;
using Rallato.Shared.Forms.SelectProcedureCode;

namespace Rallato.Office.API.Controls
{
    public class ProcedureCodeRangeControl : UserControl
    {

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Rallato.Controls.Core.Buttons.CheveronButton toChevronBtn;
        private Rallato.Controls.CueTextBox _toCueTextBox;
        private Label label2;
        private Rallato.Controls.Core.Buttons.CheveronButton fromChevronBtn;
        private Rallato.Controls.CueTextBox _fromCueTextBox;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        public ProcedureCodeRangeControl()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// The picker's return value replaces the box text as is, which raises TextChanged and so
        /// can trigger the order check.
        /// </summary>
        private void fromChevronBtn_Click(object sender, EventArgs e)
        {
            _fromCueTextBox.Text = SelectProcedureCodeForm.Launch();
        }

        private void toChevronBtn_Click(object sender, EventArgs e)
        {
            _toCueTextBox.Text = SelectProcedureCodeForm.Launch();
        }


        /// <summary>
        /// All six child controls receive the same enabled state.
        /// </summary>
        public void enableControls(bool enabled)
        {
            if (true == enabled)
            {
                this._fromCueTextBox.Enabled = true;
                this._toCueTextBox.Enabled = true;
                this.fromChevronBtn.Enabled = true;
                this.toChevronBtn.Enabled = true;
                this.label1.Enabled = true;
                this.label2.Enabled = true;
            }
            else if (false == enabled)
            {
                this._fromCueTextBox.Enabled = false;
                this._toCueTextBox.Enabled = false;
                this.fromChevronBtn.Enabled = false;
                this.toChevronBtn.Enabled = false;
                this.label1.Enabled = false;
                this.label2.Enabled = false;
            }
            return;
        }

        public string ProcedureFromStr
        {
            get { return _fromCueTextBox.Text; }
            // Setting the text runs the order check. With To holding D2 and this box unfocused,
            // setting it to D3 swaps the pair, so this property then reads D2.
            set { _fromCueTextBox.Text = value; }
        }

        public string ProcedureToStr
        {
            get { return _toCueTextBox.Text; }
            set { _toCueTextBox.Text = value; }
        }

        /// <summary>
        /// Nothing is compared until both boxes hold text.
        /// </summary>
        private void CueTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_fromCueTextBox.Text == string.Empty) return;
            if (_toCueTextBox.Text == string.Empty) return;

            // A box still being typed into is left alone until it loses focus.
            if (((Control)sender).Focused) return;

            // string.Compare is culture-sensitive, not numeric. From D2000 against To D1000
            // compares above zero and is swapped, and 9 against 10 is swapped too, because 9 sorts
            // after 1.
            if (string.Compare(_fromCueTextBox.Text, _toCueTextBox.Text) <= 0) return;

            // Both TextChanged handlers are detached during the swap, so the two Text assignments
            // do not re-enter this method halfway through. The LostFocus subscriptions stay
            // attached.
            _fromCueTextBox.TextChanged -= CueTextBox_TextChanged;
            _toCueTextBox.TextChanged -= CueTextBox_TextChanged;
            var temp = _fromCueTextBox.Text;
            _fromCueTextBox.Text = _toCueTextBox.Text;
            _toCueTextBox.Text = temp;
            _fromCueTextBox.TextChanged += CueTextBox_TextChanged;
            _toCueTextBox.TextChanged += CueTextBox_TextChanged;
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toChevronBtn = new Rallato.Controls.Core.Buttons.CheveronButton();
            this._toCueTextBox = new Rallato.Controls.CueTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fromChevronBtn = new Rallato.Controls.Core.Buttons.CheveronButton();
            this._fromCueTextBox = new Rallato.Controls.CueTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // toChevronBtn
            // 
            this.toChevronBtn.Location = new System.Drawing.Point(116, 41);
            this.toChevronBtn.Name = "toChevronBtn";
            this.toChevronBtn.Size = new System.Drawing.Size(32, 20);
            this.toChevronBtn.TabIndex = 14;
            this.toChevronBtn.UseVisualStyleBackColor = true;
            this.toChevronBtn.Click += new System.EventHandler(this.toChevronBtn_Click);
            // 
            // _toCueTextBox
            // 
            this._toCueTextBox.CueText = "<ALL>";
            this._toCueTextBox.Location = new System.Drawing.Point(48, 41);
            this._toCueTextBox.Name = "_toCueTextBox";
            this._toCueTextBox.Size = new System.Drawing.Size(62, 20);
            this._toCueTextBox.TabIndex = 13;
            this._toCueTextBox.TextChanged += new System.EventHandler(this.CueTextBox_TextChanged);
            this._toCueTextBox.LostFocus += new System.EventHandler(this.CueTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "To:";
            // 
            // fromChevronBtn
            // 
            this.fromChevronBtn.Location = new System.Drawing.Point(116, 12);
            this.fromChevronBtn.Name = "fromChevronBtn";
            this.fromChevronBtn.Size = new System.Drawing.Size(32, 20);
            this.fromChevronBtn.TabIndex = 11;
            this.fromChevronBtn.UseVisualStyleBackColor = true;
            this.fromChevronBtn.Click += new System.EventHandler(this.fromChevronBtn_Click);
            // 
            // _fromCueTextBox
            // 
            this._fromCueTextBox.CueText = "<ALL>";
            this._fromCueTextBox.Location = new System.Drawing.Point(48, 12);
            this._fromCueTextBox.Name = "_fromCueTextBox";
            this._fromCueTextBox.Size = new System.Drawing.Size(62, 20);
            this._fromCueTextBox.TabIndex = 0;
            this._fromCueTextBox.TextChanged += new System.EventHandler(this.CueTextBox_TextChanged);
            this._fromCueTextBox.LostFocus += new System.EventHandler(this.CueTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "From:";
            // 
            // ProcedureCodeRangeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._fromCueTextBox);
            this.Controls.Add(this.fromChevronBtn);
            this.Controls.Add(this.toChevronBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._toCueTextBox);
            this.Name = "ProcedureCodeRangeControl";
            this.Size = new System.Drawing.Size(159, 75);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
