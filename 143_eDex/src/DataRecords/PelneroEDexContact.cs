using System;
using System.Collections.Generic;
using Rallato.Common.eDexEntities;
using Rallato.Persist;
using Rallato.POAssist.eDexEntities;

namespace eDex.DataRecords
{
    /// <summary>
    /// A contact entered in eDex itself (admin.edex_contacts) as the directory lists it. Its phones
    /// are kept as "&lt;type&gt;:&lt;number&gt;" entries joined by ';' and its address as the lines of
    /// Addresses (street 1, street 2, city, state, zip). Its DBID is the contact id as a long.
    /// </summary>
    public class PelneroEDexContact : IRoloListDisplayable
    {
        private IRallatoContact _contact;

        public PelneroEDexContact()
        {
        }

        public PelneroEDexContact(IRallatoContact contact)
        {
            PopulateContactRec(contact);
        }

        public string Name { get; set; }

        public List<IPhoneDisplayable> PhoneNumbers { get; set; }

        public IAddressDisplayable Address { get; set; }

        public IContactCategoryDisplayable CType { get; set; }

        public string SearchNameString { get; set; }

        public object DBID { get; set; }

        public string Email => _contact?.Email ?? string.Empty;

        public IRallatoContact Record => _contact;

        public bool Load(int id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to load eDex contact of ID: " + id.ToString() + "\n" + ex.Message);
                return false;
            }
            return true;
        }

        internal void PopulateContactRec(IRallatoContact contact)
        {
            _contact = contact;
            DBID = (long)contact.ContactID;
            Name = string.IsNullOrWhiteSpace(contact.CompanyName) ? (contact.ContactName ?? string.Empty).Trim() : contact.CompanyName.Trim();

            string[] lines = (contact.Addresses ?? string.Empty).Replace("\r", string.Empty).Split('\n');
            string Line(int i) => i < lines.Length ? lines[i].Trim() : string.Empty;
            Address = new AddressData(Line(0), Line(1), Line(2), Line(3), Line(4));

            PhoneNumbers = new List<IPhoneDisplayable>();
            foreach (string entry in (contact.Phones ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = entry.IndexOf(':');
                if (colon > 0 && Enum.TryParse(entry.Substring(0, colon), true, out PhoneType type))
                    PhoneNumbers.Add(new PhoneData(type, entry.Substring(colon + 1)));
            }

            SearchNameString = string.Join(" ", Name, contact.ContactName, Address.MakeSearchString(), contact.Email);
            foreach (PhoneData pd in PhoneNumbers)
            {
                SearchNameString = string.Join(" ", SearchNameString, pd.digits());
            }
            SearchNameString = SearchNameString.ToUpper();
        }

        public bool DeleteRecord()
        {
            return _contact != null && _contact.Delete(Rallato.Persist.Core.Manager.GetNewConnection());
        }
    }
}
