namespace Rallato.Office.API.InactivateProvider.Wizard.Views {
    partial class ProviderBalanceCheckView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._headerLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            this._doNotTransferSubLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._transferSubLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            this._doNotTransferRadioButton = new System.Windows.Forms.RadioButton();
            this._transferRadioButton = new System.Windows.Forms.RadioButton();
            this._balanceTransferGroupBox = new System.Windows.Forms.GroupBox();
            this._footerLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            this._mainPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this._balanceTransferGroupBox.SuspendLayout();
            this._mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _headerLabel
            // 
            this._headerLabel.Autosize = false;
            this._headerLabel.BackColor = System.Drawing.SystemColors.Control;
            this._headerLabel.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._headerLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._headerLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLabel.HighlightColor = System.Drawing.SystemColors.WindowText;
            this._headerLabel.Location = new System.Drawing.Point(0, 0);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.ReadOnly = true;
            this._headerLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._headerLabel.Size = new System.Drawing.Size(512, 39);
            this._headerLabel.TabIndex = 0;
            this._headerLabel.TabStop = false;
            this._headerLabel.Text = "<Resources.InactivateProviderBalanceCheckHeaderText>";
            this._headerLabel.TextMargin = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this._headerLabel.UseTransparentBackground = false;
            // 
            // _doNotTransferSubLabel
            // 
            this._doNotTransferSubLabel.Autosize = false;
            this._doNotTransferSubLabel.BackColor = System.Drawing.SystemColors.Control;
            this._doNotTransferSubLabel.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._doNotTransferSubLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._doNotTransferSubLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._doNotTransferSubLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._doNotTransferSubLabel.HighlightColor = System.Drawing.SystemColors.WindowText;
            this._doNotTransferSubLabel.Location = new System.Drawing.Point(31, 40);
            this._doNotTransferSubLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._doNotTransferSubLabel.Name = "_doNotTransferSubLabel";
            this._doNotTransferSubLabel.ReadOnly = true;
            this._doNotTransferSubLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._doNotTransferSubLabel.Size = new System.Drawing.Size(446, 30);
            this._doNotTransferSubLabel.TabIndex = 1;
            this._doNotTransferSubLabel.TabStop = false;
            this._doNotTransferSubLabel.Text = "<Resources.InactivateProviderBalanceCheckDoNotTransferRadioSubText>";
            this._doNotTransferSubLabel.TextMargin = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this._doNotTransferSubLabel.UseTransparentBackground = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._transferSubLabel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._doNotTransferRadioButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._transferRadioButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._doNotTransferSubLabel, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(16, 29);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(480, 153);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _transferSubLabel
            // 
            this._transferSubLabel.Autosize = false;
            this._transferSubLabel.BackColor = System.Drawing.SystemColors.Control;
            this._transferSubLabel.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._transferSubLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._transferSubLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._transferSubLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._transferSubLabel.HighlightColor = System.Drawing.SystemColors.WindowText;
            this._transferSubLabel.Location = new System.Drawing.Point(31, 113);
            this._transferSubLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._transferSubLabel.Name = "_transferSubLabel";
            this._transferSubLabel.ReadOnly = true;
            this._transferSubLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._transferSubLabel.Size = new System.Drawing.Size(446, 30);
            this._transferSubLabel.TabIndex = 4;
            this._transferSubLabel.TabStop = false;
            this._transferSubLabel.Text = "<Resources.InactivateProviderBalanceCheckTransferRadioSubText>";
            this._transferSubLabel.TextMargin = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this._transferSubLabel.UseTransparentBackground = false;
            // 
            // _doNotTransferRadioButton
            // 
            this._doNotTransferRadioButton.Checked = true;
            this.tableLayoutPanel1.SetColumnSpan(this._doNotTransferRadioButton, 2);
            this._doNotTransferRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
            this._doNotTransferRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._doNotTransferRadioButton.Location = new System.Drawing.Point(3, 3);
            this._doNotTransferRadioButton.Name = "_doNotTransferRadioButton";
            this._doNotTransferRadioButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._doNotTransferRadioButton.Size = new System.Drawing.Size(350, 24);
            this._doNotTransferRadioButton.TabIndex = 2;
            this._doNotTransferRadioButton.TabStop = true;
            this._doNotTransferRadioButton.Text = "<Resources.InactivateProviderBalanceCheckDoNotTransferRadioText>";
            this._doNotTransferRadioButton.UseVisualStyleBackColor = true;
            // 
            // _transferRadioButton
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._transferRadioButton, 2);
            this._transferRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
            this._transferRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._transferRadioButton.Location = new System.Drawing.Point(3, 83);
            this._transferRadioButton.Name = "_transferRadioButton";
            this._transferRadioButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._transferRadioButton.Size = new System.Drawing.Size(474, 17);
            this._transferRadioButton.TabIndex = 3;
            this._transferRadioButton.TabStop = true;
            this._transferRadioButton.Text = "<Resources.InactivateProviderBalanceCheckTransferRadioText>";
            this._transferRadioButton.UseVisualStyleBackColor = true;
            // 
            // _balanceTransferGroupBox
            // 
            this._balanceTransferGroupBox.AutoSize = true;
            this._balanceTransferGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._balanceTransferGroupBox.Controls.Add(this.tableLayoutPanel1);
            this._balanceTransferGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._balanceTransferGroupBox.Location = new System.Drawing.Point(0, 0);
            this._balanceTransferGroupBox.Name = "_balanceTransferGroupBox";
            this._balanceTransferGroupBox.Padding = new System.Windows.Forms.Padding(16);
            this._balanceTransferGroupBox.Size = new System.Drawing.Size(512, 198);
            this._balanceTransferGroupBox.TabIndex = 1;
            this._balanceTransferGroupBox.TabStop = false;
            this._balanceTransferGroupBox.Text = "Allocate Balances Options";
            // 
            // _footerLabel
            // 
            this._footerLabel.BackColor = System.Drawing.SystemColors.Control;
            this._footerLabel.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._footerLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._footerLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._footerLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footerLabel.HighlightColor = System.Drawing.SystemColors.WindowText;
            this._footerLabel.Location = new System.Drawing.Point(0, 320);
            this._footerLabel.Name = "_footerLabel";
            this._footerLabel.ReadOnly = true;
            this._footerLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._footerLabel.Size = new System.Drawing.Size(512, 15);
            this._footerLabel.TabIndex = 2;
            this._footerLabel.TabStop = false;
            this._footerLabel.Text = "<Resources.InactivateProviderBalanceCheckFooterText>";
            this._footerLabel.TextMargin = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this._footerLabel.UseTransparentBackground = false;
            // 
            // _mainPanel
            // 
            this._mainPanel.AutoSize = true;
            this._mainPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainPanel.Controls.Add(this._balanceTransferGroupBox);
            this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainPanel.Location = new System.Drawing.Point(0, 39);
            this._mainPanel.MinimumSize = new System.Drawing.Size(350, 0);
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Size = new System.Drawing.Size(512, 281);
            this._mainPanel.TabIndex = 3;
            // 
            // ProviderBalanceCheckView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainPanel);
            this.Controls.Add(this._footerLabel);
            this.Controls.Add(this._headerLabel);
            this.Name = "ProviderBalanceCheckView";
            this.Size = new System.Drawing.Size(512, 335);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._balanceTransferGroupBox.ResumeLayout(false);
            this._balanceTransferGroupBox.PerformLayout();
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Rallato.Controls.Core.Text.RichTextLabel _headerLabel;
        private Rallato.Controls.Core.Text.RichTextLabel _doNotTransferSubLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox _balanceTransferGroupBox;
        private Rallato.Controls.Core.Text.RichTextLabel _footerLabel;
        private System.Windows.Forms.RadioButton _transferRadioButton;
        private System.Windows.Forms.RadioButton _doNotTransferRadioButton;
        private Rallato.Controls.Core.Text.RichTextLabel _transferSubLabel;
        private System.Windows.Forms.Panel _mainPanel;
    }
}
