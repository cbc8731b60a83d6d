namespace Rallato.Common.MVPCore
{
	/// <summary>
	/// A view that holds the presenter it created.
	/// </summary>
	public interface IPresenterAware<out TPresenter>
	{
		TPresenter Presenter { get; }
	}
}
