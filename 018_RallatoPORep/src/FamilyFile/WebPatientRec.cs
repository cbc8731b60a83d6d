using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// Responsible for mapping the webpatient table.
    /// </summary>
    [TableMapping("WebPatient")]
	[IgnoreAutoTimestamp]
	public class WebPatientRec : Persistent 
	{
		#region Constructors
		/// <summary>
		/// we need the default constructor for declarative programming
		/// </summary>
		public WebPatientRec () 
		{
		}

        /// <summary>
        /// Constructs by patId.
        /// </summary>
        /// <param name="patId">The pat id.</param>
		public WebPatientRec (int patId) 
		{
			// Patid is the single key column, so one id is enough to load the row.
			Load<WebPatientRec> (patId);
		}
		#endregion

		#region Finance Definitions
        private int _patid;

		/// <summary>
		/// Unlike the other keyed records here, this setter marks the record dirty but does not set
		/// KeyValueChanged.
		/// </summary>
		[ColumnMapping("PatId"), KeyColumn]
		public int Patid 
		{
			get 
			{
				return _patid;
			}

			set 
			{				
				if (_patid != value)
				{
					Dirty = true;
					_patid = value;
				}
			}
		}
        private string _patpassword;

        [ColumnMapping("Patpassword")]
		public string PatPassword 
		{
			get 
			{
				return _patpassword;
			}

			set 
			{				
				if (_patpassword != value)
				{
					Dirty = true;
					_patpassword = value;
				}
			}
		}
        private bool _patfampassword;

        [ColumnMapping("Patfampassword")]
		public bool PatFamPassword 
		{
			get 
			{
				return _patfampassword;
			}

			set 
			{				
				if (_patfampassword != value)
				{
					Dirty = true;
					_patfampassword = value;
				}
			}
		}
		#endregion
	}
}
