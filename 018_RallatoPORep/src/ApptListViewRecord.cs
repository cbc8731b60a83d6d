using System;
using System.Collections.Generic;
using System.Text;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Appointment;
using Rallato.PORep;
using System.Text.RegularExpressions;
using Rallato.PORep.Practice;
using Rallato.Common.Patient;

namespace Rallato.PORep
{
	/// <summary>
	/// This is a read-only record over the v_apptlist view. Insert, Update and Delete throw instead
	/// of writing.
	/// </summary>
	[TableMapping("v_apptlist")]
	[DefineFilter("DateRange", " apptDate >= ? and apptDate <= ?",
		new string[] { "@apptDate1", "@apptDate2" })]
	[IgnoreAutoTimestamp()]
	public class ApptListViewRecord : Persistent
	{
		#region -----< Constants >-----------
		// Must match the name given in DefineFilter on the class. Its two parameters are an
		// inclusive start date and end date.
		private const string DATERANGE_FILTER = "DateRange";
		#endregion
		#region -----< Constructors >----------

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public ApptListViewRecord() { }
		/// <summary>
		/// Constructor
		/// </summary>
		public ApptListViewRecord(int apptId)
		{
			this.Load<ApptListViewRecord>(apptId);
		}
		#endregion
		#region -----< Properties >-----------

		[ColumnMapping("Apptid")]
		[AutoNumber()]
		public int AppointId { get; set; }

		[ColumnMapping("Timehr")]
		public byte Hour { get; set; }

		[ColumnMapping("Timemin")]
		public byte Minute { get; set; }

		public TimeSpan Time
		{
			get { return new TimeSpan(this.Hour, this.Minute, 0); }
			set
			{
				// Hour and Minute are written only when the value actually changes. Whole days in
				// the value are dropped, and so are seconds.
				if (value != this.Time)
				{
					this.Hour = (byte)value.Hours;
					this.Minute = (byte)value.Minutes;
				}
			}
		}

		public string DisplayTime
		{
			get
			{
				// Today's date is used only so the time can be formatted with the current
				// culture's short time pattern.
				DateTime dt = DateTime.Today.Add(this.Time);
				return dt.ToShortTimeString();
			}
		}

		[ColumnMapping("Apptdate")]
		public DateTime ApptDate { get; set; }

		[ColumnMapping("Apptschdate")]
		public DateTime ApptSchDate { get; set; }

		[ColumnMapping("Statusid")]
		public int StatusId { get; set; }

		[ColumnMapping("Status")]
		public String Status { get; set; }

		[ColumnMapping("isbroken")]
		public bool IsBroken { get; set; }

		[ColumnMapping("Onpinboard")]
		public Boolean OnPinboard { get; set; }

		[ColumnMapping("Haslabcase")]
		public Boolean HasLabCase { get; set; }

		[ColumnMapping("Patname")]
		public String NewApptPatient_Name { get; set; }

		[ColumnMapping("Provid")]
		public String ProviderId { get; set; }

		[ColumnMapping("Opid")]
		public String OperatoryId { get; set; }

		[ColumnMapping("Apptreason")]
		public String ApptReason { get; set; }

		[ColumnMapping("Apptlen")]
		public short ApptLength { get; set; }

		[ColumnMapping("Phone")]
		[FormatAsPhone()]
		public string Phone { get; set; }

		[ColumnMapping("Amt")]
		public Decimal Amount { get; set; }

		[ColumnMapping("Addlprov")]
		public String AddlProv { get; set; }

		[ColumnMapping("Newpataddrid")]
		public int Newpataddrid { get; set; }

		[ColumnMapping("Staffid")]
		public String StaffId { get; set; }

		[ColumnMapping("Schedule")]
		public EApptScheduleFlags Schedule { get; set; }

		[ColumnMapping("Brokendate")]
		public DateTime BrokenDate { get; set; }

		[ColumnMapping("createdate")]
		public DateTime CreateDate { get; set; }

		[ColumnMapping("createdbyuserid")]
		public string CreatedByUserId { get; set; }

		[ColumnMapping("Patid")]
		public int PatientId { get; set; }

		[ColumnMapping("Lastname")]
		public String PatName_Last { get; set; }

		[ColumnMapping("Firstname")]
		public String PatName_First { get; set; }

		[ColumnMapping("Mi")]
		public String PatName_Middle { get; set; }

		[ColumnMapping("Prefname")]
		public string PatName_Pref { get; set; }

		[ColumnMapping("Chartnum")]
		public string ChartNumber { get; set; }

		[ColumnMapping("Birthdate")]
		public DateTime Birthdate { get; set; }

		public string DisplayBirthdate
		{
			get
			{
				// DateTime.MinValue marks a birth date that was never set, and it is shown as
				// blank.
				if ( this.Birthdate == DateTime.MinValue)
					return string.Empty;
				else
					return this.Birthdate.ToShortDateString();
			}
		}

