namespace Rallato.AccountAPI.Payments.Views
{
    partial class SplitPaymentMethodControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _splitMethodLabel;
        private System.Windows.Forms.ComboBox _splitPayMethodCB;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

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
            this._splitMethodLabel = new System.Windows.Forms.Label();
            this._splitPayMethodCB = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitMethodLabel
            // 
            this._splitMethodLabel.AutoSize = true;
            this._splitMethodLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitMethodLabel.Location = new System.Drawing.Point(0, 0);
            this._splitMethodLabel.Margin = new System.Windows.Forms.Padding(0);
            this._splitMethodLabel.Name = "_splitMethodLabel";
            this._splitMethodLabel.Size = new System.Drawing.Size(1, 21);
            this._splitMethodLabel.TabIndex = 16;
            this._splitMethodLabel.Text = "Split &Method:";
            this._splitMethodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _splitPayMethodCB
            // 
            this._splitPayMethodCB.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitPayMethodCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._splitPayMethodCB.FormattingEnabled = true;
            this._splitPayMethodCB.Location = new System.Drawing.Point(0, 0);
            this._splitPayMethodCB.Margin = new System.Windows.Forms.Padding(0);
            this._splitPayMethodCB.Name = "_splitPayMethodCB";
            this._splitPayMethodCB.Size = new System.Drawing.Size(94, 21);
            this._splitPayMethodCB.TabIndex = 17;
            this._splitPayMethodCB.Format += new System.Windows.Forms.ListControlConvertEventHandler(this._splitPayMethodCB_Format);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._splitPayMethodCB, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._splitMethodLabel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(94, 21);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // SplitPaymentMethodControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SplitPaymentMethodControl";
            this.Size = new System.Drawing.Size(94, 21);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
