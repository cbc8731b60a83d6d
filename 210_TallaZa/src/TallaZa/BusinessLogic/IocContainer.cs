/*
 * Builds and hands out the updater's service objects as a hand-written container, and each helper
 * takes the container as its constructor argument so it can resolve its own dependencies. Most
 * Resolve methods create their object on the first call and keep it in a field, so every caller of
 * the same container shares one instance. Others return a new object on each call, and the package
 * files helper is created together with the container. The scheduler must be registered before it
 * can be resolved. RegisterLogger should run before the first helper that captures the logger is
 * resolved.
 */
using System;
using System.Diagnostics;
using System.Threading;
using TallaZa.Interfaces;
using Rallato.Updater;
using IDbAccessHelper = Rallato.Updater.Interfaces.IDbAccessHelper;
using IFileSystemHelper = Rallato.Updater.Interfaces.IFileSystemHelper;
using IObfuscationService = Rallato.Updater.Interfaces.IObfuscationService;
using IScheduledUpdatesTimeValidator = Rallato.Updater.Interfaces.IScheduledUpdatesTimeValidator;
using IZipArchiver = Rallato.Updater.Interfaces.IZipArchiver;
using TallaZa.WcfService;

namespace TallaZa.BusinessLogic
{
    public class IocContainer : IIocContainer
    {
        /// <summary>
        /// Starts as a logger with no event log, which discards entries, so helpers resolved before
        /// RegisterLogger still get a working logger. Helpers such as RegistryHelper copy the
        /// logger in their constructor and keep this instance even after RegisterLogger replaces
        /// it.
        /// </summary>
        private ILogger logger = new Logger(null); //keep a default here
        private INativeApiHelper nativeApiHelper;
        private IRegistryHelper registryHelper;
        private ISettingsProvider settingsProvider;
        private ISystemHelper systemHelper;
        private IServicesHelper servicesHelper;
        private IPatchesFileHelper patchesFileHelper;
        private IFileSystemHelper fileSystemHelper;
        private IObfuscationService obfuscationService;
        private IScheduledUpdatesTimeValidator scheduledUpdatesTimeValidator;
        /// <summary>
        /// Stays null until RegisterAutoCheckForUpdatesScheduler runs, and
        /// ResolveAutoCheckForUpdatesScheduler throws while it is null.
        /// </summary>
        private IServiceTaskScheduler autoCheckForUpdatesScheduler;
        private IDbAccessHelper dbAccessHelper;
        private ISerialNumberHelper serialNumberHelper;
        private IAutoUpdateSettingsHelper autoUpdateSettingsHelper;
        /// <summary>
        /// Created eagerly with the container rather than on first use, and the same instance is
        /// returned on every call.
        /// </summary>
        private readonly IPackageFilesHelper packageFilesHelper = new PackageFilesHelper();

        public INativeApiHelper ResolveNativeApiHelper()
        {
            if (nativeApiHelper == null)
            {
                nativeApiHelper = new NativeApiHelper();
            }

            return nativeApiHelper;
        }

        public IPackageFilesHelper ResolvePackageFilesHelper()
        {
            return packageFilesHelper;
        }

        public IPatchesFileHelper ResolvePatchesFileHelper()
        {
            if (patchesFileHelper == null)
            {
                patchesFileHelper = new PatchesFileHelper(this);
            }

            return patchesFileHelper;
        }

        public IObfuscationService ResolveObfuscationService()
        {
            if (obfuscationService == null)
            {
                obfuscationService = new ObfuscationService();
            }

            return obfuscationService;
        }

        /// <summary>
        /// Only UpdaterService is recognised, and any other type yields null. Each call builds a
        /// new service instance bound to this container.
        /// </summary>
        public object ResolveWcfService(Type serviceType)
        {
            object obj = null;
            if (serviceType == typeof(WcfService.UpdaterService))
            {
                obj = new WcfService.UpdaterService(this);
            }

            return obj;
        }

        public IFileSystemHelper ResolveFileSystemHelper()
        {
            if (fileSystemHelper == null)
            {
                fileSystemHelper = new FileSystemHelper();
            }

            return fileSystemHelper;
        }

        /// <summary>
        /// Returns a new launcher on each call, so its constructor reads the executable path from
        /// settings again every time.
        /// </summary>
        public IUpdateManagerLauncher ResolveUpdateManagerLauncher()
        {
            return new UpdateManagerLauncher(this);
        }

