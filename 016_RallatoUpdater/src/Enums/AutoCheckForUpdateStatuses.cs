/*
 * States of an automatic update check; Failed is zero, the default.
 */
namespace Rallato.Updater.Enums
{
    public enum AutoCheckForUpdateStatuses
    {
        Failed = 0,
        Successfull = 1,
        InProgress = 2
    }
}
