namespace SolriTro.Interfaces
{
    /// <summary>
    /// Ioc Container interface
    /// </summary>
    public interface IIocContainer
    {
        /// <summary>
        /// Resolves LaunchApplicationService service
        /// </summary>
        /// <returns>ILaunchApplicationService service</returns>
        ILaunchApplicationService ResolveLaunchApplicationService();

        /// <summary>
        /// Resolves RegistryHelper service
        /// </summary>
        /// <returns>IRegistryHelper service</returns>
        IRegistryHelper ResolveRegistryHelper();

        /// <summary>
        /// Resolves MessageService service
        /// </summary>
        /// <returns>IMessageService service</returns>
        IMessageService ResolveMessageService();

        /// <summary>
        /// Resolves SystemStartupConfigurationHelper service
        /// </summary>
        /// <returns>ISystemStartupConfigurationHelper service</returns>
        ISystemStartupConfigurationHelper ResolveSystemStartupConfigurationHelper();

        /// <summary>
        /// Resolves SettingsProvider service
        /// </summary>
        /// <returns>ISettingsProvider service</returns>
        ISettingsProvider ResolveSettingsProvider();

        /// <summary>
        /// Resolves ProcessHelper service
        /// </summary>
        /// <returns>IProcessHelper service</returns>
        IProcessHelper ResolveProcessHelper();

		/// <summary>
		/// Resolves SystemHelper service
		/// </summary>
		/// <returns>ISystemHelper service</returns>
		ISystemHelper ResolveSystemHelper();
	}
}
