/*
 * Wraps one v_Address record in a read-only IRallatoAddress. Each getter reads the wrapped record
 * at the moment it is called, so nothing is cached here and changes to the record show through.
 */
using System;
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;

namespace ValtaNix.Common.Classes {
    internal class Address : IRallatoAddress {
        private v_Address _addr;

        /// <summary>
        /// Stores the record as passed, with no null check, so a null record makes every later
        /// getter throw NullReferenceException.
        /// </summary>
        public Address( v_Address rec )
        {
            _addr = rec;
        }

        public int address_addrid { get { return _addr.Address_addrid; } }

        public string address_street1
        {
            get { return _addr.Address_street1; }
        }

        public string address_city
        {
            get { return _addr.Address_city; }
        }

        public string address_country
        {
            get { return _addr.Address_country; }
        }

        public string address_phoneext
        {
            get { return _addr.Address_phoneext; }
        }

        /// <summary>
        /// A byte, so the value runs from 0 to 255.
        /// </summary>
        public byte address_ptrcount
        {
            get { return _addr.Address_ptrcount; }
        }

        public string address_state
        {
            get { return _addr.Address_state; }
        }

        public string address_zipcode
        {
            get { return _addr.Address_zipcode; }
        }

        public string address_phone
        {
            get { return _addr.Address_phone; }
        }

        public string address_street2
        {
            get { return _addr.Address_street2; }
        }


        public DateTime address_automodifiedtimestamp {
            get {
                return _addr.Address_automodifiedtimestamp;
            }
        }
    }
}
