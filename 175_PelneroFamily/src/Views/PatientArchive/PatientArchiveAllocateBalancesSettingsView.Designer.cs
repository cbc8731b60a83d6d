namespace Pelnero.Family.Views.PatientArchive
{
    partial class PatientArchiveAllocateBalancesSettingsView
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
            this._allocateBalancesSettings = new Rallato.AccountAPI.Settings.Views.AllocateBalancesView();
            this.SuspendLayout();
            // 
            // _allocateBalancesSettings
            // 
            this._allocateBalancesSettings.AutoSize = true;
            this._allocateBalancesSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._allocateBalancesSettings.ChargeAdjustment = null;
            this._allocateBalancesSettings.CreditAdjustment = null;
            this._allocateBalancesSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this._allocateBalancesSettings.IsItemizeAllocationAdjustmentsEnabled = false;
            this._allocateBalancesSettings.IsItemizeAllocationAdjustmentsVisible = false;
            this._allocateBalancesSettings.Location = new System.Drawing.Point( 0, 0 );
            this._allocateBalancesSettings.MinimumSize = new System.Drawing.Size( 0, 165 );
            this._allocateBalancesSettings.Name = "_allocateBalancesSettings";
            this._allocateBalancesSettings.Padding = new System.Windows.Forms.Padding( 18 );
            this._allocateBalancesSettings.Size = new System.Drawing.Size( 366, 165 );
            this._allocateBalancesSettings.TabIndex = 0;
            this._allocateBalancesSettings.Text = "<title>";
            // 
            // PatientArchiveAllocateBalancesSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._allocateBalancesSettings );
            this.MinimumSize = new System.Drawing.Size( 362, 165 );
            this.Name = "PatientArchiveAllocateBalancesSettingsView";
            this.Size = new System.Drawing.Size( 366, 165 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private Rallato.AccountAPI.Settings.Views.AllocateBalancesView _allocateBalancesSettings;
    }
}
