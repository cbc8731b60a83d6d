/*
 * Defines the payment agreement notes contract. LoadNotesForGuar loads the notes for one guarantor
 * id. The other members list, select, create, save, delete and copy notes, report whether a new or
 * changed note exists, and change or save a date.
 */
using Rallato.PORep;
using System;
using System.Collections.Generic;

namespace Rallato.AccountAPI.PaymentAgreements.Business
{
    public interface IPaymentAgreementNotes
    {
        List<PaymentAgreementNotesRecord> GetListofNotes();
        PaymentAgreementNotesRecord NewNote { get; }
        string OriginalText { get; }

        bool HasNewNote();
        bool HasNoteChanged(string noteText);
        bool HasNoteForToday { get; }
        PaymentAgreementNotesRecord ChangeSelection(PaymentAgreementNotesRecord targetNote);
        PaymentAgreementNotesRecord CreateNewNote();
        void LoadNotesForGuar(int guarantorID);
        bool SaveNote(string changeNoteTo);
        void DeleteNote(PaymentAgreementNotesRecord targetNote);
        string CopyNote(string copyStr);
        string CopyAllNotes();
        void ChangeDate(DateTime date);
        void SaveDate(DateTime date);
    }
}
