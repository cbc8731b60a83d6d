using System;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>A clinical note as an item of the patient's progress: its date, provider and text.</summary>
    public partial class ClinicalNoteContainer : IProgressItemContainer
    {
        public DateTime Date => _record.CreateDate;

        public string ProviderId => _record.ProviderId;

        public string Note => _record.Text;
    }
}
