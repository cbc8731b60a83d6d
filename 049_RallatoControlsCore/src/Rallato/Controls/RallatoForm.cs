// The suite's own base form (not in the tree): the plain Form that the suite's dialogs and wizard panes
// derive from.
using System.Windows.Forms;

namespace Rallato.Controls
{
	public partial class RallatoForm : Form
	{
	}
}
