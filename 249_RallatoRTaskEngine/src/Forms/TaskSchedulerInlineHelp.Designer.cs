namespace Rallato.RTask.Engine.Forms
{
    partial class TaskSchedulerInlineHelp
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskSchedulerInlineHelp));
            this.Next = new System.Windows.Forms.Button();
            this.DontShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.helpPage7 = new System.Windows.Forms.Button();
            this.helpPage6 = new System.Windows.Forms.Button();
            this.helpPage5 = new System.Windows.Forms.Button();
            this.helpPage4 = new System.Windows.Forms.Button();
            this.helpPage3 = new System.Windows.Forms.Button();
            this.helpPage2 = new System.Windows.Forms.Button();
            this.helpPage1 = new System.Windows.Forms.Button();
            this.HelpPage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.HelpPage)).BeginInit();
            this.SuspendLayout();
            // 
            // Next
            // 
            this.Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Next.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(128)))), ((int)(((byte)(164)))));
            this.Next.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Next.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Next.ForeColor = System.Drawing.Color.White;
            this.Next.Location = new System.Drawing.Point(545, 577);
            this.Next.Name = "Next";
            this.Next.Size = new System.Drawing.Size(88, 37);
            this.Next.TabIndex = 0;
            this.Next.Text = "Next";
            this.Next.UseVisualStyleBackColor = false;
            this.Next.Click += new System.EventHandler(this.Next_Click);
            // 
            // DontShowAgainCheckBox
            // 
            this.DontShowAgainCheckBox.AutoSize = true;
            this.DontShowAgainCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DontShowAgainCheckBox.ForeColor = System.Drawing.Color.White;
            this.DontShowAgainCheckBox.Location = new System.Drawing.Point(4, 602);
            this.DontShowAgainCheckBox.Name = "DontShowAgainCheckBox";
            this.DontShowAgainCheckBox.Size = new System.Drawing.Size(215, 17);
            this.DontShowAgainCheckBox.TabIndex = 8;
            this.DontShowAgainCheckBox.Text = "Don\'t show this again on this workstation";
            this.DontShowAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // helpPage7
            // 
            this.helpPage7.BackColor = System.Drawing.Color.Transparent;
            this.helpPage7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage7.Image = ((System.Drawing.Image)(resources.GetObject("helpPage7.Image")));
            this.helpPage7.Location = new System.Drawing.Point(362, 591);
            this.helpPage7.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage7.Name = "helpPage7";
            this.helpPage7.Size = new System.Drawing.Size(14, 14);
            this.helpPage7.TabIndex = 7;
            this.helpPage7.Tag = "6";
            this.helpPage7.UseVisualStyleBackColor = false;
            this.helpPage7.Click += new System.EventHandler(this.helpPage7_Click);
            // 
            // helpPage6
            // 
            this.helpPage6.BackColor = System.Drawing.Color.Transparent;
            this.helpPage6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage6.Image = ((System.Drawing.Image)(resources.GetObject("helpPage6.Image")));
            this.helpPage6.Location = new System.Drawing.Point(346, 591);
            this.helpPage6.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage6.Name = "helpPage6";
            this.helpPage6.Size = new System.Drawing.Size(14, 14);
            this.helpPage6.TabIndex = 6;
            this.helpPage6.Tag = "5";
            this.helpPage6.UseVisualStyleBackColor = false;
            this.helpPage6.Click += new System.EventHandler(this.helpPage6_Click);
            // 
            // helpPage5
            // 
            this.helpPage5.BackColor = System.Drawing.Color.Transparent;
            this.helpPage5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage5.Image = ((System.Drawing.Image)(resources.GetObject("helpPage5.Image")));
            this.helpPage5.Location = new System.Drawing.Point(330, 591);
            this.helpPage5.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage5.Name = "helpPage5";
            this.helpPage5.Size = new System.Drawing.Size(14, 14);
            this.helpPage5.TabIndex = 5;
            this.helpPage5.Tag = "4";
            this.helpPage5.UseVisualStyleBackColor = false;
            this.helpPage5.Click += new System.EventHandler(this.helpPage5_Click);
            // 
            // helpPage4
            // 
            this.helpPage4.BackColor = System.Drawing.Color.Transparent;
            this.helpPage4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage4.Image = ((System.Drawing.Image)(resources.GetObject("helpPage4.Image")));
            this.helpPage4.Location = new System.Drawing.Point(314, 591);
            this.helpPage4.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage4.Name = "helpPage4";
            this.helpPage4.Size = new System.Drawing.Size(14, 14);
            this.helpPage4.TabIndex = 4;
            this.helpPage4.Tag = "3";
            this.helpPage4.UseVisualStyleBackColor = false;
            this.helpPage4.Click += new System.EventHandler(this.helpPage4_Click);
            // 
            // helpPage3
            // 
            this.helpPage3.BackColor = System.Drawing.Color.Transparent;
            this.helpPage3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage3.Image = ((System.Drawing.Image)(resources.GetObject("helpPage3.Image")));
            this.helpPage3.Location = new System.Drawing.Point(298, 591);
            this.helpPage3.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage3.Name = "helpPage3";
            this.helpPage3.Size = new System.Drawing.Size(14, 14);
            this.helpPage3.TabIndex = 3;
            this.helpPage3.Tag = "2";
            this.helpPage3.UseVisualStyleBackColor = false;
            this.helpPage3.Click += new System.EventHandler(this.helpPage3_Click);
            // 
            // helpPage2
            // 
            this.helpPage2.BackColor = System.Drawing.Color.Transparent;
            this.helpPage2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage2.Image = ((System.Drawing.Image)(resources.GetObject("helpPage2.Image")));
            this.helpPage2.Location = new System.Drawing.Point(282, 591);
            this.helpPage2.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage2.Name = "helpPage2";
            this.helpPage2.Size = new System.Drawing.Size(14, 14);
            this.helpPage2.TabIndex = 2;
            this.helpPage2.Tag = "1";
            this.helpPage2.UseVisualStyleBackColor = false;
            this.helpPage2.Click += new System.EventHandler(this.helpPage2_Click);
            // 
            // helpPage1
            // 
            this.helpPage1.BackColor = System.Drawing.Color.Transparent;
            this.helpPage1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPage1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpPage1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.helpPage1.Image = global::Rallato.RTask.Engine.Properties.Resources.BlueDot;
            this.helpPage1.Location = new System.Drawing.Point(266, 591);
            this.helpPage1.Margin = new System.Windows.Forms.Padding(0);
            this.helpPage1.Name = "helpPage1";
            this.helpPage1.Size = new System.Drawing.Size(14, 14);
            this.helpPage1.TabIndex = 1;
            this.helpPage1.Tag = "0";
            this.helpPage1.UseVisualStyleBackColor = false;
            this.helpPage1.Click += new System.EventHandler(this.helpPage1_Click);
            // 
            // HelpPage
            // 
            this.HelpPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.HelpPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.HelpPage.Image = global::Rallato.RTask.Engine.Properties.Resources.Page_1;
            this.HelpPage.InitialImage = global::Rallato.RTask.Engine.Properties.Resources.Dot1;
            this.HelpPage.Location = new System.Drawing.Point(1, 2);
            this.HelpPage.Name = "HelpPage";
            this.HelpPage.Size = new System.Drawing.Size(644, 559);
            this.HelpPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.HelpPage.TabIndex = 6;
            this.HelpPage.TabStop = false;
            // 
            // TaskSchedulerInlineHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(167)))), ((int)(((byte)(229)))));
            this.ClientSize = new System.Drawing.Size(645, 621);
            this.Controls.Add(this.DontShowAgainCheckBox);
            this.Controls.Add(this.helpPage7);
            this.Controls.Add(this.helpPage6);
            this.Controls.Add(this.helpPage5);
            this.Controls.Add(this.helpPage4);
            this.Controls.Add(this.helpPage3);
            this.Controls.Add(this.helpPage2);
            this.Controls.Add(this.helpPage1);
            this.Controls.Add(this.HelpPage);
            this.Controls.Add(this.Next);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskSchedulerInlineHelp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reports and Tasks Scheduler";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TaskSchedulerInlineHelp_FormClosed);
            this.Shown += new System.EventHandler(this.TaskSchedulerInlineHelp_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.HelpPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox HelpPage;
        private System.Windows.Forms.Button Next;
        private System.Windows.Forms.Button helpPage1;
        private System.Windows.Forms.Button helpPage2;
        private System.Windows.Forms.Button helpPage3;
        private System.Windows.Forms.Button helpPage4;
        private System.Windows.Forms.Button helpPage5;
        private System.Windows.Forms.Button helpPage6;
        private System.Windows.Forms.Button helpPage7;
        private System.Windows.Forms.CheckBox DontShowAgainCheckBox;

    }
}
