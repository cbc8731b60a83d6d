/*
 * Maps one row of the webpatient table, keyed on Patid, to a patient's web login, consent and
 * password dates, e-mail address and a set of send flags. Each mapped setter compares before it
 * assigns, so Dirty is raised only on a real change, and changing PatientId also raises
 * KeyValueChanged. The int constructor loads the row at once through the Persistent base. IsValid
 * treats a zero patient id as no record. The static IsUserIdInUse queries the table for a login
 * name without building a record.
 */
using System;
using System.Data.Odbc;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.BridaTo.BraroTix
{
	[TableMapping("webpatient")]
	public class WebPatientRecord : Persistent
	{
		/// <summary>
		/// These are backing fields; writing one directly bypasses its setter, so Dirty is not
		/// raised.
		/// </summary>
		private int _patientId;
		private DateTime _patConsentDate;
		private DateTime _patPasswordDate;
		private int _patLastSent;
		private string _patUserId;
		private string _patPassword;
		private bool _patFamPassword;
		private string _eMail;
		private bool _sendEMail;
		/// <summary>
		/// This is the only send setting typed as an enum; the other send settings are bool.
		/// </summary>
		private ESendAppointReminderType _sendApptReminders;
		private bool _sendCCReminders;
		private bool _sendBillState;
		private bool _sendTP;
		private bool _sendAppt;
		private bool _sendAccount;
		private char _useEmail;
		private bool _sendRefferal;
		public WebPatientRecord() {}

		public WebPatientRecord(int patientId)
		{
			Load<WebPatientRecord>(patientId);
		}

		[ColumnMapping("Patid"), KeyColumn]
		public int PatientId
		{
			get { return _patientId; }
			set
			{
				// A key change raises KeyValueChanged besides Dirty, so it is tracked apart from
				// ordinary edits.
				if( _patientId != value )
				{
					KeyValueChanged = true;
					Dirty = true;
					_patientId = value;
				}
			}
		}

		[ColumnMapping("Patconsentdate")]
		public DateTime PatConsentDate
		{
			get { return _patConsentDate; }
			set
			{
				if( _patConsentDate != value )
				{
					Dirty = true;
					_patConsentDate = value;
				}
			}
		}

		[ColumnMapping("Patpassworddate")]
		public DateTime PatPasswordDate
		{
			get { return _patPasswordDate; }
			set
			{
				if( _patPasswordDate != value )
				{
					Dirty = true;
					_patPasswordDate = value;
				}
			}
		}

		[ColumnMapping("Patlastsent")]
		public int PatLastSent
		{
			get { return _patLastSent; }
			set
			{
				if( _patLastSent != value )
				{
					Dirty = true;
					_patLastSent = value;
				}
			}
		}

		[ColumnMapping("Patuserid")]
		public string PatUserId
		{
			get { return _patUserId; }
			set
			{
				// String != compares contents, so assigning an equal string leaves Dirty false,
				// while null and an empty string count as different.
				if( _patUserId != value )
				{
					Dirty = true;
					_patUserId = value;
				}
			}
		}

		[ColumnMapping("Patpassword")]
		public string PatPassword
		{
			get { return _patPassword; }
			set
			{
				if( _patPassword != value )
				{
					Dirty = true;
					_patPassword = value;
				}
			}
		}

		[ColumnMapping("Patfampassword")]
		public bool UseFamilyPassword
		{
			get { return _patFamPassword; }
			set
			{
				if( _patFamPassword != value )
				{
					Dirty = true;
					_patFamPassword = value;
				}
			}
		}

		[ColumnMapping("Emailaddr")]
		public string EMail
		{
			get { return _eMail; }
			set
			{
				if( _eMail != value )
				{
					Dirty = true;
					_eMail = value;
				}
			}
		}

		[ColumnMapping("Patsendemail")]
		public bool SendEMail
		{
			get { return _sendEMail; }
			set
			{
				if( _sendEMail != value )
				{
					Dirty = true;
					_sendEMail = value;
				}
			}
		}

		[ColumnMapping("Patsendapptreminders")]
		public ESendAppointReminderType SendApptReminders
		{
			get { return _sendApptReminders; }
			set
			{
				if( _sendApptReminders != value )
				{
					Dirty = true;
					_sendApptReminders = value;
				}
			}
		}

		[ColumnMapping("Patsendccreminders")]
		public bool SendCCReminders
		{
			get { return _sendCCReminders; }
			set
			{
				if( _sendCCReminders != value )
				{
					Dirty = true;
					_sendCCReminders = value;
				}
			}
		}

		[ColumnMapping("Patsendbillstate")]
		public bool SendBillState
		{
			get { return _sendBillState; }
			set
			{
				if( _sendBillState != value )
				{
					Dirty = true;
					_sendBillState = value;
				}
			}
		}

		[ColumnMapping("Patsendtp")]
		public bool SendTP
		{
			get { return _sendTP; }
			set
			{
				if( _sendTP != value )
				{
					Dirty = true;
					_sendTP = value;
				}
			}
		}

		[ColumnMapping("Patsendappt")]
		public bool SendAppt
		{
			get { return _sendAppt; }
			set
			{
				if( _sendAppt != value )
				{
					Dirty = true;
					_sendAppt = value;
				}
			}
		}

		[ColumnMapping("Patsendaccount")]
		public bool SendAccount
		{
			get { return _sendAccount; }
			set
			{
				if( _sendAccount != value )
				{
					Dirty = true;
					_sendAccount = value;
				}
			}
		}

		[ColumnMapping("Patuseemail")]
		public char UseEmail
		{
			get { return _useEmail; }
			set
			{
				if( _useEmail != value )
				{
					Dirty = true;
					_useEmail = value;
				}
			}
		}

		[ColumnMapping("Patsendref")]
		public bool SendRefferal
		{
			get { return _sendRefferal; }
			set
			{
				if( _sendRefferal != value )
				{
					Dirty = true;
					_sendRefferal = value;
				}
			}
		}
		/// <summary>
		/// This is an auto-property, so assigning it never raises Dirty, unlike every other mapped
		/// property in this class.
		/// </summary>
		[ColumnMapping("WebRequestId")]
		public int WebRequestId { get; set; }
		/// <summary>
		/// True once PatientId is non-zero; a record built with the parameterless constructor
		/// reports false until an id is assigned.
		/// </summary>
		public bool IsValid { get { return PatientId != 0; }}
		public static bool IsUserIdInUse(string userName)
		{
			try
			{
				// The single ? placeholder is bound by position to the one SPParamTuple passed
				// below.
				string sql = "Select COUNT(*) from admin.webpatient where PatUserId = ?";
				// COUNT(*) comes back as an object and is cast to int; any count above zero, such
				// as two rows sharing the user id, yields true.
				return (int) new Manager().CreateConnection().ExecuteSQLScalarQuery(sql, new SPParamTuple("@PatUserId", userName)) != 0;
			}
			catch (Exception e)
			{
				// Any failure, whether in the connection, the query or the cast, is only written
				// to the console and falls through to false, so a caller sees the same result as
				// for an unused name.
				Console.WriteLine("unable to get count " + e.Message);
			}
			return false;
		}
	}



}
