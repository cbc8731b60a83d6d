/*
 * Carries the values for a plugin management request: the install and notification broker
 * addresses, the InstallDTO list, and whether a restart command should run. Every field is null or
 * false until it is set.
 */
using System.Collections.Generic;
using BRIVINO.Common.EntityFramework.DataTransferObjects;

namespace BRIVINO.eServices.DigitalHighway.Model
{
   public class PluginManagementParameters
   {
      private string installBrokerAddress;
      private string notificationBrokerAddress;
      private List<InstallDTO> installs;
      private bool executeRestartCommand;

      public string InstallBrokerAddress
      {
         get { return this.installBrokerAddress; }
         set { this.installBrokerAddress = value; }
      }

      public string NotificationBrokerAddress
      {
         get { return this.notificationBrokerAddress; }
         set { this.notificationBrokerAddress = value; }
      }

      /// <summary>
      /// The list is not created here, so callers must check for null before iterating over it.
      /// </summary>
      public List<InstallDTO> Installs
      {
         get { return this.installs; }
         set { this.installs = value; }
      }    

      public bool ExecuteRestartCommand
      {
         get { return this.executeRestartCommand; }
         set { this.executeRestartCommand = value; }
      }
   }
}
