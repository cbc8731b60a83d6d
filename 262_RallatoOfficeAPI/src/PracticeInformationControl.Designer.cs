namespace Rallato.Office.API
{
  partial class PracticeInformationControl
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
      this._practiceName = new System.Windows.Forms.Label();
      this._practiceInfoColumn1 = new System.Windows.Forms.TextBox();
      this._editPracticeInfoButton = new Rallato.Controls.Core.Buttons.EditButton();
      this._practiceInfoColumn2 = new System.Windows.Forms.TextBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _practiceName
      // 
      this._practiceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._practiceName.Location = new System.Drawing.Point(4, 0);
      this._practiceName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this._practiceName.Name = "_practiceName";
      this._practiceName.Size = new System.Drawing.Size(561, 28);
      this._practiceName.TabIndex = 4;
      this._practiceName.Text = "Practice Name";
      this._practiceName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // _practiceInfoColumn1
      // 
      this._practiceInfoColumn1.AcceptsReturn = true;
      this._practiceInfoColumn1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._practiceInfoColumn1.Location = new System.Drawing.Point(88, 30);
      this._practiceInfoColumn1.Margin = new System.Windows.Forms.Padding(4);
      this._practiceInfoColumn1.Multiline = true;
      this._practiceInfoColumn1.Name = "_practiceInfoColumn1";
      this._practiceInfoColumn1.ReadOnly = true;
      this._practiceInfoColumn1.ShortcutsEnabled = false;
      this._practiceInfoColumn1.Size = new System.Drawing.Size(233, 80);
      this._practiceInfoColumn1.TabIndex = 6;
      this._practiceInfoColumn1.TabStop = false;
      this._practiceInfoColumn1.Text = "Street1\r\nStreet2\r\nCity, State Zip\r\nPhone";
      // 
      // _editPracticeInfoButton
      // 
      this._editPracticeInfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._editPracticeInfoButton.BackColor = System.Drawing.SystemColors.Control;
      this._editPracticeInfoButton.Location = new System.Drawing.Point(676, 20);
      this._editPracticeInfoButton.Margin = new System.Windows.Forms.Padding(0);
      this._editPracticeInfoButton.Name = "_editPracticeInfoButton";
      this._editPracticeInfoButton.Size = new System.Drawing.Size(40, 37);
      this._editPracticeInfoButton.TabIndex = 5;
      this._editPracticeInfoButton.Text = "&P";
      this._editPracticeInfoButton.UseVisualStyleBackColor = false;
      // 
      // _practiceInfoColumn2
      // 
      this._practiceInfoColumn2.AcceptsReturn = true;
      this._practiceInfoColumn2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._practiceInfoColumn2.Location = new System.Drawing.Point(329, 30);
      this._practiceInfoColumn2.Margin = new System.Windows.Forms.Padding(4);
      this._practiceInfoColumn2.Multiline = true;
      this._practiceInfoColumn2.Name = "_practiceInfoColumn2";
      this._practiceInfoColumn2.ReadOnly = true;
      this._practiceInfoColumn2.ShortcutsEnabled = false;
      this._practiceInfoColumn2.Size = new System.Drawing.Size(368, 80);
      this._practiceInfoColumn2.TabIndex = 7;
      this._practiceInfoColumn2.TabStop = false;
      this._practiceInfoColumn2.Text = "Administrative Contact:\r\nHIPPA Officer:\r\nFiscal Year:\r\nBank Number:";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this._editPracticeInfoButton);
      this.panel1.Controls.Add(this._practiceName);
      this.panel1.Controls.Add(this._practiceInfoColumn2);
      this.panel1.Controls.Add(this._practiceInfoColumn1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(723, 172);
      this.panel1.TabIndex = 8;
      // 
      // PracticeInformationControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel1);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "PracticeInformationControl";
      this.Size = new System.Drawing.Size(723, 172);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label _practiceName;
    private System.Windows.Forms.TextBox _practiceInfoColumn1;
    private Rallato.Controls.Core.Buttons.EditButton _editPracticeInfoButton;
    private System.Windows.Forms.TextBox _practiceInfoColumn2;
    private System.Windows.Forms.Panel panel1;
  }
}
