/*
 * Provides a fixed dialog for creating or editing a custom billing statement note, made of a short
 * description and a rich-text body. The constructor records the note id, the original values and
 * the existing descriptions, and Load fills the editors. On OK the dialog validates, then either
 * writes a new definition and note pair or updates only the changed parts of an existing note, in
 * one database transaction. It closes with DialogResult.OK only when validation and the save
 * succeed; callers then read Description, NoteText and DescriptionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.Persist.Core;
using Rallato.PORep.Misc;


namespace Rallato.Controls.Office.Forms
{
  /// <summary>
  /// Description: provides ardHOC behavior for editing a custom Statement Note
  /// </summary>
  public partial class EditStatementNote : System.Windows.Forms.Form
  {
    #region public
    public bool DescriptionChanged 
    { 
      get; 
      private set; 
    }

    public EditStatementNote(int NoteDefId, string Description, string NoteText, List<string> AllDescriptions)
    {
      InitializeComponent();

      _noteDefId = NoteDefId;
      _isNewStatementNote = false;
      // A NoteDefId of 0 marks a new note, which OK inserts instead of updating.
      if (_noteDefId == 0)
      {
        _isNewStatementNote = true;
      }
      _origionalDescription = Description;
      _origionalNoteText = NoteText;
      _allDescriptions = new List<string>();
      // The descriptions are copied into a private list, so later changes to the caller's list do
      // not affect validation.
      foreach (string Desc in AllDescriptions)
      {
        _allDescriptions.Add(Desc);
      }

      DescriptionChanged = false;
    }
    #endregion // public

    #region private
    private string _origionalDescription;
    private string _origionalNoteText;
    private int _noteDefId;
    private List<string> _allDescriptions;
    private bool _isNewStatementNote;

    private void EditStatementNote_Load(object sender, EventArgs e)
    {
      textBoxDescription.Text = _origionalDescription;
      richTextNote.Text = _origionalNoteText;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      bool Error = false;

      if (VerifyData())
      {
        if (_isNewStatementNote)
        {
          Error = AddNewNote();
        }
        else
        {
          // Both save helpers return true on failure, not on success. A failure leaves the dialog
          // open with the entered text so the user can try again.
          Error = SaveChanges();
        }
        if (!Error)
        {
          DialogResult = System.Windows.Forms.DialogResult.OK;
          Close();
        }
      }
    }

    private bool VerifyData()
    {
      bool Valid = true;

      foreach (string Desc in _allDescriptions)
      {
        // A description counts as a duplicate when it matches an existing one and differs from the
        // note's own original, so an unchanged name passes. The comparison is case-sensitive:
        // "Late" clashes with "Late" but not with "late".
        if (string.Compare(Desc, textBoxDescription.Text) == 0 && string.Compare(_origionalDescription, textBoxDescription.Text) != 0)
        {
          Valid = false;
        }
      }

      if (!Valid)
      {
        MessageBox.Show("A Custom Billing Statement Note with the same description already exists.  Please enter a unique Description.", "Custom Notes");
        textBoxDescription.SelectAll();
        textBoxDescription.Focus();
      }

      if (Valid)
      {
        // Both empty checks run, so two messages can appear, and focus then ends on the note
        // editor.
        if (textBoxDescription.Text.Length < 1)
        {
          Valid = false;
          MessageBox.Show("Invalid Description.", "Custom Notes");
          textBoxDescription.SelectAll();
          textBoxDescription.Focus();
        }
        if (richTextNote.Text.Length < 1)
        {
          Valid = false;
          MessageBox.Show("A Note Must Be Entered.", "Custom Notes");
          richTextNote.SelectAll();
          richTextNote.Focus();
        }
      }

      return Valid;
    }

    private bool AddNewNote()
    {
      bool Error = false;

      DefBillingStatmentNoteRecord NewRec = new DefBillingStatmentNoteRecord((byte)_noteDefId);
      NewRec.Description = textBoxDescription.Text;

      Connection Conn = null;
      Conn = (new Manager().CreateConnection() as Connection);
      Conn.Open();
      Conn.BeginTransaction();

      if (!NewRec.Insert(Conn))
      {
        Error = true;
        MessageBox.Show("Unable to Save Changes", "Custom Notes", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      if (!Error)
      {
        // The note row is linked to its definition through the DefId read from NewRec after that
        // record's insert.
        BillingStatementNoteRec NewNoteRec = new BillingStatementNoteRec(_noteDefId);
        NewNoteRec.Noteid = (int)NewRec.DefId;
        NewNoteRec.Notetext = richTextNote.Text;
        if (!NewNoteRec.Insert(Conn))
        {
          Error = true;
          MessageBox.Show("Unable to Save Changes", "Custom Notes", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }

      if (Conn != null)
      {
        if (!Error)
        {
          // Committing only when both inserts succeeded keeps a definition from being saved
          // without its note text.
          Conn.Commit();
        }
        else
        {
          Conn.Rollback();
        }
        Conn.Close();
      }

      return Error;
    }

    public string Description { get { return textBoxDescription.Text; } }
    public string NoteText { get { return richTextNote.Text; } }

    private bool SaveChanges()
    {
      bool Error = false;

      // Double check that something's changed before you do anything.
      DescriptionChanged = string.Compare(_origionalDescription, textBoxDescription.Text) != 0;
      // When nothing changed, no connection is opened and nothing is written. The method still
      // reports success, so the dialog closes with OK.
      bool TextChanged = string.Compare(_origionalNoteText, richTextNote.Text) != 0;

      Connection Conn = null;
      if (DescriptionChanged || TextChanged)
      {
        Conn = (new Manager().CreateConnection() as Connection);
        Conn.Open();
        Conn.BeginTransaction();
      }
      if (DescriptionChanged)
      {
        DefBillingStatmentNoteRecord ModifyRec = new DefBillingStatmentNoteRecord((byte)_noteDefId);
        ModifyRec.Description = textBoxDescription.Text;
        if (!ModifyRec.Update(Conn))
        {
          Error = true;
          MessageBox.Show("Unable to Save Changes", "Custom Notes", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
      if (!Error)
      {
        // The text update is skipped once the description update has failed, and the rollback then
        // discards any partial work.
        if (TextChanged)
        {
          BillingStatementNoteRec Rec = new BillingStatementNoteRec(_noteDefId);
          Rec.Notetext = richTextNote.Text;
          if (!Rec.Update(Conn))
          {
            Error = true;
            MessageBox.Show("Unable to Save Changes", "Custom Notes", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        }
      }

      if (Conn != null)
      {
        if (!Error)
        {
          Conn.Commit();
        }
        else
        {
          Conn.Rollback();
        }
        Conn.Close();
      }

      return Error;
    }
    #endregion // private
  }
}
