/*
 * Maps v_referral_specialty rows to a byte ID and a Description, tracking edits through Dirty and
 * key changes through KeyValueChanged, with auto timestamps ignored.
 */
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_referral_specialty")]
    [IgnoreAutoTimestampAttribute]
	public class v_DEF_Specialty : Persistent
	{
		#region Constructors and Methods


		public v_DEF_Specialty()
		{
		}

		public v_DEF_Specialty(byte defid)
			 
		{
			Load<v_DEF_Specialty>(defid);
		}

		#endregion

	    #region Define the properties

		/// <summary>
		/// Defid : .
		/// </summary>
		private byte _defid;

        /// <summary>
        /// Property ID is mapped to the Defid column by its attribute string.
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
		/// Description : .
		/// </summary>
		private string _description;

        /// <summary>
        /// Unlike v_DEF_ApptStatus, the property name and the column string agree here.
        /// </summary>
        [ColumnMapping("Description")]
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					Dirty = true;
					_description = value;
				}
			}
		}


		#endregion

	    #region ReferenceDefs definitions
	    #endregion

	}
}
