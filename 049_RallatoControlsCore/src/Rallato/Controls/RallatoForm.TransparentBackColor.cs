// The suite's own base form (continued): its designer may set a transparent BackColor (080's device
// defaults dialog does), which a plain Form refuses.
using System.Windows.Forms;

namespace Rallato.Controls
{
	public partial class RallatoForm
	{
		public RallatoForm()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
	}
}
