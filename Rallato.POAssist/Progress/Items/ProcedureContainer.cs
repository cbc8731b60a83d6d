namespace Rallato.POAssist.Progress.Items
{
    /// <summary>A procedure of the patient's chart progress.</summary>
    public partial class ProcedureContainer
    {
        /// <summary>The procedure's row (FullProcLog's ProcId).</summary>
        public int ProcedureId { get; set; }

        /// <summary>The procedure's code as charted (the ADA code, a service qualifier may follow it).</summary>
        public string Code { get; set; }

        /// <summary>The procedure's ADA code.</summary>
        public string AdaCode { get; set; }
    }
}
