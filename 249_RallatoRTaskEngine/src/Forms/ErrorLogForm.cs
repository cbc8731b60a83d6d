/*
 * Lists recorded task runs from ErrorLogEntryManager in a grid that can be searched, grouped and
 * copied, with an administrator-only option to clear the log. Load first restores this form's user
 * settings and then fills the grid, and FormClosed saves the settings back under the same key.
 * Clicking a cell never edits it: the edit is cancelled and the selected row is opened in
 * ErrorLogDetailsForm instead. When the grid groups by the Date column, the rows in each date
 * group are ordered by their start time.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.SettingsEngine;

using Rallato.Controls.Welvavel;


using Rallato.RTask.Engine.Managers;

namespace Rallato.RTask.Engine.Forms
{
    /// <summary>
    /// Summary description for ErrorLogForm.
    /// </summary>
    public class ErrorLogForm : System.Windows.Forms.Form, ISettingEngineAware
	{
		#region Private Members
		ErrorLogEntryManager _manager;

		private ErrorLogForm()
		{
			InitializeComponent();

			// Load and the clear action both read and change entries through this one manager,
			// created once per form.
			_manager = new ErrorLogEntryManager();
		}

		private System.ComponentModel.IContainer components;
		private Rallato.Controls.Welvavel.WelvavelControl _welvavelControl;
		private System.Windows.Forms.Button _copyToClipboardButton;
		private System.Windows.Forms.Button _clearLogButton;
		private Rallato.Controls.Welvavel.OLVColumn _dateColumn;
		private Rallato.Controls.Welvavel.OLVColumn _taskColumn;
		private Rallato.Controls.Welvavel.OLVColumn _startTimeColumn;
		private Rallato.Controls.Welvavel.OLVColumn _endTimeColumn;
		private Rallato.Controls.Welvavel.OLVColumn _runTimeColumn;
		private Rallato.Controls.Welvavel.OLVColumn _statusColumn;
		private Rallato.Controls.Welvavel.SearchBar searchBar1;
		private System.Windows.Forms.Button _closeButton;
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
			this._dateColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._taskColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._startTimeColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._endTimeColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._runTimeColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._statusColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._copyToClipboardButton = new System.Windows.Forms.Button();
			this._clearLogButton = new System.Windows.Forms.Button();
			this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
			this._closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
			this.SuspendLayout();
			// 
			// _welvavelControl
			// 
			this._welvavelControl.AllColumns.Add(this._dateColumn);
			this._welvavelControl.AllColumns.Add(this._taskColumn);
			this._welvavelControl.AllColumns.Add(this._startTimeColumn);
			this._welvavelControl.AllColumns.Add(this._endTimeColumn);
			this._welvavelControl.AllColumns.Add(this._runTimeColumn);
			this._welvavelControl.AllColumns.Add(this._statusColumn);
			this._welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
			this._welvavelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.SingleClick;
			this._welvavelControl.CellEditEnterChangesRows = true;
			this._welvavelControl.CheckBoxes = false;
			this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._dateColumn,
            this._taskColumn,
            this._startTimeColumn,
            this._endTimeColumn,
            this._runTimeColumn,
            this._statusColumn});
			this._welvavelControl.FullRowSelect = true;
			this._welvavelControl.GrandTotalTextDefault = null;
			this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._welvavelControl.Location = new System.Drawing.Point(8, 32);
			this._welvavelControl.MultiRowSelect = true;
			this._welvavelControl.Name = "_welvavelControl";
			this._welvavelControl.ShowGroups = true;
			this._welvavelControl.Size = new System.Drawing.Size(468, 422);
			this._welvavelControl.SubTotalTextDefault = null;
			this._welvavelControl.TabIndex = 0;
			this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
			this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._welvavelControl.UseAlternatingBackColors = true;
			this._welvavelControl.View = System.Windows.Forms.View.Details;
			this._welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditStarting);
			this._welvavelControl.BeforeCreatingGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.WelvavelControl_BeforeCreatingGroups);
			// 
			// _dateColumn
			// 
			this._dateColumn.AspectName = "StartDate";
			this._dateColumn.AspectToStringFormat = "{0:d}";
			this._dateColumn.MinimumWidth = 3;
			this._dateColumn.Text = "Date";
			// 
			// _taskColumn
			// 
			this._taskColumn.AspectName = "Name";
			this._taskColumn.FillsFreeSpace = true;
			this._taskColumn.MinimumWidth = 3;
			this._taskColumn.Text = "Task";
			this._taskColumn.Width = 118;
			// 
			// _startTimeColumn
			// 
			this._startTimeColumn.AspectName = "StartTime";
			this._startTimeColumn.AspectToStringFormat = "{0:t}";
			this._startTimeColumn.MinimumWidth = 3;
			this._startTimeColumn.Text = "Start Time";
			this._startTimeColumn.Width = 80;
			// 
			// _endTimeColumn
			// 
			this._endTimeColumn.AspectName = "EndTime";
			this._endTimeColumn.AspectToStringFormat = "{0:t}";
			this._endTimeColumn.MinimumWidth = 3;
			this._endTimeColumn.Text = "EndTime";
			this._endTimeColumn.Width = 70;
			// 
			// _runTimeColumn
			// 
			this._runTimeColumn.AspectName = "RunTime";
			this._runTimeColumn.AspectToStringFormat = "{0:h\\:m\\:s\\.fff}";
			this._runTimeColumn.MinimumWidth = 3;
			this._runTimeColumn.Text = "Time To Run";
			this._runTimeColumn.Width = 76;
			// 
			// _statusColumn
			// 
			this._statusColumn.AspectName = "StatusString";
			this._statusColumn.MinimumWidth = 3;
			this._statusColumn.Text = "Status";
			// 
			// _copyToClipboardButton
			// 
			this._copyToClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._copyToClipboardButton.Location = new System.Drawing.Point(12, 460);
			this._copyToClipboardButton.Name = "_copyToClipboardButton";
			this._copyToClipboardButton.Size = new System.Drawing.Size(109, 23);
			this._copyToClipboardButton.TabIndex = 1;
			this._copyToClipboardButton.Text = "Copy To Clipboard";
			this._copyToClipboardButton.UseVisualStyleBackColor = true;
			this._copyToClipboardButton.Click += new System.EventHandler(this.CopyToClipboardButton_Click);
			// 
			// _clearLogButton
			// 
			this._clearLogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._clearLogButton.Location = new System.Drawing.Point(127, 460);
			this._clearLogButton.Name = "_clearLogButton";
			this._clearLogButton.Size = new System.Drawing.Size(75, 23);
			this._clearLogButton.TabIndex = 2;
			this._clearLogButton.Text = "Clear Log";
			this._clearLogButton.UseVisualStyleBackColor = true;
			this._clearLogButton.Click += new System.EventHandler(this.ClearLogButton_Click);
			// 
			// searchBar1
			// 
			this.searchBar1.BoundControl = this._welvavelControl;
			this.searchBar1.ClearSelectionOnSearch = true;
			this.searchBar1.Location = new System.Drawing.Point(10, 6);
			this.searchBar1.Name = "searchBar1";
			this.searchBar1.Size = new System.Drawing.Size(139, 20);
			this.searchBar1.TabIndex = 3;
			// 
			// _closeButton
			// 
			this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._closeButton.Location = new System.Drawing.Point(401, 460);
			this._closeButton.Name = "_closeButton";
			this._closeButton.Size = new System.Drawing.Size(75, 23);
			this._closeButton.TabIndex = 4;
			this._closeButton.Text = "&Close";
			this._closeButton.UseVisualStyleBackColor = true;
			// 
			// ErrorLogForm
			// 
			this.AcceptButton = this._closeButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(488, 488);
			this.ControlBox = false;
			this.Controls.Add(this._closeButton);
			this.Controls.Add(this.searchBar1);
			this.Controls.Add(this._clearLogButton);
			this.Controls.Add(this._copyToClipboardButton);
			this.Controls.Add(this._welvavelControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 500);
			this.Name = "ErrorLogForm";
			this.ShowIcon = false;
			this.Text = "Reports and Tasks Log";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ErrorLogForm_FormClosed);
			this.Load += new System.EventHandler(this.ErrorLogForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Launch the Form
		/// </summary>
		public static void Launch()
		{
			ErrorLogForm frm = new ErrorLogForm();
			frm.ShowDialog();
		}
		#endregion

		#region SettingEngine Methods
		/// <summary>
		/// Apply the saved form settings.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
		}

		/// <summary>
		/// Return the form settings to save.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			SettingsArray settings = new SettingsArray();
			settings.AddFormInfo(this, true, false);
			return settings;
		}
		#endregion

		#region Private Methods
		private void ClearLogButton_Click(object sender, System.EventArgs e)
		{
			// Without administrator rights the click does nothing. With them, the confirmation
			// defaults to No, so pressing Enter does not clear the log.
			if(Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.Administrator))
			{
				if(MessageBox.Show("Are you sure you want to clear the Reports and Tasks Log?", "Reports and Tasks Log", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					_manager.ClearEntries();
					// Reloading from the manager after clearing keeps the grid in step with the
					// stored entries instead of still showing the removed rows.
					_welvavelControl.SetObjects(_manager.GetLogEntries());
				}
			}
		}

		private void CopyToClipboardButton_Click(object sender, System.EventArgs e)
		{
			_welvavelControl.CopyObjectsToClipboard(null);
		}

		private void ErrorLogForm_Load(object sender, System.EventArgs e)
		{
			// Settings are applied before the rows are loaded, under the same name and file type
			// that FormClosed uses when writing them back.
			SettingsEngine.SettingsEngine.ApplySettingFile(this, "RTaskLogForm", ESettingFileType.User, "");

			_welvavelControl.SetObjects(_manager.GetLogEntries());
		}

		private void ErrorLogForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			SettingsEngine.SettingsEngine.GenerateSettingFile(this, "RTaskLogForm", ESettingFileType.User, "");
		}

		private void WelvavelControl_CellEditStarting(object sender, Rallato.Controls.Welvavel.CellEditEventArgs e)
		{
			// Cancelling stops the single-click edit the grid is set up for, so the click only
			// opens the details of the selected entry. That form stays hidden when the entry has
			// no detail lines.
			e.Cancel = true;	
			ErrorLogDetailsForm.Launch(_welvavelControl.SelectedObject);
		}

        public class TimeStringComparer : IComparer<OLVListItem>
        {
            public int Compare(OLVListItem x, OLVListItem y)
            {
                // Both row objects are cast to RTaskErrorLog and compared by StartTime, so rows
                // that share a date are ordered by their time of day.
                return ((Rallato.PORep.RecurringTask.RTaskErrorLog)x.RowObject).StartTime.CompareTo(((Rallato.PORep.RecurringTask.RTaskErrorLog)y.RowObject).StartTime);
            }
        }

        private void WelvavelControl_BeforeCreatingGroups(object sender, Rallato.Controls.Welvavel.CreateGroupsEventArgs e)
        {
            if (e.Parameters.GroupByColumn.AspectName == "StartDate")
            {
                e.Parameters.ItemComparer = new TimeStringComparer();
            }
        }
		#endregion
	}
}
