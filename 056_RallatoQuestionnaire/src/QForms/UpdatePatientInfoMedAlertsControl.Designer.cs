namespace Rallato.Questionnaire.QForms.TabControls {
    partial class UpdatePatientInfoMedAlertsControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelBase = new System.Windows.Forms.Panel();
            this.RedAlertLabel = new System.Windows.Forms.Label();
            this.moveAllButton = new System.Windows.Forms.Button();
            this.moveSelectedButton = new System.Windows.Forms.Button();
            this.dataGridViewQuestionnaire = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurrentAlertsDataGridView = new System.Windows.Forms.DataGridView();
            this.NameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InactivateBtn = new System.Windows.Forms.Button();
            this.EditButton = new System.Windows.Forms.Button();
            this.panelBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQuestionnaire)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentAlertsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBase
            // 
            this.panelBase.BackColor = System.Drawing.SystemColors.Control;
            this.panelBase.Controls.Add(this.RedAlertLabel);
            this.panelBase.Controls.Add(this.moveAllButton);
            this.panelBase.Controls.Add(this.moveSelectedButton);
            this.panelBase.Controls.Add(this.dataGridViewQuestionnaire);
            this.panelBase.Controls.Add(this.CurrentAlertsDataGridView);
            this.panelBase.Controls.Add(this.InactivateBtn);
            this.panelBase.Controls.Add(this.EditButton);
            this.panelBase.Location = new System.Drawing.Point(0, 0);
            this.panelBase.Name = "panelBase";
            this.panelBase.Size = new System.Drawing.Size(708, 426);
            this.panelBase.TabIndex = 0;
            // 
            // RedAlertLabel
            // 
            this.RedAlertLabel.Location = new System.Drawing.Point(352, 380);
            this.RedAlertLabel.Name = "RedAlertLabel";
            this.RedAlertLabel.Size = new System.Drawing.Size(355, 36);
            this.RedAlertLabel.TabIndex = 6;
            this.RedAlertLabel.Text = "Health History alerts in red will be inactivated when the \"Update\" button is clicked";
            this.RedAlertLabel.Visible = false;
            // 
            // moveAllButton
            // 
            this.moveAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.moveAllButton.Location = new System.Drawing.Point(420, 107);
            this.moveAllButton.Name = "moveAllButton";
            this.moveAllButton.Size = new System.Drawing.Size(41, 22);
            this.moveAllButton.TabIndex = 1;
            this.moveAllButton.Text = ">>";
            this.moveAllButton.UseVisualStyleBackColor = true;
            this.moveAllButton.Click += new System.EventHandler(this.moveAllButton_Click);
            // 
            // moveSelectedButton
            // 
            this.moveSelectedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.moveSelectedButton.Location = new System.Drawing.Point(420, 133);
            this.moveSelectedButton.Name = "moveSelectedButton";
            this.moveSelectedButton.Size = new System.Drawing.Size(41, 22);
            this.moveSelectedButton.TabIndex = 2;
            this.moveSelectedButton.Text = ">";
            this.moveSelectedButton.UseVisualStyleBackColor = true;
            this.moveSelectedButton.Click += new System.EventHandler(this.moveSelectedButton_Click);
            // 
            // dataGridViewQuestionnaire
            // 
            this.dataGridViewQuestionnaire.AllowUserToAddRows = false;
            this.dataGridViewQuestionnaire.AllowUserToDeleteRows = false;
            this.dataGridViewQuestionnaire.AllowUserToResizeColumns = false;
            this.dataGridViewQuestionnaire.AllowUserToResizeRows = false;
            this.dataGridViewQuestionnaire.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewQuestionnaire.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewQuestionnaire.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewQuestionnaire.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewQuestionnaire.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewQuestionnaire.ColumnHeadersVisible = false;
            this.dataGridViewQuestionnaire.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewQuestionnaire.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewQuestionnaire.Location = new System.Drawing.Point(176, 3);
            this.dataGridViewQuestionnaire.Name = "dataGridViewQuestionnaire";
            this.dataGridViewQuestionnaire.ReadOnly = true;
            this.dataGridViewQuestionnaire.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewQuestionnaire.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewQuestionnaire.RowHeadersVisible = false;
            this.dataGridViewQuestionnaire.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewQuestionnaire.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewQuestionnaire.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewQuestionnaire.Size = new System.Drawing.Size(228, 342);
            this.dataGridViewQuestionnaire.TabIndex = 0;
            this.dataGridViewQuestionnaire.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewQuestionnaire_DataBindingComplete);
            this.dataGridViewQuestionnaire.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridViewQuestionnaire_RowPrePaint);
            this.dataGridViewQuestionnaire.SelectionChanged += new System.EventHandler(this.dataGridViewQuestionnaire_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "name";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // CurrentAlertsDataGridView
            // 
            this.CurrentAlertsDataGridView.AllowUserToAddRows = false;
            this.CurrentAlertsDataGridView.AllowUserToDeleteRows = false;
            this.CurrentAlertsDataGridView.AllowUserToResizeColumns = false;
            this.CurrentAlertsDataGridView.AllowUserToResizeRows = false;
            this.CurrentAlertsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.CurrentAlertsDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.CurrentAlertsDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CurrentAlertsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.CurrentAlertsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.CurrentAlertsDataGridView.ColumnHeadersVisible = false;
            this.CurrentAlertsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameCol});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CurrentAlertsDataGridView.DefaultCellStyle = dataGridViewCellStyle6;
            this.CurrentAlertsDataGridView.Location = new System.Drawing.Point(477, 3);
            this.CurrentAlertsDataGridView.Name = "CurrentAlertsDataGridView";
            this.CurrentAlertsDataGridView.ReadOnly = true;
            this.CurrentAlertsDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CurrentAlertsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.CurrentAlertsDataGridView.RowHeadersVisible = false;
            this.CurrentAlertsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.CurrentAlertsDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CurrentAlertsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CurrentAlertsDataGridView.Size = new System.Drawing.Size(228, 342);
            this.CurrentAlertsDataGridView.TabIndex = 3;
            this.CurrentAlertsDataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.CurrentAlertsDataGridView_DataBindingComplete);
            this.CurrentAlertsDataGridView.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.CurrentAlertsDataGridView_RowPrePaint);
            this.CurrentAlertsDataGridView.SelectionChanged += new System.EventHandler(this.CurrentMedAlertsDataGridView_SelectionChanged);
            // 
            // NameCol
            // 
            this.NameCol.DataPropertyName = "name";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NameCol.DefaultCellStyle = dataGridViewCellStyle8;
            this.NameCol.HeaderText = "Name";
            this.NameCol.Name = "NameCol";
            this.NameCol.ReadOnly = true;
            // 
            // InactivateBtn
            // 
            this.InactivateBtn.Location = new System.Drawing.Point(551, 351);
            this.InactivateBtn.Name = "InactivateBtn";
            this.InactivateBtn.Size = new System.Drawing.Size(74, 23);
            this.InactivateBtn.TabIndex = 4;
            this.InactivateBtn.Text = "Inactivate";
            this.InactivateBtn.UseVisualStyleBackColor = true;
            this.InactivateBtn.Click += new System.EventHandler(this.InactivateButton_Click);
            // 
            // EditButton
            // 
            this.EditButton.Location = new System.Drawing.Point(631, 351);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(74, 23);
            this.EditButton.TabIndex = 5;
            this.EditButton.Text = "Edit";
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // UpdatePatientInfoMedAlertsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelBase);
            this.Name = "UpdatePatientInfoMedAlertsControl";
            this.Size = new System.Drawing.Size(708, 429);
            this.panelBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQuestionnaire)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentAlertsDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelBase;
        private System.Windows.Forms.Button EditButton;
        private System.Windows.Forms.DataGridView CurrentAlertsDataGridView;
        private System.Windows.Forms.DataGridView dataGridViewQuestionnaire;
        private System.Windows.Forms.Button moveAllButton;
        private System.Windows.Forms.Button moveSelectedButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameCol;
        private System.Windows.Forms.Button InactivateBtn;
        private System.Windows.Forms.Label RedAlertLabel;
    }
}
