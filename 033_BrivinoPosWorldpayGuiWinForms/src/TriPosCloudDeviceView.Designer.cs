namespace Brivino.Pos.Worldpay.Gui.WinForms
{
	partial class TriPosCloudDeviceView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.labelRequired = new System.Windows.Forms.Label();
			this.textBoxIdleScreenMessage = new System.Windows.Forms.TextBox();
			this.labelIdleScreenMessage = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxActivationCode = new System.Windows.Forms.TextBox();
			this.textBoxLaneId = new System.Windows.Forms.TextBox();
			this.labelLaneId = new System.Windows.Forms.Label();
			this.labelActivationCode = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonCancel);
			this.panel1.Controls.Add(this.buttonOk);
			this.panel1.Controls.Add(this.labelRequired);
			this.panel1.Controls.Add(this.textBoxIdleScreenMessage);
			this.panel1.Controls.Add(this.labelIdleScreenMessage);
			this.panel1.Controls.Add(this.textBoxDescription);
			this.panel1.Controls.Add(this.labelDescription);
			this.panel1.Controls.Add(this.textBoxActivationCode);
			this.panel1.Controls.Add(this.textBoxLaneId);
			this.panel1.Controls.Add(this.labelLaneId);
			this.panel1.Controls.Add(this.labelActivationCode);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(313, 168);
			this.panel1.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(241, 137);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(60, 22);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(177, 137);
			this.buttonOk.Margin = new System.Windows.Forms.Padding(2);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(60, 22);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "&OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// labelRequired
			// 
			this.labelRequired.AutoSize = true;
			this.labelRequired.Location = new System.Drawing.Point(9, 139);
			this.labelRequired.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelRequired.Name = "labelRequired";
			this.labelRequired.Size = new System.Drawing.Size(54, 13);
			this.labelRequired.TabIndex = 17;
			this.labelRequired.Text = "*Required";
			// 
			// textBoxIdleScreenMessage
			// 
			this.textBoxIdleScreenMessage.Location = new System.Drawing.Point(122, 58);
			this.textBoxIdleScreenMessage.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxIdleScreenMessage.MaxLength = 30;
			this.textBoxIdleScreenMessage.Name = "textBoxIdleScreenMessage";
			this.textBoxIdleScreenMessage.Size = new System.Drawing.Size(180, 20);
			this.textBoxIdleScreenMessage.TabIndex = 1;
			// 
			// labelIdleScreenMessage
			// 
			this.labelIdleScreenMessage.AutoSize = true;
			this.labelIdleScreenMessage.Location = new System.Drawing.Point(9, 60);
			this.labelIdleScreenMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelIdleScreenMessage.Name = "labelIdleScreenMessage";
			this.labelIdleScreenMessage.Size = new System.Drawing.Size(110, 13);
			this.labelIdleScreenMessage.TabIndex = 15;
			this.labelIdleScreenMessage.Text = "Idle Screen Message:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(122, 25);
			this.textBoxDescription.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxDescription.MaxLength = 50;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(180, 20);
			this.textBoxDescription.TabIndex = 0;
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(52, 27);
			this.labelDescription.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(67, 13);
			this.labelDescription.TabIndex = 13;
			this.labelDescription.Text = "*Description:";
			// 
			// textBoxActivationCode
			// 
			this.textBoxActivationCode.Location = new System.Drawing.Point(122, 91);
			this.textBoxActivationCode.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxActivationCode.Name = "textBoxActivationCode";
			this.textBoxActivationCode.Size = new System.Drawing.Size(109, 20);
			this.textBoxActivationCode.TabIndex = 2;
			// 
			// textBoxLaneId
			// 
			this.textBoxLaneId.Location = new System.Drawing.Point(122, 91);
			this.textBoxLaneId.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxLaneId.Name = "textBoxLaneId";
			this.textBoxLaneId.ReadOnly = true;
			this.textBoxLaneId.Size = new System.Drawing.Size(109, 20);
			this.textBoxLaneId.TabIndex = 10;
			// 
			// labelLaneId
			// 
			this.labelLaneId.AutoSize = true;
			this.labelLaneId.Location = new System.Drawing.Point(73, 93);
			this.labelLaneId.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelLaneId.Name = "labelLaneId";
			this.labelLaneId.Size = new System.Drawing.Size(46, 13);
			this.labelLaneId.TabIndex = 9;
			this.labelLaneId.Text = "Lane Id:";
			// 
			// labelActivationCode
			// 
			this.labelActivationCode.AutoSize = true;
			this.labelActivationCode.Location = new System.Drawing.Point(31, 93);
			this.labelActivationCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelActivationCode.Name = "labelActivationCode";
			this.labelActivationCode.Size = new System.Drawing.Size(89, 13);
			this.labelActivationCode.TabIndex = 11;
			this.labelActivationCode.Text = "*Activation Code:";
			// 
			// TriPosCloudDeviceView
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(313, 168);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TriPosCloudDeviceView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Device Setup";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Label labelRequired;
		private System.Windows.Forms.TextBox textBoxIdleScreenMessage;
		private System.Windows.Forms.Label labelIdleScreenMessage;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxActivationCode;
		private System.Windows.Forms.Label labelActivationCode;
		private System.Windows.Forms.TextBox textBoxLaneId;
		private System.Windows.Forms.Label labelLaneId;
	}
}
