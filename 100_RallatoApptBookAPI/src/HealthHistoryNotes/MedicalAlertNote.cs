/*
 * Ties the medical alert note to a patient identifier string. The base class calls the add
 * procedure with the identifier and text, and the delete procedure with the identifier alone.
 */
using Rallato.Persist.Common;

namespace Rallato.ApptBook.API.HealthHistoryNotes
{
    public class MedicalAlertNote : HealthHistoryNoteBase
    {
        private string _patientGuid;

        public MedicalAlertNote(string patientGuid, string initialText)
            : base(
                "CALL admin.p_sp_addpatientmedicalnote(?,?)",
                "CALL admin.p_sp_deletepatientmedicalnote(?)",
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
