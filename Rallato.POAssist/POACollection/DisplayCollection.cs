using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.POAssist.POACollection
{
    /// <summary>The rows a grid shows: the items handed in, in their order.</summary>
    public class DisplayCollection : List<object>
    {
        public DisplayCollection(IEnumerable items) : base(items.Cast<object>())
        {
        }
    }
}
