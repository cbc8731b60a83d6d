/*
 * Exposes install settings read from the machine hive only and caches each one after the first
 * non-blank read; a blank result is not cached and is read again on the next access.
 */
using SolriTro.Interfaces;
using System;
using System.Linq;

namespace SolriTro.BusinessLogic
{
  public class SettingsProvider : ISettingsProvider
  {
    private readonly IRegistryHelper RegistryHelper;

    private string installType;
    private string exePath;

    public SettingsProvider(IIocContainer container)
    {
      RegistryHelper = container.ResolveRegistryHelper();
    }

    public string EXEPath 
    {
      get
      {
        if(string.IsNullOrWhiteSpace(exePath))
        {
          exePath = RegistryHelper.GetProductRegistryValue("General", "ExePath", "", true );
        }

        return exePath;
      }
    }

    public bool IsRallatoServer 
    {
      get
      {
        if(string.IsNullOrWhiteSpace(installType))
        {
          installType = RegistryHelper.GetProductRegistryValue("General", "NodeType", "", true);
        }

        // Matches case-insensitively anywhere in the value: "Server" gives true, and an empty
        // value gives false.
        return !string.IsNullOrEmpty(installType) && installType.ToUpperInvariant().Contains("SERVER");
      }
      
    }
  }
}