        public IRegistryHelper ResolveRegistryHelper()
        {
            if (registryHelper == null)
            {
                // RegistryHelper resolves the logger in its constructor, so whatever logger is
                // current at this first call is the one it keeps for good.
                registryHelper = new RegistryHelper(this);
            }

            return registryHelper;
        }

        public ISystemHelper ResolveSystemHelper()
        {
            if (systemHelper == null)
            {
                systemHelper = new SystemHelper();
            }

            return systemHelper;
        }

        /// <summary>
        /// Returns a new adapter bound to the given file on each call. Nothing is cached, so
        /// adapters for different files can exist side by side.
        /// </summary>
        public IIniSettingsAdapter ResolveIniSettingsAdapter(string fileName)
        {
            return new IniSettingsAdapter(fileName, this);
        }

        public ISettingsProvider ResolveSettingsProvider()
        {
            if (settingsProvider == null)
            {
                // Constructing SettingsProvider resolves the registry helper, the services helper
                // and an INI adapter through this container, so this first call also creates those
                // helpers if they do not exist yet.
                settingsProvider = new SettingsProvider(this);
            }

            return settingsProvider;
        }

        public IZipArchiver ResolveZipArchiver()
        {
            return new ZipArchiver();
        }

        public IServicesHelper ResolveServicesHelper()
        {
            if (servicesHelper == null)
            {
                servicesHelper = new ServicesHelper();
            }

            return servicesHelper;
        }

        /// <summary>
        /// Each call builds a new helper, but its constructor resolves the cached settings
        /// provider, so all instances share that provider.
        /// </summary>
        public ISystemRequirementsHelper ResolveSystemRequirementsHelper()
        {
            return new SystemRequirementsHelper(this);
        }

        public IFileAccessLocker ResolveFileAccessLocker(string filePath, string fileName)
        {
            return new FileAccessLocker(filePath, fileName, this);
        }

        /// <summary>
        /// Replaces the current logger. Later ResolveLogger calls return the new one, but helpers
        /// already built keep the logger they captured.
        /// </summary>
        public void RegisterLogger(EventLog eventLog)
        {
            logger = new Logger(eventLog);
        }

        public ILogger ResolveLogger()
        {
            if (logger == null)
            {
                logger = new Logger(null);
            }

            return logger;
        }

        /// <summary>
        /// Each call builds a new Worker tied to the given token, and nothing is cached.
        /// </summary>
        public Worker ResolveWorker(CancellationToken token)
        {
            return new Worker(token, this);
        }

        public IServiceTaskScheduler ResolveAutoCheckForUpdatesScheduler()
        {
            // Throws while no scheduler has been registered, so
            // RegisterAutoCheckForUpdatesScheduler has to run first.
            if (autoCheckForUpdatesScheduler == null)
            {
                throw new InvalidOperationException("AutoCheckForUpdatesScheduler is not registered in the container.");
            }

            return autoCheckForUpdatesScheduler;
        }

        public IServiceTaskScheduler RegisterAutoCheckForUpdatesScheduler(Action<bool> action)
        {
            // Each call creates a fresh scheduler that reads its schedule from the Install section
            // under ScheduledUpdatesTime and replaces any earlier one in the field. The action is
            // later given true for a critical-only run.
            autoCheckForUpdatesScheduler = new ServiceTaskScheduler(this, "Install", "ScheduledUpdatesTime", action);

            return autoCheckForUpdatesScheduler;
        }

        public IScheduledUpdatesTimeValidator ResolveScheduledUpdatesTimeValidator()
        {
            if (scheduledUpdatesTimeValidator == null)
            {
                scheduledUpdatesTimeValidator = new ScheduledUpdatesTimeValidator();
            }

            return scheduledUpdatesTimeValidator;
        }

        public IDbAccessHelper ResolveDbAccessHelper()
        {
            if (dbAccessHelper == null)
            {
                dbAccessHelper = new DbAccessHelper();
            }

            return dbAccessHelper;
        }

        public ISerialNumberHelper ResolveSerialNumberHelper(string settingsFilePath)
        {
            // Only the first call's settingsFilePath is used. Later calls return the cached helper
            // whatever path they pass.
            if (serialNumberHelper == null)
            {
                serialNumberHelper = new SerialNumberHelper(settingsFilePath, this);
            }

            return serialNumberHelper;
        }

        public IAutoUpdateSettingsHelper ResolveAutoUpdateSettingsHelper()
        {
            if (autoUpdateSettingsHelper == null)
            {
                autoUpdateSettingsHelper = new AutoUpdateSettingsHelper();
            }

            return autoUpdateSettingsHelper;
        }
    }
}
