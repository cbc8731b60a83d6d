/*
 * Adapter that exposes an eDexContactRecord as IRallatoContact. Company name, contact name,
 * category, addresses, phones, email and URL are read and written directly on the record, while
 * ContactID, ModifiedTime and IsStale are read-only. Update uses ContactID to decide whether to
 * insert a new row or update an existing one.
 */
using Rallato.Common.eDexEntities;
using Rallato.PORep.eDex;
using System;
using Rallato.Persist.Common;

namespace ValtaNix.Common.Classes
{
    internal class eDexContact : IRallatoContact
    {
        private eDexContactRecord _rec;

        internal eDexContact(eDexContactRecord rec)
        {
            _rec = rec;
        }
        
        public string CompanyName
        {
            get => _rec.CompanyName;
            set => _rec.CompanyName = value;
        }

        public string ContactName
        {
            get => _rec.ContactName;
            set => _rec.ContactName = value;
        }

        /// <summary>
        /// Read-only here; Update relies on it to tell a stored contact from a new one.
        /// </summary>
        public int ContactID => _rec.ContactID ;

        /// <summary>
        /// Category id held on the record.
        /// </summary>
        public int ContactCategoryID
        {
            get => _rec.ContactCategoryID ;
            set => _rec.ContactCategoryID = value;
        }

        /// <summary>
        /// Addresses and Phones are each held as a single string on the record and passed through
        /// as is.
        /// </summary>
        public string Addresses
        {
            get => _rec.Addresses;
            set => _rec.Addresses = value;
        }

        public string Phones
        {
            get => _rec.Phones;
            set => _rec.Phones = value;
        }

        public string Email
        {
            get => _rec.Email;
            set => _rec.Email = value;
        }

        public string Url
        {
            get => _rec.Url;
            set => _rec.Url = value;
        }

        public DateTime ModifiedTime => _rec.AutoModifiedTime;

        /// <summary>
        /// Mirrors the record's DataIsStale flag.
        /// </summary>
        public bool IsStale => _rec.DataIsStale;

        public int MedicalSpecialtyId
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string MedicalSpecialtyStr
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool Update()
        {
                // A non-zero ContactID means the contact is already stored and is updated; 0 means
                // a new contact, which is inserted. This is the same rule as eDexCategory, with
                // the test written the other way round.
                if (ContactID != 0) return _rec.Update();
                else return _rec.Insert();
        }
        public bool Delete(IConnection con)
        {
            return (false);
        }
    }
}
