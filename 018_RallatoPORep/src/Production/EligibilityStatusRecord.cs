using System;
using Rallato.Persist;
using Rallato.Common.Patient;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// ORM class for the eligibility table
	/// </summary>
	[TableMapping("eligibility")]
    [DefineFilter("LoadByPatientID", "Patid = ? ORDER BY EligOrder DESC", "@Patid")]
    public class EligibilityStatusRecord : Persistent
	{
		/// <summary>
		/// Constant string to describe by which selection method of the defined filters to use
		/// SELBYTHEPATID = select by patient Id
		/// </summary>
		private const string SELBYTHEPATID = "LoadByPatientID";

		/// <summary>
		/// private member variable to hold the EligstatusID properties' value
		///</summary>
		private int _eligstatusId;
		/// <summary>
		/// private member variable to hold the PatientID properties' value
		/// </summary>
		private int _patientId;
		/// <summary>
		/// private member variable to hold the Status properties' value
		/// </summary>
		private EligibilityEnums.EligibilityStatus _status;
		/// <summary>
		/// private member variable to hold the BeginDate properties' value
		/// </summary>
		private DateTime _beginDate;
		/// <summary>
		/// private member variable to hold the Expirationdate properties' value
		/// </summary>
		private DateTime _expirationdate;
		/// <summary>
		/// private member variable to hold the Description properties' value
		/// </summary>
		private string _description;
		/// <summary>
		/// private member variable to hold the Order properties' value
		/// </summary>
		private int _order;

		/// <summary>
		/// Default constructor
		/// </summary>
		public EligibilityStatusRecord()
		{
		}

        /// <summary>
        /// Constructor by eligibilitystatus id.  Load data from database
        /// </summary>
        /// <param name="eligstatusId">Internal eligibility record identifier</param>
        public EligibilityStatusRecord(int eligstatusId)
        {
            // Loads the row by its Eligstatusid key, the property marked AutoNumber.
            Load<EligibilityStatusRecord>(eligstatusId);
        }

		/// <summary>
		/// Internal identifier of eligibility status record
		/// </summary>
        [ColumnMapping("Eligstatusid")]
        [AutoNumber]
		public int EligstatusId
		{
			get { return _eligstatusId; }
			set
			{
				if (_eligstatusId != value)
				{
					// Changing the key also sets KeyValueChanged, in addition to Dirty.
					KeyValueChanged = true;
					Dirty = true;
					_eligstatusId = value;
				}
			}
		}

		/// <summary>
		/// Internal identifier for Patient
		/// </summary>
		[ColumnMapping("Patid")]
		public int PatientId
		{
			get { return _patientId; }
			set 
			{
				if (_patientId != value) 
				{
					Dirty = true;
					_patientId = value;
				}
			}
		}

		/// <summary>
		/// Status of Eligibility
		/// </summary>
		[ColumnMapping("Status")]
		public EligibilityEnums.EligibilityStatus Status
		{
			get { return _status; }
			set 
			{
				if (_status != value) 
				{
					Dirty = true;
					_status = value;
				}
			}
		}

		/// <summary>
		/// Begin date
		/// </summary>	
		[ColumnMapping("Begdate")]
		public DateTime BeginDate
		{
			get { return _beginDate; }
			set 
			{
				if (_beginDate != value) 
				{
					Dirty = true;
					_beginDate = value;
				}
			}
		}

		/// <summary>
		/// Expiration date of eligibility status
		/// </summary>
		[ColumnMapping("Expirationdate")]
		public DateTime Expirationdate
		{
			get { return _expirationdate; }
			set 
			{
				if (_expirationdate != value) 
				{
					Dirty = true;
					_expirationdate = value;
				}
			}
		}

		/// <summary>
		/// Description of Eligibility Status 
		/// </summary>
		[ColumnMapping("Descript")]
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

		/// <summary>
		/// Most recent eligibility status
		/// </summary>
		[ColumnMapping("EligOrder")]
		public int Order
		{
			// The LoadByPatientID filter sorts by EligOrder descending, so the highest Order comes
			// first.
			get { return _order; }
			set 
			{
				if (_order != value) 
				{
					Dirty = true;
					_order = value;
				}
			}
		}

        #region Integration of LoadByPatientId

        /// <summary>
        /// Load eligibility status records by Patient Id
        /// </summary>
        /// <returns></returns>
        public static EntityCollection<EligibilityStatusRecord> LoadByPatientId(int PatientId)
        {
            // Returns all of the patient's eligibility rows, highest EligOrder first. A patient
            // with no rows gets an empty collection.
            return EntityCollection<EligibilityStatusRecord>.LoadByFilter(SELBYTHEPATID, PatientId);
        }

        #endregion

	}
}
