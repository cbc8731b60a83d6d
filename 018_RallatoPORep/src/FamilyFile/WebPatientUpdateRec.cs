/*
 * Maps the webpatient table keyed by Patid. Beyond the password and family-password columns it
 * also carries Patpassworddate, Patlastsent, Patuserid and Famedit. The id constructor loads the
 * row at once. Every setter marks the record Dirty only on a real change, and Patid also raises
 * KeyValueChanged. IgnoreAutoTimestamp is applied to the class.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// Responsible for mapping the dirty records in the
	/// webpatient table.
	/// </summary>
	[TableMapping("webpatient"),
	IgnoreAutoTimestamp]
	public class WebPatientUpdateRec : Persistent 
	{
		#region Constructors
		/// <summary>
		/// we need the default constructor for declarative programming
		/// </summary>
		public WebPatientUpdateRec () 
		{
		}

		/// <summary>
		/// loads by patId
		/// </summary>
		public WebPatientUpdateRec (int patId) 
		{
			// Passes patId as the key to the inherited Load at construction.
			Load<WebPatientUpdateRec> (patId);
		}
		#endregion

		#region Finance Definitions
        private int _patid;

        [ColumnMapping("Patid"), KeyColumn]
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
                    // A different id raises KeyValueChanged as well as Dirty; an equal one changes
                    // nothing.
                    KeyValueChanged = true;
                    Dirty = true;
                    _patid = value;
                }
            }
        }
        private DateTime _patpassworddate;

        [ColumnMapping("Patpassworddate")]
        public DateTime Patpassworddate
        {
            get
            {
                return _patpassworddate;
            }

            set
            {
                // DateTime equality includes the time of day, so setting the same date with
                // another time counts as a change.
                if (_patpassworddate != value)
                {
                    Dirty = true;
                    _patpassworddate = value;
                }
            }
        }
        private int _patlastsent;

        [ColumnMapping("Patlastsent")]
        public int Patlastsent
        {
            get
            {
                return _patlastsent;
            }

            set
            {
                if (_patlastsent != value)
                {
                    Dirty = true;
                    _patlastsent = value;
                }
            }
        }
        private string _patuserid;

        [ColumnMapping("Patuserid")]
        public string Patuserid
        {
            get
            {
                return _patuserid;
            }

            set
            {
                // Compared as a string value; null and empty are different values here.
                if (_patuserid != value)
                {
                    Dirty = true;
                    _patuserid = value;
                }
            }
        }
        private string _patpassword;

        [ColumnMapping("Patpassword")]
        public string Patpassword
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
        public bool Patfampassword
        {
            get
            {
                return _patfampassword;
            }

            set
            {
                // Only an actual flip between true and false marks the record Dirty.
                if (_patfampassword != value)
                {
                    Dirty = true;
                    _patfampassword = value;
                }
            }
        }
        private byte _famedit;

        [ColumnMapping("Famedit")]
        public byte Famedit
        {
            get
            {
                return _famedit;
            }

            set
            {
                if (_famedit != value)
                {
                    Dirty = true;
                    _famedit = value;
                }
            }
        }
		#endregion
	}
}
