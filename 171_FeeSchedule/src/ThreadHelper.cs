/*
 * Runs an action on a single-threaded-apartment thread: inline and synchronously when the caller
 * already is STA, otherwise on a new thread.
 */
using System.Threading;
namespace FeeSchedule
{
  public class ThreadHelper
  {
    public static void RunInSTAThread(ThreadStart threadAction)
    {
      if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
        // we're already in an STA thread
        threadAction();
      else
      {
        Thread thread = new Thread(threadAction);
        thread.SetApartmentState(ApartmentState.STA);
        // The caller does not wait; the action may still be running on return.
        thread.Start();
      }
    }
  }
}
