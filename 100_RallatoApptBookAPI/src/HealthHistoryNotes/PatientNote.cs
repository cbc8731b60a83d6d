/*
 * Ties the general patient note to a patient identifier string. It uses its own add and delete
 * procedures, separate from the medical alert note that shares the same identifier.
 */
using Rallato.Persist.Common;

namespace Rallato.ApptBook.API.HealthHistoryNotes
{
    public class PatientNote : HealthHistoryNoteBase
    {
        private string _patientGuid;

        public PatientNote(string patientGuid, string initialText)
            : base(
                "CALL admin.p_sp_addpatientnote(?,?)",
                "CALL admin.p_sp_deletepatientnote(?)",
                initialText)
        {
            _patientGuid = patientGuid;
        }

        /// <summary>
        /// The value is read from Text when the call is made, so it is never null.
        /// </summary>
        protected override SPParamTuple[] GetAddSqlParameters()
        {
            return new SPParamTuple[]
            {
                new SPParamTuple("_patguid", _patientGuid),
                new SPParamTuple("_note_text", Text)
            };
        }

        protected override SPParamTuple[] GetDeleteSqlParameters()
        {
            return new SPParamTuple[]
            {
                new SPParamTuple("_patguid", _patientGuid)
            };
        }
    }
}
