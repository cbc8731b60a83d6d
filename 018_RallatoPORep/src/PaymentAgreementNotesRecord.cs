using System;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep
{
    /// <summary>
    /// Represents a record of type 32 in FullNotes table; Contains a payment agreement and is of type 32.
    /// </summary>
    [DefineFilter("PmtAgreementNoteByGuarAndDate", " notetype = 32 and noteid=? and Notedate = ?", new string[] { "@guarId", "@noteDate" } )]
    [DefineFilter("PmtAgreementNote", " notetype = 32 and noteid=? ", new string[] { "@guarId" } )]
    public class PaymentAgreementNotesRecord : FullNotesRecord
    {
        // Must agree with the notetype literal 32 in both filters above.
        public const int PaymentAgreementNoteType = 32;
        public const string PMTAGREEMENTNOTE_FILTER = "PmtAgreementNote";

        /// <summary>
        /// Gets or sets the date of the note.
        /// </summary>
        [ColumnMapping("Notedate")]
        [KeyColumn]
        public override DateTime Notedate
        {
            get => base.Notedate;
            set
            {
                // Notedate is a key column here, so the override skips marking dirty when the date
                // is unchanged.
                if (base.Notedate != value)
                {
                    this.Dirty = true;
                    base.Notedate = value;
                }
            }
        }

        /// <summary>
        /// Gets an installment note for the specified guarantor and note date, if it exists.
        /// </summary>
        /// <param name="guarId">The guarantor id for the note</param>
        /// <param name="notedate">The note date</param>
        public static PaymentAgreementNotesRecord GetPmtAgreementNoteForGuar(int guarId, DateTime notedate)
        {
            //we need to strip the time off the note date
            var tempDate = new DateTime(notedate.Year, notedate.Month, notedate.Day, 0, 0, 0);

            // The filter compares the date for equality, which is why the time part is stripped
            // first; a note stored with a time other than midnight will not match.
            EntityCollection<PaymentAgreementNotesRecord> paymentAgreementNoteColl = EntityCollection<PaymentAgreementNotesRecord>.LoadByFilter("PmtAgreementNoteByGuarAndDate", new object[] { guarId, tempDate } );
            // When several notes share guarantor and date, only the first one returned is used; no
            // match gives null.
            if ((paymentAgreementNoteColl != null) && (paymentAgreementNoteColl.Count > 0))
                return paymentAgreementNoteColl[0];

            return null;
        }

        /// <summary>
        /// Gets an installment note for the specified guarantor, if it exists.
        /// </summary>
        /// <param name="guarId">The guarantor id for the note</param>
        public static PaymentAgreementNotesRecord GetPmtAgreementNoteByGuarOnly(int guarId, IConnection con)
        {
            // Ignores the date, so with several agreements for one guarantor the first row
            // returned by the load wins; no match gives null.
            EntityCollection<PaymentAgreementNotesRecord> paymentAgreementNoteColl = EntityCollection<PaymentAgreementNotesRecord>.LoadByFilter(con, PMTAGREEMENTNOTE_FILTER, guarId );
            if ((paymentAgreementNoteColl != null) && (paymentAgreementNoteColl.Count > 0))
                return paymentAgreementNoteColl[0];

            return null;
        }
    }
}
