/*
 * Groups a note id, a ManualClaimStatus value, the note text and a link id as settable properties.
 */
using ClaimsApi.Business;
using Rallato.Common.Claims;

namespace ClaimsApi.Dto.ClaimStatus
{
    public class ClaimStatusNoteEditDto
    {
        public int NoteId { get; set; }
        public ManualClaimStatus NoteStatus { get; set; }
        public string Note { get; set; }
        public int LinkId { get; set; }
    }
}
