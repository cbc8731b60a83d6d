using System;
using System.Diagnostics;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
  public class GetDigitalHighwayVersion : ICommand
  {
    #region ICommand Implementation

    public string Execute(string parameters, IBroker broker, string transactionId)
    {
      string assemblyFileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
      Logger.Info("Obtained assembly file version number: " + assemblyFileVersion);

      return Serialization.XmlSerialize<CommandResponse>(
            new CommandResponse
            {
              Type = this.GetType().ToString(),
              Result = assemblyFileVersion
            });
    }
    #endregion
  }
}
