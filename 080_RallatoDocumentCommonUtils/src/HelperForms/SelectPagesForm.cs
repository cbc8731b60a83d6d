/*
 * Modal page picker that offers All, Current Page Only, or a From–To range, with both spin boxes
 * capped at the page count. Callers read Selection, FromPage and ToPage after the dialog closes.
 * The range boxes are enabled only while the range option is checked. A shared value handler flags
 * both boxes and disables OK whenever To is below From.
 */
namespace Rallato.Document.CommonUtils.HelperForms
{
    using Rallato.Common;
    using Rallato.Controls;
    using Rallato.POAssist.Documents;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class SelectPagesForm : RallatoForm
    {
        private Button OKBtn;
        private System.ComponentModel.IContainer components;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider1;
        private Label FromLbl;
        private NumericUpDown FromPageNUD;
        private RadioButton AllRB;
        private RadioButton CurrentPageOnlyRB;
        private RadioButton PageRangeRB;
        private Label ToLbl;
        private NumericUpDown ToPageNUD;

        /// <summary>
        /// pages becomes the Maximum of both boxes, whose Minimum and starting Value are 1. Passing
        /// false for showCurrentPage greys out the current-page option.
        /// </summary>
        public SelectPagesForm(bool showCurrentPage, int pages)
        {
            this.InitializeComponent();
            this.CurrentPageOnlyRB.Enabled = showCurrentPage;
            this.FromPageNUD.Maximum = pages;
            this.ToPageNUD.Maximum = pages;
        }

        /// <summary>
        /// An empty GetError string means no error. OK closes the dialog only when neither box is
        /// flagged.
        /// </summary>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            if ((this.rallatoErrorProvider1.GetError(this.ToPageNUD) == "") && (this.rallatoErrorProvider1.GetError(this.FromPageNUD) == ""))
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Enables the From/To labels and boxes only while Page Range is checked.
        /// </summary>
        private void PageRangeRB_CheckedChanged(object sender, EventArgs e)
        {
            this.FromLbl.Enabled = this.PageRangeRB.Checked;
            this.FromPageNUD.Enabled = this.PageRangeRB.Checked;
            this.ToLbl.Enabled = this.PageRangeRB.Checked;
            this.ToPageNUD.Enabled = this.PageRangeRB.Checked;
        }

        /// <summary>
        /// Shared by both boxes. With From 5 and To 3, both are flagged and OK is disabled. Raising
        /// To to 5 clears both flags and re-enables OK.
        /// </summary>
        private void ToFromPageNUDs_ValueChanged(object sender, EventArgs e)
        {
            if (this.ToPageNUD.Value < this.FromPageNUD.Value)
            {
                this.rallatoErrorProvider1.SetError(this.ToPageNUD, "'To' must not be less than 'From'");
                this.rallatoErrorProvider1.SetError(this.FromPageNUD, "'To' must not be less than 'From'");
                this.OKBtn.Enabled = false;
            }
            else
            {
                this.rallatoErrorProvider1.SetError(this.ToPageNUD, "");
                this.rallatoErrorProvider1.SetError(this.FromPageNUD, "");
                this.OKBtn.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPagesForm));
            this.AllRB = new RadioButton();
            this.CurrentPageOnlyRB = new RadioButton();
            this.PageRangeRB = new RadioButton();
            this.FromLbl = new Label();
            this.ToLbl = new Label();
            this.OKBtn = new Button();
            this.FromPageNUD = new NumericUpDown();
            this.ToPageNUD = new NumericUpDown();
            this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.FromPageNUD.BeginInit();
            this.ToPageNUD.BeginInit();
            this.rallatoErrorProvider1.BeginInit();
            base.SuspendLayout();
            this.AllRB.AutoSize = true;
            this.AllRB.BackColor = Color.Transparent;
            this.AllRB.Location = new Point(12, 12);
            this.AllRB.Name = "AllRB";
            this.AllRB.Size = new Size(0x2c, 0x15);
            this.AllRB.TabIndex = 0;
            this.AllRB.TabStop = true;
            this.AllRB.Text = "&All";
            this.AllRB.UseVisualStyleBackColor = false;
            this.CurrentPageOnlyRB.AutoSize = true;
            this.CurrentPageOnlyRB.BackColor = Color.Transparent;
            this.CurrentPageOnlyRB.Location = new Point(12, 0x27);
            this.CurrentPageOnlyRB.Name = "CurrentPageOnlyRB";
            this.CurrentPageOnlyRB.Size = new Size(0x92, 0x15);
            this.CurrentPageOnlyRB.TabIndex = 1;
            this.CurrentPageOnlyRB.TabStop = true;
            this.CurrentPageOnlyRB.Text = "C&urrent Page Only";
            this.CurrentPageOnlyRB.UseVisualStyleBackColor = false;
            this.PageRangeRB.AutoSize = true;
            this.PageRangeRB.BackColor = Color.Transparent;
            this.PageRangeRB.Location = new Point(12, 0x42);
            this.PageRangeRB.Name = "PageRangeRB";
            this.PageRangeRB.Size = new Size(0x70, 0x15);
            this.PageRangeRB.TabIndex = 2;
            this.PageRangeRB.TabStop = true;
            this.PageRangeRB.Text = "Page &Range:";
            this.PageRangeRB.UseVisualStyleBackColor = false;
            this.PageRangeRB.CheckedChanged += new EventHandler(this.PageRangeRB_CheckedChanged);
            this.FromLbl.AutoSize = true;
            this.FromLbl.BackColor = Color.Transparent;
            this.FromLbl.Enabled = false;
            this.FromLbl.Location = new Point(0x9c, 0x47);
            this.FromLbl.Name = "FromLbl";
            this.FromLbl.Size = new Size(0x2c, 0x11);
            this.FromLbl.TabIndex = 3;
            this.FromLbl.Text = "&From:";
            this.ToLbl.AutoSize = true;
            this.ToLbl.BackColor = Color.Transparent;
            this.ToLbl.Enabled = false;
            this.ToLbl.Location = new Point(0x117, 0x47);
            this.ToLbl.Name = "ToLbl";
            this.ToLbl.Size = new Size(0x1d, 0x11);
            this.ToLbl.TabIndex = 5;
            this.ToLbl.Text = "&To:";
            this.OKBtn.Location = new Point(0x9f, 100);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new Size(0x4b, 0x17);
            this.OKBtn.TabIndex = 7;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new EventHandler(this.OKBtn_Click);
            this.FromPageNUD.Enabled = false;
            this.FromPageNUD.Location = new Point(0xce, 0x45);
            int[] bits = new int[4];
            bits[0] = 1;
            this.FromPageNUD.Minimum = new decimal(bits);
            this.FromPageNUD.Name = "FromPageNUD";
            this.FromPageNUD.Size = new Size(0x3e, 0x16);
            this.FromPageNUD.TabIndex = 4;
            this.FromPageNUD.TextAlign = HorizontalAlignment.Right;
            int[] numArray2 = new int[4];
            numArray2[0] = 1;
            this.FromPageNUD.Value = new decimal(numArray2);
            this.FromPageNUD.ValueChanged += new EventHandler(this.ToFromPageNUDs_ValueChanged);
            this.ToPageNUD.Enabled = false;
            this.ToPageNUD.Location = new Point(314, 0x45);
            int[] numArray3 = new int[4];
            numArray3[0] = 1;
            this.ToPageNUD.Minimum = new decimal(numArray3);
            this.ToPageNUD.Name = "ToPageNUD";
            this.ToPageNUD.Size = new Size(0x3e, 0x16);
            this.ToPageNUD.TabIndex = 6;
            this.ToPageNUD.TextAlign = HorizontalAlignment.Right;
            int[] numArray4 = new int[4];
            numArray4[0] = 1;
            this.ToPageNUD.Value = new decimal(numArray4);
            this.ToPageNUD.ValueChanged += new EventHandler(this.ToFromPageNUDs_ValueChanged);
            this.rallatoErrorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = (Icon) resources.GetObject("rallatoErrorProvider1.Icon");
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(393, 0x87);
            base.Controls.Add(this.ToPageNUD);
            base.Controls.Add(this.FromPageNUD);
            base.Controls.Add(this.OKBtn);
            base.Controls.Add(this.ToLbl);
            base.Controls.Add(this.FromLbl);
            base.Controls.Add(this.PageRangeRB);
            base.Controls.Add(this.CurrentPageOnlyRB);
            base.Controls.Add(this.AllRB);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectPagesForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "Select Pages";
            this.FromPageNUD.EndInit();
            this.ToPageNUD.EndInit();
            this.rallatoErrorProvider1.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Truncates the decimal box value to int. It returns the value even when the range option
        /// is not selected.
        /// </summary>
        public int FromPage
        {
            get
            {
                return (int) this.FromPageNUD.Value;
            }
        }

        /// <summary>
        /// Range is checked before Current. Because no option starts checked, pressing OK without
        /// choosing one reports All.
        /// </summary>
        public SelectPagesResult Selection
        {
            get
            {
                if (this.PageRangeRB.Checked)
                {
                    return SelectPagesResult.Range;
                }
                if (this.CurrentPageOnlyRB.Checked)
                {
                    return SelectPagesResult.Current;
                }
                return SelectPagesResult.All;
            }
        }

        public int ToPage
        {
            get
            {
                return (int) this.ToPageNUD.Value;
            }
        }
    }
}
