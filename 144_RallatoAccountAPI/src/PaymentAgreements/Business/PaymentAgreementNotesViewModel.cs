/*
 * Holds one guarantor's payment agreement notes, loaded through the "PmtAgreementNote" filter and
 * kept newest first. It also tracks the selected note, at most one unsaved new note, and the
 * selected note's last-saved text, which is the baseline for spotting edits. A new note stays in
 * memory until SaveNote inserts it. For a stored note, SaveDate moves the date by deleting the
 * record and inserting it again. SaveNote, SaveDate, DeleteNote and CopyAllNotes use the note list
 * without a null check, so LoadNotesForGuar must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep;
using Rallato.Persist;
using Rallato.Shared.Nondb;

namespace Rallato.AccountAPI.PaymentAgreements.Business
{
    class PaymentAgreementNotesViewModel : IPaymentAgreementNotes
    {
        private EntityCollection<PaymentAgreementNotesRecord> _notes;
        /// <summary>
        /// Text of the selected note as it was loaded or last saved; the editor's text is compared
        /// against it to detect unsaved edits.
        /// </summary>
        private string _originalText = string.Empty;
        private int _guarantorID;
        /// <summary>
        /// The unsaved note made by CreateNewNote; it is cleared once SaveNote inserts it, or when
        /// a note dated today is deleted.
        /// </summary>
        private PaymentAgreementNotesRecord _newNote;
        private PaymentAgreementNotesRecord _curNote;
        /// <summary>
        /// True while a note dated today exists or is pending; the control uses it to allow only
        /// one new note per day.
        /// </summary>
        private bool _noteForToday;

        public List<PaymentAgreementNotesRecord> GetListofNotes()
        {
            // Adds the current note if it is missing, so a pending new note appears in the
            // returned list.
            if (_notes != null && _curNote != null && !_notes.Contains(_curNote))
            {
                _notes.Add(_curNote);
            }
            return _notes;
        }

        public PaymentAgreementNotesRecord NewNote
        {
            get { return _newNote; }
        }

        public string OriginalText
        {
            get { return _originalText; }
        }

        public bool HasNewNote()
        {
            return _newNote != null;
        }

        public bool HasNoteChanged(string noteText)
        {
            return !_originalText.Equals(noteText);
        }
        
        public bool HasNoteForToday
        {
            get { return _noteForToday; }
        }

        /// <summary>
        /// A null selection resets the baseline to empty, so an empty editor then counts as
        /// unchanged.
        /// </summary>
        public PaymentAgreementNotesRecord ChangeSelection(PaymentAgreementNotesRecord targetNote)
        {
            _curNote = targetNote;
            if (targetNote == null)
                _originalText = string.Empty;
            else
                _originalText = targetNote.Notetext;
            return _curNote;
        }

        /// <summary>
        /// Reuses a pending new note instead of making a second one, resetting its date to today
        /// and clearing its text.
        /// </summary>
        public PaymentAgreementNotesRecord CreateNewNote()
        {
            if (_newNote == null)
                _newNote = new PaymentAgreementNotesRecord();
            _newNote.Notedate = DateTime.Today;
            _newNote.Notetext = string.Empty;
            _curNote = _newNote;
            _noteForToday = true;
            return _newNote;
        }

        public void LoadNotesForGuar(int guarantorID)
        {
            _notes =
                EntityCollection<PaymentAgreementNotesRecord>.LoadByFilter("PmtAgreementNote",
                    new object[] {guarantorID});

            // Sorts newest first before scanning, so that the control can show the list in this
            // order.
            SortList(true);

            foreach (var p in _notes)
            {
                if (p.Notedate != DateTime.Today) continue;
                _noteForToday = true;
                break;
            }
            _guarantorID = guarantorID;
        }

        /// <summary>
        /// Reference equality with the pending new note decides the action: that note is inserted
        /// under the loaded guarantor's ID, and any other note is updated.
        /// </summary>
        public bool SaveNote(string changeNoteTo)
        {
            var retVal = false;
            if (_curNote == _newNote)
            { //insert into new note
                _newNote.Notetext = changeNoteTo;
                _newNote.Notetype = 32;
                _newNote.Noteid = _guarantorID;
                retVal = _newNote.Insert();
                _curNote = _newNote;
                // Clearing the pending note means that later saves of the same note take the
                // update path.
                _newNote = null;
            }
            else
            { //update the existing note
                _curNote.Notetext = changeNoteTo;
                retVal = _curNote.Update();
            }
            if (!_notes.Contains(_curNote))
            {
                _notes.Add(_curNote);
            }
            // Moving the baseline to the saved text makes HasNoteChanged false until the next
            // edit.
            _originalText = changeNoteTo;
            return retVal;
        }

        /// <summary>
        /// A pending new note only has its date changed in memory. A stored note is removed,
        /// deleted, re-dated and inserted again, and the list is then re-sorted by date.
        /// </summary>
        public void SaveDate(DateTime date)
        {
            if (_curNote == _newNote)
            { 
                _curNote.Notedate = date;
            }
            else
            {
                _notes.Remove(_curNote);
                DeleteNote(_curNote);

                _curNote.Notedate = date;
                _curNote.Insert();

                _notes.Add(_curNote);
                SortList(true);
            }

            // Recomputed after the move, since the note may have moved onto today or away from it.
            _noteForToday = _curNote.Notedate == DateTime.Today;
        }

        public void DeleteNote(PaymentAgreementNotesRecord targetNote)
        {
            // Deleting today's note frees the day, so a new note can be created again.
            if (targetNote.Notedate == DateTime.Today)
            {
                _newNote = null;
                _noteForToday = false;
            }

            // A failed delete is only written to the console, and the note is still removed from
            // the list below.
            if (_curNote != null && !_curNote.Delete())
                Console.WriteLine("[E]Unable to detele payment agreement note record.");

            if (_notes.Contains(targetNote))
                _notes.Remove(targetNote);
        }

        public string CopyNote(string copyText)
        {
            string result = copyText;
            // Null or empty text is not sent to the clipboard, because Clipboard.SetText rejects
            // it.
            if (!string.IsNullOrEmpty(result))
            {
                System.Windows.Forms.Clipboard.SetText(result);
            }
            return result;
        }

        public string CopyAllNotes()
        {
            var result = string.Empty;
            // Joins the notes in list order with a blank line between them; the notes "A" and "B"
            // give "A", an empty line, then "B".
            foreach (var r in _notes)
            {
                if (result.Length > 0)
                    result += (Environment.NewLine + Environment.NewLine);

                result += r.Notetext;
            }
            if (!string.IsNullOrEmpty(result))
            {
                System.Windows.Forms.Clipboard.SetText(result);
            }
            return result;
        }

        /// <summary>
        /// Changes the date in memory only. Moving today's note to another day clears the today
        /// flag.
        /// </summary>
        public void ChangeDate(DateTime date)
        {
            if (date != DateTime.Today && _curNote.Notedate == DateTime.Today)
            {
                _noteForToday = false;
            }
            _curNote.Notedate = date;
        }

        private void SortList(bool descending)
        {
            // ToList takes a snapshot before Clear, because OrderByDescending is evaluated lazily
            // and would otherwise read the emptied collection.
            var ordered = _notes.ToList().OrderByDescending(x => x.Notedate);

            _notes.Clear();
            _notes.AddRange(ordered);
        }
    }
}
