namespace SolriTro.UI
{
  partial class SystemStartupSettings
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
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.label1 = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.okButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.launcherCheckBox = new System.Windows.Forms.CheckBox();
      this.webSyncCheckBox = new System.Windows.Forms.CheckBox();
      this.quickLaunchCheckBox = new System.Windows.Forms.CheckBox();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 5);
      this.tableLayoutPanel1.Controls.Add(this.launcherCheckBox, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.webSyncCheckBox, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.quickLaunchCheckBox, 0, 2);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 5);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
      this.tableLayoutPanel1.RowCount = 6;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(296, 234);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(10, 15);
      this.label1.Margin = new System.Windows.Forms.Padding(5, 10, 5, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(273, 26);
      this.label1.TabIndex = 0;
      this.label1.Text = "Select the item(s) below that you want to start when you turn on or restart the co" +
    "mputer.";
      // 
      // panel1
      // 
      this.panel1.AutoSize = true;
      this.panel1.Controls.Add(this.okButton);
      this.panel1.Controls.Add(this.cancelButton);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
      this.panel1.Location = new System.Drawing.Point(176, 135);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(112, 91);
      this.panel1.TabIndex = 5;
      // 
      // okButton
      // 
      this.okButton.Location = new System.Drawing.Point(3, 32);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(33, 19);
      this.okButton.TabIndex = 1;
      this.okButton.Text = "OK";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.OkButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(44, 32);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(65, 19);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // launcherCheckBox
      // 
      this.launcherCheckBox.AutoSize = true;
      this.launcherCheckBox.Location = new System.Drawing.Point(10, 56);
      this.launcherCheckBox.Margin = new System.Windows.Forms.Padding(5);
      this.launcherCheckBox.Name = "launcherCheckBox";
      this.launcherCheckBox.Size = new System.Drawing.Size(107, 17);
      this.launcherCheckBox.TabIndex = 4;
      this.launcherCheckBox.Text = "Pelnero Launcher";
      this.launcherCheckBox.UseVisualStyleBackColor = true;
      // 
      // webSyncCheckBox
      // 
      this.webSyncCheckBox.AutoSize = true;
      this.webSyncCheckBox.Location = new System.Drawing.Point(10, 110);
      this.webSyncCheckBox.Margin = new System.Windows.Forms.Padding(5);
      this.webSyncCheckBox.Name = "webSyncCheckBox";
      this.webSyncCheckBox.Size = new System.Drawing.Size(121, 17);
      this.webSyncCheckBox.TabIndex = 1;
      this.webSyncCheckBox.Text = "WebSync Reminder";
      this.webSyncCheckBox.UseVisualStyleBackColor = true;
      // 
      // quickLaunchCheckBox
      // 
      this.quickLaunchCheckBox.AutoSize = true;
      this.quickLaunchCheckBox.Location = new System.Drawing.Point(10, 83);
      this.quickLaunchCheckBox.Margin = new System.Windows.Forms.Padding(5);
      this.quickLaunchCheckBox.Name = "quickLaunchCheckBox";
      this.quickLaunchCheckBox.Size = new System.Drawing.Size(129, 17);
      this.quickLaunchCheckBox.TabIndex = 3;
      this.quickLaunchCheckBox.Text = "Pelnero Quick Launch";
      this.quickLaunchCheckBox.UseVisualStyleBackColor = true;
      // 
      // SystemStartupSettings
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(306, 244);
      this.ControlBox = false;
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SystemStartupSettings";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "System Startup Settings";
      this.TopMost = true;
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.CheckBox launcherCheckBox;
    private System.Windows.Forms.CheckBox quickLaunchCheckBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox webSyncCheckBox;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Button cancelButton;
    }
}
