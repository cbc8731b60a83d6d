using Rallato.Common.eDexEntities;

namespace Rallato.POAssist.eDexEntities
{
    /// <summary>The postal address of a directory entry.</summary>
    public class AddressData : IAddressDisplayable
    {
        public AddressData(string street1, string street2, string city, string state, string zip)
        {
            Street1 = street1 ?? string.Empty;
            Street2 = street2 ?? string.Empty;
            City = city ?? string.Empty;
            State = state ?? string.Empty;
            Zip = zip ?? string.Empty;
        }

        public string Street1 { get; }
        public string Street2 { get; }
        public string City { get; }
        public string State { get; }
        public string Zip { get; }

        /// <summary>"City, ST 12345", without the parts that are empty.</summary>
        public string CityStateZip()
        {
            string stateZip = string.Join(" ", State, Zip).Trim();
            if (City.Length == 0) return stateZip;
            return stateZip.Length == 0 ? City : City + ", " + stateZip;
        }

        public string MakeSearchString()
        {
            return string.Join(" ", Street1, Street2, City, State, Zip);
        }
    }
}
