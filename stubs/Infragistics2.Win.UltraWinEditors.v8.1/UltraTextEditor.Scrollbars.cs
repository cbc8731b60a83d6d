// Stand-in for Infragistics' UltraTextEditor (continued): the scroll bars of a multiline editor.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraTextEditor
	{
		public ScrollBars Scrollbars
		{
			get { return ScrollBars; }
			set { ScrollBars = value; }
		}
	}
}
