using System;
using System.Collections.Generic;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using ValtaNix.Common.Interfaces;

namespace eDex.DataRecords
{
    /// <summary>A referral source or target (admin.referral) as the directory lists it.</summary>
    public class PelneroReferredFrom : IRoloListDisplayable
    {
        public PelneroReferredFrom()
        {
        }

        public PelneroReferredFrom(IRallatoReferral referral)
        {
            PopulateReferral(referral);
        }

        public string Name { get; set; }

        public List<IPhoneDisplayable> PhoneNumbers { get; set; }

        public IAddressDisplayable Address { get; set; }

        public IContactCategoryDisplayable CType { get; set; }

        public string SearchNameString { get; set; }

        public object DBID { get; set; }

        public IRallatoReferral Referral { get; private set; }

        public bool Load(int id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to load Pelnero referral of ID: " + id.ToString() + "\n" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>The patients this referral sent to the practice, or (a referral to) that the practice sent to it.</summary>
        public List<IRoloListDisplayable> GetReferredPatients()
        {
            return Referral.ReferralType == Rallato.Common.Referral.EReferralType.To
                ? PelneroConnection.GetPatientsRefTo(Referral.ReferralID)
                : PelneroConnection.GetPatientsRefBy(Referral.ReferralID);
        }

        internal void PopulateReferral(IRallatoReferral referral)
        {
            Referral = referral;
            DBID = referral.ReferralID;
            Name = referral.IsNonPerson || string.IsNullOrWhiteSpace(referral.FirstName)
                ? (referral.LastName ?? string.Empty).Trim()
                : string.Format("{0}, {1}", referral.LastName, referral.FirstName);
            if (!referral.IsNonPerson && string.IsNullOrWhiteSpace(referral.MI) == false)
                Name = string.Join(" ", Name, referral.MI);

            Address = new AddressData(referral.Address_Line1, referral.Address_line2, referral.City, referral.State, referral.Zip);
            PhoneNumbers = new List<IPhoneDisplayable>();
            if (string.IsNullOrWhiteSpace(referral.Phone) == false)
            {
                string number = referral.Phone;
                if (string.IsNullOrWhiteSpace(referral.Phone_ext) == false)
                    number += " x" + referral.Phone_ext;
                PhoneNumbers.Add(new PhoneData(PhoneType.Work, number));
            }
            if (string.IsNullOrWhiteSpace(referral.OtherPhone) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.Home, referral.OtherPhone));
            if (string.IsNullOrWhiteSpace(referral.Fax) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.WorkFax, referral.Fax));

            SearchNameString = string.Join(" ", Name, Address.MakeSearchString(), referral.Email);
            foreach (PhoneData pd in PhoneNumbers)
            {
                SearchNameString = string.Join(" ", SearchNameString, pd.digits());
            }
            SearchNameString = SearchNameString.ToUpper();
        }
    }

    /// <summary>A referral that the practice refers patients to; listed as its source is.</summary>
    public class PelneroReferredTo : PelneroReferredFrom
    {
        public PelneroReferredTo()
        {
        }

        public PelneroReferredTo(IRallatoReferral referral)
            : base(referral)
        {
        }
    }
}
