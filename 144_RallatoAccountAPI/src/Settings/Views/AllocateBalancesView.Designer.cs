namespace Rallato.AccountAPI.Settings.Views
{
    partial class AllocateBalancesView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this._mainGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCredAdjType = new System.Windows.Forms.Label();
            this._itemizeAllocatationAdjustmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.lblChargeAdjType = new System.Windows.Forms.Label();
            this._chargeAdjustmentTypeComboBox = new Rallato.Controls.SearchableComboBox();
            this._creditAdjustmentTypeComboBox = new Rallato.Controls.SearchableComboBox();
            this._mainGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainGroupBox
            // 
            this._mainGroupBox.AutoSize = true;
            this._mainGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainGroupBox.Controls.Add(this.tableLayoutPanel1);
            this._mainGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainGroupBox.Location = new System.Drawing.Point(0, 0);
            this._mainGroupBox.Name = "_mainGroupBox";
            this._mainGroupBox.Size = new System.Drawing.Size(344, 148);
            this._mainGroupBox.TabIndex = 0;
            this._mainGroupBox.TabStop = false;
            this._mainGroupBox.Text = "Allocate Balances";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblCredAdjType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._itemizeAllocatationAdjustmentsCheckBox, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblChargeAdjType, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._chargeAdjustmentTypeComboBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._creditAdjustmentTypeComboBox, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(21, 3, 12, 3);
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(338, 129);
            this.tableLayoutPanel1.TabIndex = 5;
            this.tableLayoutPanel1.SizeChanged += new System.EventHandler(this.OnAdjustmentTypeComboBoxSizeChanged);
            // 
            // lblCredAdjType
            // 
            this.lblCredAdjType.AutoSize = true;
            this.lblCredAdjType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCredAdjType.Location = new System.Drawing.Point(21, 3);
            this.lblCredAdjType.Margin = new System.Windows.Forms.Padding(0);
            this.lblCredAdjType.Name = "lblCredAdjType";
            this.lblCredAdjType.Size = new System.Drawing.Size(305, 13);
            this.lblCredAdjType.TabIndex = 0;
            this.lblCredAdjType.Text = "- &Credit Adjustment Type:";
            // 
            // _itemizeAllocatationAdjustmentsCheckBox
            // 
            this._itemizeAllocatationAdjustmentsCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this._itemizeAllocatationAdjustmentsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._itemizeAllocatationAdjustmentsCheckBox.Location = new System.Drawing.Point(24, 91);
            this._itemizeAllocatationAdjustmentsCheckBox.Name = "_itemizeAllocatationAdjustmentsCheckBox";
            this._itemizeAllocatationAdjustmentsCheckBox.Size = new System.Drawing.Size(299, 32);
            this._itemizeAllocatationAdjustmentsCheckBox.TabIndex = 4;
            this._itemizeAllocatationAdjustmentsCheckBox.Text = "&Itemize allocation offsetting adjustments for billing statements and family walko" +
    "uts";
            this._itemizeAllocatationAdjustmentsCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblChargeAdjType
            // 
            this.lblChargeAdjType.AutoSize = true;
            this.lblChargeAdjType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChargeAdjType.Location = new System.Drawing.Point(21, 48);
            this.lblChargeAdjType.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblChargeAdjType.Name = "lblChargeAdjType";
            this.lblChargeAdjType.Size = new System.Drawing.Size(305, 13);
            this.lblChargeAdjType.TabIndex = 2;
            this.lblChargeAdjType.Text = "+ C&harge Adjustment Type:";
            // 
            // _chargeAdjustmentTypeComboBox
            // 
            this._chargeAdjustmentTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._chargeAdjustmentTypeComboBox.FormattingEnabled = true;
            this._chargeAdjustmentTypeComboBox.Location = new System.Drawing.Point(24, 64);
            this._chargeAdjustmentTypeComboBox.Name = "_chargeAdjustmentTypeComboBox";
            this._chargeAdjustmentTypeComboBox.Size = new System.Drawing.Size(299, 21);
            this._chargeAdjustmentTypeComboBox.TabIndex = 3;
            this._chargeAdjustmentTypeComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.OnAdjustmentTypeItemFormat);
            this._chargeAdjustmentTypeComboBox.SizeChanged += new System.EventHandler(this.OnAdjustmentTypeComboBoxSizeChanged);
            this._chargeAdjustmentTypeComboBox.SelectedValueChanged += new System.EventHandler(this.OnAdjustmentTypeComboBoxSelectedValueChanged);
            // 
            // _creditAdjustmentTypeComboBox
            // 
            this._creditAdjustmentTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._creditAdjustmentTypeComboBox.FormattingEnabled = true;
            this._creditAdjustmentTypeComboBox.Location = new System.Drawing.Point(24, 19);
            this._creditAdjustmentTypeComboBox.Name = "_creditAdjustmentTypeComboBox";
            this._creditAdjustmentTypeComboBox.Size = new System.Drawing.Size(299, 21);
            this._creditAdjustmentTypeComboBox.TabIndex = 1;
            this._creditAdjustmentTypeComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.OnAdjustmentTypeItemFormat);
            this._creditAdjustmentTypeComboBox.SizeChanged += new System.EventHandler(this.OnAdjustmentTypeComboBoxSizeChanged);
            this._creditAdjustmentTypeComboBox.SelectedValueChanged += new System.EventHandler(this.OnAdjustmentTypeComboBoxSelectedValueChanged);
            // 
            // AllocateBalancesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._mainGroupBox);
            this.Name = "AllocateBalancesView";
            this.Size = new System.Drawing.Size(344, 148);
            this._mainGroupBox.ResumeLayout(false);
            this._mainGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox _mainGroupBox;
        private System.Windows.Forms.CheckBox _itemizeAllocatationAdjustmentsCheckBox;
        private Controls.SearchableComboBox _chargeAdjustmentTypeComboBox;
        private Controls.SearchableComboBox _creditAdjustmentTypeComboBox;
        private System.Windows.Forms.Label lblChargeAdjType;
        private System.Windows.Forms.Label lblCredAdjType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
