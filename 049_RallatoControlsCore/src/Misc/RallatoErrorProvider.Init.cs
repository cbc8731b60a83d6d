using System.ComponentModel;

namespace Rallato.Controls.Core.Misc
{
	public partial class RallatoErrorProvider
	{
		/// <summary>The designer's batch start and end (ErrorProvider's ISupportInitialize).</summary>
		public void BeginInit()
		{
			((ISupportInitialize)this).BeginInit();
		}

		public void EndInit()
		{
			((ISupportInitialize)this).EndInit();
		}
	}
}
