namespace Rallato.PORep.Referral
{
    using System;

    using Rallato.Common;
    using Rallato.Persist;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Rallato.Common.Referral;

    /// <summary>
    /// The referral person
    /// </summary>
    [TableMapping("Referral")]
    [AdHocFilter]
    public class ReferralRecord : Persistent
    {
        private EReferralType _type;
        private int _referralId;

        private string _lastName;
        private string _firstName;
        private string _middleName;
        private byte _specialtyId;
        private string _salutation;
        private string _title;

        private int _addressId;
        private string _emailAddress;
        private string _fax;
        private string _otherPhone;
        private bool _nonPersonFlag;
        private string _secondaryEmailAddress = null;

        private string _contactId=null;
        private bool _sendEmail;
        private bool _useEmail;
        /// <summary>
        /// Default constructor
        /// </summary>
        public ReferralRecord()
        {
        }

        /// <summary>
        /// Simple Parameterized Constructor that will attempt to load the entity with the given unique key
        /// </summary>
        /// <param name="referralId"></param>
        public ReferralRecord(int referralId)
        {
            // Fills this instance from the Referral row with the given RefId.
            this.Load<ReferralRecord>(referralId);
        }

        /// <summary>
        /// Simple Parameterized Constructor that will attempt to load the entity with the given unique key
        /// </summary>
        /// <param name="referralId"></param>
        public ReferralRecord(int referralId, IConnection connection)
        {
            // Uses the caller's connection, so the load takes part in any transaction open on it.
            this.Load<ReferralRecord>(referralId, connection);
        }

