// Stand-in for Infragistics' StateButtonTool.InitializeChecked: sets the state without a ToolClick.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class StateButtonTool
	{
		public void InitializeChecked(bool value)
		{
			Checked = value;
		}
	}
}
