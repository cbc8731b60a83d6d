using System.Collections.Generic;
using System.Linq;
using Rallato.Common.eDexEntities;

namespace Rallato.POAssist.eDexEntities
{
    /// <summary>
    /// The contact as an entry of eDex's directory. Addresses holds the lines street 1, street 2,
    /// city, state and zip.
    /// </summary>
    public partial class eDexContact : IRoloListDisplayable
    {
        public List<IPhoneDisplayable> PhoneNumbers => PhoneData.Parse(Phones).Cast<IPhoneDisplayable>().ToList();

        public IAddressDisplayable Address
        {
            get
            {
                string[] lines = (Addresses ?? string.Empty).Replace("\r", string.Empty).Split('\n');
                string Line(int i) => i < lines.Length ? lines[i].Trim() : string.Empty;
                return new AddressData(Line(0), Line(1), Line(2), Line(3), Line(4));
            }
        }

        public IContactCategoryDisplayable CType { get; set; }

        public string SearchNameString { get; set; }

        public object DBID { get => ContactID; set => ContactID = (int)value; }
    }
}
