namespace Rallato.Common.MVPCore
{
	/// <summary>
	/// A wizard page view: a view that raises these as the wizard moves onto and off it.
	/// </summary>
	public interface IWizardPageView : IView
	{
		event ViewEventHandler NavigatedTo;
		event ViewEventHandler NavigatedFrom;
	}
}
