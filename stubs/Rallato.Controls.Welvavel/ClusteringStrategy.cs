// Stand-in for Welvavel's column clustering (how the header filter menu groups a column's values) and its
// column filters. The stand-in has no header filter menu, so a column keeps the strategy it is given, the
// labels are kept for it, and there are no column filters to reset.
namespace Rallato.Controls.Welvavel
{
	public class ClusteringStrategy
	{
		/// <summary>The label of the cluster of empty values.</summary>
		public static string EMPTY_LABEL = "[empty]";

		/// <summary>The label of the cluster of null values.</summary>
		public static string NULL_LABEL = "[null]";
	}

	public partial class OLVColumn
	{
		public ClusteringStrategy ClusteringStrategy { get; set; }
	}

	public partial class ObjectListView
	{
		/// <summary>Removes the column filters (the stand-in sets none); the text filter stays.</summary>
		public void ResetColumnFiltering()
		{
		}
	}
}
