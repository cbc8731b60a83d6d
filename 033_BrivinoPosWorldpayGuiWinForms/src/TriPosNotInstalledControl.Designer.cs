namespace Brivino.Pos.Worldpay.Gui.WinForms
{
	partial class TriPosNotInstalledControl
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriPosNotInstalledControl));
			this.tableLayoutPanelError = new System.Windows.Forms.TableLayoutPanel();
			this.panelTriPosInstalledError = new System.Windows.Forms.Panel();
			this.textTriPosNotInstalledMessage = new System.Windows.Forms.Label();
			this.panelLower = new System.Windows.Forms.Panel();
			this.labelDeviceHelpText = new System.Windows.Forms.Label();
			this.toolTipNeedHelp = new System.Windows.Forms.ToolTip(this.components);
			this.tableLayoutPanelError.SuspendLayout();
			this.panelTriPosInstalledError.SuspendLayout();
			this.panelLower.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelError
			// 
			this.tableLayoutPanelError.ColumnCount = 1;
			this.tableLayoutPanelError.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelError.Controls.Add(this.panelLower, 0, 1);
			this.tableLayoutPanelError.Controls.Add(this.panelTriPosInstalledError, 0, 0);
			this.tableLayoutPanelError.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelError.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelError.Name = "tableLayoutPanelError";
			this.tableLayoutPanelError.RowCount = 2;
			this.tableLayoutPanelError.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelError.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelError.Size = new System.Drawing.Size(434, 111);
			this.tableLayoutPanelError.TabIndex = 5;
			// 
			// panelTriPosInstalledError
			// 
			this.panelTriPosInstalledError.Controls.Add(this.textTriPosNotInstalledMessage);
			this.panelTriPosInstalledError.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTriPosInstalledError.Location = new System.Drawing.Point(3, 3);
			this.panelTriPosInstalledError.Name = "panelTriPosInstalledError";
			this.panelTriPosInstalledError.Size = new System.Drawing.Size(428, 49);
			this.panelTriPosInstalledError.TabIndex = 2;
			// 
			// textTriPosNotInstalledMessage
			// 
			this.textTriPosNotInstalledMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textTriPosNotInstalledMessage.ForeColor = System.Drawing.Color.DarkRed;
			this.textTriPosNotInstalledMessage.Location = new System.Drawing.Point(2, 2);
			this.textTriPosNotInstalledMessage.Name = "textTriPosNotInstalledMessage";
			this.textTriPosNotInstalledMessage.Size = new System.Drawing.Size(423, 47);
			this.textTriPosNotInstalledMessage.TabIndex = 0;
			this.textTriPosNotInstalledMessage.Text = "This will be replaced";
			// 
			// panelLower
			// 
			this.panelLower.Controls.Add(this.labelDeviceHelpText);
			this.panelLower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLower.Location = new System.Drawing.Point(3, 58);
			this.panelLower.Name = "panelLower";
			this.panelLower.Size = new System.Drawing.Size(428, 50);
			this.panelLower.TabIndex = 1;
			// 
			// labelDeviceHelpText
			// 
			this.labelDeviceHelpText.BackColor = System.Drawing.Color.White;
			this.labelDeviceHelpText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDeviceHelpText.Image = ((System.Drawing.Image)(resources.GetObject("labelDeviceHelpText.Image")));
			this.labelDeviceHelpText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelDeviceHelpText.Location = new System.Drawing.Point(5, 0);
			this.labelDeviceHelpText.Name = "labelDeviceHelpText";
			this.labelDeviceHelpText.Size = new System.Drawing.Size(234, 21);
			this.labelDeviceHelpText.TabIndex = 3;
			this.labelDeviceHelpText.Text = "      Need help installing the triPOS software?";
			this.labelDeviceHelpText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolTipNeedHelp
			// 
			this.toolTipNeedHelp.AutoPopDelay = 32767;
			this.toolTipNeedHelp.InitialDelay = 50;
			this.toolTipNeedHelp.IsBalloon = true;
			this.toolTipNeedHelp.ReshowDelay = 0;
			this.toolTipNeedHelp.Tag = "help text";
			this.toolTipNeedHelp.ToolTipTitle = "How to set up a payment device for first time use";
			// 
			// TriPosNotInstalledControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelError);
			this.Name = "TriPosNotInstalledControlcs";
			this.Size = new System.Drawing.Size(434, 111);
			this.tableLayoutPanelError.ResumeLayout(false);
			this.panelTriPosInstalledError.ResumeLayout(false);
			this.panelLower.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelError;
		private System.Windows.Forms.Panel panelLower;
		private System.Windows.Forms.Label labelDeviceHelpText;
		private System.Windows.Forms.Panel panelTriPosInstalledError;
		private System.Windows.Forms.Label textTriPosNotInstalledMessage;
		private System.Windows.Forms.ToolTip toolTipNeedHelp;
	}
}
