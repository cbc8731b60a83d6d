/*
 * Acts as a queue entry with no backing record, since it passes null to the base, and reports the
 * name in ADD_QUE_NAME and a queue id of 0.
 */
using System.Collections.Generic;
using Rallato.PORep.RecurringTask;

namespace Rallato.RTask.Engine.Managers
{
    public class CreateNewPlaceholderTaskData : DropTaskPlaceHolder
    {
        /// <summary>
        /// Static and not readonly, so assigning it changes the name every instance reports.
        /// </summary>
        internal static string ADD_QUE_NAME = "New Queue";
        internal CreateNewPlaceholderTaskData()
            : base(null)
        {
        }
        public override string QueueName
        {
            get
            {
                return ADD_QUE_NAME;
            }
        }
        public override int QueueId
        {
            get
            {
                return 0;
            }
        }
    }
}
