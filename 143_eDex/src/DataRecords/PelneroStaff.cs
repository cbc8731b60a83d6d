using System;
using System.Collections.Generic;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using ValtaNix.Common.Interfaces;

namespace eDex.DataRecords
{
    /// <summary>A staff member of the practice (admin.v_staff) as the directory lists it.</summary>
    public class PelneroStaff : IRoloListDisplayable
    {
        private IRallatoStaff _staff;

        public PelneroStaff()
        {
        }

        public PelneroStaff(IRallatoStaff staff)
        {
            PopulateStaff(staff);
        }

        public string Name { get; set; }

        public List<IPhoneDisplayable> PhoneNumbers { get; set; }

        public IAddressDisplayable Address { get; set; }

        public IContactCategoryDisplayable CType { get; set; }

        public string SearchNameString { get; set; }

        public object DBID { get; set; }

        public bool Inactive { get; set; }

        public bool Load(string id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was an error Loading the pelnero staff : " + ex.Message);
                return false;
            }
            return true;
        }

        internal void PopulateStaff(IRallatoStaff staff)
        {
            _staff = staff;
            DBID = staff.ID;
            Inactive = staff.Inactive;

            Name = string.Format("{0}, {1}", staff.LastName, staff.FirstName);
            if (string.IsNullOrWhiteSpace(staff.MI) == false)
                Name = string.Join(" ", Name, staff.MI);

            Address = new AddressData(staff.Address_Line1, staff.Address_Line2, staff.City, staff.State, staff.Zip_code);
            PhoneNumbers = new List<IPhoneDisplayable>();
            if (string.IsNullOrWhiteSpace(staff.Phone) == false)
            {
                string number = staff.Phone;
                if (string.IsNullOrWhiteSpace(staff.PhoneExt) == false)
                    number += " x" + staff.PhoneExt;
                PhoneNumbers.Add(new PhoneData(PhoneType.Home, number));
            }

            SearchNameString = string.Join(" ", Name, Address.MakeSearchString());
            foreach (PhoneData pd in PhoneNumbers)
            {
                SearchNameString = string.Join(" ", SearchNameString, pd.digits());
            }
            SearchNameString = SearchNameString.ToUpper();
        }
    }
}
