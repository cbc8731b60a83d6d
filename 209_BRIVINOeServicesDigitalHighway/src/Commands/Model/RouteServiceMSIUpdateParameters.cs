/*
 * Holds a local install path and an MSI product code as plain settable strings, both null until
 * assigned.
 */
namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
   public class RouteServiceMSIUpdateParameters
   {
      private string localInstallPath;
      private string productCode;

      public string LocalInstallPath
      {
         get { return this.localInstallPath; }
         set { this.localInstallPath = value; }
      }

      public string MSIProductCode
      {
         get { return this.productCode; }
         set { this.productCode = value; }
      }
   }
}
