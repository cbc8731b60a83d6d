/*
 * Adapter that presents an appointment note record (vNoteRec_Appt) as IRallatoNote for
 * Appointment.Note; only NoteText is writable.
 */
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;
using System;

namespace ValtaNix.Common.Classes
{
    internal class Note_Appointment : IRallatoNote
    {
        private vNoteRec_Appt _note;

        public Note_Appointment(vNoteRec_Appt rec)
        {
            _note = rec;
            // A null record becomes new vNoteRec_Appt(0), so the properties never dereference
            // null.
            if (_note == null)
            {
                _note = new vNoteRec_Appt(0);
            }
        }

        public int NoteType => _note.NoteType;

        public string NoteText
        {
            get => _note.Notetext;
            set => _note.Notetext = value;
        }

        public DateTime Modified => _note.Lastmodified;
    }
}
