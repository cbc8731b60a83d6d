/*
 * Maps one row of the webrequest table: a web sign-up request with a requested date, name parts,
 * postal address, e-mail, phone, SSN, login name, password and an Identid. Each mapped setter
 * raises Dirty only when the value changes. Webreqid, the AutoNumber column, also raises
 * KeyValueChanged. The int constructor loads a row at once through the Persistent base. Name_LFM
 * is the one derived value and is rebuilt from the name properties on every read.
 */
using System;

using Rallato.Persist;

namespace Rallato.BridaTo.BraroTix
{
	[TableMapping("webrequest")]
	public class WebRequestRecord : Persistent
	{
        /// <summary>
        /// These are backing fields; setting one directly skips its setter and leaves Dirty
        /// unchanged.
        /// </summary>
        private int _webreqid;
        /// <summary>
        /// When nothing is assigned, a DateTime field holds DateTime.MinValue, since it cannot be
        /// null.
        /// </summary>
        private DateTime _requested;
        private string _lastName;
        private string _firstName;
        private string _middleName;
        private string _preferredName;
        private string _street1;
        private string _street2;
        private string _city;
        private string _state;
        private string _zipCode;
        private string _email;
        private string _phone;
        private string _sSN;
        private string _username;
        private string _password;
        private int _identid;

        public WebRequestRecord() {}
        /// <summary>
        /// Loads the row with this webreqid through the Persistent base.
        /// </summary>
        public WebRequestRecord(int webreqid) { Load<WebRequestRecord>(webreqid); }

        /// <summary>
        /// This AutoNumber column also raises KeyValueChanged when changed, whereas WebPayId in the
        /// webpay mapping raises only Dirty.
        /// </summary>
        [ColumnMapping("Webreqid"), AutoNumber]
        public int Webreqid
        {
            get { return _webreqid; }
            set
            {
                if( _webreqid != value )
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _webreqid = value;
                }
            }
        }

        [ColumnMapping("Requested")]
        public DateTime RequestedDate
        {
            get { return _requested; }
            set
            {
                if( _requested != value )
                {
                    Dirty = true;
                    _requested = value;
                }
            }
        }

        [ColumnMapping("Lastname")]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                // String != compares contents, so reassigning the same name leaves Dirty false,
                // while going from null to an empty string counts as a change.
                if( _lastName != value )
                {
                    Dirty = true;
                    _lastName = value;
                }
            }
        }

        [ColumnMapping("Firstname")]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if( _firstName != value )
                {
                    Dirty = true;
                    _firstName = value;
                }
            }
        }

        /// <summary>
        /// The property is MiddleName, but it maps to the Mi column.
        /// </summary>
        [ColumnMapping("Mi")]
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                if( _middleName != value )
                {
                    Dirty = true;
                    _middleName = value;
                }
            }
        }

        [ColumnMapping("Prefname")]
        public string PreferredName
        {
            get { return _preferredName; }
            set
            {
                if( _preferredName != value )
                {
                    Dirty = true;
                    _preferredName = value;
                }
            }
        }
        /// <summary>
        /// Formats the name as "Last, First M. ": "Smith, Ann B. " for middle name "B", or "Smith,
        /// Ann " when the middle name is empty. The trailing space is always kept. A null middle
        /// name is treated as empty.
        /// </summary>
        public string Name_LFM
        {
            get
            {
                // Concatenating a null string adds nothing in C#, so a null LastName with
                // FirstName "Ann" gives ", Ann " rather than throwing.
                String ret = LastName + ", ";
                ret += FirstName + " ";
                // Only the middle name is tested for null or empty, and a period follows it
                // whatever its length, so "Beth" gives "Beth. ".
                if( !String.IsNullOrEmpty(MiddleName) ) ret += MiddleName + ". ";
                return ret;
            }
        }

        [ColumnMapping("Street1")]
        public string Street1
        {
            get { return _street1; }
            set
            {
                if( _street1 != value )
                {
                    Dirty = true;
                    _street1 = value;
                }
            }
        }

        [ColumnMapping("Street2")]
        public string Street2
        {
            get { return _street2; }
            set
            {
                if( _street2 != value )
                {
                    Dirty = true;
                    _street2 = value;
                }
            }
        }

        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set
            {
                if( _city != value )
                {
                    Dirty = true;
                    _city = value;
                }
            }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set
            {
                if( _state != value )
                {
                    Dirty = true;
                    _state = value;
                }
            }
        }

        /// <summary>
        /// FormatAsZip, like FormatAsPhone and FormatAsSsn below, comes from the persistence
        /// library; the setter stores the string exactly as given.
        /// </summary>
        [ColumnMapping("Zipcode"), FormatAsZip]
        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                if( _zipCode != value )
                {
                    Dirty = true;
                    _zipCode = value;
                }
            }
        }

        /// <summary>
        /// The webpatient mapping uses the same Emailaddr column name for its EMail property.
        /// </summary>
        [ColumnMapping("Emailaddr")]
        public string Email
        {
            get { return _email; }
            set
            {
                if( _email != value )
                {
                    Dirty = true;
                    _email = value;
                }
            }
        }

        [ColumnMapping("Phone"), FormatAsPhone]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if( _phone != value )
                {
                    Dirty = true;
                    _phone = value;
                }
            }
        }

        [ColumnMapping("Ssn"), FormatAsSsn]
        public string SSN
        {
            get { return _sSN; }
            set
            {
                if( _sSN != value )
                {
                    Dirty = true;
                    _sSN = value;
                }
            }
        }

        /// <summary>
        /// The username is compared by value like the other strings, so a change in letter case
        /// alone counts as a change and raises Dirty.
        /// </summary>
        [ColumnMapping("Username")]
        public string Username
        {
            get { return _username; }
            set
            {
                if( _username != value )
                {
                    Dirty = true;
                    _username = value;
                }
            }
        }

        [ColumnMapping("Password")]
        public string Password
        {
            get { return _password; }
            set
            {
                if( _password != value )
                {
                    Dirty = true;
                    _password = value;
                }
            }
        }

        /// <summary>
        /// The webpay mapping has an IdentId column of the same name, and LoadByIdentId filters on
        /// that column.
        /// </summary>
        [ColumnMapping("Identid")]
        public int Identid
        {
            get { return _identid; }
            set
            {
                if( _identid != value )
                {
                    Dirty = true;
                    _identid = value;
                }
            }
        }
	}



}