        /// <summary>
        /// This should be referal or a referee
        /// </summary>
        [ColumnMapping("RefType")]
        public EReferralType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                // Setters in this class compare before assigning, so writing back an unchanged
                // value keeps the record clean.
                if (this._type != value)
                {
                    base.Dirty = true;
                    this._type = value;
                }
            }
        }

        /// <summary>
        /// The key column for the referral
        /// </summary>
        [ColumnMapping("RefId"), AutoNumber]
        public int ReferralId
        {
            get { return this._referralId; }
            set
            {
                if (this._referralId != value)
                {
                    // Raised with Dirty so the persistence layer can treat this as a key change.
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    this._referralId = value;
                }
            }
        }

        /// <summary>
        /// The person's last name
        /// </summary>
        [ColumnMapping("LastName", EAdhocRangeColumn.THIRD)]
        public string LastName
        {
            // The EAdhocRangeColumn markers on LastName (THIRD), FirstName (FIRST) and MiddleName
            // (SECOND) are what GenerateAdhocFilter_Name_LFM uses to build the name range filter.
            get { return this._lastName; }
            set { if (this._lastName != value) { base.Dirty = true; this._lastName = value; } }
        }

        /// <summary>
        /// The person's first name
        /// </summary>
        [ColumnMapping("FirstName", EAdhocRangeColumn.FIRST)]
        public string FirstName
        {
            get { return this._firstName; }
            set { if (this._firstName != value) { base.Dirty = true; this._firstName = value; } }
        }

        /// <summary>
        /// The person's Middle Name
        /// </summary>
        [ColumnMapping("MI", EAdhocRangeColumn.SECOND)]
        public string MiddleName
        {
            get { return this._middleName; }
            set { if (this._middleName != value) { base.Dirty = true; this._middleName = value; } }
        }

        /// <summary>
        /// The person's Name in first,middle, last order only 
        /// </summary>
        public string Name_FML
        {
            get 
            { 
                // The middle name is treated as an initial and followed by a period. For example,
                // "Ann B. Smith", or "Ann Smith" when the middle name is empty.
                string nameString = this.FirstName + " ";
                if (this.MiddleName.Length > 0)
                    nameString += this.MiddleName + ". ";

                nameString += this.LastName;

                return nameString;
            }
        }

        /// <summary>
        /// The referral specialty id
        /// </summary>
        [ColumnMapping("SpecialtyId")]
        public byte SpecialtyId
        {
            get { return this._specialtyId; }
            set { if (this._specialtyId != value) { base.Dirty = true; this._specialtyId = value; } }
        }

        /// <summary>
        /// The person's Salutation
        /// </summary>
        [ColumnMapping("Salutation")]
        public string Salutation
        {
            get { return this._salutation; }
            set { if (this._salutation != value) { base.Dirty = true; this._salutation = value; } }
        }

        /// <summary>
        /// The person's title (Mr, Mrs, Dr, etc...)
        /// </summary>
        [ColumnMapping("Title")]
        public string Title
        {
            get { return this._title; }
            set { if (this._title != value) { base.Dirty = true; this._title = value; } }
        }

        /// <summary>
        /// The person's Address ID
        /// </summary>
        [ColumnMapping("AddrId")]
        public int AddressId
        {
            get { return this._addressId; }
            set { if (this._addressId != value) { base.Dirty = true; this._addressId = value; } }
        }

        /// <summary>
        /// The person's email address (can be faked)
        /// </summary>
        [ColumnMapping("EMail")]
        public string EmailAddress
        {
            get { return this._emailAddress; }
            set { if (this._emailAddress != value) { base.Dirty = true; this._emailAddress = value; } }
        }

        /// <summary>
        /// The person's fax number
        /// </summary>
        [ColumnMapping("Fax"), FormatAsPhone]
        public string Fax
        {
            get { return this._fax; }
            set { if (this._fax != value) { base.Dirty = true; this._fax = value; } }
        }

        /// <summary>
        /// The person's non common phone number
        /// The _other_ phone
        /// </summary>
        [ColumnMapping("OtherPhone"), FormatAsPhone]
        public string OtherPhone
        {
            get { return this._otherPhone; }
            set { if (this._otherPhone != value) { base.Dirty = true; this._otherPhone = value; } }
        }

        /// <summary>
        /// Is the referral something other than a real person?
        /// </summary>
        [ColumnMapping("NonPersonFlag")]
        public bool IsNonPerson
        {
            get { return this._nonPersonFlag; }
            set { if (this._nonPersonFlag != value) { base.Dirty = true; this._nonPersonFlag = value; } }
        }

        /// <summary>
        /// The persons secondary/other email address (can be fake)
        /// </summary>
        [ColumnMapping("EmailAddr2")]
        public string SecondaryEmailAddress
        {
            get { return this._secondaryEmailAddress; }
            set { if (this._secondaryEmailAddress != value) { base.Dirty = true; this._secondaryEmailAddress = value; } }
        }

        /// <summary>
        /// Starts as null until it is loaded or set, unlike the other string fields, which have no
        /// initializer.
        /// </summary>
        [ColumnMapping("ContactId")]
        public string ContactId
        {
            get 
            { 
                return this._contactId; 
            }

            set 
            { 
                if (this._contactId != value) 
                {
                    base.Dirty = true; 
                    this._contactId = value; 
                } 
            }
        }

        /// <summary>
        /// A stored flag. Like the other setters, it marks the record dirty only on a real change.
        /// </summary>
        [ColumnMapping("SendEmail")]
        public bool SendEmail
        {
            get
            {
                return this._sendEmail;
            }
            set
            {
                if (this._sendEmail != value)
                {
                    base.Dirty = true;
                    this._sendEmail = value;
                }
            }
        }

        [ColumnMapping("UseEmail")]
        public bool UseEmail
        {
            get
            {
                return this._useEmail;
            }
            set 
            {
                if (this._useEmail != value)
                {
                    base.Dirty = true;
                    this._useEmail = value;
                }
            }
        }

        /// <summary>
        /// Loads all referrals where the name falls into the specified -inclusive- alphabetical range.
        /// </summary>
        /// <param name="rangeStart">start of the name range (last, first)</param>
        /// <param name="rangeEnd">end of the name range (last, first)</param>
        /// <param name="toReferral">true to load referrals to, false to load referrals from</param>
        /// <returns></returns>
        public static EntityCollection<ReferralRecord> LoadByLFMNameRangeAndType(string rangeStart, string rangeEnd, bool toReferral)
        {
            // Opens its own connection, which is disposed when the method returns. The collection
            // is fetched before disposal.
            using (Connection con = Manager.GetNewConnection())
            {
                Persist.Core.AddhocFilterItems filters = Persist.Core.AdhocFilterGenerator.GenerateAdhocFilter_Name_LFM(typeof(ReferralRecord), rangeStart, rangeEnd);
                // The name range is inclusive at both ends. RefType 2 selects referrals to and 1
                // selects referrals from; these literals must stay in step with the stored RefType
                // values.
                if (toReferral)
                {
                    // Appended with AND so the type test narrows the generated name range filter
                    // rather than replacing it.
                    filters.AddHocFilter += " AND RefType = 2";
                }
                else
                {
                    filters.AddHocFilter += " AND RefType = 1";
                }
                return con.GetEntitiesAdHoc<ReferralRecord>(filters);
            }
        }
    }
}
