namespace Rallato.POAssist.Progress.Items
{
    public partial class ProgressItems
    {
        /// <summary>The patient whose progress the items are (0 until a patient's progress is read).</summary>
        public int PatientId { get; internal set; }
    }
}
