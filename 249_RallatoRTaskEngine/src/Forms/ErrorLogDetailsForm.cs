/*
 * Shows the detail lines of one task error log in a grouped, searchable grid inside a modal
 * dialog. Launch builds the form and Populate fills the grid from an RTaskErrorLog's
 * GetLogDetails. The dialog opens only when at least one row was loaded. Rows are grouped by their
 * time stamp to the second, through the key getter set in the constructor. The rows can also be
 * copied to the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Rallato.Controls.Welvavel;

using Rallato.SettingsEngine;


using Rallato.PORep.RecurringTask;

namespace Rallato.RTask.Engine.Forms
{
	/// <summary>
	/// Summary description for ErrorLogDetailsForm.
	/// </summary>
	public class ErrorLogDetailsForm : System.Windows.Forms.Form, ISettingEngineAware
	{
		#region Private Members
		private ErrorLogDetailsForm()
		{
			InitializeComponent();
			// The column object exists only after InitializeComponent, so the key getter has to be
			// attached here. It makes grouping on the Time column use whole-second keys rather
			// than the raw stamps.
			_logStampColumn.GroupKeyGetter = new GroupKeyGetterDelegate(GroupKeyGetterDelegate);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _closeButton;
		private System.Windows.Forms.Button _copyToClipboardButton;
		private Rallato.Controls.Welvavel.WelvavelControl _welvavelControl;
		private Rallato.Controls.Welvavel.SearchBar searchBar1;
		private Rallato.Controls.Welvavel.OLVColumn _logStampColumn;
		private Rallato.Controls.Welvavel.OLVColumn _logLevelColumn;
		private Rallato.Controls.Welvavel.OLVColumn _detailsColumn;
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
			this._closeButton = new System.Windows.Forms.Button();
			this._copyToClipboardButton = new System.Windows.Forms.Button();
			this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
			this._logStampColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._logLevelColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this._detailsColumn = new Rallato.Controls.Welvavel.OLVColumn();
			this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
			((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
			this.SuspendLayout();
			// 
			// _closeButton
			// 
			this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._closeButton.Location = new System.Drawing.Point(353, 423);
			this._closeButton.Name = "_closeButton";
			this._closeButton.Size = new System.Drawing.Size(75, 23);
			this._closeButton.TabIndex = 6;
			this._closeButton.Text = "&Close";
			this._closeButton.UseVisualStyleBackColor = true;
			// 
			// _copyToClipboardButton
			// 
			this._copyToClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._copyToClipboardButton.Location = new System.Drawing.Point(7, 424);
			this._copyToClipboardButton.Name = "_copyToClipboardButton";
			this._copyToClipboardButton.Size = new System.Drawing.Size(109, 23);
			this._copyToClipboardButton.TabIndex = 5;
			this._copyToClipboardButton.Text = "Copy To Clipboard";
			this._copyToClipboardButton.UseVisualStyleBackColor = true;
			this._copyToClipboardButton.Click += new System.EventHandler(this.CopyToClipboardButton_Click);
			// 
			// _welvavelControl
			// 
			this._welvavelControl.AllColumns.Add(this._logStampColumn);
			this._welvavelControl.AllColumns.Add(this._logLevelColumn);
			this._welvavelControl.AllColumns.Add(this._detailsColumn);
			this._welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
			this._welvavelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._welvavelControl.CellEditEnterChangesRows = true;
			this._welvavelControl.CheckBoxes = false;
			this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._logStampColumn,
            this._logLevelColumn,
            this._detailsColumn});
			this._welvavelControl.FullRowSelect = true;
			this._welvavelControl.GrandTotalTextDefault = null;
			this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._welvavelControl.LastColumnFillsFreeSpace = true;
			this._welvavelControl.Location = new System.Drawing.Point(0, 28);
			this._welvavelControl.MultiRowSelect = false;
			this._welvavelControl.Name = "_welvavelControl";
			this._welvavelControl.ShowGroups = true;
			this._welvavelControl.Size = new System.Drawing.Size(437, 389);
			this._welvavelControl.SubTotalTextDefault = null;
			this._welvavelControl.TabIndex = 7;
			this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
			this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
			this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
			this._welvavelControl.UseAlternatingBackColors = true;
			this._welvavelControl.View = System.Windows.Forms.View.Details;
			this._welvavelControl.AboutToCreateGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.Welvavel_AboutToCreateGroups);
			// 
			// _logStampColumn
			// 
			this._logStampColumn.AspectName = "LogStamp";
			this._logStampColumn.AspectToStringFormat = "{0:HH:mm:ss.ffff}";
			this._logStampColumn.MinimumWidth = 3;
			this._logStampColumn.Text = "Time";
			this._logStampColumn.Width = 40;
			// 
			// _logLevelColumn
			// 
			this._logLevelColumn.AspectName = "LogLevel";
			this._logLevelColumn.MinimumWidth = 3;
			this._logLevelColumn.Text = "Level";
			// 
			// _detailsColumn
			// 
			this._detailsColumn.AspectName = "Details";
			this._detailsColumn.FillsFreeSpace = true;
			this._detailsColumn.Groupable = false;
			this._detailsColumn.MinimumWidth = 3;
			this._detailsColumn.Sortable = false;
			this._detailsColumn.Text = "Information";
			this._detailsColumn.Width = 160;
			// 
			// searchBar1
			// 
			this.searchBar1.BoundControl = this._welvavelControl;
			this.searchBar1.ClearSelectionOnSearch = true;
			this.searchBar1.Location = new System.Drawing.Point(7, 2);
			this.searchBar1.Name = "searchBar1";
			this.searchBar1.Size = new System.Drawing.Size(140, 20);
			this.searchBar1.TabIndex = 8;
			// 
			// ErrorLogDetailsForm
			// 
			this.AcceptButton = this._closeButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(439, 450);
			this.ControlBox = false;
			this.Controls.Add(this.searchBar1);
			this.Controls.Add(this._welvavelControl);
			this.Controls.Add(this._closeButton);
			this.Controls.Add(this._copyToClipboardButton);
			this.MinimumSize = new System.Drawing.Size(250, 250);
			this.Name = "ErrorLogDetailsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Report and Tasks Error Log Details";
			((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Launch the Form
		/// </summary>
		public static void Launch(Object itemToDisplay)
		{
			ErrorLogDetailsForm frm = new ErrorLogDetailsForm();
			if (frm.Populate(itemToDisplay))
				frm.ShowDialog();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Load any data for our grid
		/// </summary>
		private bool Populate(Object itemToDisplay)
		{
			// Any other object, including null, leaves the grid empty, so Populate returns false
			// and Launch shows nothing.
			if(itemToDisplay is RTaskErrorLog)
			{
				_welvavelControl.SetObjects((itemToDisplay as RTaskErrorLog).GetLogDetails());
			}
			return _welvavelControl.GetItemCount() > 0;
		}
		#endregion

		#region SettingEngine Record Methods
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

		private void CopyToClipboardButton_Click(object sender, System.EventArgs e)
		{
			_welvavelControl.CopyObjectsToClipboard(null);
		}

		private void Welvavel_AboutToCreateGroups(object sender, Rallato.Controls.Welvavel.CreateGroupsEventArgs e)
		{
			int itemCount = e.Groups.Count;
		}

		private Object GroupKeyGetterDelegate(Object rowObject)
		{
			// ToLongTimeString drops the fraction of a second, so stamps 10:15:30.1234 and
			// 10:15:30.5678 share one group while the column itself still shows four decimal
			// places.
			return (rowObject as DetailLogData).LogStamp.ToLongTimeString();
		}
	}
}
