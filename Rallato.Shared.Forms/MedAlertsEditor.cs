using Rallato.Shared.Nondb;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The modules' medical alerts editor: the patient's medical alerts are health history items, edited in
    /// the Health History module (HealthHistory.exe /ID&lt;patient&gt;, as 161 and 118 open it).
    /// </summary>
    public static class MedAlertsEditor
    {
        /// <summary>Opens the patient's health history and waits until it is closed; 0 when it could not be started.</summary>
        public static int Launch(int patId)
        {
            return RallatoLauncherFuncs.LaunchPelneroAppAndWait("HealthHistory.exe", "/ID" + patId) ? 1 : 0;
        }
    }
}
