/*
 * Contract for loading a claim's status notes and extra IDs through a caller-supplied IConnection.
 */
using ClaimsManager.Entities;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace ClaimsManager.Core
{
    public interface IClaimNotesDAO
    {
        List<StatusNoteModel> LoadNotes(int claimId, IConnection connection);
        ClaimExtraIDsModel LoadClaimExtraIDs(int claimId, IConnection connection);
    }
}
