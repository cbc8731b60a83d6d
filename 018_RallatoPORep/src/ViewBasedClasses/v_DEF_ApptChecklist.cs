/*
 * Maps one row of v_appointment_checklist, keyed by a byte Def_id, onto an object whose setters
 * report real edits to the Persistent base through Dirty, plus KeyValueChanged when the key
 * changes. Auto timestamp handling is turned off by the class attribute.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_appointment_checklist")]
    [IgnoreAutoTimestampAttribute]
	public class v_DEF_ApptChecklist : Persistent
	{
		#region Constructors and Methods


		public v_DEF_ApptChecklist()
		{
		}

		public v_DEF_ApptChecklist(byte def_id)
			 
		{
			// The byte parameter matches the Def_id key type, so only values 0 to 255 can be
			// requested.
			Load<v_DEF_ApptChecklist>(def_id);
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
		/// Def_id : .
		/// </summary>
		private byte _def_id;

        [ColumnMapping("Def_id")]
        [KeyColumn]
		public byte Def_id
		{
			get { return _def_id; }
			set
			{
				if (_def_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_def_id = value;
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
				// String inequality compares content, so a new instance with the same text leaves
				// Dirty unset, while swapping null for an empty string sets it.
				if (_descript != value)
				{
					Dirty = true;
					_descript = value;
				}
			}
		}


		#endregion

	    #region ReferenceDefs definitions
	    #endregion

	}
}
