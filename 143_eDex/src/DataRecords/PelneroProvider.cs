/*
 * Adapts a provider into a contact-list entry with name, address, an optional phone with
 * extension, an inactive flag and an upper-case search string. A provider object can fill it
 * through the constructor. Rows from the provider query can fill it too: GenerateSelectString
 * supplies the SQL, and PopulateFromReader builds a new PelneroProvider for each row. When filled
 * from a row, DBID holds the provider_id text. GetPatientList passes that text to the connection,
 * and ConvertProvIdToLong folds it into a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.eDexEntities;
using ValtaNix.Common.Interfaces;
using Rallato.POAssist.eDexEntities;
using System.Data.Common;

namespace eDex.DataRecords
{
    public class PelneroProvider : IRoloListDisplayable, IPopulatableByReader
    {
        public string Name
        {
            get;
            set;
        }



        public List<IPhoneDisplayable> PhoneNumbers
        {
            get;
            set;
        }

        public IAddressDisplayable Address
        {
            get;
            set;
        }



        public IContactCategoryDisplayable CType
        {
            get;
            set;
        }

        /// <summary>
        /// Joins provider rows to admin.rsc on the provider id using an ODBC outer-join escape,
        /// renames street1 and street2, and keeps only rows whose rsctype is 1. The category
        /// argument is not used.
        /// </summary>
        public string GenerateSelectString(IContactCategoryDisplayable ct)
        {
            return "select "
            +"admin.v_provider.*, "
            +"inactive, "
            +"street_1=admin.rsc.street1, "
            +"street_2=admin.rsc.street2, "
            +"city, "
            +"state, "
            +"zipcode, "
            +"rsctype "
            +"from "
            +"{oj admin.v_provider "
            +"LEFT OUTER JOIN admin.rsc " 
            +"ON admin.rsc.rscid = admin.v_provider.provider_id} "
            +"where rsctype = 1";
        }



        public object DBID
        {
            get;
            set;
        }
        #region Search Members

        public bool Inactive
        {
            get;
            set;
        }

        public string SearchNameString
        {
            get;
            set;
        }
        #endregion

        private IRallatoProvider _provider = null;

        
        public PelneroProvider()
        {
        }

        public PelneroProvider(IRallatoProvider rec)
        {
            PopulateProvider(rec);
        }

        internal void PopulateProvider(IRallatoProvider rec)
        {
            this._provider = rec;

            DBID = _provider.ID;

            Inactive = _provider.Inactive;
            
            // The display name is "Last, First", with a non-blank middle initial added after a
            // space, e.g. "Doe, Ann Q".
            Name = string.Format("{0}, {1}", _provider.LastName, _provider.FirstName);
            if (string.IsNullOrWhiteSpace(_provider.MI) == false)
                Name = string.Join(" ", Name, _provider.MI);

            Address = new AddressData(_provider.Address_Line1, _provider.Address_Line2, _provider.City, _provider.State, _provider.Zip_code);
            PhoneNumbers = new List<IPhoneDisplayable>();
            if (string.IsNullOrWhiteSpace(_provider.Phone) == false)
            {
                PhoneData phone = new PhoneData(PhoneType.Home, _provider.Phone);
                if (string.IsNullOrWhiteSpace(_provider.PhoneExt) == false)
                    phone.Number += " x" + _provider.PhoneExt;
                PhoneNumbers.Add(phone);
            }

            // The search text is the name, then the address search string, then each phone's
            // digits, joined with spaces and upper-cased.
            SearchNameString = string.Join(" ", Name, Address.MakeSearchString());
            foreach (PhoneData pd in PhoneNumbers)
            {
                SearchNameString = string.Join(" ", SearchNameString, pd.digits());
            }
            SearchNameString = SearchNameString.ToUpper();
        }

        /// <summary>
        /// A failure is logged without the id and reported as false.
        /// </summary>
        public bool Load(string id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was an error Loading the pelnero provider : " + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Ignores this instance and builds a new provider from the reader's current row. An
        /// exception from Populate is logged, and the partly filled provider is still returned
        /// rather than null.
        /// </summary>
        public IRoloListDisplayable PopulateFromReader(DbDataReader reader)
        {
            PelneroProvider p = new PelneroProvider();
            try
            {
                p.Populate(reader);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error populating RALLATO Providers: " + ex.Message);
            }
            return p;
        }
        private bool Populate(DbDataReader reader)
        {
            this.SearchNameString = string.Empty;
            // The empty third argument leaves two spaces before the id in parentheses, e.g. last
            // "Doe", first "Ann" and id "D01" give "Doe, Ann  (D01)".
            this.Name = string.Format("{0}, {1} {2} ({3})", 
                reader["last"].ToString().TrimEnd(), 
                reader["first"].ToString().TrimEnd(),
                "",
                reader["provider_id"].ToString().TrimEnd());
            Address = new AddressData(
                reader["street"].ToString().TrimEnd(),
                reader["Street2"].ToString().TrimEnd(), 
                reader["city"].ToString().TrimEnd(), 
                reader["state"].ToString().TrimEnd(), 
                reader["zip"].ToString().TrimEnd());
            List<IPhoneDisplayable> pdlist = new List<IPhoneDisplayable>();
            // The phone and extension are each checked for DBNull and for blank text. Only a
            // present phone is added, with " x" plus the extension when one exists.
            if (reader["Phone"] != DBNull.Value && reader["Phone"].ToString().TrimEnd() != "")
            {
                PhoneData pd = new PhoneData(PhoneType.Home, reader["Phone"].ToString().TrimEnd());
                if (reader["Ext"] != DBNull.Value && reader["Ext"].ToString().TrimEnd() != "")
                    pd.Number += " x" + reader["Ext"].ToString().TrimEnd();
                pdlist.Add(pd);
                SearchNameString = SearchNameString + " " + pd.digits();
            }
            // DBID is stored as the provider_id text. GetPatientList and ConvertProvIdToLong both
            // read it as a string.
            DBID = reader["provider_id"].ToString();
            this.PhoneNumbers = pdlist;
            // The inactive column must hold a non-null boolean, or the direct cast throws, which
            // PopulateFromReader catches.
            this.Inactive = (bool)reader["inactive"];
            // The search text order is: phone digits, name (which already contains the id), both
            // street lines, city/state/zip, then the id again.
            this.SearchNameString = string.Format("{0} {1} {2} {3} {4} {5}", 
                SearchNameString, 
                Name, 
                Address.Street1, 
                Address.Street2,
                Address.CityStateZip(), 
                DBID.ToString());
            SearchNameString = SearchNameString.ToUpper();
            return true;
        }

        /// <summary>
        /// Every returned entry gets its CType set to cat, so the whole list carries the caller's
        /// category.
        /// </summary>
        public List<IRoloListDisplayable> GetPatientList(ContactCategory cat)
        {
            List<IRoloListDisplayable> list = PelneroConnection.GetProviderPatients(DBID.ToString());
            foreach (IRoloListDisplayable item in list)
            {
                item.CType = cat;
            }
            return list;
        }

        /// <summary>
        /// Adds each character's code and then shifts left 4 bits, so even the last character is
        /// shifted. For "AB": 65 shifts to 1040, adding 66 gives 1106, and shifting gives 17696.
        /// DBID must hold a string, as Populate sets it.
        /// </summary>
        public long ConvertProvIdToLong()
        {
            long id = 0;
            char[] charray = ((string)DBID).ToCharArray();
            foreach (char c in charray)
            {
                id += ((int)c);
                id <<= 4;
            }
            return id;
        }
    }
}
