/*
 * Represents one row of the Appt table as a change-tracked object. The base Persistent class loads
 * and saves it through ColumnMapping attributes, and the DefineFilter attributes name the WHERE
 * clauses that the static loaders select by name. Each mapped setter sets Dirty only when the
 * value really changes. UI-facing properties are built on top of the raw columns: ApptDate and
 * Time join the date column with separate hour and minute columns, LabCase combines a
 * native-library status with a database status, and ContinuingCare summarises pending recalls.
 * Sorting, comparison and grid metadata all work from these derived properties rather than from
 * the raw columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Rallato.Persist;

namespace Rallato.PORep
{
    /// <summary>
    /// Used to create appointment objects.
    /// </summary>
    [TableMapping("Appt")]
	[DefineFilter("LoadByPatientId", "PatId = ?", "@patId")]
	[DefineFilter("LoadByDate", "ApptDate = ?", "@ApptDate")]
	[DefineFilter("LoadByNewPatAddressID", "newpataddrid = ?", "@newpataddrid")]
	[DefineFilter("LoadUnbrokenLessThanDate", "apptBrokenClass = 0 AND ApptDate < ?", "@ApptDate")]
	[DefineFilter("LoadUnscheduledLessThanDate", "(brokendate < ? AND brokendate IS NOT NULL) OR (brokendate IS NULL AND apptdate IS NULL AND status = 100 AND modifieddate < ?)", "@brokendate", "@modifieddate")]

	[DefineFilter("FillAppointmentList", "PatId = ?", "@patId")]
	[DefineFilter("FillAppointmentListWithUnbroken", "brokendate IS NOT NULL", "")]
	[DefineFilter("FillAppointmentListWithASAP", "apptflag = 2", "")]
	[DefineFilter("FillAppointmentListWithPinboard", "pinboard != 0", "")]
    public class ApptRecord : Persistent, IMetaDataCollection, IComparable<ApptRecord>, IComparer<ApptRecord>
    {
        #region fields

        /// <summary>
        /// These filter names must match the DefineFilter attribute names above exactly, because
        /// the loaders pass them to EntityCollection.LoadByFilter to pick a filter. Each ? in a
        /// filter's SQL is paired, in order, with the parameter names listed after it. The
        /// unscheduled filter has two placeholders, so it takes the broken date first and the
        /// modified date second.
        /// </summary>
        const string SELBY_PATID = "LoadByPatientId";
		const string SELBY_NEWPATADDRESSID = "LoadByNewPatAddressID";
		const string SELBY_DATE = "LoadByDate";
        const string SEL_UNBROKEN_LT_DATE = "LoadUnbrokenLessThanDate";
		const string SEL_PURGE_UNSCHEDULED_LT_DATE = "LoadUnscheduledLessThanDate";
        const string SEL_FILL_APPOINTMENT_LIST =            "FillAppointmentList";

		const string SEL_FILL_APPOINTMENT_LIST_BROKEN = "FillAppointmentListWithUnbroken";
		const string SEL_FILL_APPOINTMENT_LIST_ASAP = "FillAppointmentListWithASAP";
		const string SEL_FILL_APPOINTMENT_LIST_PINBOARD = "FillAppointmentListWithPinboard";

		/// <summary>
		/// These are the backing fields for the mapped properties. A setter writes to its field
		/// only when the new value differs from the stored one.
		/// </summary>
		private int _appointmentId;
		private byte _status;
		private DateTime _date;
		private string _providerId;
		private string _staffId;
		private string _patientName;
		private int _patientId;
		private string _phone;
		private string _appointReason;
		/// <summary>
		/// The appointment time is stored here apart from _date. ApptDate and Time rebuild the full
		/// moment from these two bytes, so any time part held in _date is ignored when read through
		/// them.
		/// </summary>
		private byte _timeHr;
		private byte _timeMin;
		private int _newPatAddressId;
		private bool _labCaseAppt;
		private byte _apptFlag;
		private byte _apptType;
		private short _apptLen;
		private string _opid;
		private DateTime _createdate;
		private string _createdbyuserid;
		/// <summary>
		/// Caches for SortableDate and SortableTime. Each is created on first read and returned
		/// unchanged after that.
		/// </summary>
		private SortableDateString _SDS;
		private SortableTimeString _STS;
		/// <summary>
		/// Twenty procedure slots. A zero CodeId marks an empty slot, and both ProcedureIds and
		/// ProcedureTypes skip it.
		/// </summary>
		private int _codeId1;
		private int _codeId2;
		private int _codeId3;
		private int _codeId4;
		private int _codeId5;
		private int _codeId6;
		private int _codeId7;
		private int _codeId8;
		private int _codeId9;
		private int _codeId10;
		private int _codeId11;
		private int _codeId12;
		private int _codeId13;
		private int _codeId14;
		private int _codeId15;
		private int _codeId16;
		private int _codeId17;
		private int _codeId18;
		private int _codeId19;
		private int _codeId20;
		/// <summary>
		/// Each CodeType pairs with the CodeId of the same number. A type is reported only when the
		/// matching CodeId is non-zero.
		/// </summary>
		private int _codeType1;
		private int _codeType2;
		private int _codeType3;
		private int _codeType4;
		private int _codeType5;
		private int _codeType6;
		private int _codeType7;
		private int _codeType8;
		private int _codeType9;
		private int _codeType10;
		private int _codeType11;
		private int _codeType12;
		private int _codeType13;
		private int _codeType14;
		private int _codeType15;
		private int _codeType16;
		private int _codeType17;
		private int _codeType18;
		private int _codeType19;
		private int _codeType20;
		#endregion

		#region constructors
		/// <summary>
		/// Leaves every field at its default. Date stays DateTime.MinValue, which ApptDate reports
		/// as year 9999.
		/// </summary>
		public ApptRecord()
		{
		}

		public ApptRecord(int appointmentId)
		{
			// Passes the id to the base class's generic Load for this record type.
			Load<ApptRecord>(appointmentId);
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets and sets the AppointmentId.
		/// </summary>
		/// <value>The <b>int</b> value representing the Appointment Id.</value>
		[ColumnMapping("apptid")]
        [AutoNumber()]
        public int AppointmentId
		{
			get {
				return _appointmentId;

			}
			set {
				// Only the key property raises KeyValueChanged as well as Dirty. Assigning the
				// value it already holds changes neither flag.
				if(_appointmentId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_appointmentId = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the Status.
		/// </summary>
		/// <value>The <b>byte</b> value representing the Status.</value>
		[ColumnMapping("Status")]
		public byte Status
		{
			get {
				return _status;

			}
			set {
				// Every mapped setter follows this compare-then-assign pattern, so assigning an
				// equal value never marks the record dirty.
				if(_status != value)
				{
					Dirty = true;
					_status = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the ApptFlag.
		/// </summary>
		/// <value>The <b>byte</b> value representing the Appointment Flag.</value>
		[ColumnMapping("apptflag")]
		public byte ApptFlag
		{
			get {
				return _apptFlag;

			}
			set {
				if(_apptFlag != value)
				{
					Dirty = true;
					_apptFlag = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the ApptType.
		/// </summary>
		/// <value>The <b>byte</b> value representing the Appointment Type.</value>
		[ColumnMapping("appttype")]
		public byte ApptType
		{
			get {
				return _apptType;

			}
			set {
				if(_apptType != value)
				{
					Dirty = true;
					_apptType = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the ApptLen.
		/// </summary>
		/// <value>The <b>short</b> value representing the Appointment length.</value>
		[ColumnMapping("apptlen")]
		public short ApptLen
		{
			get {
				return _apptLen;

			}
			set {
				if(_apptLen != value)
				{
					Dirty = true;
					_apptLen = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the Date.
		/// </summary>
		/// <value>The <b>DateTime</b> value representing the Appointment Date.</value>
		[ColumnMapping("apptdate")]
		public DateTime Date
		{
			get {
				return _date;

			}
			set {
				// Date keeps whatever DateTime is assigned, time included. Readers going through
				// ApptDate use only its calendar day.
				if(_date != value)
				{
					Dirty = true;
					_date = value;
				}
			}
		}

		/// <summary>
		/// Get or set the appointment date together with its time. For UI ops.
		/// </summary>
		public DateTime ApptDate
		{
			// An unset date (MinValue, year 1) is moved forward 9998 years to year 9999, and the
			// time columns are not added. This makes undated records sort after every real
			// appointment in Compare and in the sortable views.
			get { if (_date == DateTime.MinValue)
                {
					return _date.AddYears(9998);
                }
				else
                {
					// Otherwise the day comes from _date and the hour and minute from
					// TimeHr/TimeMin. For example, a stored day at midnight with TimeHr 14 and
					// TimeMin 30 reads back as that day at 14:30.
					return _date.Date.Add(Time);
                }
			}
			// The order of these two steps matters. Date is assigned first, then Time reads the
			// new Date's TimeOfDay and splits it into hour and minute bytes. Seconds are dropped,
			// so setting 09:15:40 reads back as 09:15.
			set {		Date = value; Time = Date.TimeOfDay;}
		}

	/// <summary>
	/// Gets and sets the ProviderId.
	/// </summary>
	/// <value>The <b>string</b> value representing the Provider Id.</value>
	[ColumnMapping("provid")]
		public string ProviderId
		{
			get {
				return _providerId;

			}
			set {
				if(_providerId != value)
				{
					Dirty = true;
					_providerId = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the OpId.
		/// </summary>
		/// <value>The <b>string</b> value representing the Operatory Id.</value>
		[ColumnMapping("opid")]
		public string OpId
		{
			get {
				return _opid;

			}
			set {
				if(_opid != value)
				{
					Dirty = true;
					_opid = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the StaffId.
		/// </summary>
		/// <value>The <b>string</b> value representing the Staff Id.</value>
		[ColumnMapping("staffid")]
		public string StaffId
		{
			get {
				return _staffId;

			}
			set {
				if(_staffId != value)
				{
					Dirty = true;
					_staffId = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the PatientName.
		/// </summary>
		/// <value>The <b>string</b> value representing the Patient Name.</value>
		[ColumnMapping("patname")]
		public string PatientName
		{
			get {
				return _patientName;

			}
			set {
				if(_patientName != value)
				{
					Dirty = true;
					_patientName = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the PatientId.
		/// </summary>
		/// <value>The <b>int</b> value representing the Patient Id.</value>
		[ColumnMapping("patid")]
		public int PatientId
		{
			get {
				return _patientId;

			}
			set {
				if(_patientId != value)
				{
					Dirty = true;
					_patientId = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the Phone.
		/// </summary>
		/// <value>The <b>string</b> value representing the Phone.</value>
		[ColumnMapping("phone")]
		[FormatAsPhone()]
		public string Phone
		{
			get {
				return _phone;

			}
			set {
				if(_phone != value)
				{
					Dirty = true;
					_phone = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the AppointReason.
		/// </summary>
		/// <value>The <b>string</b> value representing the Appointment Reason.</value>
		[ColumnMapping("apptreason")]
		public string AppointReason
		{
			get {
				return _appointReason;

			}
			set {
				if(_appointReason != value)
				{
					Dirty = true;
					_appointReason = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the TimeHr.
		/// </summary>
		/// <value>The <b>byte</b> value representing the Time (hour).</value>
		[ColumnMapping("TimeHr")]
		public byte TimeHr_USETIME
		{
			// This is the raw hour column. Time and ApptDate combine it with the minute column for
			// callers.
			get {
				return _timeHr;

			}
			set {
				if(_timeHr != value)
				{
					Dirty = true;
					_timeHr = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the TimeMin.
		/// </summary>
		/// <value>The <b>byte</b> value representing the Time (minutes).</value>
		[ColumnMapping("TimeMin")]
		public byte TimeMin_USETIME
		{
			// This is the raw minute column, read and written in step with TimeHr_USETIME by the
			// Time property.
			get {
				return _timeMin;

			}
			set {
				if(_timeMin != value)
				{
					Dirty = true;
					_timeMin = value;
				}
			}
		}

		/// <summary>
		/// Get or set the ApptTime as a whole, or ApptHour or ApptMinute separately. For UI ops.
		/// </summary>
		public TimeSpan Time
		{
			// Seconds are always zero here. The TimeSpan constructor normalises out-of-range
			// parts, so an hour value of 25 gives 1 day 1 hour, and ApptDate would then roll into
			// the next day.
			get { return new TimeSpan(TimeHr_USETIME, TimeMin_USETIME,0); }
			// The comparison with the current Time keeps Dirty unchanged when nothing differs.
			// Only the Hours and Minutes components are stored and Days is discarded, so a span of
			// 1 day 2 hours is stored as hour 2.
			set { if (value != Time) { TimeHr_USETIME = (byte)value.Hours; TimeMin_USETIME = (byte)value.Minutes;} }
		}

		/// <summary>
		/// Gets and sets the NewPatAddressId.
		/// </summary>
		/// <value>The <b>int</b> value representing the New Patient Address Id.</value>
		[ColumnMapping("newpataddrid")]
		public int NewPatAddressId
		{
			get {
				return _newPatAddressId;

			}
			set {
				if(_newPatAddressId != value)
				{
					Dirty = true;
					_newPatAddressId = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the LabCaseAppt.
		/// </summary>
		/// <value>The <b>bool</b> value representing the Lab Case Appt.</value>
		[ColumnMapping("labcaseappt")]
		public bool LabCaseAppt
		{
			get {
				return _labCaseAppt;

			}
			set {
				if(_labCaseAppt != value)
				{
					Dirty = true;
					_labCaseAppt = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the CreateDate.
		/// </summary>
		/// <value>The <b>DateTime</b> value representing the Create Date.</value>
		[ColumnMapping("createdate")]
		public DateTime CreateDate
		{
			get {
				return _createdate;

			}
			set {
				if(_createdate != value)
				{
					Dirty = true;
					_createdate = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets the CreatedByUserid.
		/// </summary>
		/// <value>The <b>string</b> value representing the Created By User Id.</value>
		[ColumnMapping("createdbyuserid")]
		public string CreatedByUserid
		{
			get {
				return _createdbyuserid;

			}
			set {
				if(_createdbyuserid != value)
				{
					Dirty = true;
					_createdbyuserid = value;
				}
			}
		}

        #region Procedures on appt
            [ColumnMapping("CodeId1")]
		    public int CodeId1
		    {
			    get
                {
				    return _codeId1;
                }
			    set
                {
				    if(_codeId1 != value)
				    {
					Dirty = true;
					_codeId1 = value;
				    }
                }
            }

            [ColumnMapping("CodeId2")]
		    public int CodeId2
		    {
			    get {
				    return _codeId2;

                }
			    set {
					    if(_codeId2 != value)
					    {
						    Dirty = true;
						    _codeId2 = value;
                        }
			        }
            }

		    [ColumnMapping("CodeId3")]
		    public int CodeId3
		    {
			    get {
				    return _codeId3;

			    }
			    set {
				    if(_codeId3 != value)
				    {
					    Dirty = true;
					    _codeId3 = value;
                    }
                }
            }

		    [ColumnMapping("CodeId4")]
		    public int CodeId4
		    {
			    get {
				    return _codeId4;

			    }
			    set {
				    if(_codeId4 != value)
				    {
					    Dirty = true;
					    _codeId4 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeId5")]
		    public int CodeId5
		    {
			    get {
				    return _codeId5;

			    }
			    set {
				    if(_codeId5 != value)
				    {
					    Dirty = true;
					    _codeId5 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId6")]
		    public int CodeId6
		    {
			    get {
				    return _codeId6;

			    }
			    set {
				    if(_codeId6 != value)
				    {
					    Dirty = true;
					    _codeId6 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId7")]
		    public int CodeId7
		    {
			    get {
				    return _codeId7;

                }
			    set {
				    if(_codeId7 != value)
				    {
					    Dirty = true;
					    _codeId7 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId8")]
		    public int CodeId8
		    {
			    get {
				    return _codeId8;

			    }
			    set {
				    if(_codeId8 != value)
				    {
					    Dirty = true;
					    _codeId8 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId9")]
		    public int CodeId9
		    {
			    get {
				    return _codeId9;

			    }
			    set {
				    if(_codeId9 != value)
				    {
					    Dirty = true;
					    _codeId9 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId10")]
		    public int CodeId10
		    {
			    get {
				    return _codeId10;

                }
			    set {
				    if(_codeId10 != value)
				    {
					    Dirty = true;
					    _codeId10 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId11")]
		    public int CodeId11
		    {
			    get {
				    return _codeId11;
                }
			    set {
				    if(_codeId11 != value)
				    {
					    Dirty = true;
					    _codeId11 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId12")]
		    public int CodeId12
		    {
			    get {
				    return _codeId12;
                }
			    set {
				    if(_codeId12 != value)
				    {
					    Dirty = true;
					    _codeId12 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeId13")]
		    public int CodeId13
		    {
			    get {
				    return _codeId13;

                }
			    set {
				    if(_codeId13 != value)
				    {
					    Dirty = true;
					    _codeId13 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId14")]
		    public int CodeId14
		    {
			    get {
				    return _codeId14;

			    }
			    set {
				    if(_codeId14 != value)
				    {
					    Dirty = true;
					    _codeId14 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId15")]
		    public int CodeId15
		    {
			    get {
				    return _codeId15;
                }
			    set {
				    if(_codeId15 != value)
				    {
					    Dirty = true;
					    _codeId15 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId16")]
		    public int CodeId16
		    {
			    get
                {
				    return _codeId16;

			    }
			    set {
				    if(_codeId16 != value)
				    {
					    Dirty = true;
					    _codeId16 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId17")]
		    public int CodeId17
		    {
			    get {
				    return _codeId17;
                }

                set {
				    if(_codeId17 != value)
				    {
					    Dirty = true;
					    _codeId17 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId18")]
		    public int CodeId18
		    {
			    get {
				    return _codeId18;

			    }
			    set {
				    if(_codeId18 != value)
				    {
					    Dirty = true;
					    _codeId18 = value;
                    }
                }
            }
		    [ColumnMapping("CodeId19")]
		    public int CodeId19
		    {
			    get
                {
				    return _codeId19;
                }
			    set {
				    if(_codeId19 != value)
				    {
					    Dirty = true;
					    _codeId19 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeId20")]
		    public int CodeId20
		    {
			    get {
				    return _codeId20;

                }
			    set {
				    if(_codeId20 != value)
				    {
					    Dirty = true;
					    _codeId20 = value;
                    }
                }
            }
            #endregion

            #region proceduretypes on appt
            [ColumnMapping("CodeType1")]
		    public int CodeType1
		    {
			    get {
				    return _codeType1;
                }
			    set {
				    if(_codeType1 != value)
				    {
					    Dirty = true;
					    _codeType1 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeType2")]
		    public int CodeType2
		    {
			    get {
				    return _codeType2;

                }
			    set {
				    if(_codeType2 != value)
				    {
					    Dirty = true;
					    _codeType2 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeType3")]
		    public int CodeType3
		    {
			    get {
				    return _codeType3;

			    }
			    set {
				    if(_codeType3 != value)
				    {
					    Dirty = true;
					    _codeType3 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeType4")]
		    public int CodeType4
		    {
			    get {
				    return _codeType4;

			    }
			    set {
				    if(_codeType4 != value)
				    {
					    Dirty = true;
					    _codeType4 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType5")]
		    public int CodeType5
		    {
			    get {
				    return _codeType5;

			    }
			    set {
				    if(_codeType5 != value)
				    {
					    Dirty = true;
					    _codeType5 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType6")]
		    public int CodeType6
		    {
			    get {
				    return _codeType6;

			    }
			    set {
				    if(_codeType6 != value)
				    {
					    Dirty = true;
					    _codeType6 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType7")]
		    public int CodeType7
		    {
			    get {
				    return _codeType7;

                }
			    set {
				    if(_codeType7 != value)
				    {
					    Dirty = true;
					    _codeType7 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeType8")]
		    public int CodeType8
		    {
			    get {
				    return _codeType8;

                }
			    set {
				    if(_codeType8 != value)
				    {
					    Dirty = true;
					    _codeType8 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType9")]
		    public int CodeType9
		    {
			    get {
				    return _codeType9;

			    }
			    set {
				    if(_codeType9 != value)
				    {
					    Dirty = true;
					    _codeType9 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeType10")]
		    public int CodeType10
		    {
			    get {
				    return _codeType10;

			    }
			    set {
				    if(_codeType10 != value)
				    {
					    Dirty = true;
					    _codeType10 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType11")]
		    public int CodeType11
		    {
			    get {
				    return _codeType11;

			    }
			    set {
				    if(_codeType11 != value)
				    {
					    Dirty = true;
					    _codeType11 = value;
				    }
			    }
            }
		    [ColumnMapping("CodeType12")]
		    public int CodeType12
		    {
			    get {
				    return _codeType12;

			    }
			    set {
				    if(_codeType12 != value)
				    {
					    Dirty = true;
					    _codeType12 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType13")]
		    public int CodeType13
		    {
			    get {
				    return _codeType13;
                }
			    set {
				    if(_codeType13 != value)
				    {
					    Dirty = true;
					    _codeType13 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType14")]
		    public int CodeType14
		    {
			    get {
				    return _codeType14;

			    }
			    set {
				    if(_codeType14 != value)
				    {
					    Dirty = true;
					    _codeType14 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType15")]
		    public int CodeType15
		    {
			    get {
				    return _codeType15;

			    }
			    set {
				    if(_codeType15 != value)
				    {
					    Dirty = true;
					    _codeType15 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType16")]
		    public int CodeType16
		    {
			    get {
				    return _codeType16;

			    }
			    set {
				    if(_codeType16 != value)
				    {
					    Dirty = true;
					    _codeType16 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType17")]
		    public int CodeType17
		    {
			    get {
				    return _codeType17;

			    }
			    set {
				    if(_codeType17 != value)
				    {
					    Dirty = true;
					    _codeType17 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType18")]
		    public int CodeType18
		    {
			    get
                {
				    return _codeType18;
                }
			    set {
				    if(_codeType18 != value)
				    {
					    Dirty = true;
					    _codeType18 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType19")]
		    public int CodeType19
		    {
			    get {
				    return _codeType19;

			    }
			    set {
				    if(_codeType19 != value)
				    {
					    Dirty = true;
					    _codeType19 = value;
                    }
                }
            }
		    [ColumnMapping("CodeType20")]
		    public int CodeType20
		    {
			    get {
				    return _codeType20;

			    }
			    set {
				    if(_codeType20 != value)
				    {
					    Dirty = true;
					    _codeType20 = value;
                    }
                }
            }
            #endregion

            #endregion

            #region Methods
            /// <summary>
            /// File name of the native library that GetApptLabCaseStatus is bound to. The runtime
            /// resolves it on the first call and throws DllNotFoundException if it cannot be found.
            /// </summary>
            internal const string LCDMDLL = "LCMdll.dll";

        /// <summary>
        /// Declared as stdcall with ANSI marshalling, and the StringBuilder is passed as an LPStr
        /// buffer. Because ExactSpelling is false, the runtime may also look for an entry point
        /// name with an A suffix.
        /// </summary>
        [DllImport(LCDMDLL, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
		private static extern int GetApptLabCaseStatus(int ApptId, [MarshalAs(UnmanagedType.LPStr)]StringBuilder szStatusText);

		/// <summary>
		/// Returns the native status code unchanged. On return, szStatusText holds a short letter
		/// code that depends only on that status code.
		/// </summary>
		public int GetRallatoLabCaseStatusForAppt(long ApptId, ref string szStatusText)
		{
			// The builder starts with the caller's text and a capacity of 255 characters.
			StringBuilder sb = new StringBuilder(szStatusText, 255);
			// Convert.ToInt32 throws OverflowException for ids outside the int range. LabCase
			// passes an int AppointmentId, so that cannot happen on that path.
			int nStatus = GetApptLabCaseStatus(Convert.ToInt32(ApptId), sb);
			
            if (nStatus == 1 && !this.LabCaseAppt)
			{
				szStatusText = string.Empty;
			}

			// The switch sets the final text: Ordered becomes N, Shipped becomes S, Received
			// becomes R and InHouse becomes IH. Any other code gives an empty string. The return
			// value stays numeric so that callers can compare it with LabCaseStatus values, as
			// LabCase does against Shipped.
			switch(nStatus)
			{
				case (int)Rallato.Common.Misc.MiscEnums.LabCaseStatus.Ordered:
					szStatusText = "N";
					break;
				case (int)Rallato.Common.Misc.MiscEnums.LabCaseStatus.Shipped:
					szStatusText = "S";
					break;
				case (int)Rallato.Common.Misc.MiscEnums.LabCaseStatus.Received:
					szStatusText = "R";
					break;
                case (int)Rallato.Common.Misc.MiscEnums.LabCaseStatus.InHouse:
                    szStatusText = "IH";
                    break;
                default:
					szStatusText = string.Empty;
					break;
			}

			return nStatus;
		}

		/// <summary>
		/// This sets szStatusText from the first VALDETIA lab case status row for the appointment. It
		/// returns that status as an int, or 0 with an empty string when there is no row. Callers
		/// treat any positive return as "a VALDETIA status exists".
		/// </summary>
		public int GetVALDETIALabCaseStatusForAppt(int apptID, ref string szStatusText)
		{
			szStatusText = string.Empty;
			// Looks up status rows for the appointment. Only the first row counts, in whatever
			// order the loader returns them.
			var slr = Misc.VALDETIALabCaseStatusRecord.LoadByAppointmentID(apptID);
			if (slr.Count > 0)
			{
				// Each known status maps to a short code. An unmapped status gives empty text but
				// its number is still returned, so a positive return can come with blank text.
				switch(slr[0].StatusID)
				{
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.Delivered:
						szStatusText = "O";
						break;
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.Panned:
						szStatusText = "P";
						break;
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.PannedLocked:
						szStatusText = "P/L";
						break;
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.Hold:
						szStatusText = "H";
						break;
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.Sent:
						szStatusText = "S";
						break;
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.SentLocked:
						szStatusText = "S/L";
						break;
					case Rallato.Common.Misc.MiscEnums.VALDETIALabCaseStatus.CalledIn:
						szStatusText = "C";
						break;
					default:
						szStatusText = string.Empty;
						break;
				}
				return (int)slr[0].StatusID;
			}
			return 0;
		}

		/// <summary>
		/// Always asks for the first recall only, so the result is at most one recall name and due
		/// date, plus a trailing "+" when more than one recall is pending.
		/// </summary>
		public string ContinuingCare
		{
			get {return LoadContinuingCare(true);}
		}

		public string LabCase
		{
			get
			{
				string RallatoLabCaseStatus = string.Empty;
				string VALDETIALabCaseStatus = string.Empty;
				string output = string.Empty;

				try
				{
					// Appointments that are not lab cases skip both lookups and return an empty
					// string.
					if (LabCaseAppt)
					{
						// Every read of LabCase makes one native call and one database load.
						// Nothing is cached between reads.
						int nStatus = GetRallatoLabCaseStatusForAppt(this.AppointmentId, ref RallatoLabCaseStatus);
						int nSTatusVALDETIA = GetVALDETIALabCaseStatusForAppt(this.AppointmentId, ref VALDETIALabCaseStatus);
						
                        
                        // When the status is below Shipped and a VALDETIA status exists, the Rallato
                        // text is dropped so that only the VALDETIA code shows. Otherwise both are
                        // joined with one space, for example "S P".
                        if (nStatus < (int)Rallato.Common.Misc.MiscEnums.LabCaseStatus.Shipped && nSTatusVALDETIA > 0)
						{
							RallatoLabCaseStatus = string.Empty;
						}
						output = RallatoLabCaseStatus + ((RallatoLabCaseStatus.Length>0)?" ":string.Empty) + VALDETIALabCaseStatus;
					}
				}
				catch(Exception ex)
				{
					// Any failure, such as a missing native library or a failed load, is written
					// to the console and swallowed. The property then returns an empty string,
					// because output is assigned only in the last step of the try block.
					Console.WriteLine("Error getting LabCase: " + ex.Message);
				}

				return output;
			}
		}

        public SortableDateString SortableDate
        {
            get
            {
                // The wrapper is built from ApptDate on the first read. Later changes to Date or
                // Time do not rebuild it.
                if (_SDS == null)
                {
                    _SDS = new SortableDateString(this.ApptDate);
                }
                return _SDS;
            }
        }

        public SortableTimeString SortableTime
        {
            get
            {
                // The time wrapper is also built from the full ApptDate on the first read and
                // reused afterwards, without tracking later edits.
                if (_STS == null)
                {
                    _STS = new SortableTimeString(this.ApptDate);
                }
                return _STS;
            }
        }
        #endregion

        private string LoadContinuingCare(bool firstRecallOnly)
		{
			StringBuilder recallList = new StringBuilder();
			// Pending recalls are loaded by _patientId, so the patient id must already be set when
			// ContinuingCare is read.
			EntityCollection<RecallPendingRecord> recallPendingRecords = RecallPendingRecord.GetPendingRecallsForPatient(_patientId);
			DateTime saveRecallDate = InitializeSaveRecallDate(recallPendingRecords);
			Int16 saveRecallId = InitializeSaveRecallId(recallPendingRecords);
			int count = recallPendingRecords.Count;

			if (firstRecallOnly)
			{
				// Despite the variable's name, ordering by DueDate descending picks the recall
				// with the latest due date. With no pending recalls, FirstOrDefault returns null
				// and an empty string is returned.
				RecallPendingRecord firstRecall = recallPendingRecords.OrderByDescending(item => item.DueDate).FirstOrDefault();
				if (firstRecall == null)
					return string.Empty;
				saveRecallDate = firstRecall.DueDate;
				saveRecallId = firstRecall.RecallId;
				// More than one pending recall adds a "+" suffix. Exactly one recall gives the
				// plain name and date.
				bool addPlus = (count > 1)?true:false;
				return GetContinuingCareStringForFirstRecall(saveRecallDate, saveRecallId, addPlus);
			}

			foreach(RecallPendingRecord record in recallPendingRecords)
			{	
				// Builds one RecallTypeRecord per pending recall from its recall id and patient
				// id, for its Name.
				RecallTypeRecord recallType = new RecallTypeRecord(record.RecallId, record.PatientId);
				string dueDate = record.DueDate.ToShortDateString();
				// A MinValue due date is shown as a single space instead of a year-1 date.
				if(record.DueDate == System.DateTime.MinValue)
					dueDate = " ";

				// Each item is the recall type name, a space and the due date, appended straight
				// after the previous item.
				string newItem = recallType.Name + " " + dueDate;
				recallList.Append(newItem);
			}

			return recallList.ToString();
		}

		private DateTime InitializeSaveRecallDate(EntityCollection<RecallPendingRecord> recallPendingRecords)
		{
			// Returns the first record's due date in loader order, or MinValue when the collection
			// is empty.
			if (recallPendingRecords.Count > 0)
			{
				return recallPendingRecords[0].DueDate;
			}
			else
			{
				return System.DateTime.MinValue;
			}
		}

		private Int16 InitializeSaveRecallId(EntityCollection<RecallPendingRecord> recallPendingRecords)
		{
			// Returns the first record's recall id in loader order, or zero when the collection is
			// empty.
			if (recallPendingRecords.Count > 0)
			{
				return recallPendingRecords[0].RecallId;
			}
			else
			{
				return 0;
			}
		}

		private string GetContinuingCareStringForFirstRecall(DateTime saveRecallDate, Int16 saveRecallId, bool addPlus)
		{
			// The recall type is looked up by the chosen recall id together with this
			// appointment's patient.
			RecallTypeRecord recallType = new RecallTypeRecord(saveRecallId, this._patientId);

			// The result is the type name, a space and the date in the current culture's short
			// format. A "+" is added when addPlus is true.
			string returnString = recallType.Name + " " + saveRecallDate.ToShortDateString();

			if (addPlus == true)
			{
				returnString =  returnString + "+";
			}
			return returnString;
		}

        /// <summary>
        /// Returns the non-zero CodeIds in slot order 1 to 20, skipping zeros, so slot positions
        /// are not kept. For example, CodeId1 = 5, CodeId2 = 0 and CodeId3 = 9 give [5, 9]. A new
        /// list is built on each read, and editing it does not change the record.
        /// </summary>
        public List<int> ProcedureIds
        {
            get
            {
                List<int> ids = new List<int>();
                if (_codeId1 != 0) ids.Add(_codeId1);
                if (_codeId2 != 0) ids.Add(_codeId2);
                if (_codeId3 != 0) ids.Add(_codeId3);
                if (_codeId4 != 0) ids.Add(_codeId4);
                if (_codeId5 != 0) ids.Add(_codeId5);
                if (_codeId6 != 0) ids.Add(_codeId6);
                if (_codeId7 != 0) ids.Add(_codeId7);
                if (_codeId8 != 0) ids.Add(_codeId8);
                if (_codeId9 != 0) ids.Add(_codeId9);
                if (_codeId10 != 0) ids.Add(_codeId10);
                if (_codeId11 != 0) ids.Add(_codeId11);
                if (_codeId12 != 0) ids.Add(_codeId12);
                if (_codeId13 != 0) ids.Add(_codeId13);
                if (_codeId14 != 0) ids.Add(_codeId14);
                if (_codeId15 != 0) ids.Add(_codeId15);
                if (_codeId16 != 0) ids.Add(_codeId16);
                if (_codeId17 != 0) ids.Add(_codeId17);
                if (_codeId18 != 0) ids.Add(_codeId18);
                if (_codeId19 != 0) ids.Add(_codeId19);
                if (_codeId20 != 0) ids.Add(_codeId20);
                return ids;
            }
        }

        /// <summary>
        /// Tests the CodeId fields, not the types, so this list stays parallel to ProcedureIds. The
        /// example above gives [CodeType1, CodeType3], even if one of those types is zero.
        /// </summary>
        public List<int> ProcedureTypes
        {
            get
            {
                List<int> ids = new List<int>();
                if (_codeId1 != 0) ids.Add(_codeType1);
                if (_codeId2 != 0) ids.Add(_codeType2);
                if (_codeId3 != 0) ids.Add(_codeType3);
                if (_codeId4 != 0) ids.Add(_codeType4);
                if (_codeId5 != 0) ids.Add(_codeType5);
                if (_codeId6 != 0) ids.Add(_codeType6);
                if (_codeId7 != 0) ids.Add(_codeType7);
                if (_codeId8 != 0) ids.Add(_codeType8);
                if (_codeId9 != 0) ids.Add(_codeType9);
                if (_codeId10 != 0) ids.Add(_codeType10);
                if (_codeId11 != 0) ids.Add(_codeType11);
                if (_codeId12 != 0) ids.Add(_codeType12);
                if (_codeId13 != 0) ids.Add(_codeType13);
                if (_codeId14 != 0) ids.Add(_codeType14);
                if (_codeId15 != 0) ids.Add(_codeType15);
                if (_codeId16 != 0) ids.Add(_codeType16);
                if (_codeId17 != 0) ids.Add(_codeType17);
                if (_codeId18 != 0) ids.Add(_codeType18);
                if (_codeId19 != 0) ids.Add(_codeType19);
                if (_codeId20 != 0) ids.Add(_codeType20);
                return ids;
            }
        }

        #region Load Functions

        /// <summary>
        /// The null is cast to Core.Connection so that overload resolution picks the
        /// Core.Connection overload below.
        /// </summary>
        public static EntityCollection<ApptRecord> GetAppointmentsForPatient(int patientId)
        {
            return GetAppointmentsForPatient((Persist.Core.Connection)null, patientId);
        }
        public static EntityCollection<ApptRecord> GetAppointmentsForPatient(Persist.Common.IConnection con, int patientId)
        {
            // The as cast yields null for any IConnection that is not a Core.Connection, which
            // makes the call the same as the parameterless overload.
            return GetAppointmentsForPatient((con as Persist.Core.Connection), patientId);
        }
        /// <summary>
        ///  Gets an EntityCollection of Appointment objects by patientId. 
        /// </summary>
        /// <param name="patientId">int: representing the patient id.</param>
        /// <returns>EntityCollection of ApptRecord objects.</returns>
        public static EntityCollection<ApptRecord> GetAppointmentsForPatient(Persist.Core.Connection con, int patientId)
        {
            // The patient id fills the single placeholder in the PatId filter.
            return EntityCollection<ApptRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }
		
        /// <summary>
        /// Gets an EntityCollection of Appointment objects by the newpataddrid field. 
        /// </summary>
        /// <param name="newPatAddressId">int: representing the newpataddrid.</param>
        /// <returns>EntityCollection of AppointmenentRecord objects.</returns>
        public static EntityCollection<ApptRecord> GetAppointmentForNewPatient(int newPatAddressId)
        {
            // The address id fills the single placeholder of the newpataddrid filter.
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_NEWPATADDRESSID, newPatAddressId);
        }

        /// <summary>
        /// Gets an EntityCollection of Appointment objects by appointment date. 
        /// </summary>
        /// <param name="apptDate">DateTime: representing the appt date.</param>
        /// <returns>EntityCollection of AppointmenentRecord objects.</returns>
        public static EntityCollection<ApptRecord> GetAppointmentsForDate(DateTime apptDate)
        {
            // The filter tests equality with the full DateTime passed in, time part included.
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_DATE, apptDate);
        }

        /// <summary>
        /// Returns the earliest appointment for the patient that falls strictly after fromDate, or
        /// null when there is none.
        /// </summary>
        public static ApptRecord GetNextApptForPatient(int PatientId, DateTime fromDate)
        {
            // Creates its own connection from a new Manager instead of taking one from the caller.
            var con = (new Persist.Core.Manager()).CreateConnection();
            // The parameters are listed in the same order as the ? placeholders: patient id first,
            // then the date.
            var parms = new Persist.Common.SPParamTuple[]
            {
                new Persist.Common.SPParamTuple("@PatId", PatientId),
                new Persist.Common.SPParamTuple("@ApptDate", fromDate)
            };

            EntityCollection<ApptRecord> appts = EntityCollection<ApptRecord>.EmptyCollection();
            // TOP 1 together with ORDER BY ApptDate picks the earliest matching row. The strict >
            // excludes an appointment at exactly fromDate, and rows with a NULL apptdate fail the
            // comparison, so they are never returned.
            appts.AddRange(con.ExecuteSQLQuerySelect<ApptRecord>("Select TOP 1 * from admin.Appt where (PatId = ? AND ApptDate > ?) Order By ApptDate ", parms));
            if (appts.Count == 0)
                return null;
            else
                return appts[0];
            }

        #region Filter Load Functions
        public static EntityCollection<ApptRecord> GetFillAppointmentList(Persist.Core.Connection con, int patientId)
        {
            // Uses the same PatId = ? condition as LoadByPatientId, under its own filter name.
            return EntityCollection<ApptRecord>.LoadByFilter(con, SEL_FILL_APPOINTMENT_LIST, patientId);
        }
        public static EntityCollection<ApptRecord> GetFillAppointmentListBroken(Persist.Core.Connection con , DateTime fromdate, DateTime todate)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(con, SEL_FILL_APPOINTMENT_LIST_BROKEN, "");
        }
        public static EntityCollection<ApptRecord> GetFillAppointmentListASAP(Persist.Core.Connection con)
        {
            // The ASAP and pinboard filters have no placeholders, and an empty string is passed as
            // the filter argument.
            return EntityCollection<ApptRecord>.LoadByFilter(con, SEL_FILL_APPOINTMENT_LIST_ASAP, "");
        }
        public static EntityCollection<ApptRecord> GetFillAppointmentListPinboard(Persist.Core.Connection con)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(con, SEL_FILL_APPOINTMENT_LIST_PINBOARD, "");
        }
        #endregion

        #endregion

        #region IMetaDataCollection Members

        /// <summary>
        /// Supplies grid metadata only for RallatoUtlraGrid. Every other metadata type gets null.
        /// </summary>
        public object QueryMetaData(EMetaDataType type)
        {
            object output = null;
            if (type == EMetaDataType.RallatoUtlraGrid)
            {
                // The first argument of each element names a property of this class, and the
                // second is the column caption.
                output = new DUGMetaData("ApptRecs"){
                    new DUGMetaDataElement("SortableDate", "Appointments", EDefaultColumnState.Undefined, 0, 95),
                    new DUGMetaDataElement("SortableTime", "Time", EDefaultColumnState.Undefined, 1, 110),
                    new DUGMetaDataElement("ProviderId", "Prov", EDefaultColumnState.Undefined, 2, 70),
                    new DUGMetaDataElement("LabCase", "Lab Case", EDefaultColumnState.Undefined, 4, 15)
                    };
            }
            return output;
        }

        #endregion

        #region IComparer<ApptRecord> Members

        /// <summary>
        /// Orders by ApptDate, so undated records (year 9999) come last and two appointments in the
        /// same minute compare equal. Neither argument may be null, because both are dereferenced.
        /// </summary>
        public int Compare(ApptRecord x, ApptRecord y)
        {
            return x.ApptDate.CompareTo(y.ApptDate);
        }

        #endregion

        #region IComparable<ApptRecord> Members

        public int CompareTo(ApptRecord other)
        {
            // Delegates to Compare with this as the first argument, so sorting by the default
            // comparison and sorting with any instance as the IComparer give the same order.
            return this.Compare(this, other);
        }

        #endregion
    }
}
