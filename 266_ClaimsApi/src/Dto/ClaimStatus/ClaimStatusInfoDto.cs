using ClaimsApi.Business;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using System;

namespace ClaimsApi.Dto.ClaimStatus
{
    /// <summary>
    /// Combined claim status row. NoteStatus keeps its string form cached in NoteStatusAsString.
    /// </summary>
    public class ClaimStatusInfoDto
    {
        private EClaimSentStatus _noteStatus;

        public ClaimsApi.Business.ClaimStatus ClaimStatus { get; set; }
        public EClaimSentStatus NoteStatus
        {
            get => this._noteStatus;
            // The string is refreshed only when the value changes. Before any change it stays
            // empty, even though the field holds the default enum value.
            set
            {
                if (this._noteStatus != value)
                {
                    this._noteStatus = value;
                    this._noteStatusAsSting = EnumHelper.StringValue(this._noteStatus);
                }
            }
        } // Manual status - see private variable EClaimSentStatus _noteStatus;  
        public string NoteStatusAsString
        {
            get => this._noteStatusAsSting;
        }
        public ESentClaimType ClaimType { get; set; }
        public DateTime ClaimStatusDate { get; set; }
        public string Note { get; set; }
        public bool HasError
        {
            get; set;
        }
        /// <summary>
        /// Setters for these are internal, so only this assembly fills them.
        /// </summary>
        public DateTime ClaimDate { get; internal set; }    // Note that this field is set internally and is only to be used with the other Data Points to generate a pure Claim Status
        public string Creator { get; set; }
        public Int32 LinkId { get; internal set; }
        public Int32 History { get; internal set; }
        public Int32 PartialPaid { get; internal set; }
        public Int32 NoteId { get; internal set; }



        /// <summary>
        /// Backs NoteStatusAsString. It starts empty rather than null.
        /// </summary>
        private string _noteStatusAsSting = string.Empty;
    }
}
