using System.Collections.Generic;
using Rallato.Common.eDexEntities;

namespace eDex.Common
{
    /// <summary>A load or search of the filter ended with these contacts.</summary>
    public delegate void LoadCompleted(List<IRoloListDisplayable> data);

    /// <summary>These objects of the filter were changed, for that reason.</summary>
    public delegate void FilterChanged(List<object> modifiedObjects, EChangeReason reason);
}
