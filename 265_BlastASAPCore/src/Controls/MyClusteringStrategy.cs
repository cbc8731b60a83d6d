using Rallato.Controls.Welvavel;

namespace BlastASAP.Core.Controls
{
    /// <summary>
    /// The clustering of the list's date columns (appointment date, CC due date), whose empty dates show as
    /// "[None]" through the labels the view sets.
    /// </summary>
    public class MyClusteringStrategy : ClusteringStrategy
    {
    }
}
