using Rallato.PORep.Progress;

namespace Rallato.POAssist.Progress.Items
{
    public partial class ProcedureContainer
    {
        private MedicalLogRecord medicalLog;

        /// <summary>What the primary insurance paid on the procedure (a claim's procedure, Claim.LoadProcedures).</summary>
        public decimal PrimInsurancePaidAmount { get; set; }

        /// <summary>What the secondary insurance paid on the procedure.</summary>
        public decimal SecInsPaidAmount { get; set; }

        /// <summary>The primary and secondary pre-authorized amounts (a claim's procedure, Claim.LoadProcedures).</summary>
        public decimal PrimPreAuthAmount { get; set; }
        public decimal ScPreAuthAmount { get; set; }

        /// <summary>The procedure's medical log row (its AMA code for medical claims), read when first asked.</summary>
        public MedicalLogRecord MedicalLog => medicalLog ?? (medicalLog = new MedicalLogRecord(ProcedureId));
    }
}
