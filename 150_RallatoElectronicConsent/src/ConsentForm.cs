/*
 * Runs a modal dialog that creates or edits a consent form template: a name, rich text, and a flag
 * to leave procedure codes off the form. The static CreateConsent and EditConsent open the dialog
 * and return the record only if at least one save succeeded while it was open, otherwise null.
 * Saving does not close the dialog. Closing compares the current text and name against a snapshot
 * taken at load or at the last save, and offers to save. A template that already has signed
 * consents is never overwritten; a save adds a new version instead.
 */
namespace Rallato.ElectronicConsent
{
	using System;
	using System.Windows.Forms;

	using Infragistics.Win.Misc;
	using Rallato.Controls.Core.Text;

	public class ConsentForm : Form
	{
		/// <summary>
		/// RTF snapshot taken after loading and after each successful save; ConsentForm_Closing
		/// compares it with the editor to detect unsaved text.
		/// </summary>
		private string m_savedText;
		/// <summary>
		/// True until the first successful insert, which switches later saves to the edit path.
		/// </summary>
		private bool m_newForm;
		/// <summary>
		/// Set whenever the name box text changes, and cleared after load and after each save.
		/// </summary>
		private bool m_changed;
		/// <summary>
		/// Set by any successful SaveConsent and never cleared, so a later cancelled edit still
		/// returns the record saved earlier.
		/// </summary>
		private bool m_RecordSaved = false;
		/// <summary>
		/// Null for a new form until its first save; afterwards it holds the record most recently
		/// inserted or updated.
		/// </summary>
		private Rallato.PORep.Consents.ConsentFormRecord m_consentForm;

		private Rallato.Controls.Core.Text.RichTextEditor richTextEditor;
		private Infragistics.Win.Misc.UltraButton btnSave;
		private Infragistics.Win.Misc.UltraButton btnClose;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FormName;
		private System.Windows.Forms.CheckBox ExcludeProcCodesCheckBox;
		private System.ComponentModel.Container components = null;

		private ConsentForm()
		{
			InitializeComponent();
			this.m_newForm = true;
		}

		private ConsentForm(int ConsentId)
		{
			InitializeComponent();
			this.m_newForm = false;
			this.m_consentForm = new Rallato.PORep.Consents.ConsentFormRecord(ConsentId);
		}

		// Called when creating a new consent
		public static Rallato.PORep.Consents.ConsentFormRecord CreateConsent()
		{
			ConsentForm consentViewer = new ConsentForm();
			consentViewer.ShowDialog();

			// Returns the record as it stood after the last save in the dialog, not necessarily
			// after the first.
			if (consentViewer.m_RecordSaved)			
				return consentViewer.m_consentForm;
			
			return null;
		}

