/*
 * Declares the DAO that loads a claim's upload attachment data or only counts its attachments,
 * both through a connection the caller supplies.
 */
using Rallato.AttachmentAPI.Business;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IAttachmentDao
    {
        List<UploadAttachmentData> LoadAttachments(int claimId, IConnection connection);
        int GetAttachmentCount(int claimId, IConnection connection);
    }
}
