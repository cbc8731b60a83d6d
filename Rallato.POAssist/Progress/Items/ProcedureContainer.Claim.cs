using Rallato.Persist.Core;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>
    /// The procedure's claim link and its do-not-bill-insurance flag (admin.fullproclog claimid,
    /// donotbillinsflag), its provider checked before a new procedure is written, and the writing of the
    /// row in the caller's transaction (the payment plan task posts its charges and claims in one).
    /// </summary>
    public partial class ProcedureContainer
    {
        /// <summary>The claim that the procedure is billed on; 0 for none.</summary>
        public int ClaimId { get; set; }

        /// <summary>The procedure is not billed to insurance (its code's flag, written with the procedure).</summary>
        public bool DonotBillToInsurance { get; set; }

        /// <summary>Sets the provider of a new procedure; false (and left unchanged) for an id that is no provider of the practice.</summary>
        public bool SetProviderIdForNewProcedure(string providerId)
        {
            if (!new Provider((providerId ?? string.Empty).Trim()).IsValid)
                return false;
            ProviderId = providerId.Trim();
            return true;
        }

        /// <summary>
        /// Writes the procedure's status, date, fee and provider (with its claim link when includeClaim)
        /// through the connection, in its open transaction; the patient's progress is told when notifyProgress.
        /// </summary>
        public DBOpResult DbUpdate(Connection connection, Patient patient, bool includeClaim, bool notifyProgress)
        {
            string sql = "UPDATE admin.fullproclog SET chartstatus = ?, procdate = ?, amt = ?, provid = ?, donotbillinsflag = ?"
                + (includeClaim ? ", claimid = ?" : string.Empty) + " WHERE procid = ? AND patid = ?";
            var values = new System.Collections.Generic.List<object> { (short)ChartStatus, Date, Amount, ProviderId ?? string.Empty, DonotBillToInsurance };
            if (includeClaim)
                values.Add(ClaimId);
            values.Add(ProcedureId);
            values.Add(patient.PatientId);
            int rows;
            using (System.Data.IDbCommand command = Command(connection, sql, values.ToArray()))
                rows = command.ExecuteNonQuery();
            if (rows == 0)
                return new DBOpResult(EDBResult.Failed);
            if (notifyProgress)
                patient.Progress.Items.OnInfoChanged(EPOAEventSpecifics.Update, this);
            return new DBOpResult(EDBResult.Success);
        }
    }
}
