using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rallato.Common.eDexEntities;

namespace Rallato.POAssist.eDexEntities
{
    /// <summary>
    /// One phone number of an eDex contact. A contact's numbers are kept in its Phones column as
    /// "&lt;type&gt;:&lt;number&gt;" entries joined by ';'.
    /// </summary>
    public class PhoneData : IPhoneDisplayable
    {
        public PhoneData(PhoneType phoneType, string number)
        {
            PhoneType = phoneType;
            Number = number ?? string.Empty;
        }

        public PhoneType PhoneType { get; }

        public string Number { get; set; }

        public string digits()
        {
            return Regex.Replace(Number, "[^0-9]", string.Empty);
        }

        internal static List<PhoneData> Parse(string phones)
        {
            var list = new List<PhoneData>();
            foreach (string entry in (phones ?? string.Empty).Split(';'))
            {
                int colon = entry.IndexOf(':');
                PhoneType type;
                if (colon > 0 && System.Enum.TryParse(entry.Substring(0, colon), out type))
                    list.Add(new PhoneData(type, entry.Substring(colon + 1)));
            }
            return list;
        }

        internal static string Format(IEnumerable<PhoneData> phones)
        {
            return string.Join(";", phones.Where(p => p.Number.Length > 0).Select(p => p.PhoneType + ":" + p.Number));
        }
    }
}
