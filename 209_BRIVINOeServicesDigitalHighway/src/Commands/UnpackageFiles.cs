/*
 * Extracts a zip archive into a folder with SharpZipLib's FastZip. Input and Output paths come
 * from XML PackagingParameters, and the answer is a successful CommandResponse. RouteMSIUpdate
 * reaches this command through the broker.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class UnpackageFiles : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            if (parameters == string.Empty || parameters == null) throw new Exception("No parameters were specified for the UnpackageFiles command.");
            PackagingParameters packagingParameters = Serialization.XmlDeserialize<PackagingParameters>(parameters);
            // Only an empty Input is rejected here; a null Input then fails the File.Exists test
            // below, which returns false for null.
            if (packagingParameters.Input == string.Empty) throw new Exception("Input parameter was not specified for the UnpackageFiles command.");
            if (packagingParameters.Output == string.Empty) throw new Exception("Output parameter was not specified for the UnpackageFiles command.");
            if (File.Exists(packagingParameters.Input) == false) throw new Exception("Input file for the UnpackageFiles command could not be found.");
            FastZip fastZip = new FastZip();
            // A null file filter extracts every entry into the Output folder, and any extraction
            // failure propagates as an exception rather than a failed status.
            fastZip.ExtractZip(packagingParameters.Input, packagingParameters.Output, null);
            return Serialization.XmlSerialize<CommandResponse>(
                    new CommandResponse()
                    {
                        Status = CommandResponseStatus.Success,
                        Type = this.GetType().ToString(),
                    });
        }
    }
}