		[ColumnMapping("Emailaddr")]
		public String PatientEmail { get; set; }

		[ColumnMapping("guarid")]
		public int GuarId { get; set; }

		[ColumnMapping("Ssn")]
		[FormatAsSsn()]
		public String SSN { get; set; }

		[ColumnMapping("gender")]
		public string Gender { get; set; }

		public string DisplayGender
		{
			get
			{
				// Rows without a patient record show no gender.
				if (!this.HasPatientRecord)
					return String.Empty;
				else
					return this.Gender;
			}
		}

		[ColumnMapping("Homephone")]
		[FormatAsPhone()]
		public String HomePhone { get; set; }

		[ColumnMapping("Workphone")]
		[FormatAsPhone()]
		public string WorkPhone { get; set; }

		[ColumnMapping("Mobilephone")]
		[FormatAsPhone()]
		public String MobilePhone { get; set; }

		[ColumnMapping("Otherphone")]
		[FormatAsPhone()]
		public String OtherPhone { get; set; }

		[ColumnMapping("Hasphoneprivacy")]
		public bool HasPhonePrivacy { get; set; }

		[ColumnMapping("Hasmedalert")]
		public Boolean Hashealthhistory { get; set; }

		[ColumnMapping("Insconame")]
		public String CarrierName { get; set; }

		[ColumnMapping("Groupname")]
		public String GroupName { get; set; }

		[ColumnMapping("Reflname")]
		public String RefName_Last { get; set; }

		[ColumnMapping("Reffname")]
		public String RefName_First { get; set; }

		[ColumnMapping("Guarlast")]
		public String GuarName_Last { get; set; }

		[ColumnMapping("Guarfirst")]
		public String GuarNameFirst { get; set; }

		public string GuarName_LF
		{
			get { return this.GuarName_Last + ", " + this.GuarNameFirst; }
		}

		[ColumnMapping("Billingtype")]
		public byte BillingType { get; set; }

		[ColumnMapping("Eligibility")]
		public short Eligibility { get; set; }

		[ColumnMapping("eligexpdate")]
		public DateTime EligExpDate { get; set; }

		[ColumnMapping("Email")]
		public string Email { get; set; }

		[ColumnMapping("Hasrecall")]
		public Boolean Hasrecall { get; set; }

		[ColumnMapping("IsNewPatient")]
		public Boolean IsNewPatient { get; set; }

		public bool HasPatientRecord
		{
			// A PatientId of 0 means no patient row was joined, so the appointment was made for a
			// name only.
			get { return this.PatientId != 0; }
		}

		public bool IsNewPatientAppointment
		{
			// An appointment with no patient record always counts as a new-patient appointment.
			get { return this.PatientId == 0 || this.IsNewPatient; }
		}

		public string DisplayStatus
		{
			get
			{
				// The first character of Status is not shown. A null status, or one only one
				// character long, displays as empty.
				if (this.Status != null && this.Status.Length > 1)
					return this.Status.Substring(1);
				else
					return String.Empty;
			}
		}

		public string DisplayType
		{
			get
			{
				string x = string.Empty;
				switch (this.AppointmentType)
				{
					case EAppointmentType.NoType:
						x = string.Empty;
						break;
					case EAppointmentType.ASAP:
						x = "ASAP";
						break;
					case EAppointmentType.Broken:
						x = "Broken";
						break;
					case EAppointmentType.Fixed:
						x = "Fixed";
						break;
					case EAppointmentType.Open:
						x = "Open";
						break;
					case EAppointmentType.Pinboard:
						x = "Pboard";
						break;
					case EAppointmentType.WillCall:
						x = "W/Call";
						break;
					default:
						break;
				}
				return x;
			}
		}

		public Rallato.Common.Appointment.EAppointmentType AppointmentType
		{
			get
			{
				Rallato.Common.Appointment.EAppointmentType result;
				// The order of these checks is the precedence. Pinboard wins over broken, and
				// broken wins over the schedule flags. A broken appointment whose status is
				// neither 100 nor 101 falls through to the schedule checks. Any schedule value
				// other than Open or ASAP counts as Fixed.
				if(this.OnPinboard == true)
					result = EAppointmentType.Pinboard;
				else if( this.IsBroken == true && this.StatusId == 100)
					result = EAppointmentType.Broken;
				else if( this.IsBroken == true && this.StatusId == 101)
					result = EAppointmentType.WillCall;
				else if( this.Schedule == EApptScheduleFlags.Open)
					result = EAppointmentType.Open;
				else if( this.Schedule == EApptScheduleFlags.ASAP)
					result = EAppointmentType.ASAP;
				else
					result = EAppointmentType.Fixed;

				return result;
			}
		}

