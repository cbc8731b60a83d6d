namespace Rallato.Common.eDexEntities
{
	public interface IAddressDisplayable
	{
		string Street1 { get; }
		string Street2 { get; }
		string City { get; }
		string State { get; }
		string Zip { get; }
		string CityStateZip();
		string MakeSearchString();
	}
}
