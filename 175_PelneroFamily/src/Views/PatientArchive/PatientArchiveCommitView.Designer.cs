namespace Pelnero.Family.Views.PatientArchive
{
    partial class PatientArchiveCommitView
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
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._providerBalanceLabel = new System.Windows.Forms.Label();
            this._mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._archivedWarningLabel = new System.Windows.Forms.Label();
            this._apptDeleteWarningLabel = new System.Windows.Forms.Label();
            this._additionalinfoWarningLabel = new System.Windows.Forms.Label();
            this._mainFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _providerBalanceLabel
            // 
            this._providerBalanceLabel.AutoSize = true;
            this._providerBalanceLabel.Location = new System.Drawing.Point( 21, 18 );
            this._providerBalanceLabel.Margin = new System.Windows.Forms.Padding( 3, 18, 3, 0 );
            this._providerBalanceLabel.Name = "_providerBalanceLabel";
            this._providerBalanceLabel.Size = new System.Drawing.Size( 158, 13 );
            this._providerBalanceLabel.TabIndex = 0;
            this._providerBalanceLabel.Text = "<no provider balances warning>";
            this._providerBalanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _mainFlowLayoutPanel
            // 
            this._mainFlowLayoutPanel.Controls.Add( this._providerBalanceLabel );
            this._mainFlowLayoutPanel.Controls.Add( this._archivedWarningLabel );
            this._mainFlowLayoutPanel.Controls.Add( this._apptDeleteWarningLabel );
            this._mainFlowLayoutPanel.Controls.Add( this._additionalinfoWarningLabel );
            this._mainFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._mainFlowLayoutPanel.Location = new System.Drawing.Point( 0, 0 );
            this._mainFlowLayoutPanel.Name = "_mainFlowLayoutPanel";
            this._mainFlowLayoutPanel.Padding = new System.Windows.Forms.Padding( 18, 0, 0, 0 );
            this._mainFlowLayoutPanel.Size = new System.Drawing.Size( 716, 413 );
            this._mainFlowLayoutPanel.TabIndex = 1;
            this._mainFlowLayoutPanel.WrapContents = false;
            // 
            // _archivedWarningLabel
            // 
            this._archivedWarningLabel.AutoSize = true;
            this._archivedWarningLabel.Location = new System.Drawing.Point( 21, 49 );
            this._archivedWarningLabel.Margin = new System.Windows.Forms.Padding( 3, 18, 3, 0 );
            this._archivedWarningLabel.Name = "_archivedWarningLabel";
            this._archivedWarningLabel.Size = new System.Drawing.Size( 132, 13 );
            this._archivedWarningLabel.TabIndex = 2;
            this._archivedWarningLabel.Text = "<will be archived warning>";
            // 
            // _apptDeleteWarningLabel
            // 
            this._apptDeleteWarningLabel.AutoSize = true;
            this._apptDeleteWarningLabel.Location = new System.Drawing.Point( 21, 80 );
            this._apptDeleteWarningLabel.Margin = new System.Windows.Forms.Padding( 3, 18, 3, 0 );
            this._apptDeleteWarningLabel.Name = "_apptDeleteWarningLabel";
            this._apptDeleteWarningLabel.Size = new System.Drawing.Size( 154, 13 );
            this._apptDeleteWarningLabel.TabIndex = 3;
            this._apptDeleteWarningLabel.Text = "<delete appointments warning>";
            // 
            // _additionalinfoWarningLabel
            // 
            this._additionalinfoWarningLabel.AutoSize = true;
            this._additionalinfoWarningLabel.Location = new System.Drawing.Point( 21, 111 );
            this._additionalinfoWarningLabel.Margin = new System.Windows.Forms.Padding( 3, 18, 3, 0 );
            this._additionalinfoWarningLabel.Name = "_additionalinfoWarningLabel";
            this._additionalinfoWarningLabel.Size = new System.Drawing.Size( 274, 13 );
            this._additionalinfoWarningLabel.TabIndex = 4;
            this._additionalinfoWarningLabel.Text = "<delete continuing care, referals and insurance warning>";
            // 
            // PatientArchiveCommitView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._mainFlowLayoutPanel );
            this.MinimumSize = new System.Drawing.Size( 350, 200 );
            this.Name = "PatientArchiveCommitView";
            this.Size = new System.Drawing.Size( 716, 413 );
            this._mainFlowLayoutPanel.ResumeLayout( false );
            this._mainFlowLayoutPanel.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Label _providerBalanceLabel;
        private System.Windows.Forms.FlowLayoutPanel _mainFlowLayoutPanel;
        private System.Windows.Forms.Label _archivedWarningLabel;
        private System.Windows.Forms.Label _apptDeleteWarningLabel;
        private System.Windows.Forms.Label _additionalinfoWarningLabel;
    }
}
