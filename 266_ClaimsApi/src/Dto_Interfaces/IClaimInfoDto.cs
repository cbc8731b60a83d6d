/*
 * Declares a claim record summary: id, claim and newest procedure dates, sent date and status,
 * numeric status, history and partial-paid flags, payment presence, and a Successful flag.
 */
using Rallato.Common.Claims;
using System;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IClaimInfoDto
    {
        bool ClaimHasPayment { get; set; }
        int ClaimId { get; set; }
        DateTime DateOfClaim { get; set; }
        DateTime DateSent { get; set; }
        bool IsHistory { get; set; }
        bool PartialPaidFlag { get; set; }
        EClaimSentStatus SentClaimStatus { get; set; }
        int Status { get; set; }
        System.DateTime DateOfNewestProc { get; set; }
        bool Successful { get; set; }
    }
}
