namespace Rallato.Common.PartnerComponents
{
	/// <summary>
	/// What names a partner component: its display title and its registration GUID.
	/// </summary>
	public interface IBasicPartnerId
	{
		string Title { get; }
		string GUID { get; }
	}
}
