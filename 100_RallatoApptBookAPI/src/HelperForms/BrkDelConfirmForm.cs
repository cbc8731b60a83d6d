/*
 * Asks the user to confirm deleting, breaking or pinboarding a set of appointments, in a modal
 * dialog that lists them. Launch first checks the permission that matches the requested action,
 * then builds the form. The constructor fills the list and words the prompt for that action and
 * the item count. The dialog's answer becomes Launch's bool, which is true only when Yes has set
 * DialogResult to OK. The form's saved layout is loaded from the user's "ApptConfirm" settings
 * file when it opens, and written back on close only after a Yes.
 */
using System;
using System.Windows.Forms;
using Rallato.Common.Security;
using Rallato.SettingsEngine;
using Rallato.Shared.Legacy;

namespace Rallato.ApptBook.API.HelperForms
{
    public class BrkDelConfirmForm : Form, 
        ISettingEngineAware         // Needed to record FLW
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picAttention;
        private System.Windows.Forms.Label lblDescriptText;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Button btnYes;
        private Rallato.Controls.Welvavel.WelvavelControl _olvSelectedAppts;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnPatient;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnProv;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnOpId;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnDate;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnTime;

        /// <summary>
        /// Any type other than Delete or Break falls through to the pinboard wording. Example:
        /// three items with Delete give "DELETE the following 3 Appointments?", while a single item
        /// gives "Appointment".
        /// </summary>
        private BrkDelConfirmForm(EBreakDelConfirmationType type, System.Collections.IList items)
        {
			if(items == null || items.Count <= 0)
			{
				DialogResult = DialogResult.No;
				Close();
			}

            InitializeComponent();

            _olvSelectedAppts.AddObjects(items);

            string _strAppts = items.Count > 1 ? "Appointments" : "Appointment";

            if (type == EBreakDelConfirmationType.Delete)
            {
                lblDescriptText.Text = "DELETE the following " + items.Count.ToString() + " " + _strAppts + "?";
            }
            else if (type == EBreakDelConfirmationType.Break)
            {
                lblDescriptText.Text = "Broken appointments will only be displayed in the Unscheduled List.  BREAK the following " + 
                        items.Count.ToString() + " " + _strAppts + "?  (Completed Appointments will not be broken)";
            }
            else // pinboard
            {
                lblDescriptText.Text = "PINBOARD the following " + items.Count.ToString() + " " + _strAppts + "?  (Completed Appointments will not be moved to the Pinboard)";
			}
        }

        public enum EBreakDelConfirmationType
        {
            Delete, Break, Pinboard
        }

        /// <summary>
        /// Returns false when the rights check fails, items is null or empty, or the user answers
        /// No or presses Escape (Cancel). It also returns false when any exception is thrown; the
        /// message is written to the console and not rethrown. An enum value outside the three
        /// cases leaves confirm false.
        /// </summary>
        public static bool Launch(System.Collections.IList items, EBreakDelConfirmationType eFlavor)
        {
            bool result = false;
            
            try
            {
                bool confirm = false;
                switch (eFlavor)
                {
                    case EBreakDelConfirmationType.Delete:
                        confirm = Password.CheckRights(EPermission.DeleteAppointment);
                        break;
                    case EBreakDelConfirmationType.Break:
                        confirm = Password.CheckRights(EPermission.BreakAppointment);
                        break;
                    case EBreakDelConfirmationType.Pinboard:
                        confirm = Password.CheckRights(EPermission.EditAppointments);
                        break;
                }
				// The && chain short-circuits, so the form is only built once rights pass and
				// items holds at least one entry.
				if (confirm && items != null && items.Count > 0 && new BrkDelConfirmForm(eFlavor, items).ShowDialog() == DialogResult.OK)
				{
                    result = true;
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("There was a problem with the confirm appt dialog  :  " + ex.Message);
			}

            return result;
        }

        #region ISettingEngineAware Members
        //*
        //* ISettingEngineAware ("FLW support") pieces.
        //*
        public SettingsArray GetSaveSettings()
        {
            // The two flags are passed to AddFormInfo as they stand; the engine receives this
            // array to store the form's info.
            SettingsArray arySettings = new SettingsArray();
            arySettings.AddFormInfo(this, true, false);

            return arySettings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // Only the form info is applied; the info argument is not used.
            settings.ApplyFormInfo(this);
        }

        #endregion

        #region Event Handlers

        private void BrkDelConfirmForm_Load(object sender, EventArgs e)
        {
            //*
            //* Time to restore FLW.
            //*
            Rallato.SettingsEngine.SettingsEngine.ApplySettingFile(this, "ApptConfirm", ESettingFileType.User, "");
        }

        private void BrkDelConfirmForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //*
            //* Time to save FLW.
            //*
            if (DialogResult == DialogResult.OK)
            {
                // Saving only on OK means a No or Escape leaves the previously stored settings
                // untouched.
                Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile(this, "ApptConfirm", ESettingFileType.User, "");
            }
        }


        #endregion

