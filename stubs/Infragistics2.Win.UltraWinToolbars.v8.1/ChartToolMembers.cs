// Stand-in for Infragistics' toolbar members that the chart (243) calls: a state button made by its
// key alone, a tool's position in its collection, a collection's test for a key, and whether a
// toolbar is one of the application's own (stock) toolbars.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class StateButtonTool
	{
		public StateButtonTool(string key) : this(key, string.Empty)
		{
		}
	}

	public abstract partial class ToolBase
	{
		/// <summary>The tool's position in the collection that holds it; -1 when none does.</summary>
		public int Index
		{
			get { return OwnerCollection != null ? OwnerCollection.IndexOf(this) : -1; }
		}
	}

	public abstract partial class ToolsCollectionBase
	{
		public bool Contains(string key)
		{
			return Exists(key);
		}
	}

	public partial class UltraToolbar
	{
		/// <summary>True for the application's own toolbars; false for toolbars that partners add.</summary>
		public bool IsStockToolbar { get; set; } = true;
	}
}
