/*
 * Declares the read contract for building a claim. It loads the claim, its info record, referral,
 * patient relationships, adjustments, payer id, patient state, missing teeth, alternate procedure
 * codes, other insurance, required attachments and the unusual services note. Every method takes a
 * connection the caller supplies.
 */
using ClaimsApi.Dto;
using System.Collections.Generic;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.PORep.Claims;
using Rallato.PORep.Referral;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IClaim2Dao
    {
        string LoadPreSubmissionDate(IConnection connection);
        IClaim Load(int claimId, IConnection connection);
        ClmInfoRecord LoadClaimInfo(int claimInfoId, IConnection connection);
        ReferralRecord LoadReferral(int referralId, IConnection connection);
        /// <summary>
        /// The four relationships come back as an unnamed byte tuple, so callers must know the
        /// meaning of each position, Item1 to Item4.
        /// </summary>
        System.Tuple<byte, byte, byte, byte> GetPatientRelationships(int patientId, IConnection connection);
        /// <summary>
        /// Each adjustment row is an int, string, decimal and int tuple, so the amount is a decimal
        /// here, while the adjustment JSON DTO holds amounts as double.
        /// </summary>
        List<System.Tuple<int, string, decimal, int>> LoadAdjustments(int claimId, IConnection connection);
        string LoadInsurancePayerIdFromClaimId(int claimId, IConnection connection);
        string LoadStateFromPatientFromClaim(int claimId, int patId, IConnection connection);
        Dictionary<string, string> LoadMissingTeeth(int patId, IConnection connection);
        string LoadAltProcCodeString(int procedureCodeId, short insuranceProcCodeDescriptionPreference, IConnection connection);
        /// <summary>
        /// Maps a claim GUID string to the numeric claim id.
        /// </summary>
        int GetClaimId(string claimguid, IConnection connection);
        OtherSubscribersItemDto LoadOtherInsuranceInfo(int insId, int subscriberId, IConnection connection);
        List<string> LoadRequiredAttachmentsListForProvider(string payerId, List<string> stringOfProcedureCodes, IConnection connection);
        string LoadUnusualServicesNote(int claimId, IConnection connection);
    }
}
