using Microsoft.Win32;

namespace DBConnectionProtocol.Interfaces
{
    public interface IRegistryHelper
    {
        string GetRegistryStringValue(RegistryKey mainKey, string subKey, string valName);
    }
}
