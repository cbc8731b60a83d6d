// Stand-in for Infragistics' UltraToolbarsManager.EventManager.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		private readonly ToolbarsEventManager eventManager = new ToolbarsEventManager();

		public ToolbarsEventManager EventManager
		{
			get { return eventManager; }
		}
	}
}
