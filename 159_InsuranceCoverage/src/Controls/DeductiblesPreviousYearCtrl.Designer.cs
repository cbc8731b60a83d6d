namespace InsuranceCoverage.Controls
{
    partial class DeductiblesPreviousYearCtrl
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

        private void InitializeComponent()
        {
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this.hiddenSortColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.previousYearWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.individualAnnualRequiredColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.individualAnnualMetColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.familyAnnualRequiredColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.familyAnnualMetColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.EditBtn = new Rallato.Controls.Core.Buttons.EditButton();
            ((System.ComponentModel.ISupportInitialize)(this.previousYearWelvavelControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            // previousYearWelvavelControl
            // 
            this.previousYearWelvavelControl.AllColumns.Add(this.descriptionColumn);
            this.previousYearWelvavelControl.AllColumns.Add(this.individualAnnualRequiredColumn);
            this.previousYearWelvavelControl.AllColumns.Add(this.individualAnnualMetColumn);
            this.previousYearWelvavelControl.AllColumns.Add(this.familyAnnualRequiredColumn);
            this.previousYearWelvavelControl.AllColumns.Add(this.familyAnnualMetColumn);
            this.previousYearWelvavelControl.AllColumns.Add(this.hiddenSortColumn);
            this.previousYearWelvavelControl.BackColor = System.Drawing.SystemColors.Window;
            this.previousYearWelvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.previousYearWelvavelControl.CellEditEnterChangesRows = true;
            this.previousYearWelvavelControl.CellEditKeyEngine = cellEditKeyEngine1;
            this.previousYearWelvavelControl.CellEditMaxLength = 100;
            this.previousYearWelvavelControl.CellEditTabChangesRows = true;
            this.previousYearWelvavelControl.CheckBoxes = false;
            this.previousYearWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descriptionColumn,
            this.individualAnnualRequiredColumn,
            this.individualAnnualMetColumn,
            this.familyAnnualRequiredColumn,
            this.familyAnnualMetColumn});
            this.previousYearWelvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previousYearWelvavelControl.FocusedItem = null;
            this.previousYearWelvavelControl.FullRowSelect = true;
            this.previousYearWelvavelControl.GrandTotalTextDefault = null;
            this.previousYearWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.previousYearWelvavelControl.HeaderWordWrap = true;
            this.previousYearWelvavelControl.LastColumnFillsFreeSpace = true;
            this.previousYearWelvavelControl.Location = new System.Drawing.Point(0, 0);
            this.previousYearWelvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.previousYearWelvavelControl.MultiRowSelect = false;
            this.previousYearWelvavelControl.Name = "previousYearWelvavelControl";
            this.previousYearWelvavelControl.RowHeight = 21;
            this.previousYearWelvavelControl.SelectColumnsOnRightClick = false;
            this.previousYearWelvavelControl.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.None;
            this.previousYearWelvavelControl.ShowCommandMenuOnRightClick = true;
            this.previousYearWelvavelControl.ShowFilterMenuOnRightClick = false;
            this.previousYearWelvavelControl.ShowGroups = false;
            this.previousYearWelvavelControl.Size = new System.Drawing.Size(443, 251);
            this.previousYearWelvavelControl.SubTotalTextDefault = null;
            this.previousYearWelvavelControl.TabIndex = 0;
            this.previousYearWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.previousYearWelvavelControl.View = System.Windows.Forms.View.Details;
            this.previousYearWelvavelControl.CellEditFinished += new Rallato.Controls.Welvavel.CellEditEventHandler(this.previousYearDeductiblesWelvavelControl_CellEditFinished);
            this.previousYearWelvavelControl.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.previousYearDeductiblesWelvavelControl_CellEditFinishing);
            this.previousYearWelvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.previousYearDeductiblesWelvavelControl_CellEditStarting);
            this.previousYearWelvavelControl.CellEditValidating += new Rallato.Controls.Welvavel.CellEditEventHandler(this.previousYearDeductiblesWelvavelControl_CellEditValidating);
            this.previousYearWelvavelControl.SelectedIndexChanged += new System.EventHandler(this.previousYearDeductiblesWelvavelControl_SelectedIndexChanged);
            this.previousYearWelvavelControl.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.previousYearDeductiblesWelvavelControl_CellToolTipShowing);
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.AspectName = "Description";
            this.descriptionColumn.FillsFreeSpace = true;
            this.descriptionColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.descriptionColumn.MinimumWidth = 0;
            this.descriptionColumn.Text = "Deductibles";
            this.descriptionColumn.UseFiltering = false;
            this.descriptionColumn.Width = 79;
            // 
            // individualAnnualRequiredColumn
            // 
            this.individualAnnualRequiredColumn.AspectName = "IndividualAnnualRequired";
            this.individualAnnualRequiredColumn.AspectToStringFormat = "{0:0.00}";
            this.individualAnnualRequiredColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.individualAnnualRequiredColumn.MaximumWidth = 90;
            this.individualAnnualRequiredColumn.MinimumWidth = 90;
            this.individualAnnualRequiredColumn.Text = "Individual Annual Required";
            this.individualAnnualRequiredColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.individualAnnualRequiredColumn.UseFiltering = false;
            this.individualAnnualRequiredColumn.Width = 90;
            // 
            // individualAnnualMetColumn
            // 
            this.individualAnnualMetColumn.AspectName = "IndividualAnnualMet";
            this.individualAnnualMetColumn.AspectToStringFormat = "{0:0.00}";
            this.individualAnnualMetColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.individualAnnualMetColumn.MaximumWidth = 90;
            this.individualAnnualMetColumn.MinimumWidth = 90;
            this.individualAnnualMetColumn.Text = "Individual Annual Met";
            this.individualAnnualMetColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.individualAnnualMetColumn.UseFiltering = false;
            this.individualAnnualMetColumn.Width = 90;
            // 
            // familyAnnualRequiredColumn
            // 
            this.familyAnnualRequiredColumn.AspectName = "FamilyAnnualRequired";
            this.familyAnnualRequiredColumn.AspectToStringFormat = "{0:0.00}";
            this.familyAnnualRequiredColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.familyAnnualRequiredColumn.MaximumWidth = 90;
            this.familyAnnualRequiredColumn.MinimumWidth = 90;
            this.familyAnnualRequiredColumn.Text = "Family Annual Required";
            this.familyAnnualRequiredColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.familyAnnualRequiredColumn.UseFiltering = false;
            this.familyAnnualRequiredColumn.Width = 90;
            // 
            // familyAnnualMetColumn
            // 
            this.familyAnnualMetColumn.AspectName = "FamilyAnnualMet";
            this.familyAnnualMetColumn.AspectToStringFormat = "{0:0.00}";
            this.familyAnnualMetColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.familyAnnualMetColumn.MaximumWidth = 90;
            this.familyAnnualMetColumn.MinimumWidth = 90;
            this.familyAnnualMetColumn.Sortable = false;
            this.familyAnnualMetColumn.Text = "Family Annual Met";
            this.familyAnnualMetColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.familyAnnualMetColumn.UseFiltering = false;
            this.familyAnnualMetColumn.Width = 90;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.EditBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(443, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(32, 251);
            this.panel1.TabIndex = 4;
            // 
            // EditBtn
            // 
            this.EditBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.EditBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.EditBtn.Location = new System.Drawing.Point(0, 0);
            this.EditBtn.Margin = new System.Windows.Forms.Padding(0);
            this.EditBtn.Name = "EditBtn";
            this.EditBtn.Size = new System.Drawing.Size(32, 24);
            this.EditBtn.TabIndex = 1;
            this.EditBtn.UseVisualStyleBackColor = true;
            this.EditBtn.Click += new System.EventHandler(this.EditDeductiblesBtn_Click);
            // 
            // DeductiblesPreviousYearCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.previousYearWelvavelControl);
            this.Controls.Add(this.panel1);
            this.Name = "DeductiblesPreviousYearCtrl";
            this.Size = new System.Drawing.Size(475, 251);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previousYearTabPage_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.previousYearWelvavelControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected Rallato.Controls.Core.Buttons.EditButton EditBtn;
        protected Rallato.Controls.Welvavel.WelvavelControl previousYearWelvavelControl;
        protected Rallato.Controls.Welvavel.OLVColumn descriptionColumn;
        protected System.Windows.Forms.Panel panel1;
        protected Rallato.Controls.Welvavel.OLVColumn hiddenSortColumn;
        protected Rallato.Controls.Welvavel.OLVColumn individualAnnualRequiredColumn;
        protected Rallato.Controls.Welvavel.OLVColumn individualAnnualMetColumn;
        protected Rallato.Controls.Welvavel.OLVColumn familyAnnualRequiredColumn;
        protected Rallato.Controls.Welvavel.OLVColumn familyAnnualMetColumn;
    }
}
