/*
 * Contract for loading claims in a date range, a claim's procedures and its attachments, each over
 * a caller-supplied IConnection.
 */
using ClaimsManager.Entities;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;

namespace ClaimsManager.Core
{
    public interface IClaimManagerDAO
    {
        List<ClaimModel> LoadClaims(DateTime dateFrom, DateTime dateTo, IConnection connection);
        List<ProcedureModel> GetProcedureModels(int primaryInsuranceClaimId, EClaimInsType insType, IConnection connection);
        List<ClaimAttachmentModel> LoadClaimAttachments(int claimId, IConnection connection);
    }
}
