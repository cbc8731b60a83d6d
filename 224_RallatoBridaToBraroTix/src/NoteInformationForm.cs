/*
 * Lets the user review and edit the note text carried by an imported update record, and choose
 * where the note should be added or that it should not be added. The constructor loads any
 * existing note and preselects the destination from the given flavor. InsertDate_Click splices the
 * current date into the text at the caret, within the length limit. OK and Cancel only set
 * DialogResult, which closes the modal form. The caller then calls GetDialogChanges to copy the
 * text back into the record and learn the chosen destination.
 */
using System;
using Rallato.POAssist;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Summary description for NoteInformationForm.
	/// </summary>
	public class NoteInformationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button insertDateButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox noteComboBox;
		private System.Windows.Forms.GroupBox noteGroupBox;
		private System.Windows.Forms.TextBox noteTextbox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button applyButton;

		/// <summary>
		/// Limit shared by the text box's MaxLength and the date insertion, which must trim its tag
		/// itself because assigning Text in code is not held to MaxLength.
		/// </summary>
		private const int MAX_NOTE_LENGTH = 1000;

		private System.ComponentModel.Container components = null;

		public NoteInformationForm( WebupdateRecord updateRec, 
									ENoteRecFlavor eFlavor )
		{
			InitializeComponent();
			
			if( ( updateRec.NoteText != null ) && 
				( updateRec.NoteText.Length > 0 ) )
			{	
				//if a note already exists on the record, show it to the users
				//here, and place the caret at the end, in case they want to edit it
				noteTextbox.Text = updateRec.NoteText;
				noteTextbox.Select( noteTextbox.Text.Length, 0 );
			}

			// The order of these items is the mapping used both by the switch below and by
			// GetDialogChanges; reordering them changes which flavor each index means.
			noteComboBox.Items.Add( "Patient Note" );
			noteComboBox.Items.Add( "Guarantor/Account Note" );
			noteComboBox.Items.Add( "Clinical Note" );		//clinical note
			noteComboBox.Items.Add( "Do Not Add" );

			noteTextbox.MaxLength = MAX_NOTE_LENGTH;

			switch( eFlavor )
			{
				case ENoteRecFlavor.Patient:
					noteComboBox.SelectedIndex = 0;
				break;

				case ENoteRecFlavor.Guarantor:
					noteComboBox.SelectedIndex = 1;
				break;

				case ENoteRecFlavor.Clinical:
					noteComboBox.SelectedIndex = 2;
				break;

                case ENoteRecFlavor.Undefined:
                    noteComboBox.SelectedIndex = 3;
                    break;

				// Any flavor not listed falls back to Do Not Add, the same as Undefined.
				default:
					noteComboBox.SelectedIndex = 3;
				break;
			}
		}


		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			 
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( NoteInformationForm ) );
			this.insertDateButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.noteComboBox = new System.Windows.Forms.ComboBox();
			this.noteGroupBox = new System.Windows.Forms.GroupBox();
			this.noteTextbox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.applyButton = new System.Windows.Forms.Button();
			this.noteGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// insertDateButton
			// 
			this.insertDateButton.Location = new System.Drawing.Point( 128, 288 );
			this.insertDateButton.Name = "insertDateButton";
			this.insertDateButton.Size = new System.Drawing.Size( 88, 23 );
			this.insertDateButton.TabIndex = 7;
			this.insertDateButton.Text = "Insert Date&line";
			this.insertDateButton.Click += new System.EventHandler( this.InsertDate_Click );
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point( 8, 272 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 100, 16 );
			this.label1.TabIndex = 3;
			this.label1.Text = "Add No&te to";
			// 
			// noteComboBox
			// 
			this.noteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.noteComboBox.Location = new System.Drawing.Point( 8, 288 );
			this.noteComboBox.Name = "noteComboBox";
			this.noteComboBox.Size = new System.Drawing.Size( 112, 21 );
			this.noteComboBox.TabIndex = 4;
			// 
			// noteGroupBox
			// 
			this.noteGroupBox.Controls.Add( this.noteTextbox );
			this.noteGroupBox.Location = new System.Drawing.Point( 8, 8 );
			this.noteGroupBox.Name = "noteGroupBox";
			this.noteGroupBox.Size = new System.Drawing.Size( 408, 264 );
			this.noteGroupBox.TabIndex = 2;
			this.noteGroupBox.TabStop = false;
			this.noteGroupBox.Text = "&Note";
			// 
			// noteTextbox
			// 
			this.noteTextbox.Location = new System.Drawing.Point( 8, 24 );
			this.noteTextbox.MaxLength = MAX_NOTE_LENGTH;
			this.noteTextbox.Multiline = true;
			this.noteTextbox.Name = "noteTextbox";
			this.noteTextbox.Size = new System.Drawing.Size( 392, 224 );
			this.noteTextbox.TabIndex = 0;
			this.noteTextbox.Text = "";
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point( 336, 288 );
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler( this.CancelButton_Click );
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point( 256, 288 );
			this.applyButton.Name = "applyButton";
			this.applyButton.TabIndex = 0;
			this.applyButton.Text = "OK";
			this.applyButton.Click += new System.EventHandler( this.ApplyButton_Click );
			// 
			// NoteInformationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 426, 320 );
			this.Controls.Add( this.applyButton );
			this.Controls.Add( this.cancelButton );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.noteComboBox );
			this.Controls.Add( this.noteGroupBox );
			this.Controls.Add( this.insertDateButton );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NoteInformationForm";
			this.Text = "WebSync - Import Information Changes";
			this.noteGroupBox.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		private void InsertDate_Click(object sender, System.EventArgs e)
		{
			string text = noteTextbox.Text;
			int startPoint = noteTextbox.SelectionStart;
			// Text is split at the caret; any selected text stays in the high part, so the tag is
			// inserted before the selection rather than replacing it.
			string loPart = text.Substring( 0, startPoint );
			string hiPart = text.Substring( startPoint );
			
			string daytag = System.DateTime.Today.ToString( "- ddd - MMM dd, yyyy -" );
			
			// Only the tag is trimmed, never the existing text. Example: 990 characters of text
			// and a 22-character tag total 1012, so allowance is 10 and only the first 10 tag
			// characters go in; at 1000 characters nothing is inserted.
			if( ( loPart.Length + daytag.Length + hiPart.Length ) > MAX_NOTE_LENGTH )
			{
				int allowance = MAX_NOTE_LENGTH - ( loPart.Length + hiPart.Length );

				if( allowance > 0 )
				{
					daytag = daytag.Substring( 0, allowance );
				}
				else
				{	
					daytag = string.Empty; //if we cannot afford any room, then just pass it back up (our tag was lost)
				}
			}
						
			text = loPart + daytag + hiPart;
			noteTextbox.Text = text;
			// Caret moves to just after the inserted tag, using its trimmed length.
			noteTextbox.Select( ( startPoint+daytag.Length ), 0 );
			noteTextbox.Focus();
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
            DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			// Reports Abort, not Cancel, to the caller.
			DialogResult = DialogResult.Abort;
		}

		public bool GetDialogChanges( WebupdateRecord updateRec,
                                      out ENoteRecFlavor eNoteFlavor )
        {
            bool changes = false;

            // A record with a null note and an empty box counts as a change, since null differs
            // from the empty string, and the record's note becomes empty.
            if( updateRec.NoteText != noteTextbox.Text )
            {
                updateRec.NoteText = noteTextbox.Text;
                changes = true;
            }

			// Indexes 0 to 2 mirror the item order built in the constructor; Do Not Add and no
			// selection (-1) both map to Undefined.
			switch( noteComboBox.SelectedIndex )
			{
				case 0:
					eNoteFlavor = ENoteRecFlavor.Patient;
				break;

				case 1:
					eNoteFlavor = ENoteRecFlavor.Guarantor;
				break;

				case 2:
					eNoteFlavor = ENoteRecFlavor.Clinical;
				break;

				default:
					eNoteFlavor = ENoteRecFlavor.Undefined;
				break;
			}

            return changes;

		}
	}
}
