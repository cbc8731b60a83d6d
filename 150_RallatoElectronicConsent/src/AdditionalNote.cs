/*
 * Shows a modal dialog for editing a free-text note. The static Show method builds the form, loads
 * the caller's text into the editor, and runs it over the parent window. It writes the edited text
 * back through the ref parameter only when the dialog returns OK. When the dialog opens, the caret
 * is placed at the start of the note, and the OK handler turns a note that holds only whitespace
 * into an empty one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Core.Text;
using Infragistics.Win.Misc;

namespace Rallato.ElectronicConsent
{
	/// <summary>
	/// Summary description for AdditionalNote.
	/// </summary>
	public class AdditionalNote : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraButton FormCancelButton;
		private Rallato.Controls.Core.Text.RichTextEditor NoteBox;

		private AdditionalNote()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            NoteBox.AllowTextOnly(true);
        }

		/// <summary>
		/// Shows the Additional Note Text Entry Window
		/// </summary>
		/// <param name="Parent">
		/// Parent window
		/// </param>
		/// <param name="NoteText">
		/// Existing Note Text
		/// </param>
		/// <returns>
		/// DialogResult
		/// </returns>
		public static DialogResult Show(Form Parent, ref string NoteText)
		{
			AdditionalNote Dialog = new AdditionalNote();
			Dialog.NoteBox.Text = NoteText;
			DialogResult Result = Dialog.ShowDialog(Parent);
			// Cancel, Escape or closing the window leaves NoteText as it was passed in.
			if (Result == DialogResult.OK)
			{
				NoteText = Dialog.NoteBox.Text;
			}
			return Result;
		}

		#region Form Node Entry

		/// <summary>
		/// Handles Form Shown Event
		/// </summary>
		/// <param name="sender">Object which raised event</param>
		/// <param name="e">Event object</param>
		private void AdditionalNote_Shown(object sender, EventArgs e)
		{
			// Show beginning of additional note
			NoteBox.SelectionStart = 0;
			// A zero-length selection at position 0 puts the caret at the start with no text
			// highlighted.
			NoteBox.SelectionLength = 0;
		}

		/// <summary>
		/// Handles OK Button Click Event
		/// </summary>
		/// <param name="sender">Object which raised event</param>
		/// <param name="e">Event object</param>
		private void FormOKButton_Click(object sender, System.EventArgs e)
		{
			// For example, "   " trims to length 0 and is stored as an empty string.
			if (NoteBox.Text.Trim().Length == 0)
			{
				NoteBox.Text = String.Empty;
			}
		}

		#endregion


        #region SpellCheckerFucntions

        private void SpellCheckerBtn_Click(object sender, EventArgs e)
        {
            SpellCheckerFuncs.CheckControlText(this.Handle, NoteBox.Handle);
        }
        #endregion SpellChecker
		#region Component Designer generated code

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

		#endregion

        /// <summary>
        /// Enter and the OK button close the dialog with OK through AcceptButton, and Escape maps
        /// to Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.FormCancelButton = new Infragistics.Win.Misc.UltraButton();
            this.NoteBox = new Rallato.Controls.Core.Text.RichTextEditor();
			Infragistics.Win.Misc.UltraButton FormOKButton = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // NoteBox
            // 
            this.NoteBox.LabelText = "&Note :";
            this.NoteBox.Location = new System.Drawing.Point(12, 12);
            this.NoteBox.Name = "NoteBox";
            this.NoteBox.Size = new System.Drawing.Size(670, 342);
            this.NoteBox.TabIndex = 4;
            // 
            // FormOKButton
            // 
            FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            FormOKButton.Location = new System.Drawing.Point(526, 362);
            FormOKButton.Name = "FormOKButton";
            FormOKButton.Size = new System.Drawing.Size(75, 23);
            FormOKButton.TabIndex = 1;
            FormOKButton.Text = "OK";
            FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.FormCancelButton.Location = new System.Drawing.Point(607, 362);
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.Size = new System.Drawing.Size(75, 23);
            this.FormCancelButton.TabIndex = 2;
            this.FormCancelButton.Text = "Cancel";
            // 
            // AdditionalNote
            // 
            this.AcceptButton = FormOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.ClientSize = new System.Drawing.Size(694, 390);
            this.Controls.Add(this.NoteBox);
            this.Controls.Add(FormOKButton);
            this.Controls.Add(this.FormCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdditionalNote";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Additional Notes";
            this.Shown += new System.EventHandler(this.AdditionalNote_Shown);
            this.ResumeLayout(false);
        }
    }
}
