/*
 * Describes a note record that is loaded by guarantor id, with its text built through calls rather
 * than a property, and saved through Insert, Update or Delete. Each of those three returns a
 * Boolean.
 */
using System;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
    public interface IPaymentAgreementNotesRecDao
    {
        byte NoteType { get; set; }

        int NoteId { get; set; }

        DateTime NoteDate { get; set; }

        Boolean Delete(IConnection con);

        void LoadNoteRecord(int guarId, IConnection con);

        /// <summary>
        /// The text has no setter: it can be read, and appended to with AppendNoteText.
        /// </summary>
        String GetNoteText();

        void AppendNoteText(String text);

        Boolean Update(IConnection con);

        Boolean Insert(IConnection con);

        /// <summary>
        /// Builds another record from a note id and date.
        /// </summary>
        IPaymentAgreementNotesRecDao NewNoteRecord(int noteId, DateTime noteDate);
    }
}
