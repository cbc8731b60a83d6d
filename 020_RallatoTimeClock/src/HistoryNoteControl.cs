/*
 * Modal dialog for viewing and editing the note of one TimeClockAttachmentRecord. Launch builds
 * the form, binds the record and shows it at the given screen point. Binding copies the note into
 * the editor and sizes the form to fit the text; Close writes an edited note back into the record
 * with a note type chosen from the new text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.PORep.TimeClock;

namespace Rallato.TimeClock
{
	public class HistoryNoteControl : System.Windows.Forms.Form
	{
		#region Data Members

        #region Private

        private Rallato.PORep.TimeClock.TimeClockAttachmentRecord _attachment; 
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button button1;
        private bool _setInitalSelection = true;
        #endregion

		#endregion

		#region Properties

		#region Private
        private Rallato.Controls.Core.Text.RichTextEditor _noteTextBox; 
        /// <summary>
        /// Private, so instances come only from Launch; the form stays disabled until Launch
        /// enables it.
        /// </summary>
        private HistoryNoteControl()
		{
			// This call is required by the Windows Form Designer.
			this.InitializeComponent();
			this.Enabled = false;
		} 
		#endregion

		#region Public
		public static void Launch( TimeClockAttachmentRecord attachmentRecord, Point Location)
		{
			HistoryNoteControl _this = new HistoryNoteControl();
			_this.Enabled = true;
			_this.DataSource = attachmentRecord;
			// Takes effect because StartPosition is Manual.
			_this.Location = Location;
			_this.ShowDialog();
		}
		private TimeClockAttachmentRecord DataSource
		{
			get
			{
				return _attachment;
			}
			set
			{
                // Changes to a previously bound record are written back before the new one
                // replaces it.
                if (_attachment != null)
                    this.ApplyChanges();
				_attachment = value;
				if ( _attachment != null )
				{
					this._noteTextBox.Text = _attachment.Note;
				}	
				else
				{
                    _noteTextBox.Text = String.Empty;
				}
                this.AutoSizeControl();
			}
		}
		
		private void AutoSizeControl()
		{

            int width = 170;
            int height = 170;
			if ( this._noteTextBox.Text != "")
			{
				string[] lines = this._noteTextBox.Lines;
				int linecount = lines.Length;
				int longestline = 0;
				int longestlinenum = 0;
				// Walks the lines from last to first and stops at the first line longer than 90
				// characters, since any such line hits the width cap.
				while (linecount-- > 0)
				{
					if ( longestline < lines[linecount].Length)
					{
						longestlinenum = linecount;
						longestline = lines[linecount].Length;
					}
					if ( lines[linecount].Length > 90)
					{
						break;
					}
				}
				string str = lines[longestlinenum];
				if (str.Length > 90) str = str.Substring( 0, 90);
				System.Drawing.SizeF esf = this._noteTextBox.CreateGraphics().MeasureString( str+"W", this._noteTextBox.Font);
				width = esf.ToSize().Width+ 1;
				linecount = lines.Length;
				if ( linecount > 20) linecount = 20;
				height = (esf.ToSize().Height * linecount) + 35;
			}
			if (width < 170) width = 170;
			if (height < 170) height = 170;
			this.Height = height;
			this.Width = width;
		}

		private void ApplyChanges()
		{
			// Skips the write when the texts differ only in trailing whitespace.
			if (( _attachment.Note.TrimEnd(null) != this._noteTextBox.Text.TrimEnd(null) )
				&& (_attachment.Note != this._noteTextBox.Text ))
			{
				ETimeClockNoteType nType = _attachment.NoteType;
				// A blank note becomes Undefined; a note whose type was already set becomes
				// UserAdded, and an Undefined note keeps Undefined.
				if ( this._noteTextBox.Text.Trim().Length == 0 )
				{
					nType = ETimeClockNoteType.Undefined;
				}
				else if ( nType != ETimeClockNoteType.Undefined)
				{
                    nType = ETimeClockNoteType.UserAdded;
				}
				_attachment.SetNoteText( this._noteTextBox.Text, nType);
			}
		}

		#endregion

		#endregion

		#region Event Handlers

		#region Private
		private void Clear_Click(object sender, EventArgs e)
		{
			this._noteTextBox.Text = String.Empty;
		}

		private void Close_Click(object sender, System.EventArgs e)
		{
			this.ApplyChanges();
			this.Close();
		}
        /// <summary>
        /// Only on first activation, focuses the note and puts the caret at the start without a
        /// selection.
        /// </summary>
        private void HistoryNoteControl_Activated(object sender, EventArgs e)
        {
            if (_setInitalSelection)
            {
                this._setInitalSelection = false;
				this._noteTextBox.Focus();
				this._noteTextBox.SelectionStart = 0;
				this._noteTextBox.SelectionLength = 0;
            }
        }
		#endregion

		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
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
			this.clearButton = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this._noteTextBox = new Rallato.Controls.Core.Text.RichTextEditor();
			this.SuspendLayout();
			//
			// clearButton
			//
			this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.clearButton.BackColor = System.Drawing.SystemColors.Control;
			this.clearButton.Location = new System.Drawing.Point(57, 171);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new System.Drawing.Size(46, 22);
			this.clearButton.TabIndex = 19;
			this.clearButton.Text = "&Clear";
			this.clearButton.UseVisualStyleBackColor = false;
			this.clearButton.Click += new System.EventHandler(this.Clear_Click);
			//
			// button1
			//
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.Location = new System.Drawing.Point(109, 171);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(46, 22);
			this.button1.TabIndex = 20;
			this.button1.Text = "Close";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.Close_Click);
			//
			// _noteTextBox
			//
			this._noteTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._noteTextBox.LabelText = "&Note :";
			this._noteTextBox.Location = new System.Drawing.Point(-2, -1);
			this._noteTextBox.Name = "_noteTextBox";
			this._noteTextBox.Size = new System.Drawing.Size(162, 171);
			this._noteTextBox.TabIndex = 21;
			//
			// HistoryNoteControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(162, 194);
			this.ControlBox = false;
			this.Controls.Add(this._noteTextBox);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.clearButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HistoryNoteControl";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Activated += new EventHandler(this.HistoryNoteControl_Activated);
			this.ResumeLayout(false);
		}
		#endregion		
		#endregion
	}
}
