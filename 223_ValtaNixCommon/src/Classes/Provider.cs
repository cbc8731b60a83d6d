/*
 * Read-only adapter that exposes a v_Provider record as IRallatoProvider; Appointment.Provider
 * creates one once a provider row is found. Name, phone, address and identifier fields pass
 * straight through. The two numeric flags IsSecondaryProvider and IsBlueShield are turned into
 * booleans, while IsNonPerson and Inactive are already booleans on the record.
 */
using System;
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;
using Rallato.PORep;
using System.Collections.Generic;

namespace ValtaNix.Common.Classes
{
    internal class Provider : IRallatoProvider
    {
        /// <summary>
        /// Backing record supplied by the v_Provider constructor.
        /// </summary>
        private v_Provider _provider;

        public Provider(v_Provider rec)
        {
            _provider = rec;
        }

        public Provider(string provID)
        {
        }

        public string ID => _provider.Provider_id;

        public string FirstName => _provider.First_name;
        public string LastName => _provider.Last_name;
        public string MI => _provider.Mi;
        public string Phone => _provider.Work_phone;
        public string PhoneExt => _provider.Work_phone_ext;

        public string TaxID => _provider.Tin;
        public string NationalProviderID => _provider.Npi;
        public string Address_Line1 => _provider.Address_Line1;
        public string Address_Line2 => _provider.Address_Line2;
        public string City => _provider.City;
        public string State => _provider.State;
        public string Zip_code => _provider.Zip_code;
        public string State_id => _provider.State_ID;

        public string Medicaid_id => _provider.Medicaid_id;

        public string Drug_id => _provider.Drug_id;

        public string Bluecross_id => _provider.Bluecross_id;

        public string Prov_num => _provider.Prov_num;

        public string Other_id => _provider.Other_id;

        /// <summary>
        /// Any non-zero stored value reads as true; for example 1 and 2 both give true, and only 0
        /// gives false.
        /// </summary>
        public bool IsSecondaryProvider 
        { 
            get
            {
                if (_provider.IsSecondaryProvider != 0)
                {
                    return (true);
                }
                return (false);
            }
        }
        /// <summary>
        /// Converted with the same non-zero rule as IsSecondaryProvider.
        /// </summary>
        public bool IsBlueShield
        {
            get
            {
                if (_provider.IsBlueShield != 0)
                {
                    return (true);
                }
                return (false);
            }
        }

        /// <summary>
        /// These two are already booleans on the record and pass through unchanged.
        /// </summary>
        public bool IsNonPerson => _provider.IsNonPerson;

        public bool Inactive => _provider.Inactive;

        public int Specialty_id => _provider.Specialty_id;

        public DateTime Automodifiedtimestamp => _provider.Automodifiedtimestamp;

        public List<T> LoadAll<T>()
        {
            throw new NotSupportedException();
        }
    }
}
