/*
 * Represents one row of the Patient table, with its home phone taken from the Address table, for
 * patient search and selection lists. Static loaders pick a named filter declared in the
 * attributes above the class, or build an ad hoc WHERE clause, and return EntityCollection
 * results. LoadByAdvancedFilter first trims the criteria and turns user wildcards into SQL
 * wildcards. It then takes one of three paths: load everything, use a named filter, or build an ad
 * hoc query. Read-only display properties feed the grid columns declared in QueryMetaData, and
 * Insert and Delete throw. GetObjectData and the matching constructor must agree on key names.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System.Collections;
using System.Collections.Generic;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.PORep.Practice;
using Rallato.XMLEngine;
namespace Rallato.PORep.Misc.SelectPatient
{
	//Table and filter settings
	[TableMappingAttribute("Patient")]

	//Name and location filters
	[DefineFilterAttribute("SearchPatients", "FirstName LIKE ? AND LastName LIKE ? AND PrefName LIKE ? AND ChartNum LIKE ? AND SSN LIKE ?", "@fnameFilter", "@lnameFilter", "@prefNameFilter", "@chartNumFilter", "@ssnFilter")]
	[DefineFilterAttribute("SearchPatientsWithBirthDate", "FirstName LIKE ? AND LastName LIKE ? AND PrefName LIKE ? AND ChartNum LIKE ? AND SSN LIKE ? AND BirthDate = ?", "@fnameFilter", "@lnameFilter", "@prefNameFilter", "@chartNumFilter", "@ssnFilter", "@birthDate")]
	[DefineFilterAttribute("SearchPatientsWithPhone", "FirstName LIKE ? AND LastName LIKE ? AND PrefName LIKE ? AND ChartNum LIKE ? AND SSN LIKE ? AND ( Pager LIKE ? OR WorkPhone LIKE ? OR OtherPhone LIKE ? OR Fax LIKE ?)", "@fnameFilter", "@lnameFilter", "@prefNameFilter", "@chartNumFilter", "@ssnFilter", "@pager", "@workPhone", "@otherPhone", "@fax")]
	[DefineFilterAttribute("SearchPatientsWithPhoneAndBirthDate", "FirstName LIKE ? AND LastName LIKE ? AND PrefName LIKE ? AND ChartNum LIKE ? AND SSN LIKE ? AND ( Pager LIKE ? OR WorkPhone LIKE ? OR OtherPhone LIKE ? OR Fax LIKE ?) AND BirthDate = ?", "@fnameFilter", "@lnameFilter", "@prefNameFilter", "@chartNumFilter", "@ssnFilter", "@pager", "@workPhone", "@otherPhone", "@fax", "@birthDate")]
    [DefineFilterAttribute("SearchPatientsAddress", "p.AddrId = ?", "@addrId")]
	[DefineFilterAttribute("SearchPatientsChartNumber", "ChartNum LIKE ?", "@ChartNum")]
	[DefineFilterAttribute("SearchPatientsSSN", "ssn LIKE ?", "@ssn")]
	[DefineFilterAttribute("SearchPatientsName", "FirstName LIKE ? AND LastName LIKE ?", "@fnameFilter", "@lnameFilter")]
	[DefineFilterAttribute("SearchGuarantorByName", "FirstName LIKE ? AND LastName LIKE ? AND patID = guarID", "@fnameFilter", "@lnameFilter")]
	[DefineFilterAttribute("SearchPatientsLastName", "LastName LIKE ?", "@LastName")]
	[DefineFilterAttribute("SearchPatientsFirstName", "FirstName LIKE ?", "@FirstName")]
	[DefineFilterAttribute("SearchPatientsPrefName", "PrefName LIKE ? AND LastName LIKE ?", "@PrefName", "@LNameFilter")]
	[DefineFilterAttribute("SearchPatientsFamilyMembers", "GuarId =  ?", "@GuarId")]
    [DefineFilterAttribute("SearchForPatientById", "PatId =  ?", "@PatId")]

    [DefineFilterAttribute("GuarantorsOnly", "PatId = GuarId", "")]


    [AdHocFilterAttribute()]
	[XmlRoot("SelectPatient")]
	[Serializable]
	public class SelectPatientRecord : Persistent, IMetaDataCollection, ISerializable
	{
        private Int32 _patientId;
        private Int32 _familyId;
        private Int32 _guarId;
        private string _lastName;
        private string _firstName;
        private string _middleName;
        private string _preferredName;
        private string _chartNumber;
        private string _provider;
        private bool _isHeadOfHouse;
        private EPatientStatus _patientStatus;
        private Int32 _addressId;
        private string _homephone;
        private DateTime _birthDate;
        // The four OptionalField phone fields and _familyId are neither written by GetObjectData
        // nor read by the serialization constructor, so after a binary round trip they hold their
        // default values.
        [OptionalField]
        private string _workPhone;
        [OptionalField]
        private string _fax;
        [OptionalField]
        private string _pager;
        [OptionalField]
        private string _otherPhone;
        // Static, so a single PracticeRecord is shared by every instance; it is created the first
        // time GetMaskedSSN is read and then reused.
        [NonSerialized]
        private static PracticeRecord _practiceRecord;
        // When non-null this overrides the text derived from PatientStatus; null means
        // StatusString falls back to the enum's string value.
        [NonSerialized]
        private string _statusString;

        #region Serialization and Deserialization
        // Skipped by XML serialization but written and read under the "metadata" key in binary
        // serialization.
        [XmlIgnore]
        public DUGMetaData MetaData { get; set; }
		#endregion

        #region Construtors, members, properities

        public SelectPatientRecord() : base()
        {

        }

        // Boxes the id as object and hands it to the base Load as the key value, filling this
        // instance's mapped properties.
        public SelectPatientRecord(Int32 patientid) : base()
        {
            Load<SelectPatientRecord>((object)patientid);
        }

		// Reads exactly the keys GetObjectData writes; SerializationInfo.GetValue throws
		// SerializationException if a key is missing, so a rename in one method must be repeated
		// in the other. SSN is restored through its property.
		public SelectPatientRecord(SerializationInfo info, StreamingContext context) : base()
		{
            _firstName = (string)info.GetValue("firstname", typeof(string));
			_lastName = (string)info.GetValue("lastname", typeof(string));
            _middleName = (string)info.GetValue("middlename", typeof(string));
            _preferredName =
                (string)info.GetValue("preferredname", typeof(string));
            _patientStatus =
                (EPatientStatus)info.GetValue("status", typeof(EPatientStatus));
            _addressId = (Int32)info.GetValue("addressid", typeof(Int32));
            _chartNumber = (string)info.GetValue("chartnumber", typeof(string));
            _birthDate = (DateTime)info.GetValue("birthdate", typeof(DateTime));
            SSN = (string)info.GetValue("ssn", typeof(string));
            _guarId = (Int32)info.GetValue("guarid", typeof(Int32));
            _homephone = (string)info.GetValue("homephone", typeof(string));
            _provider = (string)info.GetValue("provider", typeof(string));
            _patientId = (Int32)info.GetValue("patid", typeof(Int32));
            _isHeadOfHouse = (bool)info.GetValue("headofhouse", typeof(bool));
            MetaData = (DUGMetaData)info.GetValue("metadata", typeof(DUGMetaData));
		}

		// The key column. Unlike the other setters this one also raises KeyValueChanged. Like all
		// the mapped setters, assigning the current value leaves Dirty unchanged.
		[ColumnMappingAttribute("PatId")]
		[AutoNumberAttribute()]
		public Int32 PatientId
		{
			get
			{
				return _patientId;
			}
			set
			{
				if(_patientId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_patientId = value;
				}
			}
		}

		[ColumnMappingAttribute("famid")]
		public Int32 FamilyId
		{
			get
			{
				return _familyId;
			}
			set
			{
				if(_familyId != value)
				{
					Dirty = true;
					_familyId = value;
				}
			}
		}

		[ColumnMappingAttribute("GuarId")]
		public Int32 GuarantorId
		{
			get
			{
				return _guarId;
			}
			set
			{
				if(_guarId != value)
				{
					Dirty = true;
					_guarId = value;
				}
			}
		}

		[ColumnMappingAttribute("lastname")]
		public string LastName
		{
			get
			{
				return _lastName;
			}
			set
			{
				if(_lastName != value)
				{
					Dirty = true;
					_lastName = value;
				}
			}
		}

		[ColumnMappingAttribute("firstname")]
		public string FirstName
		{
			get
			{
				return _firstName;
			}
			set
			{
				if(_firstName != value)
				{
					Dirty = true;
					_firstName = value;
				}
			}
		}

		[ColumnMappingAttribute("mi")]
		public string MiddleName
		{
			get
			{
				return _middleName;
			}
			set
			{
				if(_middleName != value)
				{
					Dirty = true;
					_middleName = value;
				}
			}
		}

		[ColumnMappingAttribute("prefname")]
		public string PreferredName
		{
			get
			{
				return _preferredName;
			}
			set
			{
				if(_preferredName != value)
				{
					Dirty = true;
					_preferredName = value;
				}
			}
		}

		[ColumnMappingAttribute("chartnum")]
		public string ChartNumber
		{
			get
			{
				return _chartNumber;
			}
			set
			{
				if(_chartNumber != value)
				{
					Dirty = true;
					_chartNumber = value;
				}
			}
		}

        // An auto-property, so assigning SSN does not set Dirty, unlike the other mapped
        // properties.
        [ColumnMappingAttribute("SSN")]
        [FormatAsSsn]
        public string SSN { get; set; }

        // Passes the practice's HideSSN flag and the raw SSN to MaskSSN. Any exception, including
        // one from building the PracticeRecord, is written to the console and yields an empty
        // string, so the grid column never throws.
        public string GetMaskedSSN
        {
            get
            {
                string rv = String.Empty;
                try
                {
                    if (_practiceRecord == null)
                    {
                        _practiceRecord = new PracticeRecord();
                    }
                    return PatientEnumExtensionHelper.MaskSSN(_practiceRecord.HideSSN, SSN);

                }
                catch (Exception e)
                {
                    Console.WriteLine("Error formating SSN defaulting to empty string : " + e.Message);
                }
                return rv;

            }
        }

		[ColumnMappingAttribute("provid1")]
		public string Provider
		{
			get
			{
				return _provider;
			}
			set
			{
				if(_provider != value)
				{
					Dirty = true;
					_provider = value;
				}
			}
		}

		[ColumnMappingAttribute("isheadofhouse")]
		public bool IsHeadOfHouse
		{
			get
			{
				return _isHeadOfHouse;
			}
			set
			{
				if(_isHeadOfHouse != value)
				{
					Dirty = true;
					_isHeadOfHouse = value;
				}
			}
		}
		
		[ColumnMappingAttribute("status")]
		public EPatientStatus PatientStatus
		{
			get
			{
				return _patientStatus;
			}
			set
			{
				if(_patientStatus != value)
				{
					Dirty = true;
					_patientStatus = value;
				}
			}
		}

		[ColumnMappingAttribute("addrid")]
		[ForeignKey("Address", "addrid")]
		public Int32 AddressId
		{
			get
			{
				return _addressId;
			}
			set
			{
				if(_addressId != value)
				{
					Dirty = true;
					_addressId = value;
				}
			}
		}

        // Read from the Address table's Phone column through addrid, not from a Patient column.
        // The setter assigns even when the value is equal, but sets Dirty only on a change.
        [ForeignColumnAttribute("Address", "Phone", "addrid")]
        [FormatAsPhone]
		public string Phone
		{
			get
			{
				return _homephone;
			}
			set 
			{ 
				if (value != _homephone) 
					Dirty = true; 
				_homephone = value;
			}
		}
        
        [ColumnMappingAttribute("birthdate")]
		public DateTime BirthDate
		{
			get
			{
				return _birthDate;
			}
			set
			{
				if(_birthDate != value)
				{
					Dirty = true;
					_birthDate = value;
				}
			}
		}

		[ColumnMappingAttribute("workphone")]
        [FormatAsPhone()]
		public string WorkPhone
		{
			get
			{
				return _workPhone;
			}
			set
			{
				if (_workPhone != value)
				{
					Dirty = true;
					_workPhone = value;
				}
			}
		}

		[ColumnMappingAttribute("fax")]
        [FormatAsPhone()]
        public string Fax
		{
			get { return _fax; }
			set
			{
				if (_fax != value)
				{
					Dirty = true;
					_fax = value;
				}
			}
		}

		[ColumnMappingAttribute("pager")]
        [FormatAsPhone()]
        public string Pager
		{
			get { return _pager; }
			set
			{
				if (_pager != value)
				{
					Dirty = true;
					_pager = value;
				}
			}
		}

		[ColumnMappingAttribute("otherphone")]
        [FormatAsPhone()]
        public string OtherPhone
		{
			get { return _otherPhone; }
			set
			{
				if (_otherPhone != value)
				{
					Dirty = true;
					_otherPhone = value;
				}
			}
		}


		// Example: with _statusString null and PatientStatus holding some status, the getter
		// returns that status's StringValue(); after StatusString = "Custom" it returns "Custom"
		// until set back to null.
		public string StatusString
		{
			get
			{
				if (_statusString != null)
				{
					return _statusString;
				}

				return _patientStatus.StringValue();
			}
			set { _statusString = value; }
		}

		// Backs the narrow "HoH" grid column: an asterisk for a head of household, otherwise
		// blank.
		public string HeadOfHouseString
		{
			get
			{
				if (IsHeadOfHouse)
				{
					return "*";
				}

				return String.Empty;
			}
		}

		// Year 1 is the year of an unset DateTime (DateTime.MinValue), so an unset birth date
		// shows blank rather than a 0001 date.
		public string BirthDateFormatted
		{
			get
			{
				if (_birthDate.Year == 1)
				{
					return string.Empty;
				}
				return _birthDate.ToShortDateString();
			}
		}

        #endregion

        #region Public loading methods

        /// <summary>
        /// Uses empty strings rather than nulls for parameters
        /// </summary>
        public static EntityCollection<SelectPatientRecord> LoadByAdvancedFilter(
            string firstName,
            string lastName,
            string preferredName,
            string chartNumber,
            string ssn,
            string phone)
        {
            // DateTime.MinValue is the "no birth date" marker that every branch below tests for.
            return LoadByAdvancedFilter(firstName, lastName, preferredName, chartNumber, ssn, phone, DateTime.MinValue);
        }

        // Arguments must not be null, because TrimNameStrings calls Trim on each one. The result
        // depends on which criteria are non-empty after trimming.
        public static EntityCollection<SelectPatientRecord> LoadByAdvancedFilter(
            string firstName,
            string lastName,
            string preferredName,
            string chartNumber,
            string ssn,
            string phone,
            DateTime birthDate)
        {
            // The using declaration keeps the connection open until the method returns, across
            // whichever branch runs.
            Manager mgr = new Manager();
            using Connection con = mgr.CreateConnection();
            string filterName;
            object[] searchParams;

            // Trimming comes before the emptiness checks, so whitespace-only input counts as
            // empty. The ref parameters carry the cleaned values into every later step.
            TrimNameStrings(ref firstName, ref lastName, ref preferredName,
                             ref chartNumber, ref ssn, ref phone);
            // With no text and no birth date, every patient row is returned.
            if (AreParametersEmpty(firstName, lastName, preferredName,
                             chartNumber, ssn, phone, birthDate))
            {
                EntityCollection<SelectPatientRecord> entityCollection =
                    EntityCollection<SelectPatientRecord>.EmptyCollection();
                entityCollection.AddRange(
                    con.GetEntities<SelectPatientRecord>());
                return entityCollection;
            }

            // With all six text criteria present, the named filter is used. Example:
            // ("Jo","Sm","J","12","123","555") gives SearchPatientsWithPhone with parameters
            // "Jo%","Sm%","J%","12%","123%" and four copies of "555%".
            if (AreTextParametersFilled(firstName, lastName, preferredName,
                             chartNumber, ssn, phone))
            {
                PopulateFilterNameAndSearchParams(firstName, lastName, preferredName,
                    chartNumber, ssn, phone, birthDate, out filterName, out searchParams);
                EntityCollection<SelectPatientRecord> entityCollection =
                    EntityCollection<SelectPatientRecord>.EmptyCollection();
                entityCollection.AddRange(
                    con.GetEntities<SelectPatientRecord>(filterName, searchParams));
                return entityCollection;
            }

            // Any mix of filled and empty criteria reaches this path, where only the non-empty
            // ones become conditions.
            string whereClause;
            ArrayList parameters;
            ArrayList parameterNames;

            GenerateAdHocQueryVariables(firstName, lastName, preferredName,
                            chartNumber, ssn, phone, birthDate,
                            out whereClause, out parameters, out parameterNames);
            // The names and values are converted to arrays in the same order they were added,
            // matching the "?" placeholders left to right.
            return con.GetEntitiesAdHoc<SelectPatientRecord>(whereClause,
                (String[])parameterNames.ToArray(typeof(string)), parameters.ToArray());
        }

        /// <summary>
        /// Used for creating a dynamic query
        /// </summary>
        private static void GenerateAdHocQueryVariables(
                            string firstName, string lastName,
                            string preferredName, string chartNumber,
                            string ssn, string phone, 
                            DateTime birthDate, out string whereClause,
                            out ArrayList parameters, out ArrayList parameterNames)
        {
            // Each non-empty criterion appends one condition and pushes its value and name in
            // placeholder order. Text values get a trailing "%" for prefix matching. Example:
            // firstName "Jo" and phone "555" give " FirstName LIKE ? AND ( Pager LIKE ? OR ... ) "
            // with values "Jo%" followed by four "555%".
            whereClause = string.Empty;
            parameters = new ArrayList();
            parameterNames = new ArrayList();
            
            if (firstName.Length > 0)
            {
                whereClause += " FirstName LIKE ? ";
                parameters.Add(firstName + "%");
                parameterNames.Add("@FirstName");
            }
            if (lastName.Length > 0)
            {
                whereClause = PopulateAndInWhereClause(whereClause);

                whereClause += " LastName LIKE ? ";
                parameters.Add(lastName + "%");
                parameterNames.Add("@LastName");
            }
            if (preferredName.Length > 0)
            {
                whereClause = PopulateAndInWhereClause(whereClause);

                whereClause += " PrefName LIKE ? ";
                parameters.Add(preferredName + "%");
                parameterNames.Add("@PrefName");
            }
            if (chartNumber.Length > 0)
            {
                whereClause = PopulateAndInWhereClause(whereClause);

                whereClause += " ChartNum LIKE ? ";
                parameters.Add(chartNumber + "%");
                parameterNames.Add("@ChartNum");
            }
            if (ssn.Length > 0)
            {
                whereClause = PopulateAndInWhereClause(whereClause);

                whereClause += " SSN LIKE ? ";
                parameters.Add(ssn + "%");
                parameterNames.Add("@SSN");
            }
            if (phone.Length > 0)
            {
                whereClause = PopulateAndInWhereClause(whereClause);

                // One phone value is tested against four Patient phone columns, so it is added
                // four times, once per placeholder. The Address home phone is not part of this
                // condition.
                whereClause += 
" ( Pager LIKE ? OR WorkPhone LIKE ? OR OtherPhone LIKE ? OR Fax LIKE ?) ";
                parameters.Add(phone + "%");
                parameterNames.Add("@pager");
                parameters.Add(phone + "%");
                parameterNames.Add("@workPhone");
                parameters.Add(phone + "%");
                parameterNames.Add("@otherPhone");
                parameters.Add(phone + "%");
                parameterNames.Add("@fax");
            }
            // Birth date is an exact match, never a LIKE, and is skipped when it equals
            // DateTime.MinValue.
            if (birthDate != DateTime.MinValue)
            {
                whereClause = PopulateAndInWhereClause(whereClause);

                whereClause += " BirthDate = ? ";
                parameters.Add(birthDate);
                parameterNames.Add("@BirthDate");
            }
        }

        // Appends a bare "AND" only after an existing condition. The spaces around it come from
        // each fragment, which starts and ends with a space, so a new fragment must keep that
        // padding.
        private static string PopulateAndInWhereClause(string initialWhereClause)
        {
            if(initialWhereClause.Length > 0)
            {
                return initialWhereClause + "AND";
            }
            return initialWhereClause;
        }

        // Only reached when all six text criteria are filled, so a phone-filter variant is always
        // chosen. Array order must match the filter's placeholders: five name and id fields, four
        // phone copies, then the optional birth date.
        private static void PopulateFilterNameAndSearchParams(
                                string firstName, string lastName,
                                string preferredName, string chartNumber,
                                string ssn, string phone, 
                                DateTime birthDate, out string filterName,
                                out object[] searchParams)
        {
            if (birthDate != DateTime.MinValue)
            {
                filterName = "SearchPatientsWithPhoneAndBirthDate";
                searchParams = new object[]
                {firstName + "%",
                lastName + "%",
                preferredName + "%",
                chartNumber + "%",
                ssn + "%",
                phone + "%",
                phone + "%",
                phone + "%",
                phone + "%",
                birthDate};
            }
            else
            {
                filterName = "SearchPatientsWithPhone";
                searchParams = new object[]
                {firstName + "%",
                lastName + "%",
                preferredName + "%",
                chartNumber + "%",
                ssn + "%",
                phone + "%",
                phone + "%",
                phone + "%",
                phone + "%"};
            }

        }

        // True only when every one of the six text values is non-empty; birth date plays no part
        // here.
        private static bool AreTextParametersFilled(
                            string firstName, string lastName,
                            string preferredName, string chartNumber,
                            string ssn, string phone)
        {
            return (firstName.Length > 0 && lastName.Length > 0
                && preferredName.Length > 0 && chartNumber.Length > 0
                && ssn.Length > 0 && phone.Length > 0);
        }

        // True only when all six strings are empty and birth date is the DateTime.MinValue marker.
        private static bool AreParametersEmpty(
                            string firstName, string lastName,
                            string preferredName, string chartNumber,
                            string ssn, string phone, DateTime birthDate)
        {
            return (firstName.Length == 0 && lastName.Length == 0
                && preferredName.Length == 0 && chartNumber.Length == 0
                && ssn.Length == 0 && phone.Length == 0 
                && birthDate == DateTime.MinValue);
        }

        // Converts user wildcards to SQL LIKE wildcards: "*" becomes "%" and "?" becomes "_". SSN
        // and phone translate only "*", so a "?" in them stays a literal character.
        private static void TrimNameStrings(
                            ref string firstName, ref string lastName,
                            ref string preferredName, ref string chartNumber,
                            ref string ssn, ref string phone)
        {
            firstName = firstName.Trim().Replace("*", "%").Replace("?", "_");
            lastName = lastName.Trim().Replace("*", "%").Replace("?", "_");
            preferredName = preferredName.Trim().Replace("*", "%").Replace("?", "_");
            chartNumber = chartNumber.Trim().Replace("*", "%").Replace("?", "_");
            ssn = ssn.Trim().Replace("*", "%");
            phone = phone.Trim().Replace("*", "%");
        }

		public static EntityCollection<SelectPatientRecord> LoadByPhoneNumber(string phoneNumber)
		{
            return SearchPatientPhoneRecord.LoadPatientsByPhoneNumber(phoneNumber);
                        
		}

		// After StripSSN, an empty value loads every patient; otherwise the value is matched as a
		// prefix through SearchPatientsSSN.
		public static EntityCollection<SelectPatientRecord> LoadBySSN(string ssn)
		{
            Manager mgr = new Manager();
            using Connection con = mgr.CreateConnection();
            EntityCollection<SelectPatientRecord> ec = EntityCollection<SelectPatientRecord>.EmptyCollection();
            ssn = ssn.StripSSN();
			if(ssn.Length > 0)
			{
				string ssnFilter = ssn + "%";
                ec.AddRange(con.GetEntities<SelectPatientRecord>("SearchPatientsSSN", ssnFilter));
			}
			else
			{
                ec.AddRange(con.GetEntities<SelectPatientRecord>());
			}

            return ec;
		}

		// Null becomes empty. The wildcards are translated and "%" is appended unless the text
		// already ends with one. Examples: " Sm*th " becomes "Sm%th%", "Jo?" becomes "Jo_%", and
		// "Sm*" stays "Sm%".
		public static string SetupSearchString(string input)
		{
            string search = (null == input) ? String.Empty : input.Trim().Replace("*", "%").Replace("?", "_");
			if(search.Length > 0 && !search.EndsWith("%") && !search.EndsWith("*"))
			{
				search = search + "%";
			}

			return search;
		}

		// The arguments go through as prefixes without trimming or wildcard translation; an empty
		// name becomes "%" and matches any value.
		public static EntityCollection<SelectPatientRecord> LoadByName(string firstName, string lastName)
		{
            return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchPatientsName", new string[] { firstName + "%", lastName + "%" });
		}

        // The filter's patID = guarID condition limits the results to patients who are their own
        // guarantor.
        public static EntityCollection<SelectPatientRecord> LoadByGuarantorName(string firstName, string lastName)
        {
            return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchGuarantorByName", new string[] { firstName + "%", lastName + "%" });
        }

		public static EntityCollection<SelectPatientRecord> LoadByLastName(string lastName)
		{
            return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchPatientsLastName", lastName + "%");
		}

        public static EntityCollection<SelectPatientRecord> LoadByFirstName(string firstName)
        {
            return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchPatientsFirstName", firstName + "%");
        }

        public static EntityCollection<SelectPatientRecord> LoadByPrefName(string prefName, string lastName)
        {
            return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchPatientsPrefName", new string[] { prefName + "%", lastName + "%" });
        }

		// The SearchPatientsFamilyMembers filter compares GuarId, so the "family" here is every
		// patient sharing the given guarantor id, not the famid column.
		public static EntityCollection<SelectPatientRecord> LoadByFamily(int familyID)
		{
			return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchPatientsFamilyMembers", familyID);
		}

        public static EntityCollection<SelectPatientRecord> LoadByPatientId(int patientId)
        {
            return EntityCollection<SelectPatientRecord>.LoadByFilter("SearchForPatientById", patientId);
        }

		// Example: Smith, John, Q gives "Smith, John Q. ", and an empty middle name gives "Smith,
		// John ", both with a trailing space. A null MiddleName throws NullReferenceException at
		// the Length check.
		public static string Name_LFM(SelectPatientRecord patRecord)
		{
			string name = patRecord.LastName + ", ";
			name+= patRecord.FirstName + " ";
			if(patRecord.MiddleName.Length > 0)
			{
				name += patRecord.MiddleName + ". ";
			}
			return name;
		}

		// Example: John, Q, Smith gives "John Q. Smith", and an empty middle name gives "John
		// Smith".
		public static string Name_FML(SelectPatientRecord patRecord)
		{
			string name = patRecord.FirstName + " ";
			if(patRecord.MiddleName.Length > 0)
			{
				name += patRecord.MiddleName + ". ";
			}
			name += patRecord.LastName;
			return name;
		}

        public static EntityCollection<SelectPatientRecord> LoadAllPatients()
        {
            return EntityCollection<SelectPatientRecord>.LoadAll();
        }

        // GuarantorsOnly has no placeholder, so the empty-string argument fills no parameter.
        public static EntityCollection<SelectPatientRecord> LoadAllGuarantors()
        {
            return EntityCollection<SelectPatientRecord>.LoadByFilter("GuarantorsOnly", "");
        }

        #endregion

		#region IMetaDataCollection Members

        // Only the RallatoUtlraGrid type gets metadata; any other type returns null. Each element
        // gives a property name of this class, a caption, a column position from 0 to 10 and a
        // width. The first arguments must match the property names, including the display-only
        // ones such as GetMaskedSSN.
        public object QueryMetaData(EMetaDataType type)
        {
            object returnObj = null;
            if (type == EMetaDataType.RallatoUtlraGrid)
            {
                returnObj = new DUGMetaData(GetType().ToString() + "B");
                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("HeadOfHouseString", "HoH",
                                    EDefaultColumnState.Undefined, 0, 15));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("LastName", "Last Name",
                                    EDefaultColumnState.Undefined, 1, 90));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("FirstName", "First Name",
                                    EDefaultColumnState.Undefined, 2, 90));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("MiddleName", "MI",
                                    EDefaultColumnState.Undefined, 3, 25));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("PreferredName", "Preferred Name",
                                    EDefaultColumnState.Undefined, 4, 93));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("Phone", "Phone",
                                    EDefaultColumnState.Undefined, 5, 80));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("ChartNumber", "Chart #",
                                    EDefaultColumnState.Undefined, 6, 65));
                
                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("GetMaskedSSN",
                    RegionSpecificStringGetter.GetTINString(false),
                                    EDefaultColumnState.Undefined, 7, 80));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("BirthDateFormatted", "Birthday",
                                    EDefaultColumnState.Undefined, 8, 79));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("StatusString", "Status",
                                    EDefaultColumnState.Undefined, 9, 74));

                ((DUGMetaData)returnObj).Add(new DUGMetaDataElement("Provider", "Provider",
                                    EDefaultColumnState.Undefined, 10, 55));
            }
            return returnObj;
        }

        #endregion

        #region Persistent overrides
        public override bool Insert(IConnection con = null)
        {
            throw new NotImplementedException("Save not implemented for this class, use patient record");
        }

		public override bool Delete(IConnection con)
		{
            throw new NotImplementedException("Patient deletion cannot occur here, do in family file or write a massive stored proc.");
		}
		#endregion

		// Writes the keys the serialization constructor reads, so the two lists must change
		// together.
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            info.AddValue("firstname", _firstName);
			info.AddValue("lastname", _lastName);
            info.AddValue("middlename", _middleName);
            info.AddValue("preferredname", _preferredName);
            info.AddValue("status", _patientStatus);
            info.AddValue("addressid", _addressId);
            info.AddValue("chartnumber", _chartNumber);
            info.AddValue("birthdate", _birthDate);
            info.AddValue("ssn", SSN);
            info.AddValue("guarid", _guarId);
            info.AddValue("homephone", _homephone);
            info.AddValue("provider", _provider);
            info.AddValue("patid", _patientId);
            info.AddValue("headofhouse", _isHeadOfHouse);
            info.AddValue("metadata", MetaData);
		}

        // A minimal Address projection (id and phone) used only to find the address ids whose
        // phone matches before the patients are loaded.
        [TableMappingAttribute("Address")]
        [DefineFilterAttribute("SearchPatientsByPhone", "Phone LIKE ?", "@homePhoneFilter")]
		[DefineFilterAttribute("SearchPatientsByPhoneWithOrWithoutAreaCode", "Phone LIKE ? OR Phone Like ?", "@homePhoneFilter1", "@homePhoneFilter2")]
		public class SearchPatientPhoneRecord
        {
			public SearchPatientPhoneRecord()
			{
			}
			[ColumnMapping("addrid")]
			[KeyColumn()]
			public Int32 KeyId { get; set; }
			[ColumnMapping("Phone")]
			public string Phone { get; set; }

            /// <summary>
            /// Works in two steps on one connection: find Address rows whose Phone matches, then
            /// load the patients at each address through SearchPatientsAddress and concatenate the
            /// results.
            /// </summary>
            internal static EntityCollection<SelectPatientRecord> LoadPatientsByPhoneNumber(string phoneNumber)
            {
                Manager mgr = new Manager();
                using Connection con = mgr.CreateConnection();
                EntityCollection<SearchPatientPhoneRecord> pprEntityCollection = EntityCollection<SearchPatientPhoneRecord>.EmptyCollection();
                phoneNumber = phoneNumber.StripPhone();
                // Removes trailing '_' and '-' characters so that the prefix "%" follows the last
                // typed digit.
                phoneNumber = phoneNumber.TrimEnd('_', '-');
                // Positions 1 to 3 all being '_' is treated as a blank area code, and the
                // remainder from index 5 is also searched. Example: for "(___)555-1234",
                // Substring(5) gives "555-1234", so a phone stored with or without an area code
                // matches. Position 0 is not checked.
                if (phoneNumber.Length > 4 && phoneNumber[1] == '_' && phoneNumber[2] == '_' && phoneNumber[3] == '_')
                {
                    string[] searchStrings = new string[]
                    {
                        phoneNumber + "%",
                        phoneNumber.Substring(5) + "%"
                    };
                    pprEntityCollection.AddRange(con.GetEntities<SearchPatientPhoneRecord>("SearchPatientsByPhoneWithOrWithoutAreaCode", searchStrings));
                }
                else
                {
                    string[] searchStrings = new string[]
                    {
                        phoneNumber + "%"
                    };
                    pprEntityCollection.AddRange(con.GetEntities<SearchPatientPhoneRecord>("SearchPatientsByPhone", searchStrings));
                }
                // Stays null until the first address. That address's collection becomes the result
                // itself, and later ones are appended to it. Nothing removes duplicates across
                // addresses.
                EntityCollection<SelectPatientRecord> rv = null;
                foreach (SearchPatientPhoneRecord rec in pprEntityCollection)
                {
                    EntityCollection<SelectPatientRecord> newMembers = EntityCollection<SelectPatientRecord>.
                        LoadByFilter(con, "SearchPatientsAddress", rec.KeyId);
                    if (rv == null)
                    {
                        rv = newMembers;
                        continue;
                    }
                    rv.AddRange(newMembers);
                }

                // With no matching address the caller gets an empty collection instead of null.
                if (rv != null)
                {
                    return rv;
                }
                else
                {
                    return EntityCollection<SelectPatientRecord>.EmptyCollection();
                }
            }


        }
	}
}
