using System;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>A perio exam as an item of the patient's progress: its date, provider and note.</summary>
    public partial class PerioExamContainer : IProgressItemContainer
    {
        public DateTime Date { get; set; }

        public string ProviderId { get; set; } = string.Empty;

        public string Note { get; set; } = string.Empty;
    }
}
