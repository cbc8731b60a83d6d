// Stand-in for the designer's way of filling a toolbar or menu: the tool objects themselves are
// placed (they take the manager's tool of the same key when drawn), and tools are read by position.
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolsCollectionBase
	{
		public ToolBase GetItem(int index)
		{
			return items[index];
		}
	}

	public partial class ToolsCollection
	{
		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
				AddItem(tool);
		}
	}
}
