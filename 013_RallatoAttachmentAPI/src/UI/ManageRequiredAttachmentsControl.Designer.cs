namespace Rallato.AttachmentAPI.UI
{
	partial class ManageRequiredAttachmentsControl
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelEx1 = new Brivino.Pos.Gui.WinForms.Controls.PanelEx();
			this.buttonImportReq = new System.Windows.Forms.Button();
			this.buttonDelete = new Rallato.Controls.Core.Buttons.DeleteButton();
			this.buttonEdit = new Rallato.Controls.Core.Buttons.EditButton();
			this.buttonAdd = new Rallato.Controls.Core.Buttons.AddButton();
			this.panelEx2 = new Brivino.Pos.Gui.WinForms.Controls.PanelEx();
			this.radioButtonMedical = new System.Windows.Forms.RadioButton();
			this.radioButtonDental = new System.Windows.Forms.RadioButton();
			this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
			this.welvavelControl = new Rallato.Controls.Welvavel.FastDataListView();
			this.olvPayorName = new Rallato.Controls.Welvavel.OLVColumn();
			this.olvColumnPayorId = new Rallato.Controls.Welvavel.OLVColumn();
			this.olvColumnCode = new Rallato.Controls.Welvavel.OLVColumn();
			this.olvColumnRequirement = new Rallato.Controls.Welvavel.OLVColumn();
			this.olvColumnCustom = new Rallato.Controls.Welvavel.OLVColumn();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panelEx1.SuspendLayout();
			this.panelEx2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).BeginInit();
			this.SuspendLayout();
			// 
			// panelEx1
			// 
			this.panelEx1.ContentIsValid = false;
			this.panelEx1.Controls.Add(this.buttonImportReq);
			this.panelEx1.Controls.Add(this.buttonDelete);
			this.panelEx1.Controls.Add(this.buttonEdit);
			this.panelEx1.Controls.Add(this.buttonAdd);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelEx1.Location = new System.Drawing.Point(524, 6);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Padding = new System.Windows.Forms.Padding(5);
			this.panelEx1.ShowValidationHighlight = false;
			this.panelEx1.Size = new System.Drawing.Size(56, 364);
			this.panelEx1.TabIndex = 5;
			// 
			// buttonImportReq
			// 
			this.buttonImportReq.BackColor = System.Drawing.SystemColors.Control;
			this.buttonImportReq.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonImportReq.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.buttonImportReq.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonImportReq.Font = new System.Drawing.Font("Microsoft Sans Serif", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonImportReq.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonImportReq.Image = Rallato.AttachmentAPI.Properties.Resources.RALLATO_CSV_file_import_32;
			this.buttonImportReq.Location = new System.Drawing.Point(5, 77);
			this.buttonImportReq.Name = "buttonImportReq";
			this.buttonImportReq.Size = new System.Drawing.Size(46, 42);
			this.buttonImportReq.TabIndex = 9;
			this.buttonImportReq.Text = "&I";
			this.toolTip1.SetToolTip(this.buttonImportReq, "Import From File [Alt + I]");
			this.buttonImportReq.UseVisualStyleBackColor = false;
			this.buttonImportReq.Click += new System.EventHandler(this.buttonImportReq_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonDelete.Location = new System.Drawing.Point(5, 53);
			this.buttonDelete.Margin = new System.Windows.Forms.Padding(0);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(46, 24);
			this.buttonDelete.TabIndex = 8;
			this.toolTip1.SetToolTip(this.buttonDelete, "Delete Selected Requirement");
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.Delete_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonEdit.Location = new System.Drawing.Point(5, 29);
			this.buttonEdit.Margin = new System.Windows.Forms.Padding(0);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new System.Drawing.Size(46, 24);
			this.buttonEdit.TabIndex = 7;
			this.toolTip1.SetToolTip(this.buttonEdit, "Edit Selected Requirement");
			this.buttonEdit.UseVisualStyleBackColor = true;
			this.buttonEdit.Click += new System.EventHandler(this.Edit_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonAdd.Location = new System.Drawing.Point(5, 5);
			this.buttonAdd.Margin = new System.Windows.Forms.Padding(0);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(46, 24);
			this.buttonAdd.TabIndex = 6;
			this.buttonAdd.Text = "&a";
			this.toolTip1.SetToolTip(this.buttonAdd, "Add New Requirement");
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.Add_Click);
			// 
			// panelEx2
			// 
			this.panelEx2.ContentIsValid = false;
			this.panelEx2.Controls.Add(this.radioButtonMedical);
			this.panelEx2.Controls.Add(this.radioButtonDental);
			this.panelEx2.Controls.Add(this.searchBar1);
			this.panelEx2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx2.Location = new System.Drawing.Point(6, 6);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Padding = new System.Windows.Forms.Padding(6);
			this.panelEx2.ShowValidationHighlight = false;
			this.panelEx2.Size = new System.Drawing.Size(518, 32);
			this.panelEx2.TabIndex = 0;
			// 
			// radioButtonMedical
			// 
			this.radioButtonMedical.AutoSize = true;
			this.radioButtonMedical.Dock = System.Windows.Forms.DockStyle.Left;
			this.radioButtonMedical.Location = new System.Drawing.Point(62, 6);
			this.radioButtonMedical.Name = "radioButtonMedical";
			this.radioButtonMedical.Size = new System.Drawing.Size(62, 20);
			this.radioButtonMedical.TabIndex = 1;
			this.radioButtonMedical.Text = "Medical";
			this.radioButtonMedical.UseVisualStyleBackColor = true;
			// 
			// radioButtonDental
			// 
			this.radioButtonDental.AutoSize = true;
			this.radioButtonDental.Checked = true;
			this.radioButtonDental.Dock = System.Windows.Forms.DockStyle.Left;
			this.radioButtonDental.Location = new System.Drawing.Point(6, 6);
			this.radioButtonDental.Name = "radioButtonDental";
			this.radioButtonDental.Size = new System.Drawing.Size(56, 20);
			this.radioButtonDental.TabIndex = 2;
			this.radioButtonDental.TabStop = true;
			this.radioButtonDental.Text = "Dental";
			this.radioButtonDental.UseVisualStyleBackColor = true;
			// 
			// searchBar1
			// 
			this.searchBar1.BoundControl = null;
			this.searchBar1.ClearSelectionOnSearch = true;
			this.searchBar1.CueText = "Search";
			this.searchBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.searchBar1.Location = new System.Drawing.Point(372, 6);
			this.searchBar1.Name = "searchBar1";
			this.searchBar1.Size = new System.Drawing.Size(140, 20);
			this.searchBar1.TabIndex = 3;
			// 
			// welvavelControl
			// 
			this.welvavelControl.AllColumns.Add(this.olvPayorName);
			this.welvavelControl.AllColumns.Add(this.olvColumnPayorId);
			this.welvavelControl.AllColumns.Add(this.olvColumnCode);
			this.welvavelControl.AllColumns.Add(this.olvColumnRequirement);
			this.welvavelControl.AllColumns.Add(this.olvColumnCustom);
			this.welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
			this.welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this.welvavelControl.CellEditEnterChangesRows = true;
			this.welvavelControl.CellEditMaxLength = 4000;
			this.welvavelControl.CellEditUseWholeCell = false;
			this.welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.olvPayorName,
			this.olvColumnPayorId,
			this.olvColumnCode,
			this.olvColumnRequirement,
			this.olvColumnCustom});
			this.welvavelControl.Cursor = System.Windows.Forms.Cursors.Default;
			this.welvavelControl.DataSource = null;
			this.welvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.welvavelControl.FullRowSelect = true;
			this.welvavelControl.GrandTotalTextDefault = null;
			this.welvavelControl.HideSelection = false;
			this.welvavelControl.LastColumnFillsFreeSpace = false;
			this.welvavelControl.Location = new System.Drawing.Point(6, 38);
			this.welvavelControl.Name = "welvavelControl";
			this.welvavelControl.ShowGroups = false;
			this.welvavelControl.Size = new System.Drawing.Size(518, 332);
			this.welvavelControl.SubTotalTextDefault = null;
			this.welvavelControl.TabIndex = 4;
			this.welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this.welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this.welvavelControl.UseAlternatingBackColors = true;
			this.welvavelControl.UseCompatibleStateImageBehavior = false;
			this.welvavelControl.UseTempTextBoxForCellEditting = true;
			this.welvavelControl.View = System.Windows.Forms.View.Details;
			this.welvavelControl.VirtualMode = true;
			this.welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditStarting);
			// 
			// olvPayorName
			// 
			this.olvPayorName.AspectName = "PayorDescription";
			this.olvPayorName.AutoCompleteEditor = false;
			this.olvPayorName.AutoCompleteEditorMode = System.Windows.Forms.AutoCompleteMode.None;
			this.olvPayorName.MinimumWidth = 3;
			this.olvPayorName.Text = "Payor Name";
			this.olvPayorName.Width = 164;
			// 
			// olvColumnPayorId
			// 
			this.olvColumnPayorId.AspectName = "PayorId";
			this.olvColumnPayorId.AutoCompleteEditor = false;
			this.olvColumnPayorId.AutoCompleteEditorMode = System.Windows.Forms.AutoCompleteMode.None;
			this.olvColumnPayorId.MinimumWidth = 3;
			this.olvColumnPayorId.Text = "PayorId";
			// 
			// olvColumnCode
			// 
			this.olvColumnCode.AspectName = "AdaCode";
			this.olvColumnCode.AutoCompleteEditor = false;
			this.olvColumnCode.AutoCompleteEditorMode = System.Windows.Forms.AutoCompleteMode.None;
			this.olvColumnCode.MinimumWidth = 3;
			this.olvColumnCode.Text = "Code";
			// 
			// olvColumnRequirement
			// 
			this.olvColumnRequirement.AspectName = "Description";
			this.olvColumnRequirement.FillsFreeSpace = true;
			this.olvColumnRequirement.MinimumWidth = 3;
			this.olvColumnRequirement.Text = "Requirement";
			this.olvColumnRequirement.Width = 170;
			// 
			// olvColumnCustom
			// 
			this.olvColumnCustom.AspectName = "CustomCheckmark";
			this.olvColumnCustom.CellVerticalAlignment = System.Drawing.StringAlignment.Center;
			this.olvColumnCustom.IsEditable = false;
			this.olvColumnCustom.MinimumWidth = 3;
			this.olvColumnCustom.Text = "Custom";
			this.olvColumnCustom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ManageRequiredAttachmentsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.welvavelControl);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.panelEx1);
			this.Name = "ManageRequiredAttachmentsControl";
			this.Padding = new System.Windows.Forms.Padding(6);
			this.Size = new System.Drawing.Size(586, 376);
			this.panelEx1.ResumeLayout(false);
			this.panelEx2.ResumeLayout(false);
			this.panelEx2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Brivino.Pos.Gui.WinForms.Controls.PanelEx panelEx1;
		private Rallato.Controls.Welvavel.OLVColumn olvPayorName;
		private Rallato.Controls.Welvavel.OLVColumn olvColumnPayorId;
		private Rallato.Controls.Welvavel.OLVColumn olvColumnCode;
		private Rallato.Controls.Welvavel.OLVColumn olvColumnRequirement;
		private Brivino.Pos.Gui.WinForms.Controls.PanelEx panelEx2;
		private Rallato.Controls.Welvavel.SearchBar searchBar1;
		private Rallato.Controls.Core.Buttons.DeleteButton buttonDelete;
		private Rallato.Controls.Core.Buttons.EditButton buttonEdit;
		private Rallato.Controls.Core.Buttons.AddButton buttonAdd;
		private System.Windows.Forms.RadioButton radioButtonMedical;
		private System.Windows.Forms.RadioButton radioButtonDental;
		private System.Windows.Forms.Button buttonImportReq;
		private Rallato.Controls.Welvavel.FastDataListView welvavelControl;
		private System.Windows.Forms.ToolTip toolTip1;
		private Rallato.Controls.Welvavel.OLVColumn olvColumnCustom;
	}
}
