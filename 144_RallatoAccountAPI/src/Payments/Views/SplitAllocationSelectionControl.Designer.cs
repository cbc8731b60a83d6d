namespace Rallato.AccountAPI.Payments.Views
{
    partial class SplitAllocationSelectionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox _familyComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _specificProvidersCombo;
        private Rallato.Controls.Core.Buttons.InactiveProviderStateButton _includeInactiveProvidersRB;
        private SplitPaymentMethodControl _splitPaymentMethodControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _splitMethodlabel;
        private System.Windows.Forms.ToolTip _guarantorToolTip;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            components = new System.ComponentModel.Container();
            this.label4 = new System.Windows.Forms.Label();
            this._familyComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._specificProvidersCombo = new System.Windows.Forms.ComboBox();
            this._includeInactiveProvidersRB = new Rallato.Controls.Core.Buttons.InactiveProviderStateButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._splitPaymentMethodControl = new Rallato.AccountAPI.Payments.Views.SplitPaymentMethodControl();
            this._splitMethodlabel = new System.Windows.Forms.Label();
            this._guarantorToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 30);
            this.label4.MinimumSize = new System.Drawing.Size(70, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 27);
            this.label4.TabIndex = 3;
            this.label4.Text = "Pat&ient:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _familyComboBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._familyComboBox, 2);
            this._familyComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._familyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._familyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._familyComboBox.FormattingEnabled = true;
            this._familyComboBox.Location = new System.Drawing.Point(79, 33);
            this._familyComboBox.Name = "_familyComboBox";
            this._familyComboBox.Size = new System.Drawing.Size(174, 21);
            this._familyComboBox.TabIndex = 4;
            this._familyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPatientComboboxValueChanged);
            this._familyComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnFamilyComboBoxSelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.MinimumSize = new System.Drawing.Size(70, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Provider:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _specificProvidersCombo
            // 
            this._specificProvidersCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._specificProvidersCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._specificProvidersCombo.FormattingEnabled = true;
            this._specificProvidersCombo.Location = new System.Drawing.Point(79, 5);
            this._specificProvidersCombo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this._specificProvidersCombo.Name = "_specificProvidersCombo";
            this._specificProvidersCombo.Size = new System.Drawing.Size(137, 21);
            this._specificProvidersCombo.TabIndex = 1;
            this._specificProvidersCombo.SelectionChangeCommitted += new System.EventHandler(this.SpecificProvidersCombo_SelectionChangeCommitted);
            this._specificProvidersCombo.Leave += new System.EventHandler(this.SpecificProvidersCombo_SelectionChangeCommitted);
            // 
            // _includeInactiveProvidersRB
            // 
            this._includeInactiveProvidersRB.Location = new System.Drawing.Point(222, 0);
            this._includeInactiveProvidersRB.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._includeInactiveProvidersRB.Name = "_includeInactiveProvidersRB";
            this._includeInactiveProvidersRB.Size = new System.Drawing.Size(30, 30);
            this._includeInactiveProvidersRB.TabIndex = 2;
            this._includeInactiveProvidersRB.CheckedChanged += new System.EventHandler(this.IncludeInactiveProvidersRB_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._splitPaymentMethodControl, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._specificProvidersCombo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._includeInactiveProvidersRB, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._familyComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._splitMethodlabel, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(256, 86);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _splitPaymentMethodControl
            // 
            this._splitPaymentMethodControl.AutoSize = true;
            this._splitPaymentMethodControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this._splitPaymentMethodControl, 2);
            this._splitPaymentMethodControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitPaymentMethodControl.Enabled = false;
            this._splitPaymentMethodControl.Location = new System.Drawing.Point(79, 60);
            this._splitPaymentMethodControl.Name = "_splitPaymentMethodControl";
            this._splitPaymentMethodControl.Size = new System.Drawing.Size(174, 21);
            this._splitPaymentMethodControl.TabIndex = 6;
            this._splitPaymentMethodControl.Text = "";
            this._splitPaymentMethodControl.Visible = false;
            this._splitPaymentMethodControl.SelectionChangeCommitted += new System.EventHandler(this.OnSplitPaymentMethodControlSelectionChangeCommitted);
            // 
            // _splitMethodlabel
            // 
            this._splitMethodlabel.AutoSize = true;
            this._splitMethodlabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitMethodlabel.Location = new System.Drawing.Point(3, 57);
            this._splitMethodlabel.MinimumSize = new System.Drawing.Size(70, 0);
            this._splitMethodlabel.Name = "_splitMethodlabel";
            this._splitMethodlabel.Size = new System.Drawing.Size(70, 27);
            this._splitMethodlabel.TabIndex = 5;
            this._splitMethodlabel.Text = "Split &Method:";
            this._splitMethodlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SplitAllocationSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SplitAllocationSelectionControl";
            this.Size = new System.Drawing.Size(256, 86);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
