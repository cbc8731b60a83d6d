/*
 * Presenter contract: a covariant typed View, plus attaching and detaching any IView.
 */
using System.Windows.Forms;

namespace Rallato.Common.MVPCore
{
	public interface IPresenter<out TView> : IViewInteractionAware where TView : class, IView
	{
		TView View { get; }

		void AttachView(IView view);
		void DetachView();
	}
}
