namespace Automator.DEXISConnector
{
    partial class SettingsControl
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
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.numericUpDownKavoPort = new System.Windows.Forms.NumericUpDown();
            this.labelKavoPort = new System.Windows.Forms.Label();
            this.checkBoxUseDexView = new System.Windows.Forms.CheckBox();
            this.checkBoxUseFiveAnteriorPositioning = new System.Windows.Forms.CheckBox();
            this.checkBoxUseFlippedView = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownKavoPort)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownKavoPort
            // 
            this.numericUpDownKavoPort.Location = new System.Drawing.Point(171, 6);
            this.numericUpDownKavoPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownKavoPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownKavoPort.Name = "numericUpDownKavoPort";
            this.numericUpDownKavoPort.Size = new System.Drawing.Size(75, 20);
            this.numericUpDownKavoPort.TabIndex = 1;
            this.numericUpDownKavoPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numericUpDownKavoPort, "Set the port that the Premium Integrator Service is listening on.");
            this.numericUpDownKavoPort.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // labelKavoPort
            // 
            this.labelKavoPort.AutoSize = true;
            this.labelKavoPort.Location = new System.Drawing.Point(6, 8);
            this.labelKavoPort.Name = "labelKavoPort";
            this.labelKavoPort.Size = new System.Drawing.Size(159, 13);
            this.labelKavoPort.TabIndex = 0;
            this.labelKavoPort.Text = "Premium Integrator Service Port:";
            // 
            // checkBoxUseDexView
            // 
            this.checkBoxUseDexView.AutoSize = true;
            this.checkBoxUseDexView.Location = new System.Drawing.Point(6, 32);
            this.checkBoxUseDexView.Name = "checkBoxUseDexView";
            this.checkBoxUseDexView.Size = new System.Drawing.Size(92, 17);
            this.checkBoxUseDexView.TabIndex = 2;
            this.checkBoxUseDexView.Text = "Use DEXview";
            this.toolTip.SetToolTip(this.checkBoxUseDexView, "Select this to use DEXview when viewing diagnostic imaages instead of opening DEX" +
        "IS.");
            this.checkBoxUseDexView.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseFiveAnteriorPositioning
            // 
            this.checkBoxUseFiveAnteriorPositioning.AutoSize = true;
            this.checkBoxUseFiveAnteriorPositioning.Location = new System.Drawing.Point(6, 55);
            this.checkBoxUseFiveAnteriorPositioning.Name = "checkBoxUseFiveAnteriorPositioning";
            this.checkBoxUseFiveAnteriorPositioning.Size = new System.Drawing.Size(111, 17);
            this.checkBoxUseFiveAnteriorPositioning.TabIndex = 3;
            this.checkBoxUseFiveAnteriorPositioning.Text = "Five Anterior View";
            this.toolTip.SetToolTip(this.checkBoxUseFiveAnteriorPositioning, "Turn on five anterior thumbnail view in mounts.");
            this.checkBoxUseFiveAnteriorPositioning.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseFlippedView
            // 
            this.checkBoxUseFlippedView.AutoSize = true;
            this.checkBoxUseFlippedView.Location = new System.Drawing.Point(6, 78);
            this.checkBoxUseFlippedView.Name = "checkBoxUseFlippedView";
            this.checkBoxUseFlippedView.Size = new System.Drawing.Size(86, 17);
            this.checkBoxUseFlippedView.TabIndex = 4;
            this.checkBoxUseFlippedView.Text = "Flipped View";
            this.toolTip.SetToolTip(this.checkBoxUseFlippedView, "Turn on flipped view in mounts.");
            this.checkBoxUseFlippedView.UseVisualStyleBackColor = true;
            // 
            // SettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.checkBoxUseFlippedView);
            this.Controls.Add(this.checkBoxUseFiveAnteriorPositioning);
            this.Controls.Add(this.checkBoxUseDexView);
            this.Controls.Add(this.numericUpDownKavoPort);
            this.Controls.Add(this.labelKavoPort);
            this.Name = "SettingsControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(320, 240);
            this.Load += new System.EventHandler(this.SettingsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownKavoPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.NumericUpDown numericUpDownKavoPort;
        private System.Windows.Forms.Label labelKavoPort;
        private System.Windows.Forms.CheckBox checkBoxUseDexView;
        private System.Windows.Forms.CheckBox checkBoxUseFiveAnteriorPositioning;
        private System.Windows.Forms.CheckBox checkBoxUseFlippedView;
    }
}
