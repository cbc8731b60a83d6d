namespace InsuranceCoverage.Controls
{
    partial class DeductiblesCurrentYearCtrl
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
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this.currentYearWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.individualAnnualRequiredColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.individualAnnualMetColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.individualLifetimeRequiredColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.individualLifetimeMetColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.familyAnnualRequiredColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.familyAnnualMetColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.hiddenSortColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DeleteDeductiblesBtn = new Rallato.Controls.Core.Buttons.DeleteButton();
            this.EditDeductiblesBtn = new Rallato.Controls.Core.Buttons.EditButton();
            this.AddDeductiblesBtn = new Rallato.Controls.Core.Buttons.AddButton();
            ((System.ComponentModel.ISupportInitialize)(this.currentYearWelvavelControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // currentYearWelvavelControl
            // 
            this.currentYearWelvavelControl.AllColumns.Add(this.descriptionColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.individualAnnualRequiredColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.individualAnnualMetColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.individualLifetimeRequiredColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.individualLifetimeMetColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.familyAnnualRequiredColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.familyAnnualMetColumn);
            this.currentYearWelvavelControl.AllColumns.Add(this.hiddenSortColumn);
            this.currentYearWelvavelControl.BackColor = System.Drawing.SystemColors.Window;
            this.currentYearWelvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.currentYearWelvavelControl.CellEditEnterChangesRows = true;
            this.currentYearWelvavelControl.CellEditKeyEngine = cellEditKeyEngine1;
            this.currentYearWelvavelControl.CellEditMaxLength = 100;
            this.currentYearWelvavelControl.CellEditTabChangesRows = true;
            this.currentYearWelvavelControl.CheckBoxes = false;
            this.currentYearWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descriptionColumn,
            this.individualAnnualRequiredColumn,
            this.individualAnnualMetColumn,
            this.individualLifetimeRequiredColumn,
            this.individualLifetimeMetColumn,
            this.familyAnnualRequiredColumn,
            this.familyAnnualMetColumn});
            this.currentYearWelvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.currentYearWelvavelControl.FocusedItem = null;
            this.currentYearWelvavelControl.FullRowSelect = true;
            this.currentYearWelvavelControl.GrandTotalTextDefault = null;
            this.currentYearWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.currentYearWelvavelControl.HeaderWordWrap = true;
            this.currentYearWelvavelControl.LastColumnFillsFreeSpace = true;
            this.currentYearWelvavelControl.Location = new System.Drawing.Point(0, 0);
            this.currentYearWelvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.currentYearWelvavelControl.MultiRowSelect = false;
            this.currentYearWelvavelControl.Name = "currentYearWelvavelControl";
            this.currentYearWelvavelControl.RowHeight = 21;
            this.currentYearWelvavelControl.SelectColumnsOnRightClick = false;
            this.currentYearWelvavelControl.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.None;
            this.currentYearWelvavelControl.ShowCommandMenuOnRightClick = true;
            this.currentYearWelvavelControl.ShowFilterMenuOnRightClick = false;
            this.currentYearWelvavelControl.ShowGroups = false;
            this.currentYearWelvavelControl.Size = new System.Drawing.Size(440, 251);
            this.currentYearWelvavelControl.SubTotalTextDefault = null;
            this.currentYearWelvavelControl.TabIndex = 0;
            this.currentYearWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.currentYearWelvavelControl.View = System.Windows.Forms.View.Details;
            this.currentYearWelvavelControl.CellEditFinished += new Rallato.Controls.Welvavel.CellEditEventHandler(this.currentYearWelvavelControl_CellEditFinished);
            this.currentYearWelvavelControl.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.currentYearWelvavelControl_CellEditFinishing);
            this.currentYearWelvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.CurrentYearWelvavelControl_CellEditStarting);
            this.currentYearWelvavelControl.CellEditValidating += new Rallato.Controls.Welvavel.CellEditEventHandler(this.currentYearWelvavelControl_CellEditValidating);
            this.currentYearWelvavelControl.SelectedIndexChanged += new System.EventHandler(this.currentYearDeductiblesWelvavelControl_SelectedIndexChanged);
            this.currentYearWelvavelControl.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.currentYearDeductiblesWelvavelControl_CellToolTipShowing);
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.AspectName = "Description";
            this.descriptionColumn.FillsFreeSpace = true;
            this.descriptionColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.descriptionColumn.MinimumWidth = 0;
            this.descriptionColumn.Text = "Deductibles";
            this.descriptionColumn.UseFiltering = false;
            this.descriptionColumn.Width = 76;
            // 
            // individualAnnualRequiredColumn
            // 
            this.individualAnnualRequiredColumn.AspectName = "IndividualAnnualRequired";
            this.individualAnnualRequiredColumn.AspectToStringFormat = "{0:0.00}";
            this.individualAnnualRequiredColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.individualAnnualRequiredColumn.MaximumWidth = 60;
            this.individualAnnualRequiredColumn.MinimumWidth = 60;
            this.individualAnnualRequiredColumn.Text = "Individual Annual Required";
            this.individualAnnualRequiredColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.individualAnnualRequiredColumn.UseFiltering = false;
            // 
            // individualAnnualMetColumn
            // 
            this.individualAnnualMetColumn.AspectName = "IndividualAnnualMet";
            this.individualAnnualMetColumn.AspectToStringFormat = "{0:0.00}";
            this.individualAnnualMetColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.individualAnnualMetColumn.MaximumWidth = 60;
            this.individualAnnualMetColumn.MinimumWidth = 60;
            this.individualAnnualMetColumn.Text = "Individual Annual Met";
            this.individualAnnualMetColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.individualAnnualMetColumn.UseFiltering = false;
            // 
            // individualLifetimeRequiredColumn
            // 
            this.individualLifetimeRequiredColumn.AspectName = "IndividualLifetimeRequired";
            this.individualLifetimeRequiredColumn.AspectToStringFormat = "{0:0.00}";
            this.individualLifetimeRequiredColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.individualLifetimeRequiredColumn.MaximumWidth = 60;
            this.individualLifetimeRequiredColumn.MinimumWidth = 60;
            this.individualLifetimeRequiredColumn.Text = "Individual Lifetime Required";
            this.individualLifetimeRequiredColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.individualLifetimeRequiredColumn.UseFiltering = false;
            // 
            // individualLifetimeMetColumn
            // 
            this.individualLifetimeMetColumn.AspectName = "IndividualLifetimeMet";
            this.individualLifetimeMetColumn.AspectToStringFormat = "{0:0.00}";
            this.individualLifetimeMetColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.individualLifetimeMetColumn.MaximumWidth = 60;
            this.individualLifetimeMetColumn.MinimumWidth = 60;
            this.individualLifetimeMetColumn.Text = "Individual Lifetime Met";
            this.individualLifetimeMetColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.individualLifetimeMetColumn.UseFiltering = false;
            // 
            // familyAnnualRequiredColumn
            // 
            this.familyAnnualRequiredColumn.AspectName = "FamilyAnnualRequired";
            this.familyAnnualRequiredColumn.AspectToStringFormat = "{0:0.00}";
            this.familyAnnualRequiredColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.familyAnnualRequiredColumn.MaximumWidth = 60;
            this.familyAnnualRequiredColumn.MinimumWidth = 60;
            this.familyAnnualRequiredColumn.Text = "Family Annual Required";
            this.familyAnnualRequiredColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.familyAnnualRequiredColumn.UseFiltering = false;
            // 
            // familyAnnualMetColumn
            // 
            this.familyAnnualMetColumn.AspectName = "FamilyAnnualMet";
            this.familyAnnualMetColumn.AspectToStringFormat = "{0:0.00}";
            this.familyAnnualMetColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.familyAnnualMetColumn.MaximumWidth = 60;
            this.familyAnnualMetColumn.MinimumWidth = 60;
            this.familyAnnualMetColumn.Sortable = false;
            this.familyAnnualMetColumn.Text = "Family Annual Met";
            this.familyAnnualMetColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.familyAnnualMetColumn.UseFiltering = false;
            // 
            // hiddenSortColumn
            // 
            this.hiddenSortColumn.AspectName = "HiddenSort";
            this.hiddenSortColumn.IsEditable = false;
            this.hiddenSortColumn.IsVisible = false;
            this.hiddenSortColumn.MaximumWidth = 0;
            this.hiddenSortColumn.MinimumWidth = 0;
            this.hiddenSortColumn.ShowTextInHeader = false;
            this.hiddenSortColumn.Text = "<notdisplayed>";
            this.hiddenSortColumn.UseFiltering = false;
            this.hiddenSortColumn.Width = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.DeleteDeductiblesBtn);
            this.panel1.Controls.Add(this.EditDeductiblesBtn);
            this.panel1.Controls.Add(this.AddDeductiblesBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(440, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(35, 251);
            this.panel1.TabIndex = 4;
            // 
            // DeleteDeductiblesBtn
            // 
            this.DeleteDeductiblesBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.DeleteDeductiblesBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.DeleteDeductiblesBtn.Location = new System.Drawing.Point(0, 48);
            this.DeleteDeductiblesBtn.Margin = new System.Windows.Forms.Padding(0);
            this.DeleteDeductiblesBtn.Name = "DeleteDeductiblesBtn";
            this.DeleteDeductiblesBtn.Size = new System.Drawing.Size(35, 24);
            this.DeleteDeductiblesBtn.TabIndex = 2;
            this.DeleteDeductiblesBtn.Tag = "&D";
            this.DeleteDeductiblesBtn.UseVisualStyleBackColor = true;
            this.DeleteDeductiblesBtn.Click += new System.EventHandler(this.DeleteDeductiblesBtn_Click);
            // 
            // EditDeductiblesBtn
            // 
            this.EditDeductiblesBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.EditDeductiblesBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.EditDeductiblesBtn.Location = new System.Drawing.Point(0, 24);
            this.EditDeductiblesBtn.Margin = new System.Windows.Forms.Padding(0);
            this.EditDeductiblesBtn.Name = "EditDeductiblesBtn";
            this.EditDeductiblesBtn.Size = new System.Drawing.Size(35, 24);
            this.EditDeductiblesBtn.TabIndex = 1;
            this.EditDeductiblesBtn.Tag = "&E";
            this.EditDeductiblesBtn.UseVisualStyleBackColor = true;
            this.EditDeductiblesBtn.Click += new System.EventHandler(this.EditDeductiblesBtn_Click);
            // 
            // AddDeductiblesBtn
            // 
            this.AddDeductiblesBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.AddDeductiblesBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.AddDeductiblesBtn.Location = new System.Drawing.Point(0, 0);
            this.AddDeductiblesBtn.Margin = new System.Windows.Forms.Padding(0);
            this.AddDeductiblesBtn.Name = "AddDeductiblesBtn";
            this.AddDeductiblesBtn.Size = new System.Drawing.Size(35, 24);
            this.AddDeductiblesBtn.TabIndex = 0;
            this.AddDeductiblesBtn.Tag = "&A";
            this.AddDeductiblesBtn.UseVisualStyleBackColor = true;
            this.AddDeductiblesBtn.Click += new System.EventHandler(this.AddDeductiblesBtn_Click);
            // 
            // DeductiblesCurrentYearCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.currentYearWelvavelControl);
            this.Controls.Add(this.panel1);
            this.Name = "DeductiblesCurrentYearCtrl";
            this.Size = new System.Drawing.Size(475, 251);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.currentYearTabPage_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.currentYearWelvavelControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected Rallato.Controls.Welvavel.WelvavelControl currentYearWelvavelControl;
        protected Rallato.Controls.Welvavel.OLVColumn descriptionColumn;
        protected Rallato.Controls.Welvavel.OLVColumn individualAnnualRequiredColumn;
        protected Rallato.Controls.Welvavel.OLVColumn individualAnnualMetColumn;
        protected Rallato.Controls.Welvavel.OLVColumn individualLifetimeRequiredColumn;
        protected Rallato.Controls.Welvavel.OLVColumn individualLifetimeMetColumn;
        protected Rallato.Controls.Welvavel.OLVColumn familyAnnualRequiredColumn;
        protected Rallato.Controls.Welvavel.OLVColumn familyAnnualMetColumn;
        protected System.Windows.Forms.Panel panel1;
        protected Rallato.Controls.Core.Buttons.AddButton AddDeductiblesBtn;
        protected Rallato.Controls.Core.Buttons.EditButton EditDeductiblesBtn;
        protected Rallato.Controls.Core.Buttons.DeleteButton DeleteDeductiblesBtn;
        protected Rallato.Controls.Welvavel.OLVColumn hiddenSortColumn;
    }
}
