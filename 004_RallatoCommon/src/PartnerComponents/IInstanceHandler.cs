namespace Rallato.Common.PartnerComponents
{
	/// <summary>
	/// Creates and releases the running instance of a registered component.
	/// </summary>
	public interface IInstanceHandler
	{
		object Instance { get; }
		bool Instantiate();
		void KillInstance();
	}
}
