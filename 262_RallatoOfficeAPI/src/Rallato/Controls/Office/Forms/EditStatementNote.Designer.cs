namespace Rallato.Controls.Office.Forms
{
  partial class EditStatementNote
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

    #region Windows Form Designer Generated Code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.textBoxDescription = new System.Windows.Forms.TextBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.richTextNote = new Rallato.Controls.Core.Text.RichTextEditor();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // textBoxDescription
      // 
      this.textBoxDescription.Location = new System.Drawing.Point(78, 6);
      this.textBoxDescription.MaxLength = 40;
      this.textBoxDescription.Name = "textBoxDescription";
      this.textBoxDescription.Size = new System.Drawing.Size(313, 20);
      this.textBoxDescription.TabIndex = 1;
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(227, 270);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 3;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(318, 270);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // richTextNote
      // 
      this.richTextNote.Location = new System.Drawing.Point(12, 32);
      this.richTextNote.Name = "richTextNote";
      this.richTextNote.Size = new System.Drawing.Size(379, 232);
      this.richTextNote.TabIndex = 2;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(60, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "&Description";
      // 
      // EditStatementNote
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(406, 302);
      this.ControlBox = false;
      this.Controls.Add(this.richTextNote);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.textBoxDescription);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EditStatementNote";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Edit Custom Billing Statement Note";
      this.Load += new System.EventHandler(this.EditStatementNote_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox textBoxDescription;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private Controls.Core.Text.RichTextEditor richTextNote;
    private System.Windows.Forms.Label label1;
  }
}