		public string DisplayName
		{
			get
			{
				// A null last name means there is no joined patient, so the name typed on the
				// appointment itself is used instead.
				if (this.PatName_Last == null)
					return this.NewApptPatient_Name;
				else if (this.PatName_Middle == null)
					return this.PatName_Last + ", " + this.PatName_First;
				else
					return this.PatName_Last + ", " + this.PatName_First + " " + this.PatName_Middle;
			}
		}

		public int Age
		{
			get
			{
				// Appointments without a patient record, or rows where the birth date was never
				// set (DateTime.MinValue), report 0. DisplayAge then shows this as blank.
				if (!this.HasPatientRecord || this.Birthdate == DateTime.MinValue)
					return 0;


				// A birth date later than today gives a negative span, and adding it to year 1
				// throws. That exception is caught, so the age falls back to 0.
				try
				{
					// Adding the elapsed span to 1 January of year 1 counts whole years, with the
					// calendar handling leap days. For example, ten years of days after the
					// birthday lands in year 11, which gives 10.
					DateTime age = new DateTime(1, 1, 1);
					System.TimeSpan ts = DateTime.Today - this.Birthdate;
					age = age + ts;
					return age.Year - 1;
				}
				catch( Exception ex)
				{
					Console.WriteLine("There was an error calculating the age defaulting to 0:  " + ex.Message);
					return 0;
				}
			}
		}

		public string DisplayAge
		{
			get
			{
				// An age of 0 is shown as blank, so infants under one year old also show blank.
				if (this.Age == 0)
					return String.Empty;
				else
					return this.Age.ToString();
			}
		}

		private static PracticeRecord _practiceRecord;

		/// <summary>
		/// This function Masks the SSN on demand
		/// </summary>
		public string DisplayMaskedSSN
		{
			get
			{

				try
				{
					// The practice record is cached in a static field and shared by every row, so
					// it is built only once. Call RefreshPracticeRecord after the practice's SSN
					// display setting changes.
					if (_practiceRecord == null)
						_practiceRecord = new PracticeRecord();
					return _practiceRecord.HideSSN.MaskSSN(this.SSN);
				}
				catch (Exception ex)
				{
					Console.WriteLine("Error formating SSN defaulting to empty string : " + ex.Message);
					// If reading the practice setting fails, masking falls back to EShowSSN.ShowCompletely.
					return EShowSSN.ShowCompletely.MaskSSN(this.SSN);
				}
			}
		}

		// Rebuilds the shared practice record, so later DisplayMaskedSSN calls use the current
		// masking setting.
		public static void RefreshPracticeRecord()
		{
			_practiceRecord = new PracticeRecord();
		}

		private const string PHONEPRIVACY = "[PRIVATE]";

		public string DisplayPhone
		{
			get
			{
				if (this.HasPhonePrivacy)
					return PHONEPRIVACY;
				else
					return this.Phone;
			}
		}

		public String DisplayHomePhone
		{
			get
			{
				// Privacy is checked first so that it always hides the number. Rows without a
				// patient record have no home phone, so the appointment's own Phone is shown
				// instead.
				if (this.HasPhonePrivacy)
					return PHONEPRIVACY;
				else if (!this.HasPatientRecord)
					return this.Phone;
				else
					return this.HomePhone;
			}
		}
                public String DisplayWorkPhone
                {
			get
			{
				if (this.HasPhonePrivacy)
					return PHONEPRIVACY;
				else
					return this.WorkPhone;
			}
                }
		public String DisplayMobilePhone
		{
			get
			{
				if (this.HasPhonePrivacy)
					return PHONEPRIVACY;

				double validate = 0;

				// Rows with no patient record may hold a bare 10-digit number here. It is
				// formatted as (###) ###-####, so 5551234567 becomes "(555) 123-4567".
				if (this.PatientId == 0 && Double.TryParse(this.MobilePhone, out validate))
					return String.Format("{0:(###) ###-####}", validate);

				// Rows with no patient record can also carry the phone as the first ten characters
				// of Email. DisplayEmail strips those same ten characters.
				if (this.PatientId == 0 && this.Email != null && this.Email.Length >= 10 && Double.TryParse(this.Email.Substring(0, 10), out validate))
					return String.Format("{0:(###) ###-####}", validate);



				return this.MobilePhone;
			}
                }
		public String DisplayOtherPhone
		{
			get
			{
				if (this.HasPhonePrivacy)
					return PHONEPRIVACY;
				else
					return this.OtherPhone;
			}
		}

		public string CarrierNameAndGroup
		{
			get
			{
				// The " / " separator is added only when there is a group name, so a carrier alone
				// shows with no trailing separator.
				string separator = string.IsNullOrWhiteSpace(this.GroupName) ? string.Empty : " / ";
				return this.CarrierName + separator + this.GroupName;
			}
		}

