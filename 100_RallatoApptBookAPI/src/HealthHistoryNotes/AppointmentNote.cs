/*
 * Ties a note to an appointment id. The base class sends the id and the current text to the add
 * procedure, and the id alone to the delete procedure.
 */
using Rallato.Persist.Common;

namespace Rallato.ApptBook.API.HealthHistoryNotes
{
    public class AppointmentNote : HealthHistoryNoteBase
    {
        private int _apptId;

        public AppointmentNote(int apptId, string initialText)
            : base(
                "CALL admin.p_sp_addappointmentnote(?,?)",
                "CALL admin.p_sp_deleteappointmentnote(?)",
                initialText)
        {
            _apptId = apptId;
        }

        /// <summary>
        /// Text never returns null, so the note parameter holds at least an empty string.
        /// </summary>
        protected override SPParamTuple[] GetAddSqlParameters()
        {
            return new SPParamTuple[]
            {
                new SPParamTuple("_appt_id", _apptId),
                new SPParamTuple("_note_text", Text)
            };
        }

        protected override SPParamTuple[] GetDeleteSqlParameters()
        {
            return new SPParamTuple[]
            {
                new SPParamTuple("_appt_id", _apptId)
            };
        }
    }
}
