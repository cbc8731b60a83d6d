/*
 * Counts a claim's electronic attachments with a scalar query, and loads its upload data through
 * an attachment broker. The broker is shared by all instances. It is reused while requests stay on
 * the same claim and is replaced when the claim changes.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.AttachmentAPI.Business;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace ClaimsApi.Dao
{
    public class AttachmentDao : IAttachmentDao
    {
        /// <summary>
        /// Static and shared by every instance; it holds the broker for the claim loaded most
        /// recently.
        /// </summary>
        private static AttachmentBroker _broker;
        private static readonly object _brokerLock = new object();

        public int GetAttachmentCount(int claimId, IConnection connection)
        {
            // Counts rows in admin.EAttach whose targetId is the claim ID.
            var attachcnt = (int)connection.ExecuteSQLScalarQuery(string.Format("SELECT count(*) FROM admin.EAttach WHERE targetId = {0}", claimId));
            return attachcnt;
        }

        public List<UploadAttachmentData> LoadAttachments(int claimId, IConnection connection)
        {
            // The lock keeps one thread from swapping the shared broker while another is reading
            // sources or upload data from it.
            lock (_brokerLock)
            {
                if (_broker == null || _broker.TargetId != claimId)
                {
                    _broker = new AttachmentBroker(ElectronicAttachmentTarget.Claim, claimId);
                }
                // Called on every load, even when the broker is reused, so the sources are read
                // again before the upload data is built.
                _broker.GetAttachmentSources();
                return _broker.GetAttachmentDataForUpload(connection);
            }
        }
    }
}
