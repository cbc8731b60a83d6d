/*
 * A Windows Forms dialog that edits paper size, paper source, orientation, margins in inches and a
 * shrink-to-fit flag for the PrinterDocument assigned to it. On load it fills the two combo boxes
 * from the document's printer settings. It then restores the earlier choices from Dlm when
 * Dlm.BPageSetup is set, or applies defaults otherwise. Margin boxes accept only digits, one dot
 * and backspace, and leaving a box raises its value to the printer's hard margin. OK writes the
 * choices to Dlm and to a new PageSettings; a margin overlap sets a flag that makes FormClosing
 * keep the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace ListManager
{
    public class PrintSetupForm : Form
    {
        /// <summary>
        /// Set by the OK handler when the margins do not fit the paper. FormClosing uses it once:
        /// it cancels that close and resets the flag, so a later Cancel or close still works.
        /// </summary>
        private bool _vetoClosing;

        /// <summary>
        /// Must be set before the form loads, because Load and the Leave handlers read its
        /// PrinterSettings. OK replaces both its PrinterSettings and its DefaultPageSettings.
        /// </summary>
        public PrintDocument PrinterDocument { get; set; }

        private IContainer components;

        private Label label1;
        private Label label2;
        private ComboBox SizeComboBox;
        private ComboBox SourceComboBox;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RadioButton landscapeRadioButton;
        private RadioButton portraitRadioButton;
        private GroupBox groupBox3;
        private TextBox marginBottomTextBox;
        private TextBox marginRightTextBox;
        private TextBox marginTopTextBox;
        private TextBox marginLeftTextBox;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Button okButton;
        private Button cancelButton;
        private CheckBox shrinkToFitCheckBox;
        private Label shrinkToFitLabel;

        public PrintSetupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception here is logged, reported and ends in Close(). Examples are a null
        /// PrinterDocument or a stored index that is out of range for the current printer.
        /// </summary>
        private void PageSetupForm_Load(object sender, EventArgs e)
        {
            try
            {
                // DisplayMember shows each PaperSize's PaperName while the item stays the
                // PaperSize object. Combo indexes match PaperSizes indexes, and the OK handler
                // relies on that.
                SizeComboBox.DisplayMember = "PaperName";
                foreach (PaperSize pSize in PrinterDocument.PrinterSettings.PaperSizes)
                {
                    SizeComboBox.Items.Add(pSize);
                }

                SourceComboBox.DisplayMember = "SourceName";
                foreach (PaperSource paperSource in PrinterDocument.PrinterSettings.PaperSources)
                {
                    SourceComboBox.Items.Add(paperSource);
                }

                if (Dlm.BPageSetup)
                {
                    // The stored index is not checked against the item count. If the printer now
                    // lists fewer sizes, this throws and the catch closes the form.
                    SizeComboBox.SelectedIndex = Dlm.PaperSizeSelectedIndex;
                    if (SourceComboBox.Items.Count > 0)
                    {
                        SourceComboBox.SelectedIndex = Dlm.PaperSourceSelectedIndex;
                    }

                    if (Dlm.Landscape)
                    {
                        landscapeRadioButton.Checked = true;
                    }
                    else
                    {
                        portraitRadioButton.Checked = true;
                    }

                    // Dlm.Margins are in hundredths of an inch and are shown in inches, e.g. 75
                    // becomes "0.75". The invariant culture gives a dot separator, which matches
                    // the key mask.
                    marginLeftTextBox.Text = (Dlm.Margins.Left / 100m).ToString(CultureInfo.InvariantCulture);
                    marginRightTextBox.Text = (Dlm.Margins.Right / 100m).ToString(CultureInfo.InvariantCulture);
                    marginTopTextBox.Text = (Dlm.Margins.Top / 100m).ToString(CultureInfo.InvariantCulture);
                    marginBottomTextBox.Text = (Dlm.Margins.Bottom / 100m).ToString(CultureInfo.InvariantCulture);

                    shrinkToFitCheckBox.Checked = Dlm.IsShrinkToFit;
                }
                else
                {
                    if (SizeComboBox.Items.Count > 0)
                    {
                        SizeComboBox.SelectedIndex = 0;
                    }

                    if (SourceComboBox.Items.Count > 0)
                    {
                        SourceComboBox.SelectedIndex = 0;
                    }

                    // Defaults are portrait and 1-inch margins; the shrink-to-fit box keeps its
                    // designer state.
                    portraitRadioButton.Checked = true;
                    marginLeftTextBox.Text = @"1";
                    marginRightTextBox.Text = @"1";
                    marginTopTextBox.Text = @"1";
                    marginBottomTextBox.Text = @"1";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E]Printer Error ; " + ex.Message);

                MessageBox.Show("Printer Error!", "Print Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                Close();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A new PrinterSettings describes the default printer. Its DefaultPageSettings is
            // filled below and later given to PrinterDocument.
            var printerSettings = new PrinterSettings();
            PageSettings pageSettings = printerSettings.DefaultPageSettings;

            if (SizeComboBox.SelectedIndex != -1)
            {
                Dlm.PaperSizeSelectedIndex = SizeComboBox.SelectedIndex;
                // The overlap check below reads Dlm.PaperSize. With no size selected, it keeps its
                // previous value.
                Dlm.PaperSize = PrinterDocument.PrinterSettings.PaperSizes[SizeComboBox.SelectedIndex];
                pageSettings.PaperSize = PrinterDocument.PrinterSettings.PaperSizes[SizeComboBox.SelectedIndex];
            }

            if (SourceComboBox.Items.Count > 0 && SourceComboBox.SelectedIndex != -1)
            {
                Dlm.PaperSourceSelectedIndex = SourceComboBox.SelectedIndex;
                Dlm.PaperSource = PrinterDocument.PrinterSettings.PaperSources[SourceComboBox.SelectedIndex];
                pageSettings.PaperSource = PrinterDocument.PrinterSettings.PaperSources[SourceComboBox.SelectedIndex];
            }

            if (landscapeRadioButton.Checked)
            {
                Dlm.Landscape = true;
                pageSettings.Landscape = true;
            }
            else
            {
                Dlm.Landscape = false;
                pageSettings.Landscape = false;
            }

            // Running the Leave handlers here clamps every box and replaces unparsable text before
            // Convert.ToDecimal runs. This matters when focus never left a box, e.g. when Enter
            // triggers the AcceptButton.
            marginLeftTextBox_Leave(marginLeftTextBox, EventArgs.Empty);
            marginRightTextBox_Leave(marginRightTextBox, EventArgs.Empty);
            marginTopTextBox_Leave(marginTopTextBox, EventArgs.Empty);
            marginBottomTextBox_Leave(marginBottomTextBox, EventArgs.Empty);

            // Inches are turned into whole hundredths by truncation, e.g. "0.755" gives 75.5 and
            // then 75.
            int marginLeft = (int) (Convert.ToDecimal(marginLeftTextBox.Text, CultureInfo.InvariantCulture) * 100);
            int marginRight = (int) (Convert.ToDecimal(marginRightTextBox.Text, CultureInfo.InvariantCulture) * 100);
            int marginTop = (int) (Convert.ToDecimal(marginTopTextBox.Text, CultureInfo.InvariantCulture) * 100);
            int marginBottom = (int) (Convert.ToDecimal(marginBottomTextBox.Text, CultureInfo.InvariantCulture) * 100);

            Dlm.Margins.Left = marginLeft;
            Dlm.Margins.Right = marginRight;
            Dlm.Margins.Top = marginTop;
            Dlm.Margins.Bottom = marginBottom;

            var margins = new Margins(marginLeft, marginRight, marginTop, marginBottom);
            pageSettings.Margins = margins;

            // Width and height come from Dlm.PaperSize whatever the orientation. Example: a width
            // of 850 with left 500 and right 400 gives 900 > 850, so the change is rejected. By
            // this point Dlm has already stored the size, source, orientation and margins. Only
            // the shrink flag, the document settings and BPageSetup wait for success.
            if (marginTop + marginBottom > Dlm.PaperSize.Height || marginLeft + marginRight > Dlm.PaperSize.Width)
            {
                MessageBox.Show(
                    "The margins overlap or they are off the paper.\n" +
                    "Enter a different margin size.",
                    @"Print Setup",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                // okButton's DialogResult would close the form after this handler returns; the
                // flag makes FormClosing cancel that.
                _vetoClosing = true;
                return;
            }

            Dlm.IsShrinkToFit = shrinkToFitCheckBox.Checked;
            PrinterDocument.PrinterSettings = printerSettings;
            PrinterDocument.DefaultPageSettings = pageSettings;
            // Once set, the next Load restores these values instead of the defaults.
            Dlm.BPageSetup = true;
        }

        private void shrinkToFitCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ShrinkToFitLabelLogic();
        }

        /// <summary>
        /// The note depends on both the check box and the orientation, so all three CheckedChanged
        /// handlers call this. Until one of them fires, the label shows its designer text.
        /// </summary>
        private void ShrinkToFitLabelLogic()
        {
            if (shrinkToFitCheckBox.Checked)
            {
                if (portraitRadioButton.Checked)
                {
                    shrinkToFitLabel.Text =
                        @"*NOTE: selecting 'Shink to fit' will print only the first 10 columns";
                }
                else
                {
                    shrinkToFitLabel.Text =
                        @"*NOTE: selecting 'Shink to fit' will print only the first 13 columns";
                }
            }
            else
            {
                shrinkToFitLabel.Text = String.Empty;
            }
        }

        private void portraitRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ShrinkToFitLabelLogic();
        }

        private void landscapeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ShrinkToFitLabelLogic();
        }

        /// <summary>
        /// KeyChar 8 is backspace. Setting Handled drops the key, so only digits, backspace and one
        /// dot get through. Pasted text is not filtered here; the Leave handlers catch unparsable
        /// values.
        /// </summary>
        private static void MarginInputMask(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8 && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }

            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        private void marginLeftTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            MarginInputMask(sender, e);
        }

        private void marginRightTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            MarginInputMask(sender, e);
        }

        private void marginTopTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            MarginInputMask(sender, e);
        }

        private void marginBottomTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            MarginInputMask(sender, e);
        }

        private void marginLeftTextBox_Leave(object sender, EventArgs e)
        {
            // PrintableArea.Left is the printer's hard left margin in hundredths of an inch.
            // Unparsable or smaller input is replaced by it. Example: hard margin 25 and text
            // "0.1" give 10 < 25, so Dlm.Margins.Left becomes 25 and the box shows "0.25".
            float printableAreaLeftMargin = PrinterDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Left;

            decimal inches;
            if (!decimal.TryParse(marginLeftTextBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out inches) ||
                inches*100 < (decimal) printableAreaLeftMargin)
            {
                Dlm.Margins.Left = (int) printableAreaLeftMargin;
                float margin = Dlm.Margins.Left/100f;
                marginLeftTextBox.Text = margin.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void marginRightTextBox_Leave(object sender, EventArgs e)
        {
            // The hard right margin is the paper width minus the printable area's right edge, e.g.
            // 850 - 825 = 25. It uses the document's default paper size, not the size selected in
            // the combo.
            float printableAreaRightMargin =
                PrinterDocument.PrinterSettings.DefaultPageSettings.PaperSize.Width -
                PrinterDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Right;

            decimal inches;
            if (!decimal.TryParse(marginRightTextBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out inches) ||
                inches*100 < (decimal) printableAreaRightMargin)
            {
                Dlm.Margins.Right = (int) printableAreaRightMargin;
                float margin = Dlm.Margins.Right/100f;
                marginRightTextBox.Text = margin.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void marginTopTextBox_Leave(object sender, EventArgs e)
        {
            float printableAreaTopMargin = PrinterDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Top;

            decimal inches;
            if (!decimal.TryParse(marginTopTextBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out inches) ||
                inches*100 < (decimal) printableAreaTopMargin)
            {
                Dlm.Margins.Top = (int) printableAreaTopMargin;
                float margin = Dlm.Margins.Top/100f;
                marginTopTextBox.Text = margin.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void marginBottomTextBox_Leave(object sender, EventArgs e)
        {
            // The hard bottom margin is the paper height minus the printable area's bottom edge,
            // clamped the same way as the other sides.
            float printableAreaBottomMargin =
                PrinterDocument.PrinterSettings.DefaultPageSettings.PaperSize.Height -
                PrinterDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Bottom;

            decimal inches;
            if (!decimal.TryParse(marginBottomTextBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out inches) ||
                inches*100 < (decimal) printableAreaBottomMargin)
            {
                Dlm.Margins.Bottom = (int) printableAreaBottomMargin;
                float margin = Dlm.Margins.Bottom/100f;
                marginBottomTextBox.Text = margin.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Only a veto flagged by the OK handler stops the close, and it stops just one close.
        /// </summary>
        private void PrintSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_vetoClosing)
            {
                _vetoClosing = false;
                e.Cancel = true;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires Load, FormClosing, the orientation and check box handlers,
        /// and KeyPress and Leave on each margin box. okButton and cancelButton carry DialogResult
        /// values, so clicking either closes the form unless FormClosing cancels.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            SizeComboBox = new ComboBox();
            SourceComboBox = new ComboBox();
            groupBox1 = new GroupBox();
            groupBox2 = new GroupBox();
            landscapeRadioButton = new RadioButton();
            portraitRadioButton = new RadioButton();
            groupBox3 = new GroupBox();
            marginBottomTextBox = new TextBox();
            marginRightTextBox = new TextBox();
            marginTopTextBox = new TextBox();
            marginLeftTextBox = new TextBox();
            label6 = new Label();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            okButton = new Button();
            cancelButton = new Button();
            shrinkToFitCheckBox = new CheckBox();
            shrinkToFitLabel = new Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(11, 29);
            label1.Name = "label1";
            label1.Size = new Size(30, 13);
            label1.TabIndex = 0;
            label1.Text = "Size:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(11, 56);
            label2.Name = "label2";
            label2.Size = new Size(44, 13);
            label2.TabIndex = 1;
            label2.Text = "Source:";
            // 
            // SizeComboBox
            // 
            SizeComboBox.FormattingEnabled = true;
            SizeComboBox.Location = new Point(78, 29);
            SizeComboBox.Name = "SizeComboBox";
            SizeComboBox.Size = new Size(261, 21);
            SizeComboBox.TabIndex = 2;
            // 
            // SourceComboBox
            // 
            SourceComboBox.FormattingEnabled = true;
            SourceComboBox.Location = new Point(78, 56);
            SourceComboBox.Name = "SourceComboBox";
            SourceComboBox.Size = new Size(261, 21);
            SourceComboBox.TabIndex = 3;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(SizeComboBox);
            groupBox1.Controls.Add(SourceComboBox);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(352, 100);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Paper";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(landscapeRadioButton);
            groupBox2.Controls.Add(portraitRadioButton);
            groupBox2.Location = new Point(12, 119);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(103, 77);
            groupBox2.TabIndex = 5;
            groupBox2.TabStop = false;
            groupBox2.Text = @"Orientation";
            // 
            // landscapeRadioButton
            // 
            landscapeRadioButton.AutoSize = true;
            landscapeRadioButton.Location = new Point(14, 48);
            landscapeRadioButton.Name = "landscapeRadioButton";
            landscapeRadioButton.Size = new Size(78, 17);
            landscapeRadioButton.TabIndex = 1;
            landscapeRadioButton.TabStop = true;
            landscapeRadioButton.Text = "Landscape";
            landscapeRadioButton.UseVisualStyleBackColor = true;
            landscapeRadioButton.CheckedChanged += landscapeRadioButton_CheckedChanged;
            // 
            // portraitRadioButton
            // 
            portraitRadioButton.AutoSize = true;
            portraitRadioButton.Location = new Point(14, 22);
            portraitRadioButton.Name = "portraitRadioButton";
            portraitRadioButton.Size = new Size(58, 17);
            portraitRadioButton.TabIndex = 0;
            portraitRadioButton.TabStop = true;
            portraitRadioButton.Text = "Portrait";
            portraitRadioButton.UseVisualStyleBackColor = true;
            portraitRadioButton.CheckedChanged += portraitRadioButton_CheckedChanged;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(marginBottomTextBox);
            groupBox3.Controls.Add(marginRightTextBox);
            groupBox3.Controls.Add(marginTopTextBox);
            groupBox3.Controls.Add(marginLeftTextBox);
            groupBox3.Controls.Add(label6);
            groupBox3.Controls.Add(label5);
            groupBox3.Controls.Add(label4);
            groupBox3.Controls.Add(label3);
            groupBox3.Location = new Point(121, 119);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(243, 77);
            groupBox3.TabIndex = 6;
            groupBox3.TabStop = false;
            groupBox3.Text = @"Margins (inches)";
            // 
            // marginBottomTextBox
            // 
            marginBottomTextBox.Location = new Point(171, 50);
            marginBottomTextBox.Name = "marginBottomTextBox";
            marginBottomTextBox.Size = new Size(59, 20);
            marginBottomTextBox.TabIndex = 7;
            marginBottomTextBox.KeyPress += marginBottomTextBox_KeyPress;
            marginBottomTextBox.Leave += marginBottomTextBox_Leave;
            // 
            // marginRightTextBox
            // 
            marginRightTextBox.Location = new Point(171, 24);
            marginRightTextBox.Name = "marginRightTextBox";
            marginRightTextBox.Size = new Size(59, 20);
            marginRightTextBox.TabIndex = 6;
            marginRightTextBox.KeyPress += marginRightTextBox_KeyPress;
            marginRightTextBox.Leave += marginRightTextBox_Leave;
            // 
            // marginTopTextBox
            // 
            marginTopTextBox.Location = new Point(48, 50);
            marginTopTextBox.Name = "marginTopTextBox";
            marginTopTextBox.Size = new Size(59, 20);
            marginTopTextBox.TabIndex = 5;
            marginTopTextBox.KeyPress += marginTopTextBox_KeyPress;
            marginTopTextBox.Leave += marginTopTextBox_Leave;
            // 
            // marginLeftTextBox
            // 
            marginLeftTextBox.Location = new Point(47, 24);
            marginLeftTextBox.Name = "marginLeftTextBox";
            marginLeftTextBox.Size = new Size(59, 20);
            marginLeftTextBox.TabIndex = 4;
            marginLeftTextBox.KeyPress += marginLeftTextBox_KeyPress;
            marginLeftTextBox.Leave += marginLeftTextBox_Leave;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(122, 50);
            label6.Name = "label6";
            label6.Size = new Size(43, 13);
            label6.TabIndex = 3;
            label6.Text = "Bottom:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(122, 24);
            label5.Name = "label5";
            label5.Size = new Size(35, 13);
            label5.TabIndex = 2;
            label5.Text = "Right:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(13, 48);
            label4.Name = "label4";
            label4.Size = new Size(29, 13);
            label4.TabIndex = 1;
            label4.Text = "Top:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(13, 24);
            label3.Name = "label3";
            label3.Size = new Size(28, 13);
            label3.TabIndex = 0;
            label3.Text = "Left:";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(208, 252);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 7;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += button1_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(289, 252);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 8;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // shrinkToFitCheckBox
            // 
            shrinkToFitCheckBox.AutoSize = true;
            shrinkToFitCheckBox.Location = new Point(26, 207);
            shrinkToFitCheckBox.Name = "shrinkToFitCheckBox";
            shrinkToFitCheckBox.Size = new Size(79, 17);
            shrinkToFitCheckBox.TabIndex = 9;
            shrinkToFitCheckBox.Text = "Shrink to fit";
            shrinkToFitCheckBox.UseVisualStyleBackColor = true;
            shrinkToFitCheckBox.CheckedChanged += shrinkToFitCheckBox_CheckedChanged;
            // 
            // shrinkToFitLabel
            // 
            shrinkToFitLabel.AutoSize = true;
            shrinkToFitLabel.Location = new Point(22, 226);
            shrinkToFitLabel.Name = "shrinkToFitLabel";
            shrinkToFitLabel.Size = new Size(302, 13);
            shrinkToFitLabel.TabIndex = 10;
            shrinkToFitLabel.Text = "*NOTE: selecting 'Shink to fit' will print only the first 10 columns";
            // 
            // PrintSetupForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(377, 286);
            Controls.Add(shrinkToFitLabel);
            Controls.Add(shrinkToFitCheckBox);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PrintSetupForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Print Setup";
            FormClosing += PrintSetupForm_FormClosing;
            Load += PageSetupForm_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
