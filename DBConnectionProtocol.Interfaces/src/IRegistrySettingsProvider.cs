namespace DBConnectionProtocol.Interfaces
{
    public interface IRegistrySettingsProvider
    {
        string GetPelneroInstallType();
        string GetAceEnginePath();
    }
}
