namespace Rallato.InstallHelper.Classes.DataObjects
{
    public enum SystemRequirementsModes
    {
        /// <summary>
        /// For Server (can be multiple other modes)
        /// i.e. Server, PMSDB, Scheduler, etc
        /// </summary>
        ServerMode = 1,

        /// <summary>
        /// For Workstation
        /// </summary>
        WkstnMode = 2
    }
}
