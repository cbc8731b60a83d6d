/*
 * Modal dialog that asks whether to zero the selected fee schedule's amounts or delete the
 * schedule entirely. OK shows a Yes/No warning that matches the chosen option, and closes with
 * DialogResult.OK only on Yes. After ShowDialog returns OK, the caller reads DeleteType and
 * ClearType to learn which option was chosen. Cancel closes through the form's CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace FeeSchedule.Forms
{
  public class ClearFeeScheduleForm : System.Windows.Forms.Form
  {
    private IContainer components;
    public Label clrLbl;
    private RadioButton clearFeesOnlyRdBtn;
    private RadioButton deleteFeeScheduleRdBtn;
    private Button cancelBtn;
    private Button okBtn;

    public bool DeleteType
    {
      get { return this.deleteFeeScheduleRdBtn.Checked; }
    }
    public bool ClearType
    {
      get { return this.clearFeesOnlyRdBtn.Checked; }
    }

    public ClearFeeScheduleForm()
    {
      this.InitializeComponent();
    }

    private void okBtn_Click(object sender, EventArgs e)
    {
      DialogResult dr;
      // Any state other than the delete option gets the clear-amounts warning, including when
      // neither radio button is checked.
      if (this.DeleteType)
      {
        dr = MessageBox.Show("Deleting a fee schedule cannot be undone.  This change will affect any patients, providers and insurance carriers to which the fee schedule is attached.  Continue?", "Fee Schedule Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
      }
      else
      {
        dr = MessageBox.Show("All amounts for the selected fee schedule will be set to 0.00.\nThis change will affect all patients, providers, and insurance carriers to which the fee schedule is attached.  Continue?", "Fee Schedule Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      }

      // Returning without setting DialogResult keeps the dialog open, so the user can switch
      // options or cancel.
      if (dr == DialogResult.No)
      {
        return;
      }
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.clrLbl = new Label();
      this.clearFeesOnlyRdBtn = new RadioButton();
      this.deleteFeeScheduleRdBtn = new RadioButton();
      this.cancelBtn = new Button();
      this.okBtn = new Button();
      this.SuspendLayout();
      // 
      // clrLbl
      // 
      this.clrLbl.AutoSize = true;
      this.clrLbl.Location = new Point(12, 9);
      this.clrLbl.Name = "clrLbl";
      this.clrLbl.Size = new Size(273, 13);
      this.clrLbl.TabIndex = 0;
      this.clrLbl.Text = "How would you like to clear the selected Fee Schedule?";
      // 
      // clearFeesOnlyRdBtn
      // 
      this.clearFeesOnlyRdBtn.AutoSize = true;
      this.clearFeesOnlyRdBtn.Location = new Point(15, 28);
      this.clearFeesOnlyRdBtn.Name = "clearFeesOnlyRdBtn";
      this.clearFeesOnlyRdBtn.Size = new Size(150, 17);
      this.clearFeesOnlyRdBtn.TabIndex = 1;
      this.clearFeesOnlyRdBtn.TabStop = true;
      this.clearFeesOnlyRdBtn.Text = "Clear only the fee amounts";
      this.clearFeesOnlyRdBtn.UseVisualStyleBackColor = true;
      // 
      // deleteFeeScheduleRdBtn
      // 
      this.deleteFeeScheduleRdBtn.AutoSize = true;
      this.deleteFeeScheduleRdBtn.Location = new Point(15, 48);
      this.deleteFeeScheduleRdBtn.Name = "deleteFeeScheduleRdBtn";
      this.deleteFeeScheduleRdBtn.Size = new Size(174, 17);
      this.deleteFeeScheduleRdBtn.TabIndex = 2;
      this.deleteFeeScheduleRdBtn.TabStop = true;
      this.deleteFeeScheduleRdBtn.Text = "Delete the fee schedule entirely";
      this.deleteFeeScheduleRdBtn.UseVisualStyleBackColor = true;
      // 
      // cancelBtn
      // 
      this.cancelBtn.DialogResult = DialogResult.Cancel;
      this.cancelBtn.Location = new Point(228, 71);
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.Size = new Size(75, 23);
      this.cancelBtn.TabIndex = 3;
      this.cancelBtn.Text = "Cancel";
      this.cancelBtn.UseVisualStyleBackColor = true;
      // 
      // okBtn
      // 
      this.okBtn.Location = new Point(147, 71);
      this.okBtn.Name = "okBtn";
      this.okBtn.Size = new Size(75, 23);
      this.okBtn.TabIndex = 4;
      this.okBtn.Text = "OK";
      this.okBtn.UseVisualStyleBackColor = true;
      this.okBtn.Click += new EventHandler(this.okBtn_Click);
      // 
      // ClearFeeScheduleForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.CancelButton = this.cancelBtn;
      this.ClientSize = new Size(315, 105);
      this.Controls.Add(this.okBtn);
      this.Controls.Add(this.cancelBtn);
      this.Controls.Add(this.deleteFeeScheduleRdBtn);
      this.Controls.Add(this.clearFeesOnlyRdBtn);
      this.Controls.Add(this.clrLbl);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ClearFeeScheduleForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Fee Schedule Maintenance";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
