using System.IO;
using Rallato.Common;

namespace Rallato.Shared.Nondb
{
    public partial class RallatoLauncherFuncs
    {
        /// <summary>True when the patient education presenter (the presenter's show mode) is in the suite's folder.</summary>
        public static bool IsPatientEducationInstalled()
        {
            return File.Exists(RegFuncs.GetPelneroExePath() + EPelneroModule.PresenterShowMode.GetApplicationString());
        }
    }
}
