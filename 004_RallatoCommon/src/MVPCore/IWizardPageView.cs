namespace Rallato.Common.MVPCore
{
	/// <summary>
	/// A wizard page raises these as the wizard moves onto and off it.
	/// </summary>
	public interface IWizardPageView
	{
		event ViewEventHandler NavigatedTo;
		event ViewEventHandler NavigatedFrom;
	}
}
