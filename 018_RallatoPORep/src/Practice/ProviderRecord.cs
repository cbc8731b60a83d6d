/*
 * Maps a provider or staff member row from Provider_view. The record carries change-tracked
 * properties, display-name helpers, grid metadata and a permission bitmask. Records load by the
 * numeric UniqueRscId, by provider id through the ByProvId filter, by type, or by an inclusive
 * provider id range through direct SQL. The string-id constructors trim the id, cut it to four
 * characters and copy the single match into the new object. Most setters mark the record Dirty
 * only when the value differs, and ProviderId and UniqueRscId also set KeyValueChanged.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.Persist;
using Rallato.Persist.Common;
using System.Linq;
using System.Text;


namespace Rallato.PORep.Practice
{
    /// <summary>
    /// Represents the concept of a health care provider i.e. a dentist, hygenist, technician etc.
    /// This record is used to store all demographic details about an individual
    /// </summary>
    [TableMapping("Provider_view")]
    [IgnoreAutoTimestamp]
    [DefineFilter("ByType", "ProvType = ?", "@ProvType")]
    [DefineFilter(PROV_ID_FILTER, "ProvId = ? AND (ProvType IN (1,2))", "@ProvId")]
    public class ProviderRecord : Persistent, IMetaDataCollection, IExtentablePersistent, IUniqueEntity
    {
        public const string USER_FILTER = "ByTypeUser";
        /// <summary>
        /// This name is used both in the DefineFilter attribute and in LoadRscId, so the two stay
        /// in step through this one constant.
        /// </summary>
        const string PROV_ID_FILTER = "ByProvId";

        #region Private Fields
        private EResourceType _type;
        private string _providerId;
        private short _feeSchedule;
        private string _last;
        private string _first;
        private string _title;
        private string _initial;
        private string _street;
        private string _city;
        private string _country;
        private string _ext;
        private string _sSN;
        private string _stateId;
        private string _adaId;
        private string _medicaidId;
        private string _drugId;
        private byte _class;
        private byte _claimSignature;
        private byte _statementInfo;
        private string _state;
        private string _zip;
        private string _phone;
        private string _street2;
        private string _depositSlip;
        private string _nationalInsurancePlanId;
        private string _blueCrossId;
		private byte _specialty;
        private bool _nonPerson;
        private byte _blueCrossState; 
		private bool _inactive;
        private string _providerNumber;
        private string _officeNumber;
        private string _RxPrescriberNum;
        private string _medicareId;
        private string _otherId;
        private int _uniqueRscId;
        /// <summary>
        /// Permission bits, eight per byte. The field stays null until the Permissions getter first
        /// creates it.
        /// </summary>
        private byte[] _perm;
        private string _externalId;
        private bool _isLocumTenens;
		#endregion

		#region Constructor

		public ProviderRecord() { }

        /// <summary>
        /// Example: " AB12X " trims to "AB12X", which has five characters and is cut to "AB12". A
        /// null id throws on the Trim call.
        /// </summary>
        public ProviderRecord(string providerId)
        {
            // trim the provider ID to 4 chars length
            string sel = providerId.Trim();
            if (sel.Length > 4)
                sel = sel.Substring(0, 4);
            EntityCollection<ProviderRecord> list = LoadRscId(sel);
            // Only a single exact match is copied. Zero or several matches leave every property at
            // its default, with no error.
            if (list.Count == 1)
            {
                // A constructor cannot swap itself for the loaded object, so the match's values
                // are copied into this instance.
                this.CloneFrom(list.First());
            }
        }

        /// <summary>
        /// Same steps as the constructor above, but the filter runs on the given connection.
        /// </summary>
        public ProviderRecord(string providerId, IConnection con)
        {
            // trim the provider ID to 4 chars length
            string sel = providerId.Trim();
            if (sel.Length > 4)
                sel = sel.Substring(0, 4);
            EntityCollection<ProviderRecord> list = LoadRscId(sel, con);
            if (list.Count == 1)
            {
                this.CloneFrom(list.First());
            }
        }

		/// <summary>
		/// Passes the numeric id straight to the base Load instead of going through the ByProvId
		/// filter and the four-character cut.
		/// </summary>
		public ProviderRecord(int UniqueRscId)
		{
			this.Load<ProviderRecord>(UniqueRscId);
		}

		public ProviderRecord(int uniqueRscId, IConnection con)
		{
			this.Load<ProviderRecord>(uniqueRscId, con);
		}
		#endregion


		#region Properties

		[ColumnMapping("ProvType")]
        public EResourceType Type
        {
            get { return _type; }
            set
            {
                // Every property setter in this region returns early on an equal value, so Dirty
                // reflects only real edits. For strings, == compares contents.
                if (_type == value)
                    return;
                Dirty = true;
                _type = value;
            }
        }

        [ColumnMapping("ProvId")]
        public virtual string ProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId == value)
                    return;

                // Changing the provider id sets KeyValueChanged as well as Dirty, the same pair
                // UniqueRscId sets.
                KeyValueChanged = true;
                Dirty = true;
                _providerId = value;
            }
        }

        [ColumnMapping("FeeSched")]
        public short FeeSchedule
        {
            get { return _feeSchedule; }
            set
            {
                if (_feeSchedule == value)
                    return;
                Dirty = true;
                _feeSchedule = value;
            }
        }

        [ColumnMapping("LastName")]
        public string Last
        {
            get { return _last; }
            set 
            {
                if (_last != value)
                {
                    Dirty = true;
                    _last = value;
                }
                // This call sits outside the if, so it runs on every assignment, even an unchanged
                // one. The base RaisePropertyChanged is empty, so only an override sees it.
                RaisePropertyChanged("Last");
            }
        }

        [ColumnMapping("FirstName")]
        public string First
        {
            get { return _first; }
            set 
            {
                if (_first != value)
                {
                    Dirty = true;
                    _first = value;
                }
                // As with Last, the notification fires even when the value did not change.
                RaisePropertyChanged("First");
            }
        }

        [ColumnMapping("MI")]
        public string Initial
        {
            get { return _initial; }
            set
            {
                if (_initial == value)
                    return;
                Dirty = true;
                _initial = value;
            }
        }

        [ColumnMapping("Title")]
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title == value)
                    return;
                Dirty = true;
                _title = value;
            }
        }

        [ColumnMapping("Street1")]
        public string Street
        {
            get { return _street; }
            set
            {
                if (_street == value)
                    return;
                Dirty = true;
                _street = value;
            }
        }

        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city == value)
                    return;
                Dirty = true;
                _city = value;
            }
        }

        [ColumnMapping("Country")]
        public string Country
        {
            get { return _country; }
            set
            {
                if (_country == value)
                    return;
                Dirty = true;
                _country = value;
            }
        }

        [ColumnMapping("PhoneExt")]
        public string Ext
        {
            get { return _ext; }
            set 
            {
                if (_ext == value)
                    return;
                Dirty = true;
                _ext = value;
            }
        }

        [ColumnMapping("SSN")]
        [FormatAsSsn]
        public string SSN
        {
            get { return _sSN; }
            set
            {
                if (_sSN == value)
                    return;
                Dirty = true;
                _sSN = value;
            }
        }

        [ColumnMapping("StateId")]
        public string StateId
        {
            get { return _stateId; }
            set
            {
                if (_stateId == value)
                    return;
                Dirty = true;
                _stateId = value;
            }
        }

        [ColumnMapping("ADARegistrationId")]
        public string AdaId
        {
            get { return _adaId; }
            set
            {
                if (_adaId == value)
                    return;
                Dirty = true;
                _adaId = value;
            }
        }

        [ColumnMapping("Medicaid")]
        public string MedicaidId
        {
            get { return _medicaidId; }
            set
            {
                if (_medicaidId == value)
                    return;
                Dirty = true;
                _medicaidId = value;
            }
        }

        [ColumnMapping("DrugId")]
        public string DrugId
        {
            get { return _drugId; }
            set
            {
                if (_drugId == value)
                    return;
                Dirty = true;
                _drugId = value;
            }
        }

        [ColumnMapping("ProvClass")]
        public byte Class
        {
            get { return _class; }
            set
            {
                if (_class == value)
                    return;
                Dirty = true;
                _class = value;
            }
        }

        [ColumnMapping("ClaimSignature")]
        public byte ClaimSignature
        {
            get { return _claimSignature; }
            set
            {
                if (_claimSignature == value)
                    return;
                Dirty = true;
                _claimSignature = value;
            }
        }

        [ColumnMapping("StatementInfo")]
        public byte StatementInfo
        {
            get { return _statementInfo; }
            set
            {
                if (_statementInfo == value)
                    return;
                Dirty = true;
                _statementInfo = value;
            }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set
            {
                if (_state == value)
                    return;
                Dirty = true;
                _state = value;
            }
        }

        [ColumnMapping("ZipCode")]
        [FormatAsZip]
        public string Zip
        {
            get { return _zip; }
            set
            {
                if (_zip == value)
                    return;
                Dirty = true;
                _zip = value;
            }
        }

        [ColumnMapping("Phone")]
        [FormatAsPhone]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone == value)
                    return;
                Dirty = true;
                _phone = value;
            }
        }

        [ColumnMapping("Street2")]
        public string Street2
        {
            get { return _street2; }
            set
            {
                if (_street2 == value)
                    return;
                Dirty = true;
                _street2 = value;
            }
        }

        [ColumnMapping("DepositSlip")]
        public string DepositSlip
        {
            get { return _depositSlip; }
            set
            {
                if (_depositSlip == value)
                    return;
                Dirty = true;
                _depositSlip = value;
            }
        }

        [ColumnMapping("NationalInsPlanId")]
        public string NationalInsurancePlanId
        {
            get { return _nationalInsurancePlanId; }
            set
            {
                if (_nationalInsurancePlanId == value)
                    return;
                Dirty = true;
                _nationalInsurancePlanId = value;
            }
        }

        [ColumnMapping("BlueCrossId")]
        public string BlueCrossId
        {
            get { return _blueCrossId; }
            set
            {
                if (_blueCrossId == value)
                    return;
                Dirty = true;
                _blueCrossId = value;
            }
        }

        [ColumnMapping("Specialty")]
		public byte Specialty
		{
			get { return _specialty; }
			set
			{
				if (_specialty == value)
					return;
				Dirty = true;
				_specialty = value;
			}
		}

        [ColumnMapping("IsNonPerson")]
        public bool NonPerson
        {
            get { return _nonPerson; }
            set
            {
                if (_nonPerson == value)
                    return;
                Dirty = true;
                _nonPerson = value;
            }
        }

        [ColumnMapping("BlueCrossState")]
        public byte Bluestate
        {
            get { return _blueCrossState; }
            set
            {
                if (_blueCrossState == value)
                    return;
                Dirty = true;
                _blueCrossState = value;
            }
        }

        [ColumnMapping("Inactive")]
        public bool Inactive
        {
            get { return _inactive; }
            set 
            {
                if (_inactive == value)
                    return;
                Dirty = true;
                _inactive = value;
                // Unlike Last and First, Inactive notifies only after a real change, because an
                // equal value returns before this line.
                RaisePropertyChanged("Inactive");
            }
        }

        /// <summary>
        /// The hook is empty here. It is virtual, so a subclass can override it to publish the
        /// notifications raised by Last, First and Inactive.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            
        }

        [ColumnMapping("ProvNum")]
        public string ProviderNumber
        {
            get { return _providerNumber; }
            set 
            {
                if (_providerNumber == value)
                    return;
                Dirty = true;
                _providerNumber = value; 
            }
        }

        [ColumnMapping("OfficeNum")]
        public string OfficeNumber
        {
            get { return _officeNumber; }
            set 
            {
                if (_officeNumber == value)
                    return;
                Dirty = true;
                _officeNumber = value;
            }
        }

        [ColumnMapping("RxPrescriberNum")]
        public string RxPrescriberNum
        {
            get { return _RxPrescriberNum; }
            set 
            {
                if (_RxPrescriberNum == value)
                    return;
                Dirty = true;
                _RxPrescriberNum = value;
            }
        }

        [ColumnMapping("MedicareId")]
        public string MedicareId
        {
            get { return _medicareId; }
            set 
            {
                if (_medicareId == value)
                    return;
                Dirty = true;
                _medicareId = value; 
            }
        }

        [ColumnMapping("OtherId")]
        public string OtherId
        {
            get { return _otherId; }
            set 
            {
                if (_otherId == value)
                    return;
                Dirty = true;
                _otherId = value; 
            }
        }
        /// <summary>
        /// Marked AutoNumber, and it is the value the int constructors load by. Changing it sets
        /// KeyValueChanged as well as Dirty.
        /// </summary>
        [ColumnMapping("UniqueRscId")]
        [AutoNumber]
        public int UniqueRscId
        {
            get { return _uniqueRscId; }
            set
            {
                if (_uniqueRscId == value)
                    return;
                KeyValueChanged = true;
                Dirty = true;
                _uniqueRscId = value;
            }
        }

        [ColumnMapping("Perm")]
        public byte[] Permissions 
        {
            // The first read creates a 128-byte array, room for 1024 permission bits. It is stored
            // without setting Dirty, so merely reading it leaves the record clean.
            get { return _perm != null ? _perm : (_perm = new byte[128]); }
            set 
            {
                // This compares array references. A different array with the same bytes still
                // marks the record Dirty, while editing bytes inside the returned array does not.
                if (_perm == value)
                    return;
                Dirty = true;
                _perm = value;
            }
        }

        /// <summary>
        /// Used by individual 3PU Providers to look up Practices
        /// </summary>
        [ColumnMapping("ExternalId")]
        public string ExternalId
        {
            get { return _externalId; }
            set 
            { 
                if (this._externalId == value) 
                    return;
                // Null is stored as an empty string. The equality check runs first, so null over a
                // null field returns early, while null over an empty string stores the same empty
                // string and still sets Dirty.
                this._externalId = value ?? string.Empty;
                Dirty = true;
            }
        }

        /// <summary>
        /// Concession for CEDI to support ADA test 
        /// </summary>
        public bool IsLocumTenens
        {
            // This property carries no ColumnMapping attribute, yet setting it marks the record
            // Dirty like the mapped ones.
            get { return this._isLocumTenens; }
            set 
            {
                if (this._isLocumTenens == value)
                    return;
                this._isLocumTenens = value;
                this.Dirty = true;
            }
        }

		#endregion


		#region Convenience Members

		public string Name_LFM
		{
			get
			{
				// Example: Last "Smith", First "Ann", Initial "B" gives "Smith, Ann B.". Without
				// an initial, "Smith, Ann " trims to "Smith, Ann". With a null First it gives
				// "Smith," because Trim removes only the trailing space, not the comma.
				string name = Last + ", " + First + " ";
				if (!string.IsNullOrEmpty(Initial))
					name += Initial + ".";
				return name.Trim();
			}
		}

		public string Name_FMLT
		{
			get
			{
                // Example: "Ann B. Smith" with Title "DDS" becomes "Ann B. Smith, DDS". An empty
                // or null Title returns the plain Name_FML.
                if (!string.IsNullOrEmpty(this.Title))
                {
                    return Name_FML + ", " + Title;
                }
                return Name_FML;
			}
		}

		public string Name_FML
		{
			get
			{
				// Example: First "Ann", Initial "B", Last "Smith" gives "Ann B. Smith". No trim is
				// applied, so a null First leaves a leading space, as in " Smith".
				string name = First;
				string middle = Initial;
				if (!string.IsNullOrEmpty(middle))
				{
					name = name + " " + middle + ".";
				}
				name = name + " " + Last;
				return name;
			}
		}

        public string Name_IDLFM
        {
            get
            {
                // Delegates to GetFullName, which puts the provider id in front of the
                // last-first-middle name.
                return GetFullName();
            }
        }

        public string Name_IDFMLT
        {
            get
            {
                return GetFullNameWithTitle();
            }
        }

        #region For Resource Grid
        public EProviderType ProviderType
        {
            get
            {
                // Type and Class are read together. Provider with Class 0 or 1 gives Dentist or
                // Specialist, and Staff with Class 0 or 1 gives Hygenist or Therepist. Any other
                // Class breaks out of its switch, and any other Type skips both, ending at
                // Undefined.
                switch (Type)
                {
                    case EResourceType.Provider:

                        switch (Class)
                        {
                            case 0:
                                return EProviderType.Dentist;
                            case 1:
                                return EProviderType.Specialist;
                        }
                        break;

                    case EResourceType.Staff:

                        switch (Class)
                        {
                            case 0:
                                return EProviderType.Hygenist;
                            case 1:
                                return EProviderType.Therepist;
                        }
                        break;
                }
                return EProviderType.Undefined;
            }
        }

        public string StatusString
        {
            get
            {
                // Inactive takes priority over the provider type. Otherwise the text comes from
                // the StringValue extension on the EProviderType value, including Undefined.
                if (Inactive)
                    return "Inactive";

                return ProviderType.StringValue();
            }
        }
        #endregion

        #endregion

        #region ICoreMetaData Members

        public object QueryMetaData(EMetaDataType type)
        {
            // Only the grid metadata type gets an answer, and every other type returns null. The
            // layout is named after the Type value, and its four columns name properties of this
            // class by string (ProviderId, Name_LFM, StatusString, Title) with their order and
            // width. Renaming one of those properties therefore also means updating its string
            // here.
            if (type == EMetaDataType.RallatoUtlraGrid)
                return new DUGMetaData( Type.ToString())
                {
                    new DUGMetaDataElement("ProviderId", "ID", EDefaultColumnState.Undefined, 0, 50),
                    new DUGMetaDataElement("Name_LFM", "Name", EDefaultColumnState.Undefined, 1, 130),
                    new DUGMetaDataElement("StatusString", "Status", EDefaultColumnState.Undefined, 2, 60),
                    new DUGMetaDataElement("Title", "Title", EDefaultColumnState.Hide, 3, 100)					
                };

            return null;
        }
        #endregion
        #region Ext And UniqueEntity Members
        /// <summary>
        /// Provides the Extension... Usually a view.
        /// </summary>
        public Object Extension
        {
            // A plain auto-property, so assigning it does not mark the record Dirty.
            get;
            set;
        }

        public Object UniqueKey
        {
            get
            {
                // The unique key is the provider id, not UniqueRscId.
                return this.ProviderId;
            }
            set
            {
                // Null becomes an empty string, and any other object is stored through ToString.
                // Because this goes through the ProviderId setter, a change sets KeyValueChanged
                // and Dirty.
                this.ProviderId = (value != null) ? value.ToString() : string.Empty;
            }
        }
        #endregion

        #region Permission Helper Functions
        public List<IUserRightEntry> GetPermissions(List<IUserRightEntry> availableRights)
        {
            List<IUserRightEntry> ret = new List<IUserRightEntry>();

            foreach (IUserRightEntry right in availableRights)
            {
                // The permission number picks a byte and a bit. For example, permission 19 gives
                // byte 19 / 8 = 2 and bit 19 % 8 = 3, so the mask is 8. Matching rights are
                // returned in the order of availableRights.
                int idx = (int)right.Permission / 8;
                int shf = (int)right.Permission % 8;
                
                // This reads the Permissions property, so a record without stored permissions
                // uses its empty default. A permission number of 1024 or more runs past
                // the array.
                if ((this.Permissions[idx] & (1 << shf)) != 0)
                    ret.Add(right);
            }

            return ret;
        }
        #endregion
        #region Query Functions

        public static EntityCollection<ProviderRecord> LoadByProviderIDRange(string rangeStart, string rangeEnd)
        {
            // Both bounds are inclusive. Unlike the ByProvId filter, this query places no limit on
            // ProvType. The connection is created here and disposed when the using block ends.
            using (Persist.Core.Connection con = Persist.Core.Manager.GetNewConnection())
                return EntityCollection<ProviderRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<ProviderRecord>("Select * from admin.Provider_view WHERE ProvId >= ? AND ProvId <= ?", new SPParamTuple("@rangeStart", rangeStart), new SPParamTuple("@rangeEnd", rangeEnd)));
        }

		public static EntityCollection<ProviderRecord> LoadByType(EResourceType type)
		{
			return LoadByType(type, null);
		}

		public static EntityCollection<ProviderRecord> LoadByType(EResourceType type, IConnection con)
		{
			// The ByType filter tests only ProvType, so inactive records of that type are returned
			// too.
			return EntityCollection<ProviderRecord>.LoadByFilter(con, "ByType", type);
		}

		public static EntityCollection<ProviderRecord> LoadRscId(string RscId)
		{
			return LoadRscId(RscId, null);
		}

		public static EntityCollection<ProviderRecord> LoadRscId(string RscId, IConnection con)
		{
			// The ByProvId filter also requires ProvType 1 or 2, so an id held by a record of any
			// other type is not found.
			return EntityCollection<ProviderRecord>.LoadByFilter(con, PROV_ID_FILTER, RscId);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Create the fullname
		/// </summary>
		/// <returns></returns>
		private string GetFullNameWithTitle()
		{
			// Example: ProviderId "P1", Last "Smith", First "Ann", Initial "B", Title "DDS" gives
			// "P1 - Smith, Ann B  DDS". There is no period after the initial, and two spaces come
			// before the title.
			StringBuilder sb = new StringBuilder();
			sb.Append(this.ProviderId);
			sb.Append(" - ");
			sb.Append(this.Last);
			if (!string.IsNullOrWhiteSpace(this.First))
			{
				sb.Append(", ");
				sb.Append(this.First);
			}
            if (!string.IsNullOrWhiteSpace(this.Initial))
            {
                sb.Append(" ");
                sb.Append(this.Initial);
            }
            if (!string.IsNullOrWhiteSpace(this.Title))
            {
                sb.Append("  ");
                sb.Append(this.Title);
            }
            return sb.ToString();
		}

        private string GetFullName()
        {
            // Example: "P1 Smith, Ann B". Unlike the titled form, the id is followed by a single
            // space with no dash.
            StringBuilder sb = new StringBuilder();
            sb.Append(this.ProviderId);
            sb.Append(" ");
            sb.Append(this.Last);
            if (!string.IsNullOrWhiteSpace(this.First))
            {
                sb.Append(", ");
                sb.Append(this.First);
            }
            if (!string.IsNullOrWhiteSpace(this.Initial))
            {
                // With no first name, the comma goes before the initial instead, so "P1 Smith, B"
                // still separates last name and initial.
                sb.Append(string.IsNullOrWhiteSpace(First) ? ", " : " ");
                sb.Append(this.Initial);
            }
            return sb.ToString();
        }

		#endregion
	}
}
