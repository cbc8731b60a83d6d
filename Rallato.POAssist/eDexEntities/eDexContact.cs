using System.Collections.Generic;
using System.Linq;
using Rallato.Common.eDexEntities;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.eDex;

namespace Rallato.POAssist.eDexEntities
{
    /// <summary>An eDex contact (admin.v_eDexContacts, written to admin.edex_contacts) with its phone numbers.</summary>
    public partial class eDexContact : eDexContactRecord
    {
        public eDexContact()
        {
        }

        public eDexContact(int contactId) : base(contactId)
        {
        }

        /// <summary>The name a list shows: the company (a pharmacy, a lab), else the person.</summary>
        public string Name => string.IsNullOrEmpty(CompanyName) ? ContactName : CompanyName;

        public PhoneData CellNum { get => GetPhone(PhoneType.Mobile); set => SetPhone(PhoneType.Mobile, value); }

        public PhoneData WorkNum { get => GetPhone(PhoneType.Work); set => SetPhone(PhoneType.Work, value); }

        public PhoneData FaxNum { get => GetPhone(PhoneType.WorkFax); set => SetPhone(PhoneType.WorkFax, value); }

        private PhoneData GetPhone(PhoneType type)
        {
            return PhoneData.Parse(Phones).FirstOrDefault(p => p.PhoneType == type);
        }

        private void SetPhone(PhoneType type, PhoneData value)
        {
            List<PhoneData> phones = PhoneData.Parse(Phones).Where(p => p.PhoneType != type).ToList();
            if (value != null)
                phones.Add(new PhoneData(type, value.Number));
            Phones = PhoneData.Format(phones);
        }

        /// <summary>Inserts a new contact or updates this one.</summary>
        public bool Save(IConnection con)
        {
            return ContactID == 0 ? Insert(con) : Update(con);
        }

        public bool UpdateRecord()
        {
            return Update(null);
        }

        public static EntityCollection<eDexContact> LoadAllByCategoryID(int categoryId)
        {
            return EntityCollection<eDexContact>.LoadBySqlStatement(null,
                "SELECT * FROM admin.v_eDexContacts WHERE contactcategoryid = ? ORDER BY contactid", new object[] { categoryId });
        }
    }
}
