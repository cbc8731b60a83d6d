using Rallato.Controls.Welvavel;

namespace HealthHistoryAlerts
{
    partial class PopupAlertForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupAlertForm));
            this.OkButton = new System.Windows.Forms.Button();
            this.healthHistoryButton = new System.Windows.Forms.Button();
            this.dontShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.noteTextBox = new System.Windows.Forms.TextBox();
            this.welvavelControl = new WelvavelControl();
            this.Description = new OLVColumn();
            this.Type = new OLVColumn();
            this.ReportedDate = new OLVColumn();
            this.Critical = new OLVColumn();
            this.noPasswordRightsTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(549, 343);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // healthHistoryButton
            // 
            this.healthHistoryButton.AutoSize = true;
            this.healthHistoryButton.Location = new System.Drawing.Point(414, 343);
            this.healthHistoryButton.Name = "healthHistoryButton";
            this.healthHistoryButton.Size = new System.Drawing.Size(112, 23);
            this.healthHistoryButton.TabIndex = 1;
            this.healthHistoryButton.Text = "Open Health History";
            this.healthHistoryButton.UseVisualStyleBackColor = true;
            this.healthHistoryButton.Click += new System.EventHandler(this.healthHistoryButton_Click);
            // 
            // dontShowAgainCheckBox
            // 
            this.dontShowAgainCheckBox.AutoSize = true;
            this.dontShowAgainCheckBox.Location = new System.Drawing.Point(403, 320);
            this.dontShowAgainCheckBox.Name = "dontShowAgainCheckBox";
            this.dontShowAgainCheckBox.Size = new System.Drawing.Size(225, 17);
            this.dontShowAgainCheckBox.TabIndex = 2;
            this.dontShowAgainCheckBox.Text = "Do not show again today on this computer";
            this.dontShowAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 33);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "This Patient has the following Health History alerts:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 205);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Note:";
            // 
            // noteTextBox
            // 
            this.noteTextBox.Location = new System.Drawing.Point(63, 221);
            this.noteTextBox.Margin = new System.Windows.Forms.Padding(10);
            this.noteTextBox.Multiline = true;
            this.noteTextBox.Name = "noteTextBox";
            this.noteTextBox.ReadOnly = true;
            this.noteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.noteTextBox.Size = new System.Drawing.Size(562, 79);
            this.noteTextBox.TabIndex = 7;
            // 
            // Description
            // 
            this.Description.AspectName = "Description";
            this.Description.MinimumWidth = 3;
            this.Description.Text = "Description";
            this.Description.Width = 265;
            // 
            // Type
            // 
            this.Type.AspectName = "Hhtype";
            this.Type.MinimumWidth = 3;
            this.Type.Text = "Type";
            this.Type.Width = 85;
            // 
            // ReportedDate
            // 
            this.ReportedDate.AspectName = "ReporteddateStr";
            this.ReportedDate.MinimumWidth = 3;
            this.ReportedDate.Text = "Reported Date";
            this.ReportedDate.Width = 103;
            // 
            // Critical
            // 
            this.Critical.AspectName = "Critical";
            this.Critical.FillsFreeSpace = true;
            this.Critical.MinimumWidth = 3;
            this.Critical.Text = "Critical";
            this.Critical.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Critical.Width = 85;
            // 
            // welvavelControl
            // 
            this.welvavelControl.AllColumns.Add(this.Description);
            this.welvavelControl.AllColumns.Add(this.Type);
            this.welvavelControl.AllColumns.Add(this.ReportedDate);
            this.welvavelControl.AllColumns.Add(this.Critical);
            this.welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.welvavelControl.CellEditEnterChangesRows = true;
            this.welvavelControl.CheckBoxes = false;
            this.welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Description,
            this.Type,
            this.ReportedDate,
            this.Critical});
            this.welvavelControl.FocusedItem = null;
            this.welvavelControl.FullRowSelect = true;
            this.welvavelControl.GrandTotalTextDefault = null;
            this.welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl.LastColumnFillsFreeSpace = true;
            this.welvavelControl.Location = new System.Drawing.Point(63, 31);
            this.welvavelControl.MultiRowSelect = false;
            this.welvavelControl.Name = "welvavelControl";
            this.welvavelControl.ShowGroups = false;
            this.welvavelControl.Size = new System.Drawing.Size(562, 162);
            this.welvavelControl.SubTotalTextDefault = null;
            this.welvavelControl.TabIndex = 8;
            this.welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl.UseAlternatingBackColors = true;
            this.welvavelControl.View = System.Windows.Forms.View.Details;
            this.welvavelControl.SelectionChanged += new System.EventHandler(this.welvavelControl_SelectionChanged);
            // 
            // noPasswordRightsTextBox
            // 
            this.noPasswordRightsTextBox.Location = new System.Drawing.Point(63, 31);
            this.noPasswordRightsTextBox.Margin = new System.Windows.Forms.Padding(10);
            this.noPasswordRightsTextBox.Multiline = true;
            this.noPasswordRightsTextBox.Name = "noPasswordRightsTextBox";
            this.noPasswordRightsTextBox.ReadOnly = true;
            this.noPasswordRightsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.noPasswordRightsTextBox.Size = new System.Drawing.Size(562, 162);
            this.noPasswordRightsTextBox.TabIndex = 9;
            this.noPasswordRightsTextBox.Visible = false;
            // 
            // PopupAlertForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(645, 380);
            this.ControlBox = false;
            this.Controls.Add(this.noPasswordRightsTextBox);
            this.Controls.Add(this.welvavelControl);
            this.Controls.Add(this.noteTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.dontShowAgainCheckBox);
            this.Controls.Add(this.healthHistoryButton);
            this.Controls.Add(this.OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopupAlertForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Health History Alerts - ";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button healthHistoryButton;
        private System.Windows.Forms.CheckBox dontShowAgainCheckBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox noteTextBox;
        private WelvavelControl welvavelControl;
        private OLVColumn Description;
        private OLVColumn Type;
        private OLVColumn ReportedDate;
        private OLVColumn Critical;
        private System.Windows.Forms.TextBox noPasswordRightsTextBox;
    }
}
