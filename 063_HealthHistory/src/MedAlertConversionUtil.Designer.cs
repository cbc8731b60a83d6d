#pragma warning disable 1591
namespace HealthHistory {
    public partial class MedAlertConversionUtil {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This function is only intended for Toolkit - do not use.
        /// </summary>
        private void InitializeComponent() {
            this.welvavelControl1 = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumn1 = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumn2 = new Rallato.Controls.Welvavel.OLVColumn();
            this.ConvertBtn = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.welvavelControl2 = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumn3 = new Rallato.Controls.Welvavel.OLVColumn();
            this.PatName = new Rallato.Controls.Welvavel.OLVColumn();
            this.MedAlertsCol = new Rallato.Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // welvavelControl1
            // 
            this.welvavelControl1.AllColumns.Add(this.olvColumn1);
            this.welvavelControl1.AllColumns.Add(this.olvColumn2);
            this.welvavelControl1.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.welvavelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.welvavelControl1.CellEditEnterChangesRows = true;
            this.welvavelControl1.CheckBoxes = false;
            this.welvavelControl1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2});
            this.welvavelControl1.FullRowSelect = true;
            this.welvavelControl1.GrandTotalTextDefault = null;
            this.welvavelControl1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl1.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl1.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl1.Location = new System.Drawing.Point(0, 12);
            this.welvavelControl1.MultiRowSelect = true;
            this.welvavelControl1.Name = "welvavelControl1";
            this.welvavelControl1.ShowGroups = false;
            this.welvavelControl1.Size = new System.Drawing.Size(301, 198);
            this.welvavelControl1.SubTotalTextDefault = null;
            this.welvavelControl1.TabIndex = 1;
            this.welvavelControl1.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl1.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl1.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl1.UseAlternatingBackColors = true;
            this.welvavelControl1.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Description";
            this.olvColumn1.FillsFreeSpace = true;
            this.olvColumn1.MinimumWidth = 3;
            this.olvColumn1.Text = "Desc";
            this.olvColumn1.Width = 237;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "DefId";
            this.olvColumn2.MinimumWidth = 3;
            this.olvColumn2.Text = "Id";
            // 
            // ConvertBtn
            // 
            this.ConvertBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ConvertBtn.Location = new System.Drawing.Point(323, 172);
            this.ConvertBtn.Name = "ConvertBtn";
            this.ConvertBtn.Size = new System.Drawing.Size(75, 38);
            this.ConvertBtn.TabIndex = 2;
            this.ConvertBtn.Text = "Convert Alerts";
            this.ConvertBtn.UseVisualStyleBackColor = true;
            this.ConvertBtn.Click += new System.EventHandler(this.ConvertBtn_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(323, 435);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 51);
            this.button1.TabIndex = 4;
            this.button1.Text = "Convert Patient Links";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // welvavelControl2
            // 
            this.welvavelControl2.AllColumns.Add(this.olvColumn3);
            this.welvavelControl2.AllColumns.Add(this.PatName);
            this.welvavelControl2.AllColumns.Add(this.MedAlertsCol);
            this.welvavelControl2.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.welvavelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.welvavelControl2.CellEditEnterChangesRows = true;
            this.welvavelControl2.CheckBoxes = false;
            this.welvavelControl2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn3,
            this.PatName,
            this.MedAlertsCol});
            this.welvavelControl2.FullRowSelect = true;
            this.welvavelControl2.GrandTotalTextDefault = null;
            this.welvavelControl2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl2.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl2.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl2.Location = new System.Drawing.Point(0, 262);
            this.welvavelControl2.MultiRowSelect = true;
            this.welvavelControl2.Name = "welvavelControl2";
            this.welvavelControl2.ShowGroups = false;
            this.welvavelControl2.Size = new System.Drawing.Size(301, 224);
            this.welvavelControl2.SubTotalTextDefault = null;
            this.welvavelControl2.TabIndex = 5;
            this.welvavelControl2.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl2.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl2.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl2.UseAlternatingBackColors = true;
            this.welvavelControl2.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "PatientId";
            this.olvColumn3.MinimumWidth = 3;
            this.olvColumn3.Text = "PatID";
            // 
            // PatName
            // 
            this.PatName.AspectName = "Name_FML";
            this.PatName.MinimumWidth = 3;
            this.PatName.Text = "Patient";
            // 
            // MedAlertsCol
            // 
            this.MedAlertsCol.AspectName = "MedicalAlertStringsList";
            this.MedAlertsCol.FillsFreeSpace = true;
            this.MedAlertsCol.MinimumWidth = 3;
            this.MedAlertsCol.Text = "Med Alerts";
            this.MedAlertsCol.Width = 177;
            // 
            // MedAlertConversionUtil
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 498);
            this.Controls.Add(this.welvavelControl2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ConvertBtn);
            this.Controls.Add(this.welvavelControl1);
            this.Name = "MedAlertConversionUtil";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MedAlertConversionUtil";
            this.Load += new System.EventHandler(this.MedAlertConversionUtil_Load);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl2)).EndInit();
            this.ResumeLayout(false);

        }

        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl1;
        private System.Windows.Forms.Button ConvertBtn;
        private System.Windows.Forms.Button button1;
        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl2;
        private Rallato.Controls.Welvavel.OLVColumn PatName;
        private Rallato.Controls.Welvavel.OLVColumn MedAlertsCol;
        private Rallato.Controls.Welvavel.OLVColumn olvColumn1;
        private Rallato.Controls.Welvavel.OLVColumn olvColumn2;
        private Rallato.Controls.Welvavel.OLVColumn olvColumn3;
    }
}
#pragma warning restore 1591
