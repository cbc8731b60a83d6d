using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.Progress;

namespace Rallato.POAssist.Progress.Items
{
    public partial class ClinicalNoteContainer
    {
        /// <summary>A new note of the provider, dated now, not yet stored.</summary>
        public static ClinicalNoteContainer NewNote(string providerId, string text)
        {
            DateTime now = DateTime.Now;
            return new ClinicalNoteContainer(new ClinicalNoteRecord { ProviderId = providerId ?? string.Empty, Text = text ?? string.Empty, CreateDate = now, EntryDate = now });
        }

        /// <summary>The patient's clinical notes, newest first.</summary>
        public static List<ClinicalNoteContainer> LoadForPatient(int patientId)
        {
            return ClinicalNoteRecord.LoadAllForPatient(patientId).OrderByDescending(r => r.CreateDate).ThenByDescending(r => r.Key).Select(r => new ClinicalNoteContainer(r)).ToList();
        }

        /// <summary>Changes the note's text (stored by ClinicalNotesControl.SaveNoteNonTreeNode).</summary>
        public void ChangeNote(string text)
        {
            _record.Text = text ?? string.Empty;
        }

        public bool IsLocked => _record.NoteIsLocked;
    }
}
