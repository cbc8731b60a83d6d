using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ClinicalNotes
{
    public partial class ClinicalNotesControl
    {
        /// <summary>The patient's progress whose notes the control shows (null: none).</summary>
        public virtual ProgressItems PatientProgressItems { get; set; }

        /// <summary>The provider whose new notes are written.</summary>
        public Provider UseProvider { get; set; }
    }
}
