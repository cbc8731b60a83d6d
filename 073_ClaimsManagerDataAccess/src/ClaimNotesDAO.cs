/*
 * Reads records linked to a claim through the ClaimstatusNoteLink table. It returns status notes
 * as a newest-first list and folds extra identifiers into one model. Both public methods take a
 * claim id and a connection, and return an empty result when the connection is null. Each binds
 * the id to the single positional placeholder, then logs and rethrows any failure. Column values
 * are converted with DataAccessHelper, so absent notes become empty strings and absent dates
 * become DateTime.MinValue.
 */
using ClaimsManager.Core;
using ClaimsManager.Entities;
using Rallato.Common.Claims;
using Rallato.Persist;
using Rallato.Persist.Common;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClaimsManager.DataAccess
{
    public class ClaimNotesDAO : IClaimNotesDAO
    {
        /// <summary>
        /// Restricts to link rows of type 1 for one claim. The LEFT JOIN keeps link rows that have
        /// no note, giving a null note column. The descending sort puts the newest status first.
        /// </summary>
        public static readonly string LoadNotesQuery = "SELECT ln.note, csnl.statusDateTime, csnl.NoteStatus FROM admin.ClaimstatusNoteLink csnl LEFT JOIN admin.LargeNote ln ON csnl.noteId = ln.NoteId WHERE csnl.type = 1 AND csnl.claimId = ? ORDER BY csnl.statusDateTime desc";
        /// <summary>
        /// Builds the type list "PayerReferenceNumber,DataServicesId,PatientAccountId" from the enum's byte
        /// values, so the SQL follows the enum rather than hard-coded numbers.
        /// </summary>
        public static readonly string LoadExtendedDataQuery = $"SELECT ln.note as Id, csnl.type as SentClaimType FROM admin.ClaimstatusNoteLink csnl LEFT JOIN admin.LargeNote ln ON csnl.noteId = ln.NoteId WHERE csnl.type in ({string.Format($"{{0}},", (byte)ESentClaimType.PayerReferenceNumber)}{string.Format($"{{0}},", (byte)ESentClaimType.DataServicesId)}{string.Format($"{{0}}) AND csnl.claimId = ?", (byte)ESentClaimType.PatientAccountId)}";

        /// <summary>
        /// Static, so every instance shares one logger and each constructor call replaces it. The
        /// catch blocks depend on a constructor having set it first.
        /// </summary>
        public static ILog log { get; set; }
        public ClaimNotesDAO()
        {
            log = Logging.MakeLogger<ClaimNotesDAO>();
        }
        public List<StatusNoteModel> LoadNotes(int claimId, IConnection connection)
        {
            var helper = new DataAccessHelper();
            if(connection is null)
            {
                // A null connection yields an empty list rather than an exception.
                return new List<StatusNoteModel>();
            }
            try
            {
                SPParamTuple[] parameters = { new SPParamTuple("claimId", claimId) };

                // Rows that are not column lists are skipped. Column order must match the SELECT:
                // note, statusDateTime, NoteStatus. The NoteStatus column (c-tree TINYINT, the stand-in's
                // smallint) is converted to the status's signed byte.
                return connection.ExecuteSQLQuerySelect(LoadNotesQuery, parameters).Where(x => x is List<object>).Cast<List<object>>().Select(x => new StatusNoteModel
                {
                    Note = helper.StringFromObject(x[0]).Trim(),
                    NoteDate = helper.DateTimeFromObject(x[1]),
                    NoteStatus = (EClaimSentStatus)Convert.ToSByte(x[2])
                }).ToList();
            }
            catch(Exception e)
            {
                log.Error($"Exception thrown while loading StatusNotes: {e.Message}");
                throw e;
            }
        }

        public ClaimExtraIDsModel LoadClaimExtraIDs(int claimId, IConnection connection)
        {
            // Starts empty, so any id type not found in the rows keeps the model's default value.
            var claimExtraIdsModel = new ClaimExtraIDsModel();
            if(connection is null)
            {
                return claimExtraIdsModel;
            }
            try
            {
                SPParamTuple[] parameters = { new SPParamTuple("claimId", claimId) };
                // Rows bind to ClaimExtendedIdModel through its ColumnMapping names, which match
                // the Id and SentClaimType aliases in the query.
                var claimExtraIds = connection.ExecuteSQLQuerySelect<ClaimExtendedIdModel>(LoadExtendedDataQuery, parameters);

                // The query has no ORDER BY. When one type appears more than once, the last
                // non-empty id read wins, and an empty or null id never clears a value already
                // set.
                foreach(var extraId in claimExtraIds)
                {
                    // PatientAccountId rows are selected by the query but match no case here, so
                    // they leave the model unchanged.
                    switch(extraId.SentClaimType)
                    {
                        case ESentClaimType.DataServicesId:
                            if(!string.IsNullOrEmpty(extraId.Id))
                            {
                                claimExtraIdsModel.ClaimControlNumber = extraId.Id;
                            }
                            break;
                        case ESentClaimType.PayerReferenceNumber:
                            if(!string.IsNullOrEmpty(extraId.Id))
                            {
                                claimExtraIdsModel.PayerReferenceId = extraId.Id;
                            }
                            break;
                    }
                }
                return claimExtraIdsModel;
            }
            catch (Exception e)
            {
                log.Error($"Exception thrown while loading ClaimExtendedData: {e.Message}");
                throw e;
            }
        }
    }
    /// <summary>
    /// Row shape for LoadExtendedDataQuery, with the link type column bound straight to the enum.
    /// </summary>
    internal class ClaimExtendedIdModel
    {
        [ColumnMapping("Id")]
        public string Id { get; set; }
        [ColumnMapping("SentClaimType")]
        public ESentClaimType SentClaimType { get; set; }
    }
}
