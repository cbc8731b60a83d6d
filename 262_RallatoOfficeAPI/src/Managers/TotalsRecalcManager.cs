using System;

using System.Drawing;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using System.Runtime.InteropServices;
using Rallato.Office.API.Properties;
using System.Windows.Forms;

namespace Rallato.Office.API.Managers
{
    /// <summary>
    /// Recurring task that hands the totals recalculation to the native TotalsRecalc library.
    /// </summary>
    public class TotalsRecalcManager : IRecurringTaskRegisterable, IRecurringTaskManager
    {

        /// <summary>
        /// The native entry point gets two raw function pointers, for the keep-alive ping and for
        /// logging. It returns 1 on success.
        /// </summary>
        [DllImport("TotalsRecalc.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int TOTRECALC_Recalc(IntPtr callbackDelegate, IntPtr logDelegate);

        #region IRecurringTaskRegisterable 
        public string Category
        {
            get { return "Purge and Reset"; }
        }

        public string Description
        {
            get { return "Recalculate the MTD and YTD totals"; }
        }

        public string GUID
        {
            // Identifies this task to the scheduler; changing it makes saved schedules stop
            // matching this task.
            get { return "1318C705-5A79-4D4C-AD7B-0D4BD46D1F5D"; }
        }

        public Bitmap IconImage
        {
            get
            {
                return Resources.Recalculate_Totals_32;
            }
        }

        public string Title
        {
            get { return "Recalculate Totals"; }
        }

        public decimal Version
        {
            get { return 1; }
        }
        public Int16 Priority
        {
            get { return 3; }
        }
        #endregion IRecurringTaskRegisterable

        #region IRecurringTaskManager
        /// <summary>
        /// Ask the user to confirm the task and return the setting data as 
        /// a serialized byte array string back to the caller
        /// </summary>
        /// <param name="lastSettingsData">byte array of last settings data if it exists</param>
        /// <param name="settingsData">byte sequence of settings string</param>
        /// <param name="lineDescription">Paramater containing text description of task time displayed in 
        /// task definition</param>
        /// <returns>true indicates that the returned string was initialized and is valid, false means that 
        /// the string was not initialized and should not be used for subsequent task init</returns>
        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            // The task takes no settings, so true is returned with null settingsData; callers must
            // not treat null as a failure here.
            lineDescription = "Recalculate MTD and YTD totals";
            settingsData = null;
            
            if (MessageBox.Show("This task will recalculate the financial information stored in the Totals records that are used to display financial and demographic information in various locations.","Recalculate Totals",
                            MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                return true;
            }
            return false;
           
        }



        /// <summary>
        /// Recalculate the MTD and YTD totals through the native recalculation library
        /// </summary>
        /// <param name="settingsData">byte array returned by GetRunSettingsString</param>
        /// <param name="addLogEntryCallback">Caller field container to return log information to</param>
        /// <param name="stillAliveCallback">Caller provided pinging service.  It is thenvironment reponsibility to
        /// keep any managed code alive that may be dealing with an allocated STAThread, if this call is not made 
        /// periodically (about once every 15-20 secs.).</param>
        /// <returns>true indicates success, false is a failure.</returns>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool rv = false;

            try
            {
                // Both delegates are held by GC handles so the garbage collector does not collect
                // them while native code may still call through their pointers. The handles are
                // freed only after the native call returns.
                GCHandle gcHPingHandle = GCHandle.Alloc(stillAliveCallback);
                IntPtr pingCallback = Marshal.GetFunctionPointerForDelegate(stillAliveCallback);

                GCHandle gcHLogHandle = GCHandle.Alloc(addLogEntryCallback);
                IntPtr logCallback = Marshal.GetFunctionPointerForDelegate(addLogEntryCallback);


               
                    // Any return value other than 1 counts as failure.
                    rv = (TOTRECALC_Recalc(pingCallback, logCallback) == 1);

                gcHPingHandle.Free();
                gcHLogHandle.Free();
                
            }
            catch (Exception exp)
            {
                Console.WriteLine("Unexpected Exception caught " + exp.Message);
                // Exceptions are also sent through the caller's log callback so the task log
                // records them.
                addLogEntryCallback(ELogLevel.Error, "Unexpected Exception caught " + exp.Message);
            }

            return rv;
        }

        /// <summary>
        /// Determine whether or not the caller has the rights necessary to run the task
        /// this routine is queried as part of the task check display to indicate whether
        /// or not the task can run
        /// </summary>
        /// <returns>true if task executable, false is not</returns>
        public bool CheckUserRights()
        {
            return true;
        }
        #endregion IRecurringTaskManager
    }
}
