/*
 * Orders list-view groups by passing the row object of each group's first item to the broker's
 * scheduled-task comparison.
 */
using System.Collections.Generic;
using Rallato.Controls.Welvavel;
using Rallato.RTask.Engine.Managers;
using Rallato.Common.RecurringTasks;


namespace Rallato.RTask.Engine.Forms
{
    class GroupComparer : IComparer<OLVGroup>
    {
        
        private readonly RecurringTaskBroker _broker;


        public GroupComparer(RecurringTaskBroker manager)
        {
            _broker = manager;
        }

        public int Compare(OLVGroup x, OLVGroup y)
        {
            // Only the first item of each group is read, so every group must hold at least one
            // item.
            return _broker.CompareScheduledTasks(x.Items[0].RowObject, y.Items[0].RowObject);
        }
    }
}
