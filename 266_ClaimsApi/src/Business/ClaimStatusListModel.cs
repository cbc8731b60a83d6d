/*
 * Data carrier that the use case's Execute fills from the database and the presenter's View turns
 * into the view model. It has no behaviour and no validation of its own.
 */
using System;
using System.Collections.Generic;
using ClaimsApi.Dto.ClaimStatus;


namespace ClaimsApi.Business
{
    public class ClaimStatusListModel
    {
        public List<ClaimStatusInfoDto> Statuses { get; set; }
        public bool IsInError { get; set; }
        public List<String> ProvidersAndStaff { get; set; }
        public String LoggedInProvider { get; set; }
        public DateTime ClaimDate { get; set; }
        public DateTime? SentDate { get; set; }
        public DateTime ProcDate { get; set; }
        public int ClaimId { get; set; }
        public bool IsClaimPartiallyPaid { get; set; }
        public bool ClaimHasPayment { get; set; }
    }
}
