namespace Rallato.POAssist.Progress.Items
{
    public partial class ProcedureContainer
    {
        /// <summary>The patient whose procedure this is (set by the practice-wide case loader; 0 where not set).</summary>
        public int PatientId { get; set; }
    }
}
