/*
 * Declares the persistence contracts for claim status. They cover reading and writing a claim's
 * sent status, dates, partial-paid state, attachment statuses, and status notes with their links.
 * A feature switch and a DAO that stores a raw claim status string sit beside them. Every
 * IClaimStatusDao method except LoadProviderStaffList takes an IConnection, so several calls can
 * share one caller-chosen connection.
 */
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dao_Interfaces.ClaimStatus
{
    /// <summary>
    /// Status is passed both as EClaimSentStatus and as plain ints: reportStatus, reportSentStatus,
    /// and the claimStatus, partialFlag and history arguments of
    /// UpdateClaimWithPartialPaidClaimStatus are all int.
    /// </summary>
    public interface IClaimStatusDao
    {
        bool UpdateClaimAndReportSentStatuses(int claimid, EClaimSentStatus eClaimSentStatus, int reportStatus, IConnection connection);
        bool UpdateReportAttachmentStatus(int claimId, int reportSentStatus, IConnection connection);
        bool UpdateClaimSentStatus(int claimid, EClaimSentStatus claimStatus, IConnection connection);
        ClaimStatusNoteInfoDto SaveClaimStatusNote(int claimid, EClaimSentStatus status, ESentClaimType type, DateTime statusDate, string note, string creator, IConnection connection);
        bool SaveAttachmentStatus(int claimid, EClaimAttachmentStatus status, DateTime attachmentDate, string attachmentId, string attachmentDetail, IConnection connection);
        bool ClaimStatusExist(int claimid, ESentClaimType type, IConnection con);
        List<ClaimStatusInfoDto> Load(int claimId, IConnection connection);
        List<string> LoadProviderStaffList();
        bool DeleteClaimStatusLinkAndNote(int linkId, IConnection connection);
        void AddNote(int noteId, string note, int linkId, IConnection connection);
        /// <summary>
        /// Here sentDate is nullable and createDate is not, while ChangeClaimSentDate takes a
        /// required date.
        /// </summary>
        bool ChangeClaimDates(int claimid, DateTime createDate, DateTime? sentDate, IConnection con);
        bool ChangeClaimDatesAndStatus(int claimid, EClaimStatus claimStatus, DateTime createDate, DateTime? sentDate, IConnection con);
        void ChangeClaimSentDate(int claimid, DateTime dateSent, IConnection con);
        void UpdateNote(int noteId, string note, IConnection connection);
        void RemoveNote(int noteId, int linkId, IConnection connection);
        ClaimInfoDto GetClaimRecordInformation(int claimid, IConnection connection);
        bool UpdateClaimWithPartialPaidClaimStatus(int claimid, int claimStatus, int partialFlag, int history, IConnection connection);
        List<AttachmentStatusInfoDto> LoadAttachmentStatuses(int claimId, IConnection connection);
    }

    /// <summary>
    /// Reports with one bool whether saving the raw claim status is available.
    /// </summary>
    public interface ISaveClaimStatusFeatureFlipper
    {
        bool IsSaveRawClaimStatusFeatureAvailable();
    }

    /// <summary>
    /// Takes the raw status as one string, with no parsed form in this contract.
    /// </summary>
    public interface ISaveRawClaimStatusDao
    {
        void Save(string rawClaimStatus, IConnection connection);
    }
}
