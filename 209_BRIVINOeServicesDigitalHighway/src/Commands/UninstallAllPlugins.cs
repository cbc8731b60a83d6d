/*
 * Asks the broker for the installed plugin list and runs msiexec to remove each product code in
 * turn. It then deletes the Repository folder beside the Digital Highway Server service
 * executable, which it finds with a WMI query. The response carries only the type and the default
 * Success status, and msiexec exit codes are not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.Common.EntityFramework.DataTransferObjects;
using System.Diagnostics;
using System.IO;
using System.Management;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
   /// <summary>
   /// Command to unistall all plugins
   /// </summary>
   public class UninstallAllPlugins : ICommand
   {
      /// <summary>
      /// Executes the command, uninstalling every installed plugin and removing the repository folder
      /// </summary>
      public string Execute(string parameters, IBroker broker, string transactionId)
      {
         CommandResponse response = new CommandResponse();
         response.Type = this.GetType().ToString();

         List<InstallDTO> installList = this.GetListOfInstalledPlugins(broker);

         foreach(InstallDTO install in installList)
         {
            // Quotes are stripped so that the code sits inside exactly one pair of quotes, and a
            // null code becomes empty. For example, "{ABC}" becomes /x "{ABC}".
            string productCode = (install.MSIProductCode ?? string.Empty).Replace("\"", "");

            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = "msiexec.exe";
            start.Arguments = "/x \"" + productCode + "\"";
            start.WindowStyle = ProcessWindowStyle.Hidden;
            start.UseShellExecute = true;

            Process p = Process.Start(start);
            // Waiting runs the uninstalls one at a time and lets them finish before the repository
            // folder is deleted.
            p.WaitForExit();
         }

         //Retrieve the repository folder
         string servicePath = this.GetWindowsServicePath();

         string repositoryPath = Path.Combine(servicePath, "Repository");
         // If no service matches, servicePath is empty, and Combine returns the relative path
         // Repository, which resolves against the current directory.
         if (Directory.Exists(repositoryPath))
         {
            Directory.Delete(repositoryPath, true);
         }


         return Serialization.XmlSerialize<CommandResponse>(response);
      }

      private string GetWindowsServicePath()
      {
         string serviceName = "Digital Highway Server";

         string path = string.Empty;
         using (ManagementObjectSearcher searchProcNum = new System.Management.ManagementObjectSearcher("SELECT PathName from Win32_Service where DisplayName =\"" + serviceName + "\""))
         {
             foreach (ManagementObject service in searchProcNum.Get())
             {
                 // If several services share the display name, the last one found wins. Quotes
                 // around the executable path are removed before its folder is taken.
                 path = Path.GetDirectoryName(service["PathName"].ToString().Replace("\"", ""));
             }
         }

         return path;
      }

      /// <summary>
      /// Gets a list of plugins currently installed on this Digital Highway from the Digital Highway Ecosystem.
      /// </summary>
      private List<InstallDTO> GetListOfInstalledPlugins(IBroker broker)
      {
         CommandRequest request = new CommandRequest(); 
         request.Type = "BRIVINO.eServices.DigitalHighway.Commands.GetInstalledPlugins, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

         string response = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
         CommandResponse outgoingResponse = Serialization.XmlDeserialize<CommandResponse>(response);

         // The Result of the GetInstalledPlugins response is itself XML for a list of InstallDTO.
         List<InstallDTO> result = Serialization.XmlDeserialize<List<InstallDTO>>(outgoingResponse.Result);
         return result;
      }

   }
}
