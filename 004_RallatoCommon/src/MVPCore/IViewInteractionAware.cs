using System.Windows.Forms;

namespace Rallato.Common.MVPCore
{
	/// <summary>
	/// Presenter side of a view's interaction: start, finish and the close query.
	/// </summary>
	public interface IViewInteractionAware
	{
		void OnInteractionStart();
		void OnInteractionFinished(DialogResult dialogResult);
		bool CanFinish();
	}
}
