namespace Rallato.InstallHelper.Classes.DataObjects
{
    public enum OSTypes
    {
        /// <summary>
        /// Value was either not set or is corrupted.
        /// </summary>
        UnknownOSType = 0,

        /// <summary>
        /// The system is a client system.
        /// </summary>
        WorkstationOS = 1,

        /// <summary>
        /// The system is a server in a domain controller role.
        /// </summary>
        DomainControllerOS = 2,

        /// <summary>
        /// The system is a server that is not a domain controller.
        /// </summary>
        ServrOS = 3
    }
}
