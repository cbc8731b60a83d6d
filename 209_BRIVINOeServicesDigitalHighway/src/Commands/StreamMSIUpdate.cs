using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Streaming;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
  public class StreamMSIUpdate : ICommand
  {
    #region ICommand Implementation
    public string Execute(string parameters, IBroker broker, string transactionId)
    {
      var updateParameters = Serialization.XmlDeserialize<PushUpdateParameters>(parameters);

      string fileToProcess = Path.Combine(Path.GetDirectoryName(updateParameters.UpdateFile), Path.GetFileName(updateParameters.UpdateFile) + ".zip");
      string folderToZip = updateParameters.UpdateFile;

      if (!File.Exists(fileToProcess))
      {
        var packageResponse = PackageFiles(broker, folderToZip, fileToProcess);
        var packagingResult = Serialization.XmlDeserialize<CommandResponse>(packageResponse);

        if (packagingResult.Status != CommandResponseStatus.Success)
          return packageResponse;
      }

      var streamResponse = StreamFile(broker, updateParameters, fileToProcess, transactionId);
      var streamResult = Serialization.XmlDeserialize<CommandResponse>(streamResponse);

      if (streamResult.Status != CommandResponseStatus.Success)
        return streamResponse;

      return Serialization.XmlSerialize<CommandResponse>(
          new CommandResponse
          {
            Type = this.GetType().ToString(),
            Status = CommandResponseStatus.Success
          });
    }

    string StreamFile(IBroker broker, PushUpdateParameters updateParameters, string zipFilePath, string transactionId)
    {
      var request = new CommandRequest();
      request.Type = "BRIVINO.eServices.DigitalHighway.Commands.GetFileStream, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

      var streamInfo = new StreamInformation();
      streamInfo.URL = updateParameters.StreamURL;
      streamInfo.VirtualFilePath = zipFilePath;
      streamInfo.ProgressNotificationAddress = broker.Address;
      streamInfo.StreamSize = new FileInfo(zipFilePath).Length;

      var handlingInstructions = new CommandRequest();
      handlingInstructions.Type = "BRIVINO.eServices.DigitalHighway.Commands.RouteMSIUpdate, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

      streamInfo.HandlingInstructions = Serialization.XmlSerialize<CommandRequest>(handlingInstructions);

      request.Parameters = Serialization.XmlSerialize<StreamInformation>(streamInfo);
      request.TargetBrokerAddress = updateParameters.DestinationAddress;
      request.TransactionId = transactionId;

      return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
    }

    string PackageFiles(IBroker broker, string folderToZip, string zipFilePath)
    {
      var request = new CommandRequest();
      request.Type = "BRIVINO.eServices.DigitalHighway.Commands.PackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

      var packagingParameters = new PackagingParameters();
      packagingParameters.Input = folderToZip;
      packagingParameters.Output = zipFilePath;

      request.Parameters = Serialization.XmlSerialize<PackagingParameters>(packagingParameters);

      return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
    }
    #endregion
  }
}
