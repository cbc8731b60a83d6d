/*
 * Writes raw claim status text as an eDex note attached with the RawClaimStatus type, on the
 * caller's connection.
 */
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using Rallato.PORep.eDex;
using Rallato.Persist;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace ClaimsApi.Dao.ClaimStatus
{
    public class SaveRawClaimStatusDao : ISaveRawClaimStatusDao
    {
        private static readonly ILog log = Logging.MakeLogger<SaveRawClaimStatusDao>();

        public void Save(string rawClaimStatus, IConnection connection)
        {
            try
            {
                var record = new eDexNoteRecord()
                {
                    Notetext = rawClaimStatus,
                    Attachtotype = (int)eAttachType.RawClaimStatus
                };
                record.Insert(connection);
            }
            catch (System.Exception ex)
            {
                log.Error("Exception thrown while saving raw claim status: " + ex.Message);
            }
        }
    }
}
