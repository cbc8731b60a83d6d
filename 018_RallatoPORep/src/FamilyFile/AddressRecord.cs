/*
 * Maps one row of the Address table onto a Persistent entity, with each property tied to its
 * column by ColumnMapping. Every setter flags the record Dirty only when the new value differs
 * from the stored one, so the inherited persistence code can tell whether anything needs saving.
 * The constructors either leave the object empty for filling by hand or load it at once by its
 * address key, optionally over a caller-supplied connection. AddressId is the only property whose
 * setter also raises KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// Description of AddressRecord.
	/// </summary>
	[TableMapping("Address")]
	public class AddressRecord : Persistent
	{
		#region Constructors
		/// <summary>
		/// we need the default constructor for declarative programming
		/// </summary>
		public AddressRecord ()
		{
		}

		/// <summary>
		/// Loads at construction by passing the key to the inherited Load, with AddressRecord as
		/// the type argument.
		/// </summary>
		public AddressRecord (int addressId)
		{
			Load<AddressRecord> (addressId);
		}

		/// <summary>
		/// Same as the key-only constructor, but also hands the caller's connection on to Load.
		/// </summary>
		public AddressRecord (int addressId, IConnection connection)
		{
			Load<AddressRecord> (addressId, connection);
		}
		#endregion

		#region Finance Definitions
        private int _addressId;

        [ColumnMapping("AddrId"), AutoNumber]
        public int AddressId
        {
            get
            {
                return _addressId;
            }
            set
            {

                // Besides Dirty, a key change raises KeyValueChanged, which the other setters in
                // this class never touch. Re-assigning the same id leaves both flags as they were;
                // for example, assigning 7 to a record already holding 7 changes nothing.
                if (_addressId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _addressId = value;
                }
            }
        }
        private string _street;

        [ColumnMapping("Street1")]
        public String Street
        {
            get
            {
                return _street;
            }
            set
            {

                // String != compares by value, so assigning an equal but separate string leaves
                // Dirty unchanged. Null to null is no change either, while null to an empty string
                // counts as a change.
                if (_street != value)
                {
                    Dirty = true;
                    _street = value;
                }
            }

        }
        private string _city;

        [ColumnMapping("City")]
        public String City
        {
            get
            {
                return _city;
            }
            set
            {

                if (_city != value)
                {
                    Dirty = true;
                    _city = value;
                }
            }

        }
        private string _country;

        [ColumnMapping("Country")]
        public String Country
        {
            get
            {
                return _country;
            }
            set
            {

                if (_country != value)
                {
                    Dirty = true;
                    _country = value;
                }
            }

        }
        private string _extension;

        [ColumnMapping("PhoneExt")]
        public String Extension
        {
            get
            {
                return _extension;
            }
            set
            {
                if (_extension != value)
                {
                    Dirty = true;
                    _extension = value;
                }
            }

        }
        private string _state;

        [ColumnMapping("State")]
        public String State
        {
            get
            {
                return _state;
            }
            set
            {

                if (_state != value)
                {
                    Dirty = true;
                    _state = value;
                }
            }

        }
        private string _zipcode;

        /// <summary>
        /// The FormatAsZip marker sits on the mapping only; this setter compares and stores the
        /// text exactly as passed.
        /// </summary>
        [ColumnMapping("ZipCode"), FormatAsZip]
        public String Zip
        {
            get
            {
                return _zipcode;
            }
            set
            {

                if (_zipcode != value)
                {
                    Dirty = true;
                    _zipcode = value;
                }
            }

        }
        private string _phone;

        /// <summary>
        /// As with Zip, the setter keeps the phone string as given despite the FormatAsPhone
        /// marker.
        /// </summary>
        [ColumnMapping("Phone"), FormatAsPhone]
        public String Phone
        {
            get
            {
                return _phone;
            }
            set
            {

                if (_phone != value)
                {
                    Dirty = true;
                    _phone = value;
                }
            }

        }
        private string _street2;

        [ColumnMapping("Street2")]
        public String Street2
        {
            get
            {
                return _street2;
            }
            set
            {

                if (_street2 != value)
                {
                    Dirty = true;
                    _street2 = value;
                }
            }

        }
        private int _count;

        [ColumnMapping("PtrCount")]
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {

                // Early-return form of the same change check: an equal value exits before Dirty is
                // touched, and only a different value is stored and marks the record dirty.
                if (_count == value)
                {
                    return;
                }

                _count = value;
                Dirty = true;

            }
        }
		#endregion
	}
}
