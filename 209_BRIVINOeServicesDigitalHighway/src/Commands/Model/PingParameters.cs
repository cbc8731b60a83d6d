using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
   /// <summary>
   /// Argument to the Ping command
   /// </summary>
   public class PingParameters
   {
      /// <summary>
      /// Target starts empty, and the count defaults to 4 pings.
      /// </summary>
      private string targetMachine = string.Empty;
      private int pingCount = 4;

      /// <summary>
      /// The name of the machine or ip address of the machine to ping
      /// </summary>
      public string TargetMachine
      {
         get { return this.targetMachine; }
         set { this.targetMachine = value; }
      }

      /// <summary>
      /// The number of times to ping the target machine
      /// </summary>
      public int PingCount
      {
         get { return this.pingCount;}
         set { this.pingCount = value; }
      }

   }
}