		// Called when editing an existing consent
		public static Rallato.PORep.Consents.ConsentFormRecord EditConsent(int ConsentId)
		{
			ConsentForm consentViewer = new ConsentForm(ConsentId);
			consentViewer.ShowDialog();

			if (consentViewer.m_RecordSaved)
				return consentViewer.m_consentForm;
			
			return null;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The Close button carries DialogResult.Cancel and is also the CancelButton, so Esc and
		/// Close both go through ConsentForm_Closing.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSave = new Infragistics.Win.Misc.UltraButton();
			this.btnClose = new Infragistics.Win.Misc.UltraButton();
			this.FormName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ExcludeProcCodesCheckBox = new System.Windows.Forms.CheckBox();
			this.richTextEditor = new Rallato.Controls.Core.Text.RichTextEditor();
			this.richTextEditor.AllowTextOnly(true);
			((System.ComponentModel.ISupportInitialize)(this.FormName)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(440, 416);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(528, 416);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			// 
			// FormName
			// 
			this.FormName.Location = new System.Drawing.Point(8, 8);
			this.FormName.MaxLength = 29;
			this.FormName.Name = "FormName";
			this.FormName.Size = new System.Drawing.Size(248, 21);
			this.FormName.TabIndex = 0;
			this.FormName.TextChanged += new System.EventHandler(this.FormName_TextChanged);
			// 
			// ExcludeProcCodesCheckBox
			// 
			this.ExcludeProcCodesCheckBox.AutoSize = true;
			this.ExcludeProcCodesCheckBox.Location = new System.Drawing.Point(13, 421);
			this.ExcludeProcCodesCheckBox.Name = "ExcludeProcCodesCheckBox";
			this.ExcludeProcCodesCheckBox.Size = new System.Drawing.Size(263, 17);
			this.ExcludeProcCodesCheckBox.TabIndex = 4;
			this.ExcludeProcCodesCheckBox.Text = "Do not include Procedure Codes on Consent Form";
			this.ExcludeProcCodesCheckBox.UseVisualStyleBackColor = true;
			// 
			// richTextEditor
			// 
			this.richTextEditor.LabelText = "&Note :";
			this.richTextEditor.Location = new System.Drawing.Point(8, 35);
			this.richTextEditor.MaxLength = 10000;
			this.richTextEditor.Name = "richTextEditor";
			this.richTextEditor.Size = new System.Drawing.Size(592, 373);
			this.richTextEditor.TabIndex = 1;
			// 
			// ConsentForm
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(610, 448);
			this.ControlBox = false;
			this.Controls.Add(this.ExcludeProcCodesCheckBox);
			this.Controls.Add(this.FormName);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.richTextEditor);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "ConsentForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Consent Form";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ConsentForm_Closing);
			this.Load += new System.EventHandler(this.ConsentForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.FormName)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Methods
		// Save a consent record
		private bool SaveConsent()
		{
			// Rejects the placeholder name that ConsentForm_Load puts in the box, as well as an
			// empty name.
			if (this.FormName.Text.CompareTo("<New Consent Form>") == 0 || this.FormName.Text.CompareTo("") == 0)
			{
				MessageBox.Show(this,"Please enter a name for this new consent form.","Consent",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.FormName.Focus();
				return false;
			}
            if (this.m_newForm)
            {
                int maxVersion = 0;
                // Loads every stored version with this name. An active one blocks the save.
                // Otherwise the new record continues the numbering: with inactive versions 1 and
                // 2, maxVersion becomes 2 and the new record is version 3.
                Rallato.Persist.EntityCollection<Rallato.PORep.Consents.ConsentFormRecord> checkForm = Rallato.PORep.Consents.ConsentFormRecord.LoadFormByName(this.FormName.Text);
                if (checkForm.Count != 0)
                {
                    // find if an active form exists
                    foreach (Rallato.PORep.Consents.ConsentFormRecord cForm in checkForm)
                    {
                        if (cForm.Active)
                        {
                            String msg = "The consent form <" + this.FormName.Text + "> already exists";
                            MessageBox.Show(this, msg, "Consent", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.FormName.Focus();
                            return false;
                        }
                        if (maxVersion < cForm.Version)
                            maxVersion = cForm.Version;
                    }
                }

                m_consentForm = new Rallato.PORep.Consents.ConsentFormRecord();
                m_consentForm.Active = true;
                m_consentForm.Version = maxVersion + 1;
                m_consentForm.Name = this.FormName.Text;
                m_consentForm.Text = richTextEditor.Rtf;
                m_consentForm.ExcludeProcCode = this.ExcludeProcCodesCheckBox.Checked;
				m_consentForm.ConsentType = Rallato.Common.Progress.EConsentType.TreatmentCaseConsent;
                m_consentForm.Insert();
                // Later saves in this dialog edit the form just inserted, as when editing it.
                this.m_newForm = false;
                this.FormName.ReadOnly = true;
            }
            else
            {
                // If any signed consent points at this template, its text must stay as signed. The
                // current row is deactivated, and the same object is then inserted with the
                // version raised by one, e.g. version 2 becomes inactive and version 3 is active.
                if (Rallato.PORep.Consents.SignedConsentRecord.LoadAllByForm(m_consentForm.ConsentFormId).Count > 0)
                {
                    m_consentForm.Active = false;
                    ((Rallato.Persist.Persistent)m_consentForm).Update();

                    m_consentForm.Active = true;
                    m_consentForm.Version = m_consentForm.Version + 1;
                    m_consentForm.Name = this.FormName.Text;
                    m_consentForm.Text = richTextEditor.Rtf;
                    m_consentForm.ExcludeProcCode = this.ExcludeProcCodesCheckBox.Checked;
					m_consentForm.ConsentType = Rallato.Common.Progress.EConsentType.TreatmentCaseConsent;

                    m_consentForm.Insert();
                }
                else
                {
                    // With no signatures, the row is changed in place. Name is not copied back;
                    // the name box is read-only while editing.
                    m_consentForm.Text = this.richTextEditor.Rtf;
                    m_consentForm.ExcludeProcCode = this.ExcludeProcCodesCheckBox.Checked;
                    m_consentForm.Update();
                }
            }
			// Refreshing the snapshot and clearing m_changed stops the closing prompt from asking
			// again about text that was just saved.
			this.m_savedText = this.richTextEditor.Rtf;
            this.m_changed = false;
			this.m_RecordSaved = true;
			return true;
		}

		#endregion

		#region Event Handlers
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveConsent();
		}

		/// <summary>
		/// Also fires when ConsentForm_Load fills the name, which is why Load clears m_changed
		/// afterwards.
		/// </summary>
		private void FormName_TextChanged(object sender, System.EventArgs e)
		{
			this.m_changed = true;
		}

		private void ConsentForm_Load(object sender, System.EventArgs e)
		{
			if(!this.DesignMode)
			{
				if (m_newForm)
				{
					this.FormName.Text = "<New Consent Form>";
					this.richTextEditor.Text = "Enter the consent form text here";
					this.richTextEditor.Focus();
					// Keeps the record null so SaveConsent creates one on the first save.
					m_consentForm = null;
				}
				else
				{
					// Display the data
					if (m_consentForm != null)
					{
						// A record with no name leaves the box empty and editable and loads none
						// of its text.
						if (m_consentForm.Name != null)
						{
							this.FormName.Text = m_consentForm.Name;
							this.FormName.ReadOnly = true;
							this.FormName.TabStop = false;
							this.richTextEditor.Rtf = m_consentForm.Text;
							this.ExcludeProcCodesCheckBox.Checked = m_consentForm.ExcludeProcCode;
						}
					}
				}
				// The snapshot is read back from the editor after it was filled, so it matches
				// what the editor returns later when nothing has been edited.
				this.m_savedText = this.richTextEditor.Rtf;
				// Setting FormName.Text above raised TextChanged; clearing the flag here stops an
				// untouched form from counting as changed.
				this.m_changed = false;
			}
		}

		private void ConsentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if ((this.m_savedText != this.richTextEditor.Rtf) || (this.m_changed))
            {
                string noteText = "The selected consent form has been changed, do you wish to save your changes";
                // No closes without saving. Yes with a failed save, such as an empty name, cancels
                // the close so the user can correct it.
                if (MessageBox.Show(noteText, "Consent", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Save the Consent
                    if (!this.SaveConsent())
                        e.Cancel = true;
                }
            }
		}


		private void SpellChecker1_Click(object sender, System.EventArgs e)
		{
			SpellCheckerFuncs.CheckControlText(this.Handle, this.richTextEditor.Handle);
		}

		private void SpellChecker1_MouseHover(object sender, System.EventArgs e)
		{
			SpellCheckerFuncs.SetBtnToolTip(this.richTextEditor);
		}
		#endregion

	}
}
