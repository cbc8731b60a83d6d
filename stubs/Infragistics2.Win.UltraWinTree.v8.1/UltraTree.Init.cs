// Stand-in for Infragistics' UltraTree: the designer's batch start and end (nothing is held back here).
using System.ComponentModel;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree : ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
