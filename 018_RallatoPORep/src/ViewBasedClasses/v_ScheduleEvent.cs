/*
 * Represents one v_appt_book_events row: an int Event_id, an Operatory_id string, the event date
 * and original date, int start and end times, byte flags, a color, a description, a note, a
 * pinboard byte and a series id, with auto timestamps ignored by attribute. Only the id setter
 * raises KeyValueChanged, and every setter sets Dirty on a changed value and leaves the object
 * untouched otherwise. Setters accept any value of their type without range checks.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_appt_book_events")]
    [IgnoreAutoTimestampAttribute]
	public class v_ScheduleEvent : Persistent
	{
		#region Constructors and Methods


		public v_ScheduleEvent()
		{
		}

		public v_ScheduleEvent(int event_id)
			 
		{
			// Passes event_id to the base Load<T> with this type during construction.
			Load<v_ScheduleEvent>(event_id);
		}

		#endregion

		#region Define the properties

		/// <summary>
		/// Modified_time_stamp : .
		/// </summary>
		private System.DateTime _modified_time_stamp;

		[ColumnMapping("Modified_time_stamp")]
		public System.DateTime Modified_time_stamp
		{
			get { return _modified_time_stamp; }
			set
			{
				if (_modified_time_stamp != value)
				{
					Dirty = true;
					_modified_time_stamp = value;
				}
			}
		}

		/// <summary>
		/// Event_id : .
		/// </summary>
		private int _event_id;

		/// <summary>
		/// Tagged AutoNumber rather than KeyColumn, though a changed id still sets KeyValueChanged
		/// along with Dirty.
		/// </summary>
		[ColumnMapping("Event_id")]
		[AutoNumber]
		public int Event_id
		{
			get { return _event_id; }
			set
			{
				if (_event_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_event_id = value;
				}
			}
		}

		/// <summary>
		/// Operatory_id : .
		/// </summary>
		private string _operatory_id;

		/// <summary>
		/// A string, the same type as the Op_id key of v_DEF_Operatory; no lookup or check happens
		/// here.
		/// </summary>
		[ColumnMapping("Operatory_id")]
		public string Operatory_id
		{
			get { return _operatory_id; }
			set
			{
				if (_operatory_id != value)
				{
					Dirty = true;
					_operatory_id = value;
				}
			}
		}

		/// <summary>
		/// Event_date : .
		/// </summary>
		private System.DateTime _event_date;

		[ColumnMapping("Event_date")]
		public System.DateTime Event_date
		{
			get { return _event_date; }
			set
			{
				// DateTime inequality compares ticks, so a date with a different time of day
				// counts as a change and sets Dirty.
				if (_event_date != value)
				{
					Dirty = true;
					_event_date = value;
				}
			}
		}

		/// <summary>
		/// Start_time : .
		/// </summary>
		private int _start_time;

		/// <summary>
		/// A plain int with no range check; this class does not fix its units.
		/// </summary>
		[ColumnMapping("Start_time")]
		public int Start_time
		{
			get { return _start_time; }
			set
			{
				if (_start_time != value)
				{
					Dirty = true;
					_start_time = value;
				}
			}
		}

		/// <summary>
		/// End_time : .
		/// </summary>
		private int _end_time;

		[ColumnMapping("End_time")]
		public int End_time
		{
			get { return _end_time; }
			set
			{
				if (_end_time != value)
				{
					Dirty = true;
					_end_time = value;
				}
			}
		}

		/// <summary>
		/// Close_op_flag : .
		/// </summary>
		private byte _close_op_flag;

		/// <summary>
		/// Stored as a byte, so any value from 0 to 255 is accepted, not only 0 and 1.
		/// </summary>
		[ColumnMapping("Close_op_flag")]
		public byte Close_op_flag
		{
			get { return _close_op_flag; }
			set
			{
				if (_close_op_flag != value)
				{
					Dirty = true;
					_close_op_flag = value;
				}
			}
		}

		/// <summary>
		/// Center_descript_flag : .
		/// </summary>
		private byte _center_descript_flag;

		[ColumnMapping("Center_descript_flag")]
		public byte Center_descript_flag
		{
			get { return _center_descript_flag; }
			set
			{
				if (_center_descript_flag != value)
				{
					Dirty = true;
					_center_descript_flag = value;
				}
			}
		}

		/// <summary>
		/// Color : .
		/// </summary>
		private int _color;

		/// <summary>
		/// Kept as a raw int, with no conversion applied in this class.
		/// </summary>
		[ColumnMapping("Color")]
		public int Color
		{
			get { return _color; }
			set
			{
				if (_color != value)
				{
					Dirty = true;
					_color = value;
				}
			}
		}

		/// <summary>
		/// Descript : .
		/// </summary>
		private string _descript;

		[ColumnMapping("Descript")]
		public string Descript
		{
			get { return _descript; }
			set
			{
				if (_descript != value)
				{
					Dirty = true;
					_descript = value;
				}
			}
		}

		/// <summary>
		/// Pinboard : .
		/// </summary>
		private byte _pinboard;

		[ColumnMapping("Pinboard")]
		public byte Pinboard
		{
			get { return _pinboard; }
			set
			{
				if (_pinboard != value)
				{
					Dirty = true;
					_pinboard = value;
				}
			}
		}

		/// <summary>
		/// Orig_event_date : .
		/// </summary>
		private System.DateTime _orig_event_date;

		/// <summary>
		/// A separate column from Event_date; the setters do not copy one into the other.
		/// </summary>
		[ColumnMapping("Orig_event_date")]
		public System.DateTime Orig_event_date
		{
			get { return _orig_event_date; }
			set
			{
				if (_orig_event_date != value)
				{
					Dirty = true;
					_orig_event_date = value;
				}
			}
		}

		/// <summary>
		/// Event_series_id : .
		/// </summary>
		private int _event_series_id;

		/// <summary>
		/// Not a key, so changing it sets only Dirty.
		/// </summary>
		[ColumnMapping("Event_series_id")]
		public int Event_series_id
		{
			get { return _event_series_id; }
			set
			{
				if (_event_series_id != value)
				{
					Dirty = true;
					_event_series_id = value;
				}
			}
		}

		/// <summary>
		/// Note : .
		/// </summary>
		private string _note;

		[ColumnMapping("Note")]
		public string Note
		{
			get { return _note; }
			set
			{
				// Content comparison means that assigning equal text from another string instance
				// leaves Dirty unset.
				if (_note != value)
				{
					Dirty = true;
					_note = value;
				}
			}
		}


		#endregion

	    #region ReferenceDefs definitions
	    #endregion

	}
}
