// Stand-in for Infragistics' ToolsCollection: an instance of the manager's tool put at a given position.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ToolsCollection
	{
		public ToolBase InsertTool(int index, string key)
		{
			ToolBase instance = AddTool(key);
			ChangeIndexOf(instance, index);
			return instance;
		}
	}
}
