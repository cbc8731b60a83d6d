namespace Rallato.AccountAPI.Settings.Views
{
    partial class AllocationOptionsSetupView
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._windowButtonsPanel = new System.Windows.Forms.Panel();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._allocateBalancesView = new Rallato.AccountAPI.Settings.Views.AllocateBalancesView();
            this._autoPrePaymentAllocationView = new Rallato.AccountAPI.Settings.Views.AutoPrepaymentAllocationView();
            this._familyPortionOfBalanceView = new Rallato.AccountAPI.Settings.Views.FamilyPortionOfBalanceView();
            this._tableLayoutPanel.SuspendLayout();
            this._windowButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayoutPanel.ColumnCount = 1;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this._allocateBalancesView, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._autoPrePaymentAllocationView, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._familyPortionOfBalanceView, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._windowButtonsPanel, 0, 3);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 4;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(302, 401);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // _windowButtonsPanel
            // 
            this._windowButtonsPanel.AutoSize = true;
            this._windowButtonsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._windowButtonsPanel.Controls.Add(this._okButton);
            this._windowButtonsPanel.Controls.Add(this._cancelButton);
            this._windowButtonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._windowButtonsPanel.Location = new System.Drawing.Point(0, 350);
            this._windowButtonsPanel.Margin = new System.Windows.Forms.Padding(0);
            this._windowButtonsPanel.Name = "_windowButtonsPanel";
            this._windowButtonsPanel.Size = new System.Drawing.Size(302, 51);
            this._windowButtonsPanel.TabIndex = 3;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(139, 8);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(220, 8);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _allocateBalancesView
            // 
            this._allocateBalancesView.AutoSize = true;
            this._allocateBalancesView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._allocateBalancesView.ChargeAdjustment = null;
            this._allocateBalancesView.CreditAdjustment = null;
            this._allocateBalancesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._allocateBalancesView.IsItemizeAllocationAdjustmentsEnabled = false;
            this._allocateBalancesView.Location = new System.Drawing.Point(8, 202);
            this._allocateBalancesView.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this._allocateBalancesView.Name = "_allocateBalancesView";
            this._allocateBalancesView.Size = new System.Drawing.Size(286, 148);
            this._allocateBalancesView.TabIndex = 2;
            this._allocateBalancesView.Text = "Allocate Balances";
            // 
            // _autoPrePaymentAllocationView
            // 
            this._autoPrePaymentAllocationView.AutoPrepaymentAllocationProvider = null;
            this._autoPrePaymentAllocationView.AutoSize = true;
            this._autoPrePaymentAllocationView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._autoPrePaymentAllocationView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._autoPrePaymentAllocationView.IsPrepaymentAllocationEnabled = false;
            this._autoPrePaymentAllocationView.Location = new System.Drawing.Point(8, 8);
            this._autoPrePaymentAllocationView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this._autoPrePaymentAllocationView.Name = "_autoPrePaymentAllocationView";
            this._autoPrePaymentAllocationView.Size = new System.Drawing.Size(286, 92);
            this._autoPrePaymentAllocationView.TabIndex = 0;
            this._autoPrePaymentAllocationView.Text = "Automatic Pre-Payment Allocation";
            // 
            // _familyPortionOfBalanceView
            // 
            this._familyPortionOfBalanceView.AutoSize = true;
            this._familyPortionOfBalanceView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._familyPortionOfBalanceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._familyPortionOfBalanceView.IsDisplayCreditAmountEnabled = false;
            this._familyPortionOfBalanceView.Location = new System.Drawing.Point(8, 108);
            this._familyPortionOfBalanceView.Margin = new System.Windows.Forms.Padding(8);
            this._familyPortionOfBalanceView.Name = "_familyPortionOfBalanceView";
            this._familyPortionOfBalanceView.Size = new System.Drawing.Size(286, 86);
            this._familyPortionOfBalanceView.TabIndex = 1;
            this._familyPortionOfBalanceView.Text = "Family Portion of Balance";
            // 
            // AllocationOptionsSetupView
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(302, 401);
            this.Controls.Add(this._tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AllocationOptionsSetupView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Allocation Options Setup";
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this._windowButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private AutoPrepaymentAllocationView _autoPrePaymentAllocationView;
        private FamilyPortionOfBalanceView _familyPortionOfBalanceView;
        private System.Windows.Forms.Panel _windowButtonsPanel;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private AllocateBalancesView _allocateBalancesView;
    }
}
