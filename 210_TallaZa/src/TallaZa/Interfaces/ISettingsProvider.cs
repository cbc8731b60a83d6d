/*
 * Declares settings lookups: the exe, common, installs and staging paths, the server role and
 * name, a support phone, the updater service port in old or new form, and the auto-install and
 * debug flags.
 */
namespace TallaZa.Interfaces
{
    // ReSharper disable once UnusedMemberInSuper.Global
    public interface ISettingsProvider
    {
        string GetExePath();
        string GetCommonPath();
        string GetInstallsPath();

        bool IsRallatoServer { get; }
        string SupportPhone { get; }
        string ServerMachineName();
        string StagingPath { get; }
        string GetUpdaterServicePortNumber(bool useNewPort);
        bool IsAutoInstallUpdatesEnabled();
        bool IsDebugMode();
    }
}
