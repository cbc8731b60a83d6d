/*
 * Zips a directory into one archive file on request: the parameters are deserialized as
 * PackagingParameters, checked, and passed to SharpZipLib's FastZip, and a serialized success
 * response is returned.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.BZip2;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class PackageFiles : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            if (parameters == string.Empty || parameters == null) 
                throw new Exception("No parameters were specified for the PackageFiles command.");

            PackagingParameters packagingParameters = Serialization.XmlDeserialize<PackagingParameters>(parameters);

            // Input and Output are compared only with the empty string; a null Input still fails
            // at the Directory.Exists check, because that returns false for null.
            if (packagingParameters.Input == string.Empty) 
                throw new Exception("Input parameter was not specified for the PackageFiles command.");
            if (packagingParameters.Output == string.Empty) 
                throw new Exception("Output parameter was not specified for the PackageFiles command.");
            if (!Directory.Exists(packagingParameters.Input)) 
                throw new Exception("Input directory for the PackageFiles command could not be found.");

            FastZip fz = new FastZip();
            // Recursion is on, so files in subfolders are included, and the null file filter
            // excludes nothing.
            fz.CreateZip(packagingParameters.Output, packagingParameters.Input, true, null);

            return Serialization.XmlSerialize<CommandResponse>
                (new CommandResponse() { Status = CommandResponseStatus.Success, Type = this.GetType().ToString() });
        }
    }
}
