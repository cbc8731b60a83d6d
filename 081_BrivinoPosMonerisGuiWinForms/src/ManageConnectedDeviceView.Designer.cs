namespace Brivino.Pos.Moneris.Gui.WinForms
{
    partial class ManageConnectedDeviceView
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.labelEcrId = new System.Windows.Forms.Label();
            this.textBoxEcrId = new Brivino.Pos.Gui.WinForms.Controls.TextBoxEx();
            this.labelComPort = new System.Windows.Forms.Label();
            this.comboBoxComPorts = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.comPortInvalidBoarderPanel = new Brivino.Pos.Gui.WinForms.Controls.PanelEx();
            this.labelRequired = new System.Windows.Forms.Label();
            this.buttonSetupUpdateDevice = new System.Windows.Forms.Button();
            this.buttonDetectDevice = new System.Windows.Forms.Button();
            this.labelComPortDetected = new System.Windows.Forms.Label();
            this.labelSerialNumberDetected = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(426, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonCancel_MouseClick);
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(149, 70);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.ReadOnly = true;
            this.textBoxSerialNumber.Size = new System.Drawing.Size(271, 20);
            this.textBoxSerialNumber.TabIndex = 3;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.AutoSize = true;
            this.labelSerialNumber.Location = new System.Drawing.Point(58, 73);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(85, 13);
            this.labelSerialNumber.TabIndex = 2;
            this.labelSerialNumber.Text = "PINpad Serial #:";
            // 
            // labelEcrId
            // 
            this.labelEcrId.AutoSize = true;
            this.labelEcrId.Location = new System.Drawing.Point(39, 99);
            this.labelEcrId.Name = "labelEcrId";
            this.labelEcrId.Size = new System.Drawing.Size(105, 13);
            this.labelEcrId.TabIndex = 3;
            this.labelEcrId.Text = "*Associated ECR ID:";
            // 
            // textBoxEcrId
            // 
            this.textBoxEcrId.Location = new System.Drawing.Point(149, 96);
            this.textBoxEcrId.MaxLength = 20;
            this.textBoxEcrId.Name = "textBoxEcrId";
            this.textBoxEcrId.ShowValidationHighlight = false;
            this.textBoxEcrId.Size = new System.Drawing.Size(271, 20);
            this.textBoxEcrId.TabIndex = 4;
            this.textBoxEcrId.TextIsValid = false;
            // 
            // labelComPort
            // 
            this.labelComPort.AutoSize = true;
            this.labelComPort.Location = new System.Drawing.Point(83, 46);
            this.labelComPort.Name = "labelComPort";
            this.labelComPort.Size = new System.Drawing.Size(60, 13);
            this.labelComPort.TabIndex = 5;
            this.labelComPort.Text = "*COM Port:";
            // 
            // comboBoxComPorts
            // 
            this.comboBoxComPorts.FormattingEnabled = true;
            this.comboBoxComPorts.Location = new System.Drawing.Point(149, 43);
            this.comboBoxComPorts.Name = "comboBoxComPorts";
            this.comboBoxComPorts.Size = new System.Drawing.Size(270, 21);
            this.comboBoxComPorts.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(345, 145);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // comPortInvalidBoarderPanel
            // 
            this.comPortInvalidBoarderPanel.BackColor = System.Drawing.Color.Transparent;
            this.comPortInvalidBoarderPanel.ContentIsValid = false;
            this.comPortInvalidBoarderPanel.Location = new System.Drawing.Point(146, 41);
            this.comPortInvalidBoarderPanel.Name = "comPortInvalidBoarderPanel";
            this.comPortInvalidBoarderPanel.ShowValidationHighlight = false;
            this.comPortInvalidBoarderPanel.Size = new System.Drawing.Size(275, 25);
            this.comPortInvalidBoarderPanel.TabIndex = 8;
            // 
            // labelRequired
            // 
            this.labelRequired.AutoSize = true;
            this.labelRequired.Location = new System.Drawing.Point(447, 129);
            this.labelRequired.Name = "labelRequired";
            this.labelRequired.Size = new System.Drawing.Size(54, 13);
            this.labelRequired.TabIndex = 9;
            this.labelRequired.Text = "*Required";
            // 
            // buttonSetupUpdateDevice
            // 
            this.buttonSetupUpdateDevice.Location = new System.Drawing.Point(13, 144);
            this.buttonSetupUpdateDevice.Name = "buttonSetupUpdateDevice";
            this.buttonSetupUpdateDevice.Size = new System.Drawing.Size(145, 23);
            this.buttonSetupUpdateDevice.TabIndex = 5;
            this.buttonSetupUpdateDevice.Text = "Setup/Update Device";
            this.buttonSetupUpdateDevice.UseVisualStyleBackColor = true;
            this.buttonSetupUpdateDevice.Click += new System.EventHandler(this.buttonSetupUpdateDevice_Click);
            // 
            // buttonDetectDevice
            // 
            this.buttonDetectDevice.Location = new System.Drawing.Point(146, 12);
            this.buttonDetectDevice.Name = "buttonDetectDevice";
            this.buttonDetectDevice.Size = new System.Drawing.Size(129, 23);
            this.buttonDetectDevice.TabIndex = 1;
            this.buttonDetectDevice.Text = "Auto-Detect Device";
            this.buttonDetectDevice.UseVisualStyleBackColor = true;
            this.buttonDetectDevice.Click += new System.EventHandler(this.buttonDetectDevice_Click);
            // 
            // labelComPortDetected
            // 
            this.labelComPortDetected.AutoSize = true;
            this.labelComPortDetected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComPortDetected.ForeColor = System.Drawing.Color.LimeGreen;
            this.labelComPortDetected.Location = new System.Drawing.Point(423, 46);
            this.labelComPortDetected.Name = "labelComPortDetected";
            this.labelComPortDetected.Size = new System.Drawing.Size(89, 13);
            this.labelComPortDetected.TabIndex = 12;
            this.labelComPortDetected.Text = "Auto-Detected";
            // 
            // labelSerialNumberDetected
            // 
            this.labelSerialNumberDetected.AutoSize = true;
            this.labelSerialNumberDetected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumberDetected.ForeColor = System.Drawing.Color.LimeGreen;
            this.labelSerialNumberDetected.Location = new System.Drawing.Point(423, 73);
            this.labelSerialNumberDetected.Name = "labelSerialNumberDetected";
            this.labelSerialNumberDetected.Size = new System.Drawing.Size(89, 13);
            this.labelSerialNumberDetected.TabIndex = 13;
            this.labelSerialNumberDetected.Text = "Auto-Detected";
            // 
            // ManageConnectedDeviceView
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 180);
            this.Controls.Add(this.labelSerialNumberDetected);
            this.Controls.Add(this.labelComPortDetected);
            this.Controls.Add(this.buttonDetectDevice);
            this.Controls.Add(this.buttonSetupUpdateDevice);
            this.Controls.Add(this.labelRequired);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxComPorts);
            this.Controls.Add(this.labelComPort);
            this.Controls.Add(this.textBoxEcrId);
            this.Controls.Add(this.labelEcrId);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.textBoxSerialNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comPortInvalidBoarderPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageConnectedDeviceView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup or Update Device Connected to this PC";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.Label labelEcrId;
        private Brivino.Pos.Gui.WinForms.Controls.TextBoxEx textBoxEcrId;
        private System.Windows.Forms.Label labelComPort;
        private System.Windows.Forms.ComboBox comboBoxComPorts;
        private System.Windows.Forms.Button buttonOk;
        private Brivino.Pos.Gui.WinForms.Controls.PanelEx comPortInvalidBoarderPanel;
        private System.Windows.Forms.Label labelRequired;
        private System.Windows.Forms.Button buttonSetupUpdateDevice;
        private System.Windows.Forms.Button buttonDetectDevice;
        private System.Windows.Forms.Label labelComPortDetected;
        private System.Windows.Forms.Label labelSerialNumberDetected;
    }
}