		public string DisplayEmail
		{
			get
			{
				// For rows with no patient record, Email may start with a ten-digit phone number.
				// Those digits are cut off, so only the address part is shown.
				if (this.PatientId == 0 && this.Email != null && this.Email.Length > 10)
				{
					Regex nonNumbers = new Regex(@"\d{10}");
					if (nonNumbers.Match(this.Email.Substring(0, 10)).Success)
						return this.Email.Substring(10).Trim();
					else
						return this.Email.Trim();
				}
				else if (this.PatientEmail != null)
					return this.PatientEmail.Trim();
				else
					return this.PatientEmail;
			}
		}

		public string RefName_LF
		{
			get
			{
				// A first name of one character or less is left off, and only the last name is
				// shown.
				if (this.RefName_First != null && this.RefName_First.Length > 1)
					return this.RefName_Last + ", " + this.RefName_First;
				else
					return this.RefName_Last;
			}
		}

		public string ShortDate
		{
			get
			{
				return this.ApptDate.ToShortDateString();
			}
		}

		public string LongDate
		{
			get
			{
				return this.ApptDate.ToLongDateString();
			}
		}


		#endregion
		#region -----< Methods >-----------------
		
		public override bool Insert()
		{
			return this.Insert(null);
		}

		public override bool Insert(IConnection con)
		{
			// Writing is blocked because the record comes from a view.
			throw new NotImplementedException("You may not do an insert against this view");
		}

		public bool Delete()
		{
			return this.Delete(null);
		}

		public override bool Delete(IConnection con)
		{
			throw new NotImplementedException("You may not do an delete against this view");
		}

		public override bool Update()
		{
			return this.Update(null);
		}

		public override bool Update(IConnection con)
		{
			throw new NotImplementedException("You may not do an update against this view");
		}

		public static EntityCollection<ApptListViewRecord> GetByDateRange(DateTime begingingRange, DateTime endingRange)
		{
			return GetByDateRange(begingingRange, endingRange, null);
		}

		public static EntityCollection<ApptListViewRecord> GetByDateRange(DateTime begingingRange, DateTime endingRange, IConnection con)
		{
			// Both date bounds are inclusive, as set in the DateRange filter.
			return EntityCollection<ApptListViewRecord>.LoadByFilter(con, DATERANGE_FILTER, begingingRange, endingRange);
		}

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records by primary key
		/// </summary>
		public static EntityCollection<ApptListViewRecord> GetByIDs(List<int> idList)
		{
			return GetByIDs(idList, null);
		}

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records by primary key
		/// </summary>
		public static EntityCollection<ApptListViewRecord> GetByIDs(List<int> idList, IConnection con)
		{
			// The ids are written into the SQL text one after another, so [4, 9] gives "... WHERE
			// apptid IN (4, 9)". The trailing ", " is cut off after the loop; an empty list loads
			// nothing.
			if (idList.Count == 0)
				return EntityCollection<ApptListViewRecord>.EmptyCollection();
			string stmt = "SELECT * FROM admin.v_apptlist WHERE apptid IN (";
			string id = string.Empty;

			foreach (int x in idList)
			{
				id = id + x.ToString() + ", ";
			}

			//Clean upd last comma and space
			id = id.Substring(0, id.Length - 2);
			stmt = stmt + id + ")";

			EntityCollection<ApptListViewRecord> result = EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con,
				stmt);

