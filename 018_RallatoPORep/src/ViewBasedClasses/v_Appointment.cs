/*
 * Maps one appointment row of the v_appt view to an object that is persisted through the
 * Persistent base and serialized to XML under the root Appt_Rec. Most properties wrap a private
 * field and set the base Dirty flag only when the value changes, and several int and short
 * wrappers give bool or enum fields the shape the XML uses. Twenty numbered id and type column
 * pairs are exposed together as the Procedures list, and a 12-bit Followup mask is exposed as
 * FollowupList. Each of these lists is cached and rebuilt from its columns after a column setter
 * clears the cache. Saving goes through Insert, which serializes the object and passes it to a
 * create stored procedure when Appointment_id is 0 (the first returned value becomes the id) and
 * to an edit procedure otherwise. LoadAppointmentsModifiedSince reads rows back by their
 * modification timestamp.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;
using System.Text;
using Rallato.Common.Appointment;
using Rallato.Common.Referral;

namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// Binds the class to the v_appt table mapping and to the XML root element Appt_Rec. XmlInclude
	/// registers ApptProcedureInfo with the serializer so the items of the Procedures list can be
	/// written and read.
	/// </summary>
	[XmlRoot("Appt_Rec")]
	[XmlInclude(typeof(ApptProcedureInfo))]
    [TableMapping("v_appt")]
    [IgnoreAutoTimestamp]
	public class v_Appointment : Persistent
	{
		/// <summary>
		/// Backing fields for the mapped columns. Setters compare against these fields to decide
		/// whether to set Dirty, so code inside the class that writes a field directly skips that
		/// check.
		/// </summary>
		private DateTime _modified_time_stamp;
		private DateTime _modified_date;
		private int _appointment_id;
		private DateTime _appointment_date;
		private string _operatory_id = null;
		private string _provider_id = null;
		private string _additional_provider_id;
		private string _staff_id;
		private bool _appt_broken_class;
		private int _patient_id;
		private string _patient_guid;
		private string _patient_name = null;
		private string _patient_phone = null;
		private decimal _amount;
		private DateTime _broken_date;
		/// <summary>
		/// Held as the enum type. The XML carries it as a number through the Int16 wrapper
		/// Appt_flag_Short.
		/// </summary>
		private EApptScheduleFlags _appt_flag;
		private Int16 _length;
		private string _reason = null;
		/// <summary>
		/// The start time is kept as separate hour and minute bytes next to _appointment_date.
		/// </summary>
		private byte _start_hour;
		private byte _start_minute;
		private byte _status_id;
		/// <summary>
		/// Backs Time_Pattern, which maps to the Time_Pattern column and the ApptPattern XML
		/// element.
		/// </summary>
		private string _rsc_pattern = null;
		/// <summary>
		/// Backs ProductionType, which maps to the Production_type column and is written as
		/// ApptType in XML.
		/// </summary>
		private byte _appttype;
		private int _newpat_addressid;
		/// <summary>
		/// Stored as bool but exposed to XML as a 0/1 int through Auto_update_cc. _setamount below
		/// is handled the same way through AmountSet.
		/// </summary>
		private bool _auto_update_cc;
		private bool _setamount;
		private EApptRefferalType _ref_by_type;
		private int _ref_id;
		private bool _lab_case_appt;
		private DateTime _create_date;
		private string _created_by_user = null;
		/// <summary>
		/// Backs Pinboard_bool and the 0/1 int wrapper Pinboard.
		/// </summary>
		private bool _pinboard;
		/// <summary>
		/// Together with _orgtimehr and _orgtimemin, this backs the Origin_Date, Origin_Start_Hour
		/// and Origin_Start_minute columns.
		/// </summary>
		private DateTime _orgdate;
		private byte _orgtimehr;
		private byte _orgtimemin;
		/// <summary>
		/// A bit mask in which bit i set means follow-up type i + 1 is selected. FollowupList
		/// decodes and encodes it.
		/// </summary>
		private Int16 _followup;
		/// <summary>
		/// _codeType1 to _codeType20 pair by number with _codeId1 to _codeId20, so slot n is the
		/// pair (_codeIdn, _codeTypen). A zero id marks the slot as empty, whatever its type holds.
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

		/// <summary>
		/// Procedure ids per slot. ProcedureIds and ProcedureTypes skip a slot whose id is 0,
		/// together with its type.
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
		/// Cached list built from the twenty slots. Null means stale, and the Procedures getter
		/// rebuilds it on the next read. Every Codeid and Codetype setter sets it to null when its
		/// value changes.
		/// </summary>
		private List<ApptProcedureInfo> _procInfoList;
		/// <summary>
		/// Cached decoding of _followup. Null means the FollowupList getter rebuilds it from the
		/// bits, and the Followup setter sets it back to null.
		/// </summary>
		private List<ApptFollowupReason> _followUpList;

        /// <summary>
        /// Creates an empty record with every slot and flag at its default value.
        /// </summary>
        public v_Appointment() : base()
        {
			// Because the list starts empty and non-null, Procedures returns it as is instead of
			// parsing the slots. This lasts until a Codeid or Codetype setter clears it. With
			// every slot at zero, a parse would give an empty list anyway.
			this._procInfoList = new List<ApptProcedureInfo>();
        }

        /// <summary>Loads the object with the specified ID.</summary>
        /// <param name="appointment_id">The integer ID of the Appointment Rec to load</param>
        public v_Appointment(int appointment_id)
        {
            // Hands loading to the base Load for this type and id. _procInfoList is left null
            // here, so the first read of Procedures parses whatever values the slot fields then
            // hold.
            Load<v_Appointment>(appointment_id);
        }
		#region Persisted properties
        /// <summary>
        /// Not written to XML and carried only by the database column.
        /// LoadAppointmentsModifiedSince filters on this column.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Modified_time_stamp")]
        public DateTime Modified_time_stamp
        {
            get { return _modified_time_stamp; }
            set
            {
                // Comparing before writing means that assigning an equal value leaves Dirty as it
                // was. Most properties below repeat this shape.
                if (_modified_time_stamp != value)
                {
                    base.Dirty = true;
                    _modified_time_stamp = value;
                }
            }
        }

        /// <summary>
        /// Marked AutoNumber. While it is 0, Insert treats the record as new, and
        /// CreateAsNewAppointment stores the value returned by the stored procedure here.
        /// </summary>
        [XmlElement(ElementName = "ApptId")]
        [AutoNumber()]     
        [ColumnMapping("Appointment_id")]
        public int Appointment_id
        {
            get { return _appointment_id; }
            set
            {
                if (_appointment_id != value)
                {
                    // A changed id raises the base KeyValueChanged flag as well as Dirty. No other
                    // setter in the class sets KeyValueChanged.
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    _appointment_id = value;
                }
            }
        }

        /// <summary>
        /// Only the day of the appointment lives here. The start time is held separately in
        /// Start_hour and Start_minute.
        /// </summary>
        [XmlElement(ElementName = "ApptDate")]
        [ColumnMapping("Appointment_date")]
        public DateTime Appointment_date
        {
            get { return _appointment_date; }
            set
            {
                if (_appointment_date != value)
                {
                    base.Dirty = true;
                    _appointment_date = value;
                }
            }
        }

        [XmlElement(ElementName = "OpId")]
        [ColumnMapping("Operatory_id")]
        public string Operatory_id
        {
            get { return _operatory_id; }
            set
            {
                // For strings, != compares contents, so an equal string from another instance does
                // not set Dirty. Null and an empty string count as different values.
                if (_operatory_id != value)
                {
                    base.Dirty = true;
                    _operatory_id = value;
                }
            }
        }

        [XmlElement(ElementName = "ProviderId")]
        [ColumnMapping("Provider_id")]
        public string Provider_id
        {
            get { return _provider_id; }
            set
            {
                if (_provider_id != value)
                {
                    base.Dirty = true;
                    _provider_id = value;
                }
            }
        }

        [XmlElement(ElementName = "PatientName")]
        [ColumnMapping("Patient_name")]
        public string Patient_name
        {
            get { return _patient_name; }
            set
            {
                if (_patient_name != value)
                {
                    base.Dirty = true;
                    _patient_name = value;
                }
            }
        }

        [XmlElement(ElementName = "PatientId")]
        [ColumnMapping("Patient_id")]
        public int Patient_id
        {
            get { return _patient_id; }
            set
            {
                if (_patient_id != value)
                {
                    base.Dirty = true;
                    _patient_id = value;
                }
            }
        }

        [XmlElement(ElementName = "ApptLength")]
        [ColumnMapping("Length")]
        public Int16 Length
        {
            get { return _length; }
            set
            {
                if (_length != value)
                {
                    base.Dirty = true;
                    _length = value;
                }
            }
        }
        
        [XmlElement(ElementName = "PatientGuid")]
        [ColumnMapping("Patient_guid")]
        public string Patient_guid
        {
            get { return _patient_guid; }
            set
            {
                if (_patient_guid != value)
                {
                    base.Dirty = true;
                    _patient_guid = value;
                }
            }
        }

        /// <summary>
        /// Kept out of XML so that the flag is serialized once, as the numeric ApptFlag element
        /// through Appt_flag_Short.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Appt_flag")]
        public EApptScheduleFlags Appt_flag
        {
            get { return _appt_flag; }
            set
            {
                if (_appt_flag != value)
                {
                    base.Dirty = true;
                    _appt_flag = value;
                }
            }
        }

        [XmlElement(ElementName = "ApptFlag")]
        public Int16 Appt_flag_Short
        {
            // The setter goes through Appt_flag, so the change check and Dirty still apply when
            // the XML value is read back.
            get { return (Int16)Appt_flag; }
            set { Appt_flag = (EApptScheduleFlags)value; }
        }

        [XmlElement(ElementName = "Phone")]
        [ColumnMapping("Patient_phone")]
        public string Patient_phone
        {
            get { return _patient_phone; }
            set
            {
                if (_patient_phone != value)
                {
                    base.Dirty = true;
                    _patient_phone = value;
                }
            }
        }

        [XmlElement(ElementName = "ApptReason")]
        [ColumnMapping("Reason")]
        public string Reason
        {
            get { return _reason; }
            set
            {
                if (_reason != value)
                {
                    base.Dirty = true;
                    _reason = value;
                }
            }
        }

        /// <summary>
        /// No range check is made, so any byte value is stored as the hour. The same holds for
        /// Start_minute and the origin hour and minute.
        /// </summary>
        [XmlElement(ElementName = "TimeHr")]
        [ColumnMapping("Start_hour")]
        public byte Start_hour
        {
            get { return _start_hour; }
            set
            {
                if (_start_hour != value)
                {
                    base.Dirty = true;
                    _start_hour = value;
                }
            }
        }

        [XmlElement(ElementName = "TimeMin")]
        [ColumnMapping("Start_minute")]
        public byte Start_minute
        {
            get { return _start_minute; }
            set
            {
                if (_start_minute != value)
                {
                    base.Dirty = true;
                    _start_minute = value;
                }
            }
        }

        /// <summary>
        /// A single byte status code, written to XML as the Status element.
        /// </summary>
        [XmlElement(ElementName = "Status")]
        [ColumnMapping("Status_id")]
        public byte Status_id
        {
            get { return _status_id; }
            set
            {
                if (_status_id != value)
                {
                    base.Dirty = true;
                    _status_id = value;
                }
            }
        }

        /// <summary>
        /// The property, column, field and XML names differ here: ProductionType, Production_type,
        /// _appttype and ApptType all refer to this one value.
        /// </summary>
        [XmlElement(ElementName = "ApptType")]
        [ColumnMapping("Production_type")]
        public byte ProductionType
        {
            get { return _appttype; }
            set
            {
                if (_appttype != value)
                {
                    base.Dirty = true;
                    _appttype = value;
                }
            }
        }

        [XmlElement(ElementName = "NewPatAddrId")]
        [ColumnMapping("NewPatient_AddressID")]
        public int NewPatient_AddressID
        {
            get { return _newpat_addressid; }
            set
            {
                if (_newpat_addressid != value)
                {
                    base.Dirty = true;
                    _newpat_addressid = value;
                }
            }
        }
        /// <summary>
        /// Maps the decimal database column and is kept out of XML. The XML carries the integer
        /// Amount below instead.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Amount")]
        public decimal Amount_dec
        {
            get { return _amount; }
            set
            {
                if (_amount != value)
                {
                    base.Dirty = true;
                    _amount = value;
                }
            }
        }

        public int Amount
        {
            // Scales to hundredths and truncates toward zero. For example, 12.345 gives 1234 and
            // -0.019 gives -1.
            get { return (int)(Amount_dec * 100); }
            // Divides by 100 and writes the field directly, not through Amount_dec. For example,
            // 1250 stores 12.50.
            set { this._amount = (decimal)value / 100; }
        }

        /// <summary>
        /// The broken flag and its date are kept out of XML and carried only by the Broken and
        /// Broken_date columns.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Broken")]
        public bool Appt_broken_class
        {
            get { return _appt_broken_class; }
            set
            {
                if (_appt_broken_class != value)
                {
                    base.Dirty = true;
                    _appt_broken_class = value;
                }
            }
        }

        [XmlIgnore()]
        [ColumnMapping("Broken_date")]
        public DateTime Broken_date
        {
            get { return _broken_date; }
            set
            {
                if (_broken_date != value)
                {
                    base.Dirty = true;
                    _broken_date = value;
                }
            }
        }

        [XmlIgnore()]
        [ColumnMapping("Auto_update_cc")]
        public bool Auto_update_cc_bool
        {
            get { return _auto_update_cc; }
            set
            {
                if (_auto_update_cc != value)
                {
                    base.Dirty = true;
                    _auto_update_cc = value;
                }
            }
        }

        [XmlElement(ElementName = "AutoUpdateCC")]
        public int Auto_update_cc
        {
            // Gives 1 for true and 0 for false in the AutoUpdateCC element.
            get { return _auto_update_cc == true ? 1 : 0; }
            // Only exactly 1 becomes true, so 0, 2 and -1 all become false. The field is written
            // directly, not through Auto_update_cc_bool.
            set { this._auto_update_cc = value == 1 ? true : false; }
        }

        [XmlIgnore()]
        [ColumnMapping("AmountSet")]
        public bool AmountSet_bool
        {
            get { return _setamount; }
            set
            {
                if (_setamount != value)
                {
                    base.Dirty = true;
                    _setamount = value;
                }
            }
        }

        /// <summary>
        /// The XML form of AmountSet_bool, using the SetAmount element with 1 for true and 0 for
        /// false.
        /// </summary>
        [XmlElement(ElementName = "SetAmount")]
        public int AmountSet
        {
            get { return _setamount == true ? 1 : 0; }
            // Only exactly 1 becomes true. The field is written directly, not through
            // AmountSet_bool.
            set { this._setamount = value == 1 ? true : false; }
        }

        /// <summary>
        /// XmlSerializer writes an enum by member name. RefByType therefore appears as a name,
        /// while ApptFlag appears as a number through its Int16 wrapper.
        /// </summary>
        [XmlElement(ElementName = "RefByType")]
        [ColumnMapping("Ref_by_type")]
        public EApptRefferalType Ref_by_type
        {
            get { return _ref_by_type; }
            set
            {
                if (_ref_by_type != value)
                {
                    base.Dirty = true;
                    _ref_by_type = value;
                }
            }
        }

        /// <summary>
        /// Unlike AutoUpdateCC and SetAmount, this bool goes to XML directly as true or false.
        /// </summary>
        [XmlElement("LabCaseAppt")]
        [ColumnMapping("Lab_case_appt")]
        public bool Lab_case_appt
        {
            get { return _lab_case_appt; }
            set
            {
                if (_lab_case_appt != value)
                {
                    base.Dirty = true;
                    _lab_case_appt = value;
                }
            }
        }

        /// <summary>
        /// Maps the Addtnl_Provider_id column and is written to XML as AddlProv.
        /// </summary>
        [XmlElement(ElementName = "AddlProv")]
        [ColumnMapping("Addtnl_Provider_id")]
        public string Additional_provider_id
        {
            get { return _additional_provider_id; }
            set
            {
                if (_additional_provider_id != value)
                {
                    base.Dirty = true;
                    _additional_provider_id = value;
                }
            }
        }

        [XmlElement(ElementName = "RefId")]
        [ColumnMapping("Ref_id")]
        public int Ref_id
        {
            get { return _ref_id; }
            set
            {
                if (_ref_id != value)
                {
                    base.Dirty = true;
                    _ref_id = value;
                }
            }
        }

        [XmlElement(ElementName = "StaffId")]
        [ColumnMapping("Staff_id")]
        public string Staff_id
        {
            get { return _staff_id; }
            set
            {
                if (_staff_id != value)
                {
                    base.Dirty = true;
                    _staff_id = value;
                }
            }
        }

        [XmlIgnore()]
        [ColumnMapping("OnPinboard")]
        public bool Pinboard_bool
        {
            get { return _pinboard; }
            set
            {
                if (_pinboard != value)
                {
                    base.Dirty = true;
                    _pinboard = value;
                }
            }
        }

        /// <summary>
        /// Has no XmlIgnore, so the serializer writes it as an element named Pinboard holding 1 or
        /// 0.
        /// </summary>
        public int Pinboard
        {
            get { return Pinboard_bool == true ? 1 : 0; }
            // Goes through Pinboard_bool, so unlike the other 0/1 wrappers it sets Dirty when the
            // value changes. Only 1 maps to true.
            set { this.Pinboard_bool = value == 1 ? true : false; }
        }

        /// <summary>
        /// Create_date and Modified_date are kept out of XML and carried only by their columns.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Create_date")]
        public DateTime Create_date
        {
            get { return _create_date; }
            set
            {
                if (_create_date != value)
                {
                    base.Dirty = true;
                    _create_date = value;
                }
            }
        }

        [XmlIgnore()]
        [ColumnMapping("Modified_date")]
        public DateTime Modified_date
        {
            get { return _modified_date; }
            set
            {
                if (_modified_date != value)
                {
                    base.Dirty = true;
                    _modified_date = value;
                }
            }
        }

        /// <summary>
        /// The origin date and the origin start hour and minute below are serialized as OrgDate,
        /// OrgTimeHr and OrgTimeMin.
        /// </summary>
        [XmlElement(ElementName = "OrgDate")]
        [ColumnMapping("Origin_Date")]
        public DateTime Origin_Date
        {
            get { return _orgdate; }
            set
            {
                if (_orgdate != value)
                {
                    base.Dirty = true;
                    _orgdate = value;
                }
            }
        }

        [XmlElement(ElementName = "OrgTimeHr")]
        [ColumnMapping("Origin_Start_Hour")]
        public byte Origin_Start_hour
        {
            get { return _orgtimehr; }
            set
            {
                if (_orgtimehr != value)
                {
                    base.Dirty = true;
                    _orgtimehr = value;
                }
            }
        }

        [XmlElement(ElementName = "OrgTimeMin")]
        [ColumnMapping("Origin_Start_minute")]
        public byte Origin_Start_minute
        {
            get { return _orgtimemin; }
            set
            {
                if (_orgtimemin != value)
                {
                    base.Dirty = true;
                    _orgtimemin = value;
                }
            }
        }

        /// <summary>
        /// Written to XML as CreatedByUserId and mapped to the Created_by_user column.
        /// </summary>
        [XmlElement(ElementName = "CreatedByUserId")]
        [ColumnMapping("Created_by_user")]
        public string Created_by_user
        {
            get { return _created_by_user; }
            set
            {
                if (_created_by_user != value)
                {
                    base.Dirty = true;
                    _created_by_user = value;
                }
            }
        }
 
        /// <summary>
        /// Column only. The XML carries the same information as the FollowupList array.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Followup")]
        public Int16 Followup
        {
            get { return _followup; }
            // Assigns without a change check and always drops the cached FollowupList, so the next
            // read decodes the bits of the new value.
            set {
                this._followup = value;
                this._followUpList = null; 
            }
        }

        /// <summary>
        /// Codeid1 to Codeid20 and Codetype1 to Codetype20 are kept out of XML and reach it only
        /// through Procedures. SetProcedureData finds them by name through reflection, so they must
        /// keep the names Codeid{n} and Codetype{n}.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Codeid1")]
        public int Codeid1
        {
            get { return _codeId1; }
            set
            {
                if (_codeId1 != value)
                {
                    base.Dirty = true;
                    // Clearing the cache makes the next read of Procedures rebuild from the slots.
                    // This happens only when the value actually changes.
                    _procInfoList = null;
                    _codeId1 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid2")]
        public int Codeid2
        {
            get { return _codeId2; }
            set
            {
                if (_codeId2 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId2 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid3")]
        public int Codeid3
        {
            get { return _codeId3; }
            set
            {
                if (_codeId3 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId3 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid4")]
        public int Codeid4
        {
            get { return _codeId4; }
            set
            {
                if (_codeId4 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId4 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid5")]
        public int Codeid5
        {
            get { return _codeId5; }
            set
            {
                if (_codeId5 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId5 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid6")]
        public int Codeid6
        {
            get { return _codeId6; }
            set
            {
                if (_codeId6 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId6 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid7")]
        public int Codeid7
        {
            get { return _codeId7; }
            set
            {
                if (_codeId7 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId7 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid8")]
        public int Codeid8
        {
            get { return _codeId8; }
            set
            {
                if (_codeId8 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId8 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid9")]
        public int Codeid9
        {
            get { return _codeId9; }
            set
            {
                if (_codeId9 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId9 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid10")]
        public int Codeid10
        {
            get { return _codeId10; }
            set
            {
                if (_codeId10 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId10 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid11")]
        public int Codeid11
        {
            get { return _codeId11; }
            set
            {
                if (_codeId11 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId11 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid12")]
        public int Codeid12
        {
            get { return _codeId12; }
            set
            {
                if (_codeId12 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId12 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid13")]
        public int Codeid13
        {
            get { return _codeId13; }
            set
            {
                if (_codeId13 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId13 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid14")]
        public int Codeid14
        {
            get { return _codeId14; }
            set
            {
                if (_codeId14 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId14 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid15")]
        public int Codeid15
        {
            get { return _codeId15; }
            set
            {
                if (_codeId15 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId15 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid16")]
        public int Codeid16
        {
            get { return _codeId16; }
            set
            {
                if (_codeId16 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId16 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid17")]
        public int Codeid17
        {
            get { return _codeId17; }
            set
            {
                if (_codeId17 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId17 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid18")]
        public int Codeid18
        {
            get { return _codeId18; }
            set
            {
                if (_codeId18 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId18 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid19")]
        public int Codeid19
        {
            get { return _codeId19; }
            set
            {
                if (_codeId19 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId19 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codeid20")]
        public int Codeid20
        {
            get { return _codeId20; }
            set
            {
                if (_codeId20 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeId20 = value;
                }
            }
        }
        /// <summary>
        /// Type setters follow the same cache rule as the ids, so a changed type also clears
        /// _procInfoList.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Codetype1")]
        public int Codetype1
        {
            get { return _codeType1; }
            set
            {
                if (_codeType1 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType1 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype2")]
        public int Codetype2
        {
            get { return _codeType2; }
            set
            {
                if (_codeType2 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType2 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype3")]
        public int Codetype3
        {
            get { return _codeType3; }
            set
            {
                if (_codeType3 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType3 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype4")]
        public int Codetype4
        {
            get { return _codeType4; }
            set
            {
                if (_codeType4 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType4 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype5")]
        public int Codetype5
        {
            get { return _codeType5; }
            set
            {
                if (_codeType5 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType5 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype6")]
        public int Codetype6
        {
            get { return _codeType6; }
            set
            {
                if (_codeType6 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType6 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype7")]
        public int Codetype7
        {
            get { return _codeType7; }
            set
            {
                if (_codeType7 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType7 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype8")]
        public int Codetype8
        {
            get { return _codeType8; }
            set
            {
                if (_codeType8 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType8 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype9")]
        public int Codetype9
        {
            get { return _codeType9; }
            set
            {
                if (_codeType9 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType9 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype10")]
        public int Codetype10
        {
            get { return _codeType10; }
            set
            {
                if (_codeType10 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType10 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype11")]
        public int Codetype11
        {
            get { return _codeType11; }
            set
            {
                if (_codeType11 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType11 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype12")]
        public int Codetype12
        {
            get { return _codeType12; }
            set
            {
                if (_codeType12 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType12 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype13")]
        public int Codetype13
        {
            get { return _codeType13; }
            set
            {
                if (_codeType13 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType13 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype14")]
        public int Codetype14
        {
            get { return _codeType14; }
            set
            {
                if (_codeType14 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType14 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype15")]
        public int Codetype15
        {
            get { return _codeType15; }
            set
            {
                if (_codeType15 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType15 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype16")]
        public int Codetype16
        {
            get { return _codeType16; }
            set
            {
                if (_codeType16 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType16 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype17")]
        public int Codetype17
        {
            get { return _codeType17; }
            set
            {
                if (_codeType17 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType17 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype18")]
        public int Codetype18
        {
            get { return _codeType18; }
            set
            {
                if (_codeType18 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType18 = value;
                }
            }
        }
        [XmlIgnore()]
        [ColumnMapping("Codetype19")]
        public int Codetype19
        {
            get { return _codeType19; }
            set
            {
                if (_codeType19 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType19 = value;
                }
            }
        }
        /// <summary>
        /// This is the last slot. Both SetProcedureData overloads write at most 20 slots, matching
        /// these twenty pairs of properties.
        /// </summary>
        [XmlIgnore()]
        [ColumnMapping("Codetype20")]
        public int Codetype20
        {
            get { return _codeType20; }
            set
            {
                if (_codeType20 != value)
                {
                    base.Dirty = true;
                    _procInfoList = null;
                    _codeType20 = value;
                }
            }
        }

        /// <summary>
        /// Private read-only helper property that will return a list of procid's
        /// </summary>
        List<int> ProcedureIds
        {
            get
            {
                // Collects the nonzero ids in slot order and closes gaps. For example, slot ids 5,
                // 0, 7 with the rest 0 give [5, 7].
                List<int> retval = new List<int>();
                if (this._codeId1 != 0) retval.Add(_codeId1);
                if (this._codeId2 != 0) retval.Add(_codeId2);
                if (this._codeId3 != 0) retval.Add(_codeId3);
                if (this._codeId4 != 0) retval.Add(_codeId4);
                if (this._codeId5 != 0) retval.Add(_codeId5);
                if (this._codeId6 != 0) retval.Add(_codeId6);
                if (this._codeId7 != 0) retval.Add(_codeId7);
                if (this._codeId8 != 0) retval.Add(_codeId8);
                if (this._codeId9 != 0) retval.Add(_codeId9);
                if (this._codeId10 != 0) retval.Add(_codeId10);
                if (this._codeId11 != 0) retval.Add(_codeId11);
                if (this._codeId12 != 0) retval.Add(_codeId12);
                if (this._codeId13 != 0) retval.Add(_codeId13);
                if (this._codeId14 != 0) retval.Add(_codeId14);
                if (this._codeId15 != 0) retval.Add(_codeId15);
                if (this._codeId16 != 0) retval.Add(_codeId16);
                if (this._codeId17 != 0) retval.Add(_codeId17);
                if (this._codeId18 != 0) retval.Add(_codeId18);
                if (this._codeId19 != 0) retval.Add(_codeId19);
                if (this._codeId20 != 0) retval.Add(_codeId20);
                return retval;
            }
        }

        /// <summary>
        /// Uses the id, not the type, to decide inclusion, so its entries line up index for index
        /// with ProcedureIds. For ids 5, 0, 7 it returns the types of slots 1 and 3, even when one
        /// of those types is 0.
        /// </summary>
        List<int> ProcedureTypes
        {
            get
            {
                List<int> retval = new List<int>();
                if (this._codeId1 != 0) retval.Add(_codeType1);
                if (this._codeId2 != 0) retval.Add(_codeType2);
                if (this._codeId3 != 0) retval.Add(_codeType3);
                if (this._codeId4 != 0) retval.Add(_codeType4);
                if (this._codeId5 != 0) retval.Add(_codeType5);
                if (this._codeId6 != 0) retval.Add(_codeType6);
                if (this._codeId7 != 0) retval.Add(_codeType7);
                if (this._codeId8 != 0) retval.Add(_codeType8);
                if (this._codeId9 != 0) retval.Add(_codeType9);
                if (this._codeId10 != 0) retval.Add(_codeType10);
                if (this._codeId11 != 0) retval.Add(_codeType11);
                if (this._codeId12 != 0) retval.Add(_codeType12);
                if (this._codeId13 != 0) retval.Add(_codeType13);
                if (this._codeId14 != 0) retval.Add(_codeType14);
                if (this._codeId15 != 0) retval.Add(_codeType15);
                if (this._codeId16 != 0) retval.Add(_codeType16);
                if (this._codeId17 != 0) retval.Add(_codeType17);
                if (this._codeId18 != 0) retval.Add(_codeType18);
                if (this._codeId19 != 0) retval.Add(_codeType19);
                if (this._codeId20 != 0) retval.Add(_codeType20);
                return retval;
            }
        }

        /// <summary>
        /// This accessor property is intended to represent the Codes column.
        /// This is really just a parser/builder for the codeid and codetype columns.
        /// </summary>
        [XmlArray("ProcCodeList")]
        [XmlArrayItem("ProcCode")]
        public List<ApptProcedureInfo> Procedures
        {
            get
            {
                // Rebuilds only when the cache is null, and otherwise returns the same list
                // instance. Changes made to that instance reach the slot fields only when it is
                // assigned back through the setter or SetProcedureData.
                if (_procInfoList == null)
                {
                    //parse the list fields
                    _procInfoList = new List<ApptProcedureInfo>();
                    List<int> ids = this.ProcedureIds;
                    List<int> types = this.ProcedureTypes;
                    // Both lists have the same count by construction, so this bound pairs every id
                    // with its own type.
                    for (int i = 0; i < ids.Count && i < types.Count; i++)
                    {
                        if(ids[i] == 0)
                            break;
                        // Passes the id and then the type taken from the same slot.
                        _procInfoList.Add(new ApptProcedureInfo(ids[i], types[i]));
                    }
                }
                return _procInfoList;
            }
            set
            {
                // Stores the given list and then writes its first 20 entries into the slots. Any
                // slot that changes clears _procInfoList again, so a later read returns a list
                // rebuilt from the slots rather than the assigned instance. A null value clears
                // all 20 slots to 0.
                _procInfoList = value;
                this.SetProcedureData(_procInfoList);
            }
        }

        /// <summary>
        /// Set the procedure fields directly
        /// </summary>
        /// <param name="list"></param>
        public void SetProcedureData(List<ApptProcedureInfo> list)
        {
            //maintain a list of 20 slots (all default 0 for code and type)
            List<int> procids = new List<int>(new int[20]);
            // Entries the list lacks stay 0. A list of 3 procedures therefore writes slots 1 to 3
            // and sets slots 4 to 20 to id 0 and type 0, clearing older data. Entries past the
            // twentieth are ignored.
            List<int> proctypes = new List<int>(new int[20]);
            const int maxProcCodes = 20;
            // A null list leaves both lists at all zeros, which clears every slot.
            if (list != null)
            {
                for (int i = 0; i < maxProcCodes; i++)
                {
                    if (i >= list.Count) break;
                    ApptProcedureInfo pinfo = list[i];
                    procids[i] = pinfo.PID;
                    proctypes[i] = pinfo.PType;
                }
            }
            this.SetProcedureData(procids, proctypes);
        }

        /// <summary>
        /// Unlike the list overload, this writes only as many slots as the shorter of the two
        /// lists, up to 20, and later slots keep their values. For example, two-element lists
        /// change only slots 1 and 2.
        /// </summary>
        public void SetProcedureData(List<int> procids, List<int> proctypes)
        {
            var c = this.GetType();
            //set the corresponding field
            const int maxProcedures = 20;
            // Stops at whichever comes first: the end of either list or the twentieth slot.
            for (int i = 0; i < procids.Count && i < proctypes.Count && i < maxProcedures; i++)
            {
                int pid = procids[i];
                int ptype = proctypes[i];
                // Slots are numbered from 1, so index 0 becomes Codeid1 and Codetype1.
                string codeidfieldname = String.Format("Codeid{0}", i + 1);
                string codetypefieldname = String.Format("Codetype{0}", i + 1);
                // InvokeMember with SetProperty calls the public setter of that name, so each
                // setter's change check, Dirty flag and cache clearing all apply. A name with no
                // matching property makes InvokeMember throw.
                c.InvokeMember(codeidfieldname, BindingFlags.SetProperty, null, this, new object[] { pid });
                c.InvokeMember(codetypefieldname, BindingFlags.SetProperty, null, this, new object[] { ptype });
            }
        }

        /// <summary>
        /// Stored and compared as an opaque string. Nothing in this class reads its contents.
        /// </summary>
        [XmlElement(ElementName = "ApptPattern")]
        [ColumnMapping("Time_Pattern")]
        public string Time_Pattern
        {
            get { return _rsc_pattern; }
            set
            {
                if (_rsc_pattern != value)
                {
                    base.Dirty = true;
                    _rsc_pattern = value;
                }
            }
        }

        [XmlArray("FollowupList")]
        [XmlArrayItem("Followup")]
        public List<ApptFollowupReason> FollowupList
        {
            get
            {
                if (_followUpList == null)
                {
                    _followUpList = new List<ApptFollowupReason>();

                    // For example, Followup = 5 (binary 101) gives a list with TypeIDs 1 and 3,
                    // each with state true. Bits above the twelfth are not listed.
                    for (int i = 0; i < 12; i++)
                    {//only supports 12 follow-ups
                        if ((Followup & (1 << i)) == (Int16)Math.Pow(2, i))
                        { //shift one bit at a time and compare                            
                            //exponent of 2 is equivalent to its bit position
                            _followUpList.Add(new ApptFollowupReason(i + 1 /*to make typeid*/, true));
                        }
                    }
                }

                return _followUpList;
            }
            set
            {
                _followUpList = value;
                // Rebuilds the mask from zero. Entries with State true set bit TypeID - 1, and
                // entries with State false add nothing. For TypeID 2 true and TypeID 4 false, the
                // mask is 2. The value must not be null, since it is enumerated.
                Int16 tmpfollowup = 0;
                foreach (ApptFollowupReason faf in value)
                {//bit field
                    // TypeID 1 maps to bit 0 (value 1), TypeID 3 to bit 2 (value 4), and so on.
                    Int16 fvalue = (Int16)(1 << (faf.TypeID - 1));
                    if (faf.State)
                    {//is checked
                        tmpfollowup |= fvalue; //or with the existing val                                             
                    }
                }
                // Followup is assigned only when the mask differs, and that assignment clears
                // _followUpList, so the next read decodes the bits again. When the mask is
                // unchanged, the assigned list stays cached, including any entries with State
                // false.
                if (tmpfollowup != this.Followup)
                {
                    this.Followup = tmpfollowup;
                }
            }
        }

        /// <summary>
        /// All this is here for is the serializable version in the server code, 
        /// since this portion is ignored on the client side. For this reason,
        /// this property should default to NULL in most cases, and be transient.
        /// </summary>
        [XmlIgnore()]
        public NewPatientInfo NewPatientInfo { get; set; }
		
		#endregion //Persisted properties
		
		/// <summary>
		/// Load the collection for all Appt Recs modified since the specified date
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
        public static List<v_Appointment> LoadAppointmentsModifiedSince(DateTime time, Connection con)
		{		
            // Gets the generated base SELECT for this type from the connection and appends a
            // filter with one positional placeholder for the single parameter below. The >= makes
            // the given time itself inclusive.
            string selectstmt = con.GenerateBaseSelectStatementStringForAdhocQuery<v_Appointment>();
            string wherestmt = " where Modified_time_stamp >= ?";
		    SPParamTuple[] parms = new SPParamTuple[]
		    {
		        new SPParamTuple("@Modified_time_stamp", time)
		    };
            // Returns the list the connection builds from the combined query text and parameter.
            return con.ExecuteSQLQuerySelect<v_Appointment>(selectstmt + wherestmt, parms);
		}

        /// <summary>
        /// Serializes the record, and NewPatientInfo when it is set, then calls one of two stored
        /// procedures and copies the first returned value into Appointment_id. A connection this
        /// method creates is closed and disposed at the end, while a passed one is left open.
        /// </summary>
        private static bool CreateAsNewAppointment(v_Appointment rec, IConnection pcon, string note = null)
        {
            IConnection con = pcon;
            // Without a caller's connection, one is obtained from Manager. This method does not
            // call Open on it.
            if (pcon == null)
                con = Manager.GetNewConnection();

            List<object> retobj = null;
            List<object> apptidslist = null;

            // Serialized before the id is assigned, so the XML carries the id the record has at
            // call time, which is 0 when reached from Insert.
            string xml = Rallato.Persist.Persistent.ToXML(rec);
            // A null note is sent as DBNull.Value, the database null value, rather than as a null
            // reference.
            object notexml = DBNull.Value;
            if (note != null)
                notexml = note;

            SPParamTuple[] parms;
            // The new-patient variant puts _npinfo first. The statement below gets one placeholder
            // per array entry, in array order.
            if (rec.NewPatientInfo != null)
            {
                string npinfoxml = Persistent.ToXML(rec.NewPatientInfo);
                parms = new SPParamTuple[] { 
                    new SPParamTuple("_npinfo", npinfoxml)
                    , new SPParamTuple("_apptXML", xml)
                    , new SPParamTuple("_apptnote", notexml) };
            }
            else
            {
                parms = new SPParamTuple[]{
                    new SPParamTuple("_apptXML", xml)
                    , new SPParamTuple("_apptnote", notexml)};
            }

            // The procedure name follows the same null test as the parameter choice. Two
            // parameters therefore always go with p_sp_AddPatientAppointment, and three with
            // p_sp_AddNewPatientAppointment.
            string stsmt = String.Format("call {0}(", rec.NewPatientInfo == null ?
                        "admin.p_sp_AddPatientAppointment"
                        : "admin.p_sp_AddNewPatientAppointment");
            System.Text.StringBuilder strb = new System.Text.StringBuilder(stsmt);
            foreach (var param in parms)
            {
                strb.Append("?,");
            }
            // Adds one "?," per parameter, and Trim(',') drops the trailing comma. For example,
            // two parameters give call admin.p_sp_AddPatientAppointment(?,?).
            stsmt = strb.ToString().Trim(',') + ")";
            //execute the transaction
            retobj = con.ExecuteSQLQuerySelect(stsmt, parms);
            if ((retobj != null) && (retobj.Count > 0))
            {
                if (retobj != null)
                {
                    // SP returns array of 1 or more ints
                    apptidslist = retobj;
                    // Only the first returned value is used. It is unboxed with (int), so it must
                    // be a boxed int or the cast throws InvalidCastException. With no rows
                    // returned, Appointment_id keeps its old value.
                    rec.Appointment_id = (int)apptidslist[0];
                }
            }
            if (pcon == null)
            {
                con.Close();
                con.Dispose();
            }

            // Returns true whenever no exception escapes, whether or not an id came back.
            return true;
        }

        /// <summary>
        /// Sends the full record XML and the note to p_sp_EditPatientAppointment with _isNewAppt
        /// set to false. The caller owns the connection, which must be non-null here.
        /// </summary>
        private static bool UpdateAppointment(v_Appointment rec, IConnection con, string note = null)
        {
            string xml = Rallato.Persist.Persistent.ToXML(rec);
            object notexml = DBNull.Value;
            if(note != null)
                notexml = note;
            SPParamTuple[] parms = new SPParamTuple[] {
                new SPParamTuple("_apptXML", xml)
                , new SPParamTuple("_apptnote", notexml)
                , new SPParamTuple("_isNewAppt", false)};
                 
            // The three placeholders match the three parameters in array order.
            string stsmt = String.Format("call {0}(?, ?, ?)", "admin.p_sp_EditPatientAppointment");

            //execute
            var retobj = con.ExecuteSQLQuerySelect(stsmt, parms);
            return true;
        }

        public override bool Insert()
        {
            // Every Insert overload ends in Insert(string, IConnection), which saves both new and
            // existing records.
            return this.Insert(null, null);
        }

        public bool Insert(string note)
        {
            return this.Insert(note, null);
        }

        public bool Insert(string note, IConnection con)
        {
            //for this type, we always run the SP
            //however, if we are creating a new appt, we CANNOT
            //run the insert command from the generated code, so override.
            bool dsuccess = false;
            // Without a caller's connection, one is created and opened here. connectionLocal
            // records that this method owns it, so the finally block closes and disposes only that
            // connection.
            IConnection pcon = con;
            bool connectionLocal = false;
            if (pcon == null)
            {
                pcon = Manager.GetNewConnection();
                pcon.Open(true);
                connectionLocal = true;
            }

            try
            {
                // An id of 0 selects the create path. After the create, the id holds the value the
                // procedure returned, so a later Insert on the same object takes the update path.
                if (this.Appointment_id == 0)
                    dsuccess = CreateAsNewAppointment(this, pcon, note);
                else
                    dsuccess = UpdateAppointment(this, pcon, note);

                //new can't be re-used, so flush this out
                this.NewPatientInfo = null;
            }
            catch (Exception dexe)
            {
                // The caught exception is passed through ExceptionConverter, its message is
                // written to the console, and the converted exception is thrown on to the caller.
                // NewPatientInfo is not reset on this path, because that reset sits inside the try
                // block.
                dexe = ExceptionConverter.ConvertVeltalinException(dexe);
                Console.WriteLine("An exception occured executing SAVE Appt: " + dexe.Message);
                throw dexe;
            }
            finally
            {
                if (connectionLocal)
                {
                    pcon.Close();
                    pcon.Dispose();
                }
            }

            // Returns the helper's result, which is true whenever no exception was thrown.
            return dsuccess;
        }

        public override bool Insert(IConnection con = null)
        {
            // Override that takes only a connection and passes a null note, which is then sent as
            // DBNull.Value.
            return this.Insert(null, con);
        } 

        public string GenerateXML()
        {
            // Produces the same serialization the save path sends as _apptXML. XmlIgnore members
            // such as the code slots and NewPatientInfo are left out.
            return ToXML(this);
        }
	}
}
