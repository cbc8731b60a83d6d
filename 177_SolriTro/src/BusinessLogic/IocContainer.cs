/*
 * Works as a hand-written service locator. Each Resolve method creates its service on the first
 * call, keeps it in a field and returns that same instance on every later call. Services that take
 * the container in their constructor resolve their own dependencies from it. A single
 * ResolveSettingsProvider call therefore also creates the registry helper and the message service
 * it needs, and all callers share one instance of each service.
 */
using SolriTro.Interfaces;

namespace SolriTro.BusinessLogic
{
  public class IocContainer : IIocContainer
  {
    /// <summary>
    /// Each field stays null until its Resolve method first runs, and from then on holds the shared
    /// instance.
    /// </summary>
    private ILaunchApplicationService launchApplicationService;
    private IMessageService messageService;
    private IRegistryHelper registryHelper;
    private ISettingsProvider settingsProvider;
    private ISystemStartupConfigurationHelper systemStartupConfigurationHelper;
    private IProcessHelper processHelper;
    private ISystemHelper systemHelper;

    public ILaunchApplicationService ResolveLaunchApplicationService()
    {
      if (launchApplicationService is null)
      {
        launchApplicationService = new LaunchApplicationService(this);
      }

      return launchApplicationService;
    }

    public IRegistryHelper ResolveRegistryHelper()
    {
      if (registryHelper is null)
      {
        registryHelper = new RegistryHelper(this);
      }

      return registryHelper;
    }

    public ISettingsProvider ResolveSettingsProvider()
    {
      if (settingsProvider is null)
      {
        settingsProvider = new SettingsProvider(this);
      }

      return settingsProvider;
    }

    public IMessageService ResolveMessageService()
    {
      if (messageService is null)
      {
        messageService = new MessageService();
      }

      return messageService;
    }

    public ISystemStartupConfigurationHelper ResolveSystemStartupConfigurationHelper()
    {
      if (systemStartupConfigurationHelper is null)
      {
        systemStartupConfigurationHelper = new SystemStartupConfigurationHelper(this);
      }

      return systemStartupConfigurationHelper;
    }

    public IProcessHelper ResolveProcessHelper()
    {
      if (processHelper is null)
      {
        processHelper = new ProcessHelper();
      }

      return processHelper;
    }

    public ISystemHelper ResolveSystemHelper()
    {
      if (systemHelper is null)
      {
        systemHelper = new SystemHelper();
      }

      return systemHelper;
    }
  }
}