			return result;
		}

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records all by
		/// their date ranges and specific op id, prov id and status ids.  This function will
		/// always assume the date ranges and prov and operatory are included, but the status ids can
		/// be omitted.
		/// </summary>
		/// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		/// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		/// <param name="fromDate">Date Range start</param>
		/// <param name="toDate">Date Range end</param>
		public static EntityCollection<ApptListViewRecord> LoadByRanges(string providerListString, string operatoryListString,
			string apptTypeList, DateTime fromDate, DateTime toDate)
		{
            return ApptListViewRecord.LoadByRanges(providerListString, operatoryListString, apptTypeList, fromDate, toDate, null);
		}

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records all by
		/// their date ranges and specific op id, prov id and status ids.  This function will
		/// always assume the date ranges and prov and operatory are included, but the status ids can
		/// be omitted.
		/// </summary>
		/// <param name="con">Connection to use with this query</param>
		/// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		/// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		/// <param name="fromDate">Date Range start</param>
		/// <param name="toDate">Date Range end</param>
		public static EntityCollection<ApptListViewRecord> LoadByRanges(string providerListString, string operatoryListString,
			string apptTypeList, DateTime fromDate, DateTime toDate, IConnection con)
		{
			IConnection myCon = con;
			if (con == null)
				myCon = Manager.GetNewConnection();			

			String stmt = (myCon as Connection).GenerateBaseSelectStatementStringForAdhocQuery<ApptListViewRecord>();
			if (con == null)
				myCon.Dispose();
			// Both bounds are inclusive. The provider, operatory and type filters are ANDed after
			// the date condition.
			string whereClause = string.Format(" WHERE apptDate >= {0} AND apptDate <= {1} ", SQLUtilities.StringFromDate(fromDate), 
				SQLUtilities.StringFromDate(toDate));

			whereClause += ApptListViewRecord.BuildProviderAndOperatoryClause(providerListString, operatoryListString);
			whereClause += ApptListViewRecord.BuildApptTypeClause(apptTypeList);

			return EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con, stmt + whereClause);
		}

        
        /// <summary>
        /// This function is for gathering a collection of AppointmentListView Records all by
        /// their date ranges and specific op id, prov id and status ids.  This function will
        /// always assume the date ranges and prov and operatory are included, but the status ids can
        /// be omitted.
        /// </summary>
        /// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="fromDate">Date Range start</param>
        /// <param name="toDate">Date Range end</param>
        /// <param name="apptList">List of specific appointments to load</param>
        public static EntityCollection<ApptListViewRecord> LoadSpecificByRanges(string providerListString, string operatoryListString,
            string apptTypeList, DateTime fromDate, DateTime toDate, List<int> apptList)
        {
            return ApptListViewRecord.LoadSpecificByRanges(providerListString, operatoryListString, apptTypeList, fromDate, toDate, apptList, null);
        }

        /// <summary>
        /// This function is for gathering a collection of AppointmentListView Records all by
        /// their date ranges and specific op id, prov id and status ids.  This function will
        /// always assume the date ranges and prov and operatory are included, but the status ids can
        /// be omitted.
        /// </summary>
        /// <param name="con">Connection to use with this query</param>
        /// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="fromDate">Date Range start</param>
        /// <param name="toDate">Date Range end</param>
        /// <param name="apptList">List of specific appointments to load</param>
        public static EntityCollection<ApptListViewRecord> LoadSpecificByRanges(string providerListString, string operatoryListString,
            string apptTypeList, DateTime fromDate, DateTime toDate, List<int> apptList, IConnection con)
        {
            IConnection myCon = con;
            if (con == null)
                myCon = Manager.GetNewConnection();

            String stmt = (myCon as Connection).GenerateBaseSelectStatementStringForAdhocQuery<ApptListViewRecord>();
            if (con == null)
                myCon.Dispose();
            string whereClause = string.Format(" WHERE apptDate >= {0} AND apptDate <= {1} ", SQLUtilities.StringFromDate(fromDate),
                SQLUtilities.StringFromDate(toDate));

            whereClause += ApptListViewRecord.BuildProviderAndOperatoryClause(providerListString, operatoryListString);
            whereClause += ApptListViewRecord.BuildApptTypeClause(apptTypeList);
            whereClause += ApptListViewRecord.BuildSpecificApptsClause(apptList);

            return EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con, stmt + whereClause);
        }

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records all by
		/// specific op id, prov id and status ids.  The status ids can be omitted.
		/// </summary>
		public static EntityCollection<ApptListViewRecord> LoadByNonDateRanges(string providerListString, string operatoryListString,
		string apptTypeList)
		{
            return ApptListViewRecord.LoadByNonDateRanges(providerListString, operatoryListString, apptTypeList, null);
		}

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records all by
		/// specific op id, prov id and status ids.  The status ids can be omitted.
		/// </summary>
		/// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		/// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		public static EntityCollection<ApptListViewRecord> LoadByNonDateRanges(string providerListString, string operatoryListString,
		string apptTypeList, IConnection con)
		{
            IConnection myCon = con;
            if (con == null)
                    myCon = Manager.GetNewConnection();			

            String stmt = (myCon as Connection).GenerateBaseSelectStatementStringForAdhocQuery<ApptListViewRecord>();
			if (con == null)
				myCon.Dispose();
			// There is no date bound here, so the row count is capped at MAX_RECORDS_TO_LOAD
			// before any WHERE text is added.
			stmt = ApptListViewRecord.UpdateBaseStatementWithMax(stmt);

			string whereClause = string.Empty;

			string clause = ApptListViewRecord.BuildProviderAndOperatoryClause(providerListString, operatoryListString);
			string apptClause = ApptListViewRecord.BuildApptTypeClause(apptTypeList);

			//Clean up the leading AND if it's the first clause.
			if (clause.StartsWith(" AND"))
				whereClause += clause.Substring(4); //4 is enough to not include leading AND
			else
				whereClause += clause;

			//Clean up leading AND if it's the first clause
			if(apptClause.StartsWith("AND") && whereClause.Length == 0)
				whereClause += apptClause.Substring(3); //3 is enough to not include leading AND
			else
                        {
				whereClause += apptClause;
                        }

            // When every filter is empty, no WHERE is added and only the row cap limits the
            // result.
            if (whereClause.Length > 0)
		whereClause = " WHERE " + whereClause;

            return EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con, stmt + whereClause);
		}

        /// <summary>
        /// This function is for gathering a collection of AppointmentListView Records all by
        /// specific op id, prov id and status ids.  The status ids can be omitted.
        /// </summary>
        /// <param name="apptList">List of specific appointments to load</param>
        public static EntityCollection<ApptListViewRecord> LoadSpecificByNonDateRanges(string providerListString, string operatoryListString,
        string apptTypeList, List<int> apptList)
        {
            return ApptListViewRecord.LoadSpecificByNonDateRanges(providerListString, operatoryListString, apptTypeList, apptList, null);
        }

        /// <summary>
        /// This function is for gathering a collection of AppointmentListView Records all by
        /// specific op id, prov id and status ids.  The status ids can be omitted.
        /// </summary>
        /// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="apptList">List of specific appointments to load</param>
        public static EntityCollection<ApptListViewRecord> LoadSpecificByNonDateRanges(string providerListString, string operatoryListString,
            string apptTypeList, List<int> apptList, IConnection con)
        {
            IConnection myCon = con;
            if (con == null)
                myCon = Manager.GetNewConnection();

            String stmt = (myCon as Connection).GenerateBaseSelectStatementStringForAdhocQuery<ApptListViewRecord>();

            string whereClause = string.Empty;

            string clause = ApptListViewRecord.BuildProviderAndOperatoryClause(providerListString, operatoryListString);
            string apptTypeClause = ApptListViewRecord.BuildApptTypeClause(apptTypeList);
            string apptClause = ApptListViewRecord.BuildSpecificApptsClause(apptList);

            //Clean up the leading AND if it's the first clause.
            if (clause.StartsWith(" AND"))
                whereClause += clause.Substring(4); //4 is enough to not include leading AND
            else
                whereClause += clause;

            //Clean up leading AND if it's the first clause
            if (apptTypeClause.StartsWith("AND") && whereClause.Length == 0)
                whereClause += apptTypeClause.Substring(3); //3 is enough to not include leading AND
            else
            {
                whereClause += apptTypeClause;
            }

            //Clean up leading AND if it's the first clause
            if (apptClause.StartsWith(" AND") && whereClause.Length == 0)
                whereClause += apptClause.Substring(4); //4 is enough to not include leading AND
            else
            {
                whereClause += apptClause;
            }

            if (con == null)
                myCon.Dispose();

            // When no filter applies, the statement has no WHERE clause, and unlike
            // LoadByNonDateRanges there is no row cap here.
            if (whereClause.Length > 0)
                whereClause = " WHERE " + whereClause;

            return EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con, stmt + whereClause);
        }

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records all by
		/// a single date and specific op id, prov id and status ids.  This function will
		/// always assume the date and prov and operatory are included, but the status ids can
		/// be omitted.
		/// </summary>
		public static EntityCollection<ApptListViewRecord> LoadForSingleDate(string providerListString, string operatoryListString,
				string apptTypeList, DateTime date)
		{
            return ApptListViewRecord.LoadForSingleDate(providerListString, operatoryListString, apptTypeList, date, null);
		}

		/// <summary>
		/// This function is for gathering a collection of AppointmentListView Records all by
		/// a single date and specific op id, prov id and status ids.  This function will
		/// always assume the date and prov and operatory are included, but the status ids can
		/// be omitted.
		/// </summary>
		/// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		/// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
		/// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
		/// yet but can be added.</param>
		public static EntityCollection<ApptListViewRecord> LoadForSingleDate(string providerListString, string operatoryListString,
				string apptTypeList, DateTime date, IConnection con)
		{
			IConnection myCon = con;
			if (con == null)
				myCon = Manager.GetNewConnection();			

			String stmt = (myCon as Connection).GenerateBaseSelectStatementStringForAdhocQuery<ApptListViewRecord>();

			if (con == null)
				myCon.Dispose();

			// This is an exact match on the appointment date, unlike the range loaders.
			string whereClause = string.Format(" WHERE apptDate = {0} ", SQLUtilities.StringFromDate(date));

			whereClause += ApptListViewRecord.BuildProviderAndOperatoryClause(providerListString, operatoryListString);
			whereClause += ApptListViewRecord.BuildApptTypeClause(apptTypeList);

			return EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con, stmt + whereClause);
		}

        /// <summary>
        /// This function is for gathering a collection of AppointmentListView Records all by
        /// a single date and specific op id, prov id and status ids.  This function will
        /// always assume the date and prov and operatory are included, but the status ids can
        /// be omitted.
        /// </summary>
        /// <param name="apptList">List of specific appointments to load</param>
        public static EntityCollection<ApptListViewRecord> LoadSpecificForSingleDate(string providerListString, string operatoryListString,
            string apptTypeList, DateTime date, List<int> apptList)
        {
            return ApptListViewRecord.LoadSpecificForSingleDate(providerListString, operatoryListString, apptTypeList, date, apptList, null);
        }

        /// <summary>
        /// This function is for gathering a collection of AppointmentListView Records all by
        /// a single date and specific op id, prov id and status ids.  This function will
        /// always assume the date and prov and operatory are included, but the status ids can
        /// be omitted.
        /// </summary>
        /// <param name="providerListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="operatoryListString">This string is actually a comma delimited list of strings to filter this query by.
        /// It is not processed by SQL in any way.  Don't pass in individual terms.  Full like clause is not even implemented
        /// yet but can be added.</param>
        /// <param name="apptList">List of specific appointments to load</param>
        public static EntityCollection<ApptListViewRecord> LoadSpecificForSingleDate(string providerListString, string operatoryListString,
                string apptTypeList, DateTime date, List<int> apptList, IConnection con)
        {
            IConnection myCon = con;
            if (con == null)
                myCon = Manager.GetNewConnection();

            String stmt = (myCon as Connection).GenerateBaseSelectStatementStringForAdhocQuery<ApptListViewRecord>();

            if (con == null)
                myCon.Dispose();

            string whereClause = string.Format(" WHERE apptDate = {0} ", SQLUtilities.StringFromDate(date));

            whereClause += ApptListViewRecord.BuildProviderAndOperatoryClause(providerListString, operatoryListString);
            whereClause += ApptListViewRecord.BuildApptTypeClause(apptTypeList);
            whereClause += ApptListViewRecord.BuildSpecificApptsClause(apptList);

            return EntityCollection<ApptListViewRecord>.LoadBySqlStatement(con, stmt + whereClause);
        }

        private static string BuildSpecificApptsClause(List<int> apptList)
        {
            StringBuilder whereClause = new StringBuilder(string.Empty);

            // A null or empty list adds nothing, so the query is then not limited by id at all.
            if (apptList != null && apptList.Count > 0)
            {
                whereClause.Append(" AND apptid IN (");
                whereClause.Append(string.Join(",", apptList) ?? "");
                whereClause.Append(")");
            }
            return whereClause.ToString();
        }

		private static string BuildProviderAndOperatoryClause(string providerListString, string operatoryListString)
		{
			string whereClause = string.Empty;

			if(!string.IsNullOrWhiteSpace(providerListString) && !providerListString.Contains("ALL"))
				whereClause += string.Format(" AND Provid IN ('{0}')", providerListString.Replace("'", "''").Replace(",", "','"));

                        // Follows the same rule as the provider list: "ALL" anywhere, or a blank
                        // list, leaves operatories unfiltered.
                        if (!string.IsNullOrWhiteSpace(operatoryListString) && !operatoryListString.Contains("ALL"))
                                whereClause += string.Format(" AND Opid IN ('{0}')", operatoryListString.Replace("'", "''").Replace(",", "','"));

			return whereClause;
		}

		private static string BuildApptTypeClause(string apptTypeList)
		{
			StringBuilder whereClause = new StringBuilder(string.Empty);

			// Each type is a plain substring test against its StringValue(), so the list needs no
			// fixed separator. A blank list, or one containing "ALL", returns an empty clause so
			// that no type filter is added.
			if (!string.IsNullOrWhiteSpace(apptTypeList) && !apptTypeList.Contains("ALL"))
			{
				//NOTE: Casting this enum to int has been more trouble than it's worth so making it 
				//		original enum type.
				bool includePinBoard = apptTypeList.Contains(Rallato.Common.Appointment.EAppointmentType.Pinboard.StringValue());
				bool includeBroken = apptTypeList.Contains(Rallato.Common.Appointment.EAppointmentType.Broken.StringValue());
				bool includeWillCall = apptTypeList.Contains(Rallato.Common.Appointment.EAppointmentType.WillCall.StringValue());
				bool includeOpen = apptTypeList.Contains(Rallato.Common.Appointment.EAppointmentType.Open.StringValue());
				bool includeASAP = apptTypeList.Contains(Rallato.Common.Appointment.EAppointmentType.ASAP.StringValue());
				bool includeFixed = apptTypeList.Contains(Rallato.Common.Appointment.EAppointmentType.Fixed.StringValue());

				// This piece has no leading space, unlike the other clause builders. The non-date
				// loaders strip three characters from it, and the date loaders append it directly
				// after the preceding text.
				whereClause.Append("AND ( ");

				// The order of these calls matters. Each later call adds " OR " only if an earlier
				// type was selected, so the first group written never starts with OR.
				AppendClauseIncludePinboard(whereClause, includePinBoard);
				AppendClauseIncludeBroken(whereClause, includePinBoard, includeBroken);
				AppendClauseIncludeWillCall(whereClause, includePinBoard, includeBroken, includeWillCall);
				AppendClauseIncludeOpen(whereClause, includePinBoard, includeBroken, includeWillCall, includeOpen);
				AppendClauseIncludeASAP(whereClause, includePinBoard, includeBroken, includeWillCall, includeOpen, includeASAP);
				AppendClauseIncludeFixed(whereClause, includePinBoard, includeBroken, includeWillCall, includeOpen, includeASAP, includeFixed);

				whereClause.Append(" )");
                        
			}


			return whereClause.ToString();
		}

		private static void AppendClauseIncludeFixed(StringBuilder clause, bool includePinBoard, bool includeBroken, bool includeWillCall, bool includeOpen, bool includeASAP, bool includeFixed)
		{
			if (includeFixed)
			{
				// An OR is needed only when some earlier group has already been written in the
				// same parentheses.
				if (includePinBoard || includeBroken || includeWillCall || includeOpen || includeASAP)
					clause.Append(" OR ");

				clause.Append(" ( Schedule = 0");
				if(!includePinBoard)
					clause.Append(" AND (Onpinboard = 0 OR isbroken = 0)"); //This is odd, but to make sure fixed doesn't disply what should
																			// be pinboard appts shift the onus outside this function

				if( !includeBroken || includeWillCall)
					clause.Append(" AND isbroken = 0");

				clause.Append(" )");
			}
		}

		private static void AppendClauseIncludeASAP(StringBuilder clause, bool includePinBoard, bool includeBroken, bool includeWillCall, bool includeOpen, bool includeASAP)
		{
			if (includeASAP)
			{
				if (includePinBoard || includeBroken || includeWillCall || includeOpen)
					clause.Append(" OR ");

				clause.Append(" ( Schedule = 2");
				if (!includePinBoard)
					clause.Append(" AND Onpinboard = 0 ");

				// This is the same broken-row rule as in the Fixed group, applied to schedule
				// value 2.
				if (!includeBroken || includeWillCall)
					clause.Append(" AND isbroken = 0");

				clause.Append(" )");
			}
		}

		private static void AppendClauseIncludeOpen(StringBuilder clause, bool includePinBoard, bool includeBroken, bool includeWillCall, bool includeOpen)
		{
			if (includeOpen)
			{
				if (includePinBoard || includeBroken || includeWillCall)
					clause.Append(" OR ");

				clause.Append(" ( Schedule = 1 ");
				if (!includePinBoard)
					clause.Append(" AND Onpinboard = 0 ");

				// This is the same broken-row rule as in the Fixed group, applied to schedule
				// value 1.
				if (!includeBroken || includeWillCall)
					clause.Append(" AND isbroken = 0");

				clause.Append(" )");
			}
		}

		private static void AppendClauseIncludeWillCall(StringBuilder clause, bool includePinBoard, bool includeBroken, bool includeWillCall)
		{
			if (includeWillCall)
			{
				if (includePinBoard || includeBroken)
					clause.Append(" OR ");

				// These conditions match the AppointmentType rule that maps a broken appointment
				// with status 101 to WillCall.
				clause.Append(" ( isbroken = 1 AND Statusid = 101 ");
				// When the pinboard is not selected, pinboard rows are left out here, because
				// AppointmentType reports them as Pboard first.
				if (!includePinBoard)
					clause.Append(" AND Onpinboard = 0 ");

				clause.Append(" )");
			}
		}

		private static void AppendClauseIncludeBroken(StringBuilder clause, bool includePinBoard, bool includeBroken)
		{
			if (includeBroken)
			{
				if (includePinBoard)
					clause.Append(" OR ");

				// These conditions match the AppointmentType rule that maps a broken appointment
				// with status 100 to Broken.
				clause.Append(" ( isbroken = 1 AND Statusid = 100 ");
				if (!includePinBoard)
					clause.Append(" AND Onpinboard = 0 ");

				clause.Append(" )");
			}
		}
		private static void AppendClauseIncludePinboard(StringBuilder clause, bool includePinBoard)
		{
			if (includePinBoard)
			{
				// Pinboard comes first in both the display rule and the SQL, so this group is
				// matched on the flag alone.
				clause.Append(" ( Onpinboard = 1 )");
			}
		}

		// This cap applies only in LoadByNonDateRanges, the one loader with no date bound and no
		// id list.
		public const int MAX_RECORDS_TO_LOAD = 7000;

		private static string UpdateBaseStatementWithMax(string baseStatment)
		{
			// This expects the base statement to start with "SELECT " (7 characters) and puts the
			// row cap right after it, so "SELECT * FROM v" becomes "SELECT TOP 7000 * FROM v".
			return baseStatment.Substring(0, 7) + "TOP " + MAX_RECORDS_TO_LOAD.ToString() + " " + baseStatment.Substring(7);
			
		}

	}
		#endregion

}
