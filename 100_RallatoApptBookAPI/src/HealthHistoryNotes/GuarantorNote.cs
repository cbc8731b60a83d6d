/*
 * Ties a note to a guarantor identifier string. The base class sends that identifier with the text
 * to the add procedure, and the identifier alone to the delete procedure.
 */
using Rallato.Persist.Common;

namespace Rallato.ApptBook.API.HealthHistoryNotes
{
    public class GuarantorNote : HealthHistoryNoteBase
    {
        private string _guarantorGuid;

        public GuarantorNote(string guarantorGuid, string initialText)
            : base(
                "CALL admin.p_sp_addguarantornote(?,?)",
                "CALL admin.p_sp_deleteguarantornote(?)",
                initialText)
        {
            _guarantorGuid = guarantorGuid;
        }

        /// <summary>
        /// Text is read when the call is made, so the value passed is the latest edit.
        /// </summary>
        protected override SPParamTuple[] GetAddSqlParameters()
        {
            return new SPParamTuple[]
            {
                new SPParamTuple("_guarguid", _guarantorGuid),
                new SPParamTuple("_note_text", Text)
            };
        }

        protected override SPParamTuple[] GetDeleteSqlParameters()
        {
            return new SPParamTuple[]
            {
                new SPParamTuple("_guarguid", _guarantorGuid)
            };
        }
    }
}
