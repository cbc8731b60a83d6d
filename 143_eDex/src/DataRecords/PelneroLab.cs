/*
 * Adapts a lab into a contact-list entry with name, email, address, an optional phone with
 * extension, an optional fax, and an upper-case search string. A lab object can fill it through
 * the constructor. A database row can fill it too: GenerateSelectString supplies the query text,
 * and PopulateFromReader builds a fresh PelneroLab per row by calling Populate. Load passes this
 * object and a string id to PelneroConnection.LoadPelneroDataObj and reports failure as false.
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
    /// <summary>
    /// A lab entry that can be filled either from a ValtaNix object or from a row of
    /// admin.lcmlab.
    /// </summary>
    public class PelneroLab : IRoloListDisplayable, IPopulatableByReader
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



        public object DBID
        {
            get;
            set;
        }



        public string Email
        {
            get;
            set;
        }
        #region Search Members
        public string SearchNameString
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// The category argument is ignored, so every category gets the same query held in
        /// _selectString.
        /// </summary>
        public string GenerateSelectString(IContactCategoryDisplayable ct)
        {
            return _selectString;
        }

        private IRallatoLab _lab = null;
        /// <summary>
        /// This field is public and mutable, so a caller can change the query that
        /// GenerateSelectString returns.
        /// </summary>
        public string _selectString = "select * from admin.lcmlab";

        public PelneroLab() { }
        public PelneroLab(IRallatoLab lab)
        {
            PopulateLab(lab);
        }
        private void PopulateLab(IRallatoLab lab)
        {
            _lab = lab;
            Name = _lab.Name;
            DBID = _lab.LabID;
            Email = _lab.Email;
            Address = new AddressData(_lab.Address_Line1, _lab.Address_Line2, _lab.City, _lab.State, _lab.Zip);
            PhoneNumbers = new List<IPhoneDisplayable>();
            if (string.IsNullOrWhiteSpace(_lab.Phone) == false)
            {
                PhoneData phone = new PhoneData(PhoneType.Home, _lab.Phone);
                // The extension is appended as " x" plus the extension, e.g. "555-0100" and "12"
                // give "555-0100 x12". The fax is added afterwards as a separate Fax entry, so the
                // phone comes first in the list.
                if (string.IsNullOrWhiteSpace(_lab.PhoneExt) == false)
                    phone.Number = string.Format("{0} x{1}", phone.Number, _lab.PhoneExt);
                PhoneNumbers.Add(phone);
            }
            if (string.IsNullOrWhiteSpace(_lab.Fax) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.Fax, _lab.Fax));

            // SearchNameString is still null on a new instance, and string.Format renders a null
            // argument as empty, so the text begins with a space. Unlike Populate, this path does
            // not add phone or fax digits to the search text.
            SearchNameString = string.Format("{0} {1} {2} {3} {4} {5}", SearchNameString, Name, Email, Address.Street1, Address.Street2, Address.CityStateZip());
            SearchNameString = SearchNameString.ToUpper();
        }

        public bool Load(string id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to load Pelnero Lab of ID: " + id.ToString() + "\n" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works as a factory: it ignores this instance and fills a new PelneroLab from the
        /// reader's current row. An exception from Populate is logged, and the partly filled lab is
        /// still returned rather than null.
        /// </summary>
        public IRoloListDisplayable PopulateFromReader(DbDataReader reader)
        {
            PelneroLab lab = new PelneroLab();
            try
            {
                lab.Populate(reader);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading Lab object - " + ex.Message);
            }
            return lab;
        }
        public bool Populate(DbDataReader reader)
        {
            // Clearing SearchNameString first lets the phone and fax digits collect before the
            // name, email and address are added at the end.
            this.SearchNameString = string.Empty;
            this.Name = reader["name"].ToString().TrimEnd();
            Address = new AddressData(reader["Address_Line1"].ToString().TrimEnd(), reader["Address_Line2"].ToString().TrimEnd(), reader["city"].ToString().TrimEnd(), reader["state"].ToString().TrimEnd(), reader["zip_code"].ToString().TrimEnd());
            List<IPhoneDisplayable> pdlist = new List<IPhoneDisplayable>();
            PhoneData pd = null;
            // Each column is converted with ToString and trimmed at the end. A DBNull column
            // therefore becomes an empty string and is treated as absent.
            if (reader["phone"].ToString().TrimEnd() != "")
            {
                pd = new PhoneData(PhoneType.Home, reader["phone"].ToString().TrimEnd());
                if (reader["Phone_Ext"].ToString().TrimEnd() != "")
                    pd.Number += " x" + reader["Phone_Ext"].ToString().TrimEnd();
                pdlist.Add(pd);
                SearchNameString = SearchNameString + " " + pd.digits();
            }
            if (reader["fax"].ToString().TrimEnd() != "")
            {
                pd = new PhoneData(PhoneType.Fax, reader["fax"].ToString().TrimEnd());
                pdlist.Add(pd);
                SearchNameString = SearchNameString + " " + pd.digits();
            }
            this.PhoneNumbers = pdlist;
            Email = reader["Email"].ToString().TrimEnd();
            // LCMLabId must hold a boxed int. The direct cast throws for any other type or for
            // DBNull, and PopulateFromReader catches that exception.
            DBID = (int)reader["LCMLabId"];
            // The final order is: phone digits, fax digits, name, email, both street lines,
            // city/state/zip, all upper-cased.
            this.SearchNameString = string.Format("{0} {1} {2} {3} {4} {5}", SearchNameString, Name, Email, Address.Street1, Address.Street2, Address.CityStateZip());
            SearchNameString = SearchNameString.ToUpper();
            return true;
        }

    }
}
