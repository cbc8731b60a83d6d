using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using Pelnero.Common.Services.Url;
using Pelnero.Tracing.EventTracking.Pendo;
using Rallato.CommonHelpers.Interfaces;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;
using Rallato.Updater.UpdaterServiceClient;

namespace Rallato.Updater
{
    /// <summary>
    /// The updater's services. Each Resolve hands out one shared instance, made on first use; the Get
    /// methods make a new one for the file they are given. The message service, settings provider and
    /// app mode are what the program registers at startup (their defaults: interactive, standard mode).
    /// </summary>
    public class IocContainer : IIocContainer
    {
        private const string UpdaterServiceEndpointPath = "RALLATO/UpdaterService";

        private readonly ConcurrentDictionary<Type, object> instances = new ConcurrentDictionary<Type, object>();
        private ILogger defaultLogger;

        public event EventHandler DefaultLoggerChanged;

        private T Single<T>(Func<T> create) where T : class
        {
            return (T)instances.GetOrAdd(typeof(T), _ => create());
        }

        private void Register<T>(T instance) where T : class
        {
            instances[typeof(T)] = instance;
        }

        public IUrlService ResolveUrlService() => Single<IUrlService>(() => new UrlService());

        public INativeApiHelper ResolveNativeApiHelper() => Single<INativeApiHelper>(() => new NativeApiHelper());

        public IFileSystemHelper ResolveFileSystemHelper() => Single<IFileSystemHelper>(() => new FileSystemHelper());

        public ILaunchApplicationService ResolveLaunchApplicationService() => Single<ILaunchApplicationService>(() => new LaunchApplicationService());

        public IRegistryHelper ResolveRegistryHelper() => Single<IRegistryHelper>(() => new RegistryHelper(this));

        public ISerialNumberProvider GetSerialNumberProvider(string autoDlFilePath) => new SerialNumberProvider(autoDlFilePath, this);

        /// <summary>
        /// The adapter without a file of its own: every call names its file.
        /// </summary>
        public IIniSettingsAdapter ResolveDefaultIniSettingsAdapter() => Single<IIniSettingsAdapter>(() => new IniSettingsAdapter(null, this));

        public IIniSettingsAdapter GetSpecialIniSettingsAdapter(string fileName) => new IniSettingsAdapter(fileName, this);

        public IObfuscationService ResolveObfuscationService() => Single<IObfuscationService>(() => new ObfuscationService());

        public ISystemHelper ResolveSystemHelper() => Single<ISystemHelper>(() => new SystemHelper());

        public IProductSpecificSettings ResolveProductSpecificSettings() => Single<IProductSpecificSettings>(() => new PelneroSettings());

        public IMessageService ResolveMessageService() => Single<IMessageService>(() => new MessageService(this, false));

        public void RegisterMessageService(bool isSilentMode) => Register<IMessageService>(new MessageService(this, isSilentMode));

        public ILogger ResolveDefaultLogger() => defaultLogger;

        public ILogger GetSpecialLogger(string location, string filename, string prodname, string wsname) => new Logger(location, filename, prodname, wsname);

        public void RegisterDefaultLogger(ILogger logger)
        {
            defaultLogger = logger;
            DefaultLoggerChanged?.Invoke(this, EventArgs.Empty);
        }

        public IPendoHelper ResolvePendoHelper() => Single<IPendoHelper>(() => new PendoHelper(this));

        public void RegisterPendoHelper() => Register<IPendoHelper>(new PendoHelper(this));

        public ITrackingEventServiceFactory ResolveTrackingEventServiceFactory() => Single<ITrackingEventServiceFactory>(() => new TrackingEventServiceFactory());

        public void RegisterTrackingEventServiceFactory() => Register<ITrackingEventServiceFactory>(new TrackingEventServiceFactory());

        public ISettingsProvider ResolveSettingsProvider() => Single<ISettingsProvider>(() => new SettingsProvider(this, false));

        public void RegisterSettingsProvider(bool isSilentMode) => Register<ISettingsProvider>(new SettingsProvider(this, isSilentMode));

        public IFolderNameResolver ResolveFolderNameResolver() => Single<IFolderNameResolver>(() => new FolderNameResolver(this));

        public IServicesHelper ResolveServicesHelper() => Single<IServicesHelper>(() => new ServicesHelper(this));

        public IProcessHelper ResolveProcessHelper() => Single<IProcessHelper>(() => new ProcessHelper(this));

        public IAssemblyHelper ResolveAssemblyHelper() => Single<IAssemblyHelper>(() => new AssemblyHelper());

        public IDownloadErrorHandler ResolveDownloadErrorHandler(InstallationInfo instllationInfo) => new DownloadErrorHandler(instllationInfo);

        public IPatchesFileLocker ResolvePatchesFileLocker(string patchesFilePath) => new PatchesFileLocker(patchesFilePath, this);

        public IPatchesFileHelper ResolvePatchesFileHelper() => Single<IPatchesFileHelper>(() => new PatchesFileHelper(this));

        public IUpdatesListFilterer ResolveUpdatesListFilterer() => Single<IUpdatesListFilterer>(() => new UpdatesListFilterer(this));

        public IZipArchiver ResolveZipArchiver() => new ZipArchiver();

        public IHttpDownloader ResolveHttpDownloader() => new HttpDownloader();

        /// <summary>
        /// A client of the updater service on the Pelnero server (210's TallaZa service), on the
        /// server's name and the updater service port (General\UpdaterServicePortNumber, 6609).
        /// </summary>
        public IUpdaterService ResolveUpdaterServiceClient()
        {
            var settings = ResolveSettingsProvider();
            var binding = new NetTcpBinding
            {
                MaxReceivedMessageSize = 4294967296L,
                MaxBufferSize = 65536,
                ReceiveTimeout = TimeSpan.FromMinutes(59),
                SendTimeout = TimeSpan.FromMinutes(59),
                TransferMode = TransferMode.Streamed
            };
            binding.Security.Mode = SecurityMode.None;
            var address = new EndpointAddress($"net.tcp://{settings.GetServerMachineName()}:{settings.GetUpdaterServicePortNumber()}/{UpdaterServiceEndpointPath}");
            return new UpdaterServiceClient.UpdaterServiceClient(binding, address);
        }

        public IAppModeSettingsProvider ResolveAppModeSettingsProvider() => Single<IAppModeSettingsProvider>(() => new AppModeSettingsProvider(InstallationInfoMode.UiMode, false, false, string.Empty));

        public void RegisterAppModeSettingsProvider(InstallationInfoMode mode, bool isAutomatic, bool isRestarted, string packageLocation)
        {
            Register<IAppModeSettingsProvider>(new AppModeSettingsProvider(mode, isAutomatic, isRestarted, packageLocation));
        }

        public IDbAccessHelper ResolveDbAccessHelper() => Single<IDbAccessHelper>(() => new DbAccessHelper());

        public IScheduledUpdatesTimeValidator ResolveScheduledUpdatesTimeValidator() => Single<IScheduledUpdatesTimeValidator>(() => new ScheduledUpdatesTimeValidator());

        public IPasswordSecurityHelper ResolvePasswordSecurityHelper() => Single<IPasswordSecurityHelper>(() => new PasswordSecurityHelper(this));

        public IPassKeyValidationHelper ResolvePassKeyValidationHelper() => Single<IPassKeyValidationHelper>(() => new Rallato.CommonHelpers.Helpers.PassKeyValidationHelper());
    }
}
