namespace Rallato.POAssist.Progress.Items
{
    public partial class ProcedureContainer
    {
        /// <summary>What the primary insurance paid on the procedure (a claim's procedure, Claim.LoadProcedures).</summary>
        public decimal PrimInsurancePaidAmount { get; set; }
    }
}
