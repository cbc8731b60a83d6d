/*
 * Orders list-view items by comparing the Priority of their row objects, each of which must be
 * IScheduledTaskData or the cast throws.
 */
using System;
using System.Collections.Generic;
using Rallato.Controls.Welvavel;
using Rallato.Common.RecurringTasks;

namespace Rallato.RTask.Engine.Forms
{
    class ScheduledItemComparer : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            return ((IScheduledTaskData) x.RowObject).Priority.CompareTo(
                    ((IScheduledTaskData) y.RowObject).Priority);
        }
    }
}
