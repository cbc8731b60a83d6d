/*
 * Maps v_appt_status_codes rows to a byte key and a description, flagging edits for the Persistent
 * base and skipping auto timestamps.
 */
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_appt_status_codes")]
    [IgnoreAutoTimestampAttribute]
	public class v_DEF_ApptStatus : Persistent
	{
		#region Constructors and Methods


		public v_DEF_ApptStatus()
		{
		}

		public v_DEF_ApptStatus(byte defid)
			 
		{
			Load<v_DEF_ApptStatus>(defid);
		}

		#endregion

	    #region Define the properties

		/// <summary>
		/// Defid : .
		/// </summary>
		private byte _defid;

        /// <summary>
        /// The property is named ID, but its ColumnMapping string is Defid, not the property name.
        /// </summary>
        [ColumnMapping("Defid")]
        [KeyColumn]
		public byte ID
		{
			get { return _defid; }
			set
			{
				if (_defid != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_defid = value;
				}
			}
		}

		/// <summary>
		/// Descript : .
		/// </summary>
		private string _descript;

        /// <summary>
        /// Likewise Description carries the Descript column name.
        /// </summary>
        [ColumnMapping("Descript")]
		public string Description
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


		#endregion

	    #region ReferenceDefs definitions
	    #endregion

	}
}
