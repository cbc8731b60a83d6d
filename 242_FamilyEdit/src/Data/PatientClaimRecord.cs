/*
 * Adapts a production ClaimRecord to the claim interface, exposing its claim, guarantor and
 * patient ids and passing Update and Delete through with the record's own boolean result.
 */
using Rallato.Persist.Common;
using Rallato.PORep.Production;

namespace FamilyEdit.Data
{
    // this is a direct to DB component
    public class PatientClaimRecord : IPatientClaimRecord
    {
        private readonly ClaimRecord _claimRecord;

        public PatientClaimRecord(ClaimRecord claimRecord)
        {
            _claimRecord = claimRecord;
        }

        public int ClaimId
        {
            get { return _claimRecord.ClaimId; }
            // Setters change only the held record; nothing reaches the database until Update is
            // called with a connection.
            set { _claimRecord.ClaimId = value; }
        }



        public int GuarId
        {
            get { return _claimRecord.GuarId; }
            set { _claimRecord.GuarId = value; }
        }

        public int PatientId
        {
            get { return _claimRecord.PatientId; }
            set { _claimRecord.PatientId = value; }
        }
                
        public bool Update(IConnection con)
        {
            return _claimRecord.Update(con);
        }

        public bool Delete(IConnection con)
        {
            return _claimRecord.Delete(con);
        }
    }
}
