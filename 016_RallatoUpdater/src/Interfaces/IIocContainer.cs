/*
 * Central lookup for the updater's services. Resolve methods return a service, Get methods build
 * one for a given file, location or path, and Register methods set up services from run-mode
 * inputs such as the silent flag. DefaultLoggerChanged sits beside the default logger's resolve
 * and register methods.
 */
using System;
using Pelnero.Common.Services.Url;
using Rallato.Updater.Enums;
using Rallato.Updater.MiscClasses;
using Rallato.Updater.UpdaterServiceClient;

namespace Rallato.Updater.Interfaces
{
    public interface IIocContainer
    {
        event EventHandler DefaultLoggerChanged;

        IUrlService ResolveUrlService();

        INativeApiHelper ResolveNativeApiHelper();

        IFileSystemHelper ResolveFileSystemHelper();
        
        ILaunchApplicationService ResolveLaunchApplicationService();

        IRegistryHelper ResolveRegistryHelper();

        /// <summary>
        /// Builds a provider tied to the given autoDlFilePath.
        /// </summary>
        ISerialNumberProvider GetSerialNumberProvider(string autoDlFilePath);

        IIniSettingsAdapter ResolveDefaultIniSettingsAdapter();
        /// <summary>
        /// Unlike the default adapter, this one targets the named file.
        /// </summary>
        IIniSettingsAdapter GetSpecialIniSettingsAdapter(string fileName);

        IObfuscationService ResolveObfuscationService();

        ISystemHelper ResolveSystemHelper();

        IProductSpecificSettings ResolveProductSpecificSettings();

        IMessageService ResolveMessageService();
        void RegisterMessageService(bool isSilentMode);

        ILogger ResolveDefaultLogger();
        /// <summary>
        /// Builds a logger from a location, file name, prodname and wsname.
        /// </summary>
        ILogger GetSpecialLogger(string location, string filename, string prodname, string wsname);

        void RegisterDefaultLogger(ILogger logger);

        IPendoHelper ResolvePendoHelper();
        void RegisterPendoHelper();

        /// <summary>
        /// Uses the full Pendo namespace for the factory type.
        /// </summary>
        Pelnero.Tracing.EventTracking.Pendo.ITrackingEventServiceFactory ResolveTrackingEventServiceFactory();
        void RegisterTrackingEventServiceFactory();

        ISettingsProvider ResolveSettingsProvider();
		/// <summary>
		/// Takes the silent-mode flag like RegisterMessageService.
		/// </summary>
		void RegisterSettingsProvider(bool isSilentMode);

        IFolderNameResolver ResolveFolderNameResolver();

        IServicesHelper ResolveServicesHelper();

        IProcessHelper ResolveProcessHelper();

        IAssemblyHelper ResolveAssemblyHelper();

        /// <summary>
        /// Takes the InstallationInfo the handler works with.
        /// </summary>
        IDownloadErrorHandler ResolveDownloadErrorHandler(InstallationInfo instllationInfo);

        /// <summary>
        /// Each locker is built for one patches file path.
        /// </summary>
        IPatchesFileLocker ResolvePatchesFileLocker(string patchesFilePath);

        IPatchesFileHelper ResolvePatchesFileHelper();

        IUpdatesListFilterer ResolveUpdatesListFilterer();

        IZipArchiver ResolveZipArchiver();

        IHttpDownloader ResolveHttpDownloader();

        IUpdaterService ResolveUpdaterServiceClient();

        IAppModeSettingsProvider ResolveAppModeSettingsProvider();

        /// <summary>
        /// Takes the four values that IAppModeSettingsProvider exposes as properties.
        /// </summary>
        void RegisterAppModeSettingsProvider(InstallationInfoMode mode, bool isAutomatic, bool isRestarted, string packageLocation);

        IDbAccessHelper ResolveDbAccessHelper();

        IScheduledUpdatesTimeValidator ResolveScheduledUpdatesTimeValidator();

        IPasswordSecurityHelper ResolvePasswordSecurityHelper();

        Rallato.CommonHelpers.Interfaces.IPassKeyValidationHelper ResolvePassKeyValidationHelper();
    }
}
