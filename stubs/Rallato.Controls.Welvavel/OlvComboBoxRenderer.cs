// Stand-in for Welvavel's combo box cell renderer: marks a column whose cells are edited through a
// drop-down (the stand-in list draws the cell's text as it does for any column).
namespace Rallato.Controls.Welvavel.Rendering
{
	public class OlvComboBoxRenderer
	{
	}
}
