using System.Collections.Generic;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.Progress
{
    public partial class ProgressFilter
    {
        /// <summary>While set, changes of the filter raise no FilterModified (a report sets several at once).</summary>
        public bool SuspendEventFire { get; set; }

        /// <summary>The progress items that the view shows (the filter's items are the procedures).</summary>
        public List<IProgressItemContainer> FilteredData
        {
            get { return new List<IProgressItemContainer>(FilteredProcedures); }
        }
    }
}
