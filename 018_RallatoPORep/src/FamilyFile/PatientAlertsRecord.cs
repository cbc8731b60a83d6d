/*
 * Maps rows of the PatAlerts table, each an alert linked to a patient and a guarantor, with a
 * description, two display-area integers, several dates, byte columns and an alert type. Rows are
 * fetched as collections through the two DefineFilter entries on the class, one matching GuarId
 * and one matching PatId, which the static loaders call by name. Every setter marks the record
 * Dirty only on a real change, and AlertId also raises KeyValueChanged. Copy builds a new instance
 * through those same setters, so the copy's flags depend on which values differ from the defaults.
 */
using System;
using Rallato.Persist;
using Rallato.Common;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// Class that Maps the Guarantor Alerts Record
	/// </summary>
	[TableMapping("PatAlerts"),
	DefineFilter("LoadByGuarId", "GuarId = ?", "@GuarId"),
    DefineFilter("LoadByPatId", "PatId = ?","@PatId")]
	public class PatientAlertsRecord : Persistent
	{
		#region constructors
		/// <summary>
		/// we need the default constructor for declarative programming
		/// </summary>
		public PatientAlertsRecord()
		{
			
		}
		#endregion
		
		#region Member Variables
        /// <summary>
        /// Backing fields start at their type defaults: 0, null, DateTime.MinValue and the enum's
        /// zero value. This matters for Copy, because a setter only fires when the incoming value
        /// differs from these defaults.
        /// </summary>
        private int _alertid;
        private int _patid;
        private string _descript;
        private int _displayareas1;
        private int _displayareas2;
        private DateTime _startdate;
        private DateTime _enddate;
        private byte _always;
        private byte _apptsymbol;
        private byte _balance;
        private DateTime _noshowtoday;
        private int _guarid;
        private DateTime _createdate;
        private DateTime _modifieddate;
        private EPatientAlertType _alertType;

        #endregion

        #region Structural Definitions

        /// <summary>
        /// This AutoNumber key's setter raises KeyValueChanged as well as Dirty.
        /// </summary>
        [ColumnMapping("Alertid"), AutoNumber]
        public int AlertId
        {
            get
            {
                return _alertid;
            }
            set
            {

                if (_alertid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _alertid = value;
                }
            }
        }

        /// <summary>
        /// Plain data column rather than a key, so a change marks Dirty only. Lookups by patient go
        /// through the LoadByPatId filter.
        /// </summary>
        [ColumnMapping("Patid")]
        public int PatId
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

        /// <summary>
        /// Compared as a string value; null and empty count as different, so switching between them
        /// marks Dirty.
        /// </summary>
        [ColumnMapping("Descript")]
        public string Descript
        {
            get
            {
                return _descript;
            }
            set
            {

                if (_descript != value)
                {
                    Dirty = true;
                    _descript = value;
                }
            }

        }

        [ColumnMapping("Displayareas1")]
        public int Displayareas1
        {
            get
            {
                return _displayareas1;
            }
            set
            {

                if (_displayareas1 != value)
                {
                    Dirty = true;
                    _displayareas1 = value;
                }
            }

        }

        [ColumnMapping("Displayareas2")]
        public int Displayareas2
        {
            get
            {
                return _displayareas2;
            }
            set
            {

                if (_displayareas2 != value)
                {
                    Dirty = true;
                    _displayareas2 = value;
                }
            }

        }

        /// <summary>
        /// DateTime equality includes the time of day, so assigning the same date with another time
        /// counts as a change.
        /// </summary>
        [ColumnMapping("Startdate")]
        public DateTime Startdate
        {
            get
            {
                return _startdate;
            }
            set
            {

                if (_startdate != value)
                {
                    Dirty = true;
                    _startdate = value;
                }
            }

        }

        [ColumnMapping("Enddate")]
        public DateTime Enddate
        {
            get
            {
                return _enddate;
            }
            set
            {

                if (_enddate != value)
                {
                    Dirty = true;
                    _enddate = value;
                }
            }

        }

        [ColumnMapping("Always")]
        public byte Always
        {
            get
            {
                return _always;
            }
            set
            {

                if (_always != value)
                {
                    Dirty = true;
                    _always = value;
                }
            }

        }

        [ColumnMapping("Apptsymbol")]
        public byte Apptsymbol
        {
            get
            {
                return _apptsymbol;
            }
            set
            {

                if (_apptsymbol != value)
                {
                    Dirty = true;
                    _apptsymbol = value;
                }
            }

        }

        [ColumnMapping("Balance")]
        public byte Balance
        {
            get
            {
                return _balance;
            }
            set
            {

                if (_balance != value)
                {
                    Dirty = true;
                    _balance = value;
                }
            }

        }

        [ColumnMapping("Noshowtoday")]
        public DateTime Noshowtoday
        {
            get
            {
                return _noshowtoday;
            }
            set
            {

                if (_noshowtoday != value)
                {
                    Dirty = true;
                    _noshowtoday = value;
                }
            }

        }

        /// <summary>
        /// Holds the Guarid column that the LoadByGuarId filter matches against.
        /// </summary>
        [ColumnMapping("Guarid")]
        public int GuaratorId
        {
            get
            {
                return _guarid;
            }
            set
            {

                if (_guarid != value)
                {
                    Dirty = true;
                    _guarid = value;
                }
            }

        }

        [ColumnMapping("Createdate")]
        public DateTime Createdate
        {
            get
            {
                return _createdate;
            }
            set
            {

                if (_createdate != value)
                {
                    Dirty = true;
                    _createdate = value;
                }
            }

        }

        [ColumnMapping("Modifieddate")]
        public DateTime Modifieddate
        {
            get
            {
                return _modifieddate;
            }
            set
            {

                if (_modifieddate != value)
                {
                    Dirty = true;
                    _modifieddate = value;
                }
            }

        }

        /// <summary>
        /// Enum != compares the underlying values, so only a different alert type marks Dirty.
        /// </summary>
        [ColumnMapping("Alerttype")]
        public EPatientAlertType AlertType
        {
            get
            {
                return _alertType;
            }
            set
            {

                if (_alertType != value)
                {
                    Dirty = true;
                    _alertType = value;
                }
            }

        }
        #endregion

        #region Methods

        ///<summary>
        /// Loads Guarantor Alert records by its GuaratorId
        /// </summary>
        ///<param name="GuarId">GuaratorId of the particular Guarantor </param>
        ///<returns>Returns list of Guarantor Alerts</returns>
        public static EntityCollection<PatientAlertsRecord> LoadByGuarId(int GuarId)
        {
            // This string must match the filter name declared on the class exactly, and GuarId is
            // bound to that filter's single @GuarId parameter.
            return EntityCollection<PatientAlertsRecord>.LoadByFilter("LoadByGuarId", GuarId);
        }

        ///<summary>
        /// Loads Patient Alert records by its PatId
        /// </summary>
        ///<param name="PatId">PatId of the particular Patient </param>
        ///<returns>Returns list of Patient Alerts</returns>
        public static EntityCollection<PatientAlertsRecord> LoadByPatId(int PatId)
        {
            // Same pattern as LoadByGuarId: the literal must equal the declared filter name, and
            // PatId fills its @PatId parameter.
            return EntityCollection<PatientAlertsRecord>.LoadByFilter("LoadByPatId", PatId);
        }



        ///<summary>
        /// Copies the PatientAlerts Record
        /// </summary>
        ///<returns>Copy of PatientAlertsRecord object</returns>
        public PatientAlertsRecord Copy()
        {
            // The object initializer runs each setter on a fresh instance, so any value that
            // differs from the field default marks the copy Dirty. AlertId is copied too and
            // raises KeyValueChanged whenever it is non-zero. For example, copying an alert with
            // AlertId 42 yields an object carrying id 42 with both KeyValueChanged and Dirty set.
            // A source whose values all equal the defaults gives a copy on which these setters
            // raise neither flag.
            return new PatientAlertsRecord()
            {
                PatId = this.PatId,
                Descript = this.Descript,
                Displayareas1 = this.Displayareas1,
                Displayareas2 = this.Displayareas2,
                Startdate = this.Startdate,
                Enddate = this.Enddate,
                Always = this.Always,
                Apptsymbol = this.Apptsymbol,
                Balance = this.Balance,
                Noshowtoday = this.Noshowtoday,
                GuaratorId = this.GuaratorId,
                Createdate = this.Createdate,
                Modifieddate = this.Modifieddate,
                AlertType = this.AlertType,
                AlertId = this.AlertId
            };
        }
        #endregion
    }
}
