using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace ClaimsApi.Dto.ClaimStatus
{
    /// <summary>
    /// Note row whose int fields mirror table columns. wasSuccessful has no column.
    /// </summary>
    public class ClaimStatusNoteInfoDto
    {
        // These are all column names from the PO_CLAIM_STATUS_NOTES_TBL table!
        public Int32 ClaimId { get; set; }      // CLAID
        public Int32 NoteStatus { get; set; }   // NSTATUS
        public Int32 NoteId { get; set; }       // CLNNOTEID
        public string Creator { get; set; }     // CREATOR
        public string Note { get; set; }        // NOTE
        public Int32 LinkId { get; set; }       // LINKID
        public bool wasSuccessful { get; set; }
    }
}
