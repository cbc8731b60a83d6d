using System;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.RTask.Engine.HiddenTasks
{
    /// <summary>
    /// Runs the command to clean up the HH stuff. This is an optimization for things so users don't wait for the clean up a patient.
    /// </summary>
    public class HeatlhHistoryCleanRunner : IHiddenTaskManager, IHiddenTaskTemplate
    {
        #region Implementation of IRecurringTaskManager

        /// <summary>
        /// Gets the title that will be used for tasks based upon this template.
        /// This title will be used when presenting the task manager as an
        /// option to the user.
        /// </summary>
        /// <value></value>
        public string Title
        {
            get
            {
                // Keep this text unchanged: HiddenTaskRunner uses it as the task name in the task
                // log.
                return "Remove expired Health History items";
            }
        }

        /// <summary>
        /// Gets the GUID that is associated with this manager.
        /// </summary>
        /// <value></value>
        public string GUID
        {
            get
            {
                return "8550AEAF-702F-4922-8B2C-6C01C87C6223";
            }
        }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// Executes the given task.
        /// </summary>
        /// <param name="addLogEntryCallback">The add log entry callback.</param>
        /// <param name="stillAliveCallback">The still alive callback.</param>
        /// <returns></returns>
        public bool ProcessTask(AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool results = false;
            try
            {
                // The using block returns the connection even when the update throws.
                using(Connection connection = Manager.GetNewConnection())
                {
                    // Items that are active (status 1) and whose end date has passed are set to
                    // status 0. Items with a null end date never expire. The statement takes no
                    // parameters, so null is passed.
                    connection.ExecuteSQLNonQuery("UPDATE admin.HHLinkPat_Item SET status = 0 WHERE enddate IS NOT NULL AND status = 1 AND enddate <= Sysdate", (SPParamTuple[])null);
                    results = true;
                }
            }
            catch (Exception e)
            {
                // The exception text goes only to the console. The task log gets a fixed message.
                addLogEntryCallback(ELogLevel.Error, "There was an error executing the SQL command to clear expired health history items.");
                Console.WriteLine("[E]Error executing health history statement " + e.Message);
            }
            return results;
        }
        #endregion
    }
}
