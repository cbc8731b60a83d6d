/*
 * Maps rows of the Address table for editing and tracks changes through Dirty and, for the
 * AutoNumber key AddrId, through KeyValueChanged. A record is either created empty or loaded by
 * address id through the second constructor. NumberOfPatientsWithAddressId counts the
 * admin.Patient rows that point at an address, using a parameterized query on the caller's
 * connection.
 */
namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;

    [IgnoreAutoTimestamp]
    [TableMapping("Address")]
    public class FamEditAddressRec : Persistent
    {
        #region Fields
        private int _addrid;
        private byte _ptrcount;
        private string _street;
        private string _city;
        private string _country;
        private string _extension;
        private string _state;
        private string _zipcode;
        private string _phone;
        private string _street2;
        #endregion

        #region Constructors and Factories
        public FamEditAddressRec()
        {
        }

        /// <summary>
        /// Loads the record whose key equals addressId; the id is cast to object before it is
        /// passed as the key value.
        /// </summary>
        public FamEditAddressRec(int addressId, IConnection con)
        {
            base.Load<FamEditAddressRec>((object)addressId, con);
        }
        #endregion
        #region DatabaseProperties
        [ColumnMapping("Addrid"), AutoNumber]
        public int AddrId
        {
            get { return _addrid; }
            set
            {
                // Reassigning the same id does nothing; a new id raises KeyValueChanged as well as
                // Dirty.
                if (_addrid != value)
                {
                    KeyValueChanged = true; //Ran PK setter
                    Dirty = true;
                    _addrid = value;
                }
            }
        }

        [ColumnMapping("Ptrcount")]
        public byte PtrCount
        {
            get { return _ptrcount; }
            set
            {
                if (_ptrcount != value)
                {
                    Dirty = true;
                    _ptrcount = value;
                }
            }
        }

        /// <summary>
        /// The property is named Street but maps to the Street1 column; Street2 below maps to its
        /// own column.
        /// </summary>
        [ColumnMapping("Street1")]
        public string Street
        {
            get { return _street; }
            set
            {
                if (_street != value)
                {
                    Dirty = true;
                    _street = value;
                }
            }
        }

        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    Dirty = true;
                    _city = value;
                }
            }
        }

        [ColumnMapping("Country")]
        public string Country
        {
            get { return _country; }
            set
            {
                if (_country != value)
                {
                    Dirty = true;
                    _country = value;
                }
            }
        }

        /// <summary>
        /// Extension maps to the PhoneExt column, which is kept separate from Phone.
        /// </summary>
        [ColumnMapping("PhoneExt")]
        public string Extension
        {
            get { return _extension; }
            set
            {
                if (_extension != value)
                {
                    Dirty = true;
                    _extension = value;
                }
            }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    Dirty = true;
                    _state = value;
                }
            }
        }

        /// <summary>
        /// Zip maps to the ZipCode column and carries FormatAsZip. The setter compares strings by
        /// value, so null and "" count as different, and setting "" on a null field raises Dirty.
        /// </summary>
        [ColumnMapping("ZipCode"), FormatAsZip]
        public string Zip
        {
            get { return _zipcode; }
            set
            {
                if (_zipcode != value)
                {
                    Dirty = true;
                    _zipcode = value;
                }
            }
        }

        [ColumnMapping("Phone"), FormatAsPhone]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    Dirty = true;
                    _phone = value;
                }
            }
        }

        [ColumnMapping("Street2")]
        public string Street2
        {
            get { return _street2; }
            set
            {
                if (_street2 != value)
                {
                    Dirty = true;
                    _street2 = value;
                }
            }
        }
        #endregion
		#region Methods

        public static int NumberOfPatientsWithAddressId(int addrId, IConnection con)
        {
            string sqlCommand = "SELECT COUNT(*) FROM admin.Patient WHERE Addrid = ?";
            SPParamTuple[] spParams = new SPParamTuple[] { new SPParamTuple("@Addrid", addrId) };
            return (int)(con.ExecuteSQLScalarQuery(sqlCommand, spParams));
        }


        #endregion
    }
}
