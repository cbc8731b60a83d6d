using Rallato.Controls.Core.DateRecurrance;

namespace Rallato.Controls.Office.Forms
{
  partial class SimpleRelativeDateForm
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
      this._relativeDateRangePicker = new DaysOffsetControl();
      this._okayButton = new System.Windows.Forms.Button();
      this._cancelButton = new System.Windows.Forms.Button();
      this._rallatoGroupBox = new Rallato.Controls.RallatoGroupBox();
      this._rallatoGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // _relativeDateRangePicker
      // 
      this._relativeDateRangePicker.Location = new System.Drawing.Point(18, 23);
      this._relativeDateRangePicker.MaxUnitValue = 100;
      this._relativeDateRangePicker.Name = "_relativeDateRangePicker";
      this._relativeDateRangePicker.RelativeDateOffset = Rallato.Common.RecurringTasks.ERelativeDateOffset.Days;
      this._relativeDateRangePicker.Size = new System.Drawing.Size(235, 51);
      this._relativeDateRangePicker.TabIndex = 0;
      // 
      // _okayButton
      // 
      this._okayButton.Location = new System.Drawing.Point(118, 107);
      this._okayButton.Name = "_okayButton";
      this._okayButton.Size = new System.Drawing.Size(75, 23);
      this._okayButton.TabIndex = 1;
      this._okayButton.Text = "OK";
      this._okayButton.UseVisualStyleBackColor = true;
      this._okayButton.Click += new System.EventHandler(this.OkayButton_Click);
      // 
      // _cancelButton
      // 
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Location = new System.Drawing.Point(210, 107);
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.Size = new System.Drawing.Size(75, 23);
      this._cancelButton.TabIndex = 2;
      this._cancelButton.Text = "Cancel";
      this._cancelButton.UseVisualStyleBackColor = true;
      // 
      // _rallatoGroupBox
      // 
      this._rallatoGroupBox.BackColor = System.Drawing.Color.Transparent;
      this._rallatoGroupBox.Controls.Add(this._relativeDateRangePicker);
      this._rallatoGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(209, 209, 209);
      this._rallatoGroupBox.GradientColor2 = System.Drawing.Color.White;
      this._rallatoGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
      this._rallatoGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      this._rallatoGroupBox.Location = new System.Drawing.Point(12, 12);
      this._rallatoGroupBox.Name = "_rallatoGroupBox";
      this._rallatoGroupBox.Size = new System.Drawing.Size(273, 86);
      this._rallatoGroupBox.TabIndex = 3;
      this._rallatoGroupBox.TabStop = false;
      this._rallatoGroupBox.Text = "Lock Exams Older Than";
      this._rallatoGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
      this._rallatoGroupBox.TitleBarColor = System.Drawing.SystemColors.ControlDark;
      this._rallatoGroupBox.UseBackgroundGradientInTitle = false;
      // 
      // SimpleRelativeDateForm
      // 
      this.AcceptButton = this._okayButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.ClientSize = new System.Drawing.Size(297, 137);
      this.ControlBox = false;
      this.Controls.Add(this._rallatoGroupBox);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._okayButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SimpleRelativeDateForm";
      this.ShowIcon = false;
      this.Text = "Lock Perio Records";
      this._rallatoGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private DaysOffsetControl _relativeDateRangePicker;
    private System.Windows.Forms.Button _okayButton;
    private System.Windows.Forms.Button _cancelButton;
    private Controls.RallatoGroupBox _rallatoGroupBox;
  }
}
