/*
 * Adapts PendoTracker to the use case's event reporting. Construction starts the tracker and opens
 * a session with the serial number. TrackEvent sends each event under category DORVEFEN with a
 * per-machine visitor id, and Flush waits for pending posts. Send errors are appended to a log
 * file instead of propagating.
 */
using Rallato.Common.Helpers;
using Rallato.Shared.Nondb;
using System;
using TrackDBAccess.Interfaces;
using UsageTracker;
using UsageTracker.Pendo;

namespace TrackDBAccess.Dao
{
    public class TrackerDao : ITrackerDao
    {
        private PendoTracker pendoTracker;

        private readonly ISerialNumberHelper serialNumberHelper;

        public TrackerDao(ISerialNumberHelper serialNumberHelper)
        {
            pendoTracker = new PendoTracker();
            pendoTracker.Start();

            this.serialNumberHelper = serialNumberHelper;
            pendoTracker.StartSession(serialNumberHelper.GetSerialNumber(), System.Environment.MachineName);
        }

        public void TrackEvent(string eventName, string customData)
        {
            try
            {
                // Visitor id example: serial EVALUATION on machine PC01 gives
                // EVALUATIONPC01_DorvefenTracker.
                pendoTracker.TrackEvent("DORVEFEN", eventName, customData, serialNumberHelper.GetSerialNumber() + Environment.MachineName + "_DorvefenTracker");
            }
            catch (Exception e)
            {
                LogError("Error encountered logging track event: " + e.Message);
            }
        }

        internal void LogError(string errMessage)
        {
            try
            {
                // One line per error goes to DORVEFENUseErr.log under Doc\Exports in the common
                // path, stamped with a round-trip "o" timestamp; a failure here only reaches the
                // console.
                string filePath  = RegFuncs.GetCommonPath() + "Doc\\Exports\\" + "DORVEFENUseErr.log";
                string outErrMsg = $"{DateTime.Now:o}:   {errMessage + Environment.NewLine}";
                System.IO.File.AppendAllText(filePath, outErrMsg);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception encountered writing error log : " + e.Message);
            }
        }

        public void Flush()
        {
            pendoTracker.Stop();
        }
    }
}
