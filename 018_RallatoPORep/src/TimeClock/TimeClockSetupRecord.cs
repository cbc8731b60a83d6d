/*
 * Holds one time clock setup row from tcsetup per provider, keyed by the string Attach2Id column
 * rather than an auto number. Each setter updates its field and sets Dirty only on a real change,
 * and the key setter also sets KeyValueChanged. IsValid checks only that a provider id is present.
 */
using Rallato.Common.TimeClock;
using Rallato.Persist;
using Rallato.Persist.Core;
using System;

namespace Rallato.PORep.TimeClock
{
	/// <summary>
	/// This is a Table Wrapper for a table in our database 
	/// </summary>
	[TableMapping( "tcsetup" )]
	public class TimeClockSetupRecord : Persistent
	{
		/// <summary>
		/// Never assigned in this class, so it keeps the default zero-length TimeSpan.
		/// </summary>
		public readonly static TimeSpan AUTOPUNCH_NOT_SET;
		public TimeClockSetupRecord()
		{
		}

		public TimeClockSetupRecord( string ProviderId )
		{
			// Loads the row whose Attach2Id equals ProviderId.
			base.Load<TimeClockSetupRecord>( ProviderId );
		}

		private string _ProviderId;
		[KeyColumn]
		[ColumnMapping( "Attach2Id" )]
		public string ProviderId
		{
			get
			{
				return _ProviderId;
			}
			set
			{
				if( _ProviderId != value )
				{ KeyValueChanged = true; Dirty = true; _ProviderId = value; }
			}
		}

		private byte _workWeekHours;
		/// <summary>
		/// Stored as a byte, so the value is limited to 0 through 255.
		/// </summary>
		[ColumnMapping( "Workweekhours" )]
		public byte WorkWeekHours
		{
			get
			{
				return _workWeekHours;
			}
			set
			{
				if( _workWeekHours != value )
				{ Dirty = true; _workWeekHours = value; }
			}
		}

		private byte _workDayHours;
		[ColumnMapping( "Workdayhours" )]
		public byte WorkDayHours
		{
			get
			{
				return _workDayHours;
			}
			set
			{
				if( _workDayHours != value )
				{ Dirty = true; _workDayHours = value; }
			}
		}

		private short _overtimePayrate;
		[ColumnMapping( "Overtimepayrate" )]
		public short OvertimePayrate
		{
			get
			{
				return _overtimePayrate;
			}
			set
			{
				if( _overtimePayrate != value )
				{ Dirty = true; _overtimePayrate = value; }
			}
		}

		private bool _includeInReports;
		[ColumnMapping( "Includeinreports" )]
		public bool IncludeInReports
		{
			get
			{
				return _includeInReports;
			}
			set
			{
				if( _includeInReports != value )
				{ Dirty = true; _includeInReports = value; }
			}
		}

		private TimeSpan _autoPunchTimeout;
		[ColumnMapping( "Autopunchtimeout" )]
		public TimeSpan AutoPunchTimeout
		{
			get
			{
				return _autoPunchTimeout;
			}
			set
			{
				if( _autoPunchTimeout != value )
				{ Dirty = true; _autoPunchTimeout = value; }
			}
		}

		private bool _isSalaried;
		[ColumnMapping( "Issalaried" )]
		public bool IsSalaried
		{
			get
			{
				return _isSalaried;
			}
			set
			{
				if( _isSalaried != value )
				{ Dirty = true; _isSalaried = value; }
			}
		}

		private decimal _payrate;
		[ColumnMapping( "Payrate" )]
		public decimal Payrate
		{
			get
			{
				return _payrate;
			}
			set
			{
				if( _payrate != value )
				{ Dirty = true; _payrate = value; }
			}
		}

		public bool IsValid
		{
			get
			{
				// Null and empty ids both count as invalid; no other field is checked, so for
				// example a zero Payrate still passes.
				if( string.IsNullOrEmpty( ProviderId ) )
					return false;

				return true;
			}
		}
	}
}
