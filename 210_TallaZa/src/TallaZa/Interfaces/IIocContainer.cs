/*
 * Central container from which callers obtain each service through a Resolve method, plus two
 * Register methods for the logger and the auto-check scheduler. Interfaces from the
 * Rallato.Updater namespace come in through using aliases, so they appear here under short names
 * next to this project's own interfaces.
 */
using IDbAccessHelper = Rallato.Updater.Interfaces.IDbAccessHelper;
using IFileSystemHelper = Rallato.Updater.Interfaces.IFileSystemHelper;
using IObfuscationService = Rallato.Updater.Interfaces.IObfuscationService;
using IScheduledUpdatesTimeValidator = Rallato.Updater.Interfaces.IScheduledUpdatesTimeValidator;
using IZipArchiver = Rallato.Updater.Interfaces.IZipArchiver;
using TallaZa.BusinessLogic;
using System;
using System.Diagnostics;
using System.Threading;

namespace TallaZa.Interfaces
{
    public interface IIocContainer
    {
        IServiceTaskScheduler RegisterAutoCheckForUpdatesScheduler(Action<bool> action);

        void RegisterLogger(EventLog eventLog);

        IServiceTaskScheduler ResolveAutoCheckForUpdatesScheduler();

        /// <summary>
        /// Several resolvers take arguments, such as a file path and name, a settings path, a token
        /// or a service type, so a call can return an instance bound to that input.
        /// </summary>
        IFileAccessLocker ResolveFileAccessLocker(string filePath, string fileName);

        IFileSystemHelper ResolveFileSystemHelper();

        IIniSettingsAdapter ResolveIniSettingsAdapter(string fileName);

        ILogger ResolveLogger();

        INativeApiHelper ResolveNativeApiHelper();

        IObfuscationService ResolveObfuscationService();

        IPackageFilesHelper ResolvePackageFilesHelper();

        IPatchesFileHelper ResolvePatchesFileHelper();

        IRegistryHelper ResolveRegistryHelper();

        IScheduledUpdatesTimeValidator ResolveScheduledUpdatesTimeValidator();

        IServicesHelper ResolveServicesHelper();

        ISettingsProvider ResolveSettingsProvider();

        ISystemHelper ResolveSystemHelper();

        ISystemRequirementsHelper ResolveSystemRequirementsHelper();

        IUpdateManagerLauncher ResolveUpdateManagerLauncher();

        object ResolveWcfService(Type serviceType);

        /// <summary>
        /// Worker is a concrete class rather than an interface and is built for the given
        /// cancellation token.
        /// </summary>
        Worker ResolveWorker(CancellationToken token);

        IZipArchiver ResolveZipArchiver();

        IDbAccessHelper ResolveDbAccessHelper();

        ISerialNumberHelper ResolveSerialNumberHelper(string settingsFilePath);

        IAutoUpdateSettingsHelper ResolveAutoUpdateSettingsHelper();
    }
}
