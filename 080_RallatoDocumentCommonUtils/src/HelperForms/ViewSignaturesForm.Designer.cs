namespace Rallato.Document.CommonUtils.HelperForms
{
    partial class ViewSignaturesForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rallatoUltraGrid1 = new Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.attachmentSignatureControl1 = new Rallato.Document.CommonUtils.Controls.AttachmentSignatureControl();
            this.SuspendLayout();
            // 
            // rallatoUltraGrid1
            // 
            this.rallatoUltraGrid1.ActiveRow = null;
            this.rallatoUltraGrid1.AllowDelete = false;
            this.rallatoUltraGrid1.AllowNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.rallatoUltraGrid1.AllowUpdate = false;
            this.rallatoUltraGrid1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.rallatoUltraGrid1.ColumnMetaData = null;
            this.rallatoUltraGrid1.DataSource = null;
            this.rallatoUltraGrid1.Location = new System.Drawing.Point(12, 131);
            this.rallatoUltraGrid1.Name = "rallatoUltraGrid1";
            this.rallatoUltraGrid1.NonEditable = true;
            this.rallatoUltraGrid1.SelectedItem = null;
            this.rallatoUltraGrid1.SelectedItems = new object[0];
            this.rallatoUltraGrid1.SelectType = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.rallatoUltraGrid1.ShowRowSelector = true;
            this.rallatoUltraGrid1.Size = new System.Drawing.Size(508, 192);
            this.rallatoUltraGrid1.TabIndex = 1;
            this.rallatoUltraGrid1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(445, 329);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // attachmentSignatureControl1
            // 
            this.attachmentSignatureControl1.BackColor = System.Drawing.Color.Transparent;
            this.attachmentSignatureControl1.Location = new System.Drawing.Point(11, 13);
            this.attachmentSignatureControl1.MinimumSize = new System.Drawing.Size(295, 103);
            this.attachmentSignatureControl1.Name = "attachmentSignatureControl1";
            this.attachmentSignatureControl1.ReadOnly = true;
            this.attachmentSignatureControl1.SignatureName = string.Empty;
            this.attachmentSignatureControl1.SignatureTime = new System.DateTime(2007, 5, 5, 16, 36, 52, 218);
            this.attachmentSignatureControl1.Size = new System.Drawing.Size(509, 103);
            this.attachmentSignatureControl1.TabIndex = 3;
            // 
            // ViewSignaturesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(532, 359);
            this.ControlBox = false;
            this.Controls.Add(this.attachmentSignatureControl1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.rallatoUltraGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewSignaturesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Document Signatures";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ViewSignaturesForm_FormClosed);
            this.Load += new System.EventHandler(this.ViewSignaturesForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid rallatoUltraGrid1;
        private System.Windows.Forms.Button button1;
        private Rallato.Document.CommonUtils.Controls.AttachmentSignatureControl attachmentSignatureControl1;
    }
}
