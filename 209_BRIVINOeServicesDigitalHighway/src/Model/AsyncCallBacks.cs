/*
 * Holds a list of command requests that starts empty. The setter replaces the whole list and can
 * set it to null.
 */
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Model
{
   public class AsyncCallbacks
   {
      private List<CommandRequest> callbackList = new List<CommandRequest>();

      public List<CommandRequest> CallbackList
      {
         get { return this.callbackList; }
         set { this.callbackList = value; }
      }

   }
}
