using System;
using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Pelnero.SingleInstance
{
    /// <summary>
    /// How many copies of a module may run at once, and the base name of the per-slot mutexes
    /// (InstanceEnforcer appends the slot number).
    /// </summary>
    public static class RallatoInstanceEnforcementFunctions
    {
        private const int NO_RESTRICTION_COUNT = -1;
        private const uint DEFAULT_MAX_PRESENTER_COUNT = 4;

        /// <summary>
        /// Treatment Planner takes its limit from the PRESENTER/MaxCount setting (uint.MaxValue means no
        /// limit); the modules that take a later launch's arguments run once; the others are not limited.
        /// </summary>
        public static int GetMaxAllowedInstanceCount(EPelneroModule module)
        {
            switch (module)
            {
                case EPelneroModule.Presenter:
                    uint maxCount = RegFuncs.GetAppSettingsInt("PRESENTER", "MaxCount", DEFAULT_MAX_PRESENTER_COUNT);
                    return maxCount == uint.MaxValue ? NO_RESTRICTION_COUNT : (int)maxCount;
                case EPelneroModule.Chart:
                case EPelneroModule.DocumentCenter:
                case EPelneroModule.PatientQuestionnaire:
                case EPelneroModule.QuickLabels:
                case EPelneroModule.EDex:
                case EPelneroModule.PresenterShowMode:
                    return 1;
                default:
                    return NO_RESTRICTION_COUNT;
            }
        }

        /// <summary>
        /// One name per Windows user and module, like the remoting server names.
        /// </summary>
        public static string GenerateMutexBaseName(EPelneroModule module)
        {
            return "Rallato.Instance." + Environment.UserName + "." + module.ToString() + ".";
        }
    }
}
