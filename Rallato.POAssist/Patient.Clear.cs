using Rallato.Common.Patient;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>
        /// Makes this an invalid patient (no patient selected), dropping all that was read; with
        /// notify, the listeners are told that the patient changed.
        /// </summary>
        public void Clear(bool notify)
        {
            Select(0);
            Refresh();
            if (notify)
                OnInfoChanged(EInfoChangedReason.changePatient);
        }

        /// <summary>Name_LFMP_Chart, followed by "(Privacy)" when the patient asked for privacy.</summary>
        public string Name_LFMP_Chart_PRIVACY
        {
            get
            {
                string name = Name_LFMP_Chart;
                if (Details.Privacy_flags != EPrivacyFlag.NoPrivacyRequest)
                    name += " (Privacy)";
                return name;
            }
        }
    }
}
