/*
 * Adapts an employer record into a contact-list entry with a name, one address, an optional phone
 * and an upper-case search string. The record can come in through the constructor that takes it.
 * Otherwise an empty instance is filled by Load, which hands itself and an id to
 * PelneroConnection.LoadPelneroDataObj and turns any exception into a false result.
 */
using ValtaNix.Common.Interfaces;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace eDex.DataRecords
{
    /// <summary>
    /// Wraps a Pelnero employer record as a contact entry. The parameterless constructor leaves
    /// every property null until Load or PopulateEmployer runs.
    /// </summary>
    public class PelneroEmployer : IRoloListDisplayable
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
        #region Search Members
        public string SearchNameString
        {
            get;
            set;
        }
        #endregion

        private IRallatoEmployer _employer = null;


        public PelneroEmployer()
        {
        }

        public PelneroEmployer(IRallatoEmployer emp)
        {
            PopulateEmployer(emp);
        }

        /// <summary>
        /// Returns false instead of throwing when loading fails. The exception message is only
        /// written to the console, so callers that ignore the result get no other signal.
        /// </summary>
        public bool Load(int id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to load Pelnero Employer of ID: " + id.ToString() + "\n" + ex.Message);
                return false;
            }
            return true;
        }

        internal void PopulateEmployer(IRallatoEmployer emp)
        {
            _employer = emp;
            Name = emp.Name;
            Address = new AddressData(emp.Address_Line1, emp.Address_Line2, emp.City, emp.State, emp.Zip);
            PhoneNumbers = new List<IPhoneDisplayable>();
            // Only a non-blank phone becomes an entry. PhoneNumbers is therefore an empty list,
            // not null, when the record has no phone.
            if (string.IsNullOrWhiteSpace(emp.Phone) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.Home, emp.Phone));//no known type, default to home
            DBID = emp.ID;

            // The search text is the name, then the address search string, then each phone's
            // digits, joined with spaces and upper-cased. For example, name "Acme" with one phone
            // gives "ACME", the address text and that phone's digits.
            SearchNameString = string.Join(" ", Name, Address.MakeSearchString());
            foreach (PhoneData pd in PhoneNumbers)
            {
                SearchNameString = string.Join(" ", SearchNameString, pd.digits());
            }
            SearchNameString = SearchNameString.ToUpper();
        }

    }
}
