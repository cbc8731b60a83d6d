namespace FamilyEdit.Controls
{
    partial class PatientTileCtl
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
            this.PatientTileLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.AgeStatusLbl = new System.Windows.Forms.Label();
            this.OpenClaimsLbl = new System.Windows.Forms.Label();
            this.PatientNameLbl = new System.Windows.Forms.Label();
            this.PatientTileLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // PatientTileLayoutPanel
            // 
            this.PatientTileLayoutPanel.BackColor = System.Drawing.Color.White;
            this.PatientTileLayoutPanel.ColumnCount = 2;
            this.PatientTileLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.PatientTileLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PatientTileLayoutPanel.Controls.Add(this.pictureBox1, 0, 1);
            this.PatientTileLayoutPanel.Controls.Add(this.AgeStatusLbl, 1, 2);
            this.PatientTileLayoutPanel.Controls.Add(this.OpenClaimsLbl, 1, 3);
            this.PatientTileLayoutPanel.Controls.Add(this.PatientNameLbl, 1, 1);
            this.PatientTileLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PatientTileLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.PatientTileLayoutPanel.Margin = new System.Windows.Forms.Padding(6, 3, 3, 0);
            this.PatientTileLayoutPanel.Name = "PatientTileLayoutPanel";
            this.PatientTileLayoutPanel.RowCount = 5;
            this.PatientTileLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.PatientTileLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33222F));
            this.PatientTileLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.32889F));
            this.PatientTileLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33889F));
            this.PatientTileLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.PatientTileLayoutPanel.Size = new System.Drawing.Size(383, 51);
            this.PatientTileLayoutPanel.TabIndex = 0;
            this.PatientTileLayoutPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.PatientTileLayoutPanel.SetRowSpan(this.pictureBox1, 3);
            this.pictureBox1.Size = new System.Drawing.Size(37, 42);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseClick);
            // 
            // AgeStatusLbl
            // 
            this.AgeStatusLbl.AutoSize = true;
            this.AgeStatusLbl.Location = new System.Drawing.Point(46, 17);
            this.AgeStatusLbl.Name = "AgeStatusLbl";
            this.AgeStatusLbl.Size = new System.Drawing.Size(14, 13);
            this.AgeStatusLbl.TabIndex = 2;
            this.AgeStatusLbl.Text = "A";
            this.AgeStatusLbl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseClick);
            // 
            // OpenClaimsLbl
            // 
            this.OpenClaimsLbl.AutoSize = true;
            this.OpenClaimsLbl.Location = new System.Drawing.Point(46, 33);
            this.OpenClaimsLbl.Name = "OpenClaimsLbl";
            this.OpenClaimsLbl.Size = new System.Drawing.Size(15, 13);
            this.OpenClaimsLbl.TabIndex = 3;
            this.OpenClaimsLbl.Text = "O";
            this.OpenClaimsLbl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseClick);
            // 
            // PatientNameLbl
            // 
            this.PatientNameLbl.AutoSize = true;
            this.PatientNameLbl.Location = new System.Drawing.Point(46, 1);
            this.PatientNameLbl.Name = "PatientNameLbl";
            this.PatientNameLbl.Size = new System.Drawing.Size(13, 13);
            this.PatientNameLbl.TabIndex = 1;
            this.PatientNameLbl.Text = "L";
            this.PatientNameLbl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseClick);
            
            // 
            // PatientTileCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.PatientTileLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.Name = "PatientTileCtl";
            this.Size = new System.Drawing.Size(383, 51);
            this.PatientTileLayoutPanel.ResumeLayout(false);
            this.PatientTileLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel PatientTileLayoutPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label PatientNameLbl;
        private System.Windows.Forms.Label AgeStatusLbl;
        private System.Windows.Forms.Label OpenClaimsLbl;
    }
}