        private void Yes_Click(object sender, EventArgs e)
        {
            // Yes has no DialogResult set in the designer, so this handler supplies the OK that
            // Launch tests for.
            DialogResult = DialogResult.OK;
            this.Close();
        }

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
        /// No returns Cancel and is the CancelButton, and Yes is the AcceptButton, so Enter runs
        /// Yes_Click. The list columns use the aspects DisplayName, ProviderId, OperatoryId,
        /// ApptDate (short date) and DisplayTime.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrkDelConfirmForm));
            this.lblDescriptText = new System.Windows.Forms.Label();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.picAttention = new System.Windows.Forms.PictureBox();
            this._olvSelectedAppts = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumnPatient = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnProv = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnOpId = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnDate = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnTime = new Rallato.Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.picAttention)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._olvSelectedAppts)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescriptText
            // 
            this.lblDescriptText.Location = new System.Drawing.Point(126, 12);
            this.lblDescriptText.Name = "lblDescriptText";
            this.lblDescriptText.Size = new System.Drawing.Size(416, 36);
            this.lblDescriptText.TabIndex = 0;
            this.lblDescriptText.Text = "DELETE the following # Appointment(s)?";
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNo.Location = new System.Drawing.Point(487, 264);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "&No";
            this.btnNo.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYes.Location = new System.Drawing.Point(397, 264);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "&Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.Yes_Click);
            // 
            // picAttention
            // 
            this.picAttention.Image = ((System.Drawing.Image)(resources.GetObject("picAttention.Image")));
            this.picAttention.Location = new System.Drawing.Point(12, 12);
            this.picAttention.Name = "picAttention";
            this.picAttention.Size = new System.Drawing.Size(96, 96);
            this.picAttention.TabIndex = 8;
            this.picAttention.TabStop = false;
            // 
            // _olvSelectedAppts
            // 
            this._olvSelectedAppts.AllColumns.Add(this.olvColumnPatient);
            this._olvSelectedAppts.AllColumns.Add(this.olvColumnProv);
            this._olvSelectedAppts.AllColumns.Add(this.olvColumnOpId);
            this._olvSelectedAppts.AllColumns.Add(this.olvColumnDate);
            this._olvSelectedAppts.AllColumns.Add(this.olvColumnTime);
            this._olvSelectedAppts.AllowColumnReorder = true;
            this._olvSelectedAppts.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this._olvSelectedAppts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._olvSelectedAppts.CellEditEnterChangesRows = true;
            this._olvSelectedAppts.CheckBoxes = false;
            this._olvSelectedAppts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnPatient,
            this.olvColumnProv,
            this.olvColumnOpId,
            this.olvColumnDate,
            this.olvColumnTime});
            this._olvSelectedAppts.FullRowSelect = false;
            this._olvSelectedAppts.GrandTotalTextDefault = null;
            this._olvSelectedAppts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._olvSelectedAppts.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._olvSelectedAppts.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._olvSelectedAppts.Location = new System.Drawing.Point(129, 51);
            this._olvSelectedAppts.MultiRowSelect = false;
            this._olvSelectedAppts.Name = "_olvSelectedAppts";
            this._olvSelectedAppts.ShowGroups = false;
            this._olvSelectedAppts.Size = new System.Drawing.Size(405, 196);
            this._olvSelectedAppts.SubTotalTextDefault = null;
            this._olvSelectedAppts.TabIndex = 1;
            this._olvSelectedAppts.TileSize = new System.Drawing.Size(0, 0);
            this._olvSelectedAppts.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._olvSelectedAppts.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._olvSelectedAppts.UseAlternatingBackColors = true;
            this._olvSelectedAppts.View = System.Windows.Forms.View.Details;
            // 
            // olvColumnPatient
            // 
            this.olvColumnPatient.AspectName = "DisplayName";
            this.olvColumnPatient.MinimumWidth = 3;
            this.olvColumnPatient.Text = "Patient";
            this.olvColumnPatient.Width = 160;
            // 
            // olvColumnProv
            // 
            this.olvColumnProv.AspectName = "ProviderId";
            this.olvColumnProv.MinimumWidth = 3;
            this.olvColumnProv.Text = "Provider";
            this.olvColumnProv.Width = 55;
            // 
            // olvColumnOpId
            // 
            this.olvColumnOpId.AspectName = "OperatoryId";
            this.olvColumnOpId.MinimumWidth = 3;
            this.olvColumnOpId.Text = "OpID";
            this.olvColumnOpId.Width = 45;
            // 
            // olvColumnDate
            // 
            this.olvColumnDate.AspectName = "ApptDate";
            this.olvColumnDate.AspectToStringFormat = "{0:d}";
            this.olvColumnDate.MinimumWidth = 3;
            this.olvColumnDate.Text = "Date";
            this.olvColumnDate.Width = 70;
            // 
            // olvColumnTime
            // 
            this.olvColumnTime.AspectName = "DisplayTime";
            this.olvColumnTime.AspectToStringFormat = "";
            this.olvColumnTime.MinimumWidth = 3;
            this.olvColumnTime.Text = "Time";
            this.olvColumnTime.Width = 65;
            // 
            // BrkDelConfirmForm
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(584, 302);
            this.ControlBox = false;
            this.Controls.Add(this._olvSelectedAppts);
            this.Controls.Add(this.picAttention);
            this.Controls.Add(this.lblDescriptText);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.MinimumSize = new System.Drawing.Size(600, 340);
            this.Name = "BrkDelConfirmForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calloway Practice Suite";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BrkDelConfirmForm_FormClosed);
            this.Load += new System.EventHandler(this.BrkDelConfirmForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picAttention)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._olvSelectedAppts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
