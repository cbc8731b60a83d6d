namespace Automator
{
    partial class ChartPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerMinimize;
        private System.Windows.Forms.Timer timerActivated;
        private System.Windows.Forms.Timer timerFormCanFocus;
        private Controls.FilteredPreviewPanel previewPanel;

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
            this.components = new System.ComponentModel.Container();
            this.timerMinimize = new System.Windows.Forms.Timer(this.components);
            this.timerActivated = new System.Windows.Forms.Timer(this.components);
            this.timerFormCanFocus = new System.Windows.Forms.Timer(this.components);
            this.previewPanel = new Automator.Controls.FilteredPreviewPanel();
            this.SuspendLayout();
            // 
            // timerMinimize
            // 
            this.timerMinimize.Enabled = true;
            this.timerMinimize.Interval = 250;
            this.timerMinimize.Tick += new System.EventHandler(this.timerMinimize_Tick);
            // 
            // timerActivated
            // 
            this.timerActivated.Enabled = true;
            this.timerActivated.Interval = 250;
            this.timerActivated.Tick += new System.EventHandler(this.timerActivated_Tick);
            // 
            // timerFormCanFocus
            // 
            this.timerFormCanFocus.Enabled = true;
            this.timerFormCanFocus.Interval = 250;
            this.timerFormCanFocus.Tick += new System.EventHandler(this.timerFormCanFocus_Tick);
            // 
            // previewPanel
            // 
            this.previewPanel.AllowPreviewSelection = false;
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(994, 173);
            this.previewPanel.TabIndex = 0;
            this.previewPanel.RequestUncachedPreviews += new System.EventHandler(this.previewPanel_RequestUncachedPreviews);
            this.previewPanel.PreviewClick += new System.EventHandler<Automator.Connector.ConnectorAssetPair>(this.previewPanel_PreviewClick);
            this.previewPanel.PreviewDoubleClick += new System.EventHandler<Automator.Connector.ConnectorAssetPair>(this.previewPanel_PreviewDoubleClick);
            this.previewPanel.RequestPreferencesDialog += new System.EventHandler(this.previewPanel_RequestPreferencesDialog);
            // 
            // ChartPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.previewPanel);
            this.MinimumSize = new System.Drawing.Size(173, 173);
            this.Name = "ChartPanel";
            this.Size = new System.Drawing.Size(994, 173);
            this.Load += new System.EventHandler(this.ChartPanel_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
