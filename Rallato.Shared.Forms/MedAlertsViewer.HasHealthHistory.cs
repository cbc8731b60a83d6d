using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class MedAlertsViewer
    {
        /// <summary>Whether the patient has active health history items (the ones this viewer lists).</summary>
        public static bool HasHealthHistory(int patId)
        {
            return new Patient(patId).HasHealthHistoryItems;
        }

        /// <summary>Whether one of the patient's active health history items is critical.</summary>
        public static bool HasCriticalHealthHistory(int patId)
        {
            return new Patient(patId).HasCriticalHealthHistoryItems;
        }
    }
}
