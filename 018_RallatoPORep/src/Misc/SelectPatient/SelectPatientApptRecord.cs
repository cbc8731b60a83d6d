using System;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.PORep.Practice;
using Rallato.Persist;

namespace Rallato.PORep.Misc.SelectPatient
{
	#region Object Definitions

	/// <summary>
	/// The filter names here must match SELECT_APPTBYDATE and SELECT_BYPATID. LoadByFilter looks
	/// the filters up by these strings.
	/// </summary>
	[DefineFilter("ApptByDate", "ApptDate =  ?", "@ApptDate")]
	[DefineFilter("ApptForPatient", "p.PatId =  ?", "@PatId")]
	[TableMapping( "Appt" )]
	public class SelectPatientApptRecord : Persistent, IMetaDataCollection
	{
		// Fixed Constants
		private const string SELECT_APPTBYDATE = "ApptByDate";
		/// <summary>
		/// In the ApptForPatient filter, the "p." alias refers to the joined patient table named in
		/// the ForeignColumn mappings.
		/// </summary>
		private const string SELECT_BYPATID = "ApptForPatient";

		//practice record
		[NonSerialized]
		private static PracticeRecord _practiceRecord;

		/// <summary> Constructor </summary>
		public SelectPatientApptRecord()
		{
		}

		/// <summary>Initialises a new instance of the <see cref="SelectPatientApptRecord"/> class.</summary>
		/// <param name="apptId">The appt identifier.</param>
		public SelectPatientApptRecord(int apptId)
		{
			this.Load<SelectPatientApptRecord>(apptId);
		}

		#region Persistent Properties

		/// <summary> Persistent Property - PatientId </summary>
		[ColumnMapping( "patid" )]
		[ForeignKey("Patient", "PatID")]
		public int PatientId { get; set; }

		/// <summary> Persistent Property - Internal PatientName </summary>
		[ColumnMapping( "patname" )]
		public string InternalPatientName { get; set; }

		/// <summary> Persistent Property - Appointment Hour </summary>
		[ColumnMapping( "TimeHr" )]
		public byte ApptHour { get; set; }

		/// <summary> Persistent Property - Appointment Minute </summary>
		[ColumnMapping( "TimeMin" )]
		public byte ApptMinute { get; set; }

		/// <summary>Gets the Time of Appointment.</summary>
		/// <value>The time of Appointment.</value>
		public TimeSpan ApptTime
		{
			get { return new TimeSpan( ( int ) ApptHour, ( int ) ApptMinute, 0 ); }
		}

		/// <summary> Persistent Property - Date </summary>
		[ColumnMapping( "ApptDate" )]
		public DateTime Date { get; set; }

		/// <summary> Persistent Property - Appointment Provider </summary>
		[ColumnMapping( "ProvId" )]
		public string ApptProvider { get; set; }

		/// <summary> Persistent Property - Home Phone </summary>
        [ColumnMapping("Phone")]
		[FormatAsPhone]
		public string HomePhone { get; set; }

		/// <summary> Persistent Property - Phone </summary>
		public string Phone
		{
			get { return this.HomePhone; }
		}

		/// <summary> Persistent Property - NewPatAddrId </summary>
		[ColumnMapping( "NewPatAddrId" )]
		public int NewPatAddrId { get; set; }

		/// <summary> Persistent Property - LastName </summary>
		[ForeignColumn("Patient","LastName","PatId")]
		public string LastName { get; set; }

        /// <summary> Persistent Property - FirstName </summary>
        [ForeignColumn("Patient", "FirstName", "PatId")]
		public string FirstName { get; set; }

		/// <summary> Persistent Property - MiddleName </summary>
		[ForeignColumn("Patient", "MI", "PatId")]
		public string MiddleName { get; set; }

		/// <summary> Persistent Property - Chart Number </summary>
		[ForeignColumn("Patient", "ChartNum", "PatId")]
		public string ChartNumber { get; set; }

		/// <summary> Persistent Property - Social Security Number </summary>
		[ForeignColumn("Patient", "SSN", "PatId")]
		[FormatAsSsn]
		public string SSN { get; set; }

		/// <summary> Persistent Property - Returns the mask SSN based in Hide SSN Setting in Practice Pref </summary>
		public string GetMaskedSSN
		{
			get
			{
				string ret = string.Empty;
				try
				{
					// The practice record is cached in a static field, so the hide-SSN preference
					// is read once per process and shared by every row. A later change to that
					// preference will not show here until the process restarts.
					if(_practiceRecord == null)
					{
						_practiceRecord = new PracticeRecord();
					}
					//convert SSN if tied to hide setting in practice prefs , if need to show return orginal SSN
					return _practiceRecord.HideSSN.MaskSSN(this.SSN);
				}
				catch(Exception e)
				{
					// Any failure while masking becomes an empty cell in the grid, so one bad SSN
					// or practice lookup cannot break the whole picker.
					Console.WriteLine("Error formating SSN defaulting to empty string : " + e.Message);
				}
				return ret;
			}
		}

		/// <summary> Persistent Property - Birth Date </summary>
		[ForeignColumn("Patient", "BirthDate", "PatId")]
		public DateTime BirthDate { get; set; }

		/// <summary> Persistent Property - Patient Status </summary>
		[ForeignColumn("Patient", "Status", "PatId")]
		public EPatientStatus PatientStatus { get; set; }

		/// <summary> Persistent Property - Preferred Name </summary>
		[ForeignColumn("Patient", "PrefName", "PatId")]
		public string PreferredName { get; set; }

		/// <summary> Persistent Property - Provider </summary>
		[ForeignColumn("Patient", "provid1", "PatId")]
		public string Provider { get; set; }

		#endregion

		#region Non-Persistent Properties

		/// <summary>
		/// Gets a value indicating whether [is existing patient].
		/// </summary>
		/// <value><c>true</c> if [is existing patient]; otherwise, <c>false</c>.</value>
		public bool IsExistingPatient
		{
			// NewPatAddrId is nonzero only for appointments booked for a new patient with no
			// patient record yet. Zero means an existing patient.
			get { return this.NewPatAddrId == 0; }
		}

		/// <summary>
		/// Gets the appointment time.
		/// </summary>
		/// <value>The appointment time.</value>
		public string AppointmentTime
		{
			get
			{
				// Hour 0 is taken to mean no time was set, so an appointment at 00:xx also shows a
				// blank time.
				if (this.ApptTime.Hours == 0)
				{
					return String.Empty;
				}
				// The time is added to the appointment date before formatting, so the output
				// follows the current culture's short time format. That is why the grid column
				// sorts it with StringAsTime and not as plain text.
				DateTime temp = this.Date;
				temp = temp.Add(this.ApptTime);
				return temp.ToShortTimeString();
			}
		}

		/// <summary>
		/// Gets the birth date format.
		/// </summary>
		/// <value>The birth date format.</value>
		public string BirthDateFormat
		{
			
			get
			{
				// BirthDate is a non-nullable DateTime, so a missing value arrives as
				// DateTime.MinValue, which is year 1.
				if(this.BirthDate.Year == 1) //an empty date time is returned as 1-1-1.
				{
					return string.Empty;
				}
				return this.BirthDate.ToShortDateString();
			}
		}

		/// <summary>
		/// Gets the status.
		/// </summary>
		/// <value>The status.</value>
		public string Status
		{
			get
			{
			    return this.PatientStatus.StringValue();
			}
		}

        #endregion

        #region public members

        /// <summary> Persistent Method - LoadPatientApptInfoByDate </summary>
		/// <param name="apptDate"> The appt date </param>
		/// <returns> Entity Collection of type SelectPatientApptRecord </returns>
		public static EntityCollection<SelectPatientApptRecord> LoadPatientApptInfoByDate(DateTime apptDate) 
		{
			EntityCollection<SelectPatientApptRecord> ret = EntityCollection<SelectPatientApptRecord>.LoadByFilter(SELECT_APPTBYDATE, apptDate);
			foreach (SelectPatientApptRecord record in ret)
			{
				if (record.IsExistingPatient)
				{
					continue;
				}
				// InternalPatientName must not be null for new patients, because IndexOf is called
				// on it below.
				string valueToProcess = record.InternalPatientName;
				// The first test always holds here, because existing patients were skipped above.
				// Only the PatientId check decides whether the "NP-" prefix goes in front of the
				// last name.
				if (!record.IsExistingPatient && record.PatientId == 0)
				{
					valueToProcess = "NP-" + valueToProcess;
				}

				// Only records from new-patient appointments reach this point. Their name is one
				// typed string in "Last, First Middle" form, so it is split here. Example:
				// "NP-Smith, John A" gives LastName "NP-Smith", FirstName "John" and MiddleName
				// "A".
				int commaIndex = valueToProcess.IndexOf(",", StringComparison.Ordinal);
				if(commaIndex != -1)
				{
					record.LastName = valueToProcess.Substring(0,commaIndex).Trim();
					valueToProcess = valueToProcess.Substring(commaIndex+1).Trim();
				}
				else
				{
					// With no comma, the whole string becomes the last name, and first and middle
					// names end up empty.
					record.LastName = valueToProcess.Trim() ;
					valueToProcess = string.Empty;
				}

				// Only the first space after the comma separates first from middle. The rest,
				// including any more spaces, goes into MiddleName.
				int spaceIndex = valueToProcess.IndexOf(" ", StringComparison.Ordinal);
				if(spaceIndex != -1)
				{
					record.FirstName = valueToProcess.Substring(0,spaceIndex).Trim();
					valueToProcess = valueToProcess.Substring(spaceIndex+1).Trim();
				}
				else
				{
					record.FirstName = valueToProcess.Trim() ;
					valueToProcess = string.Empty;
				}
				record.MiddleName = valueToProcess;                
			}
			return ret;
		}
		
		/// <summary> Persistent Method - LoadAllApptForPatient </summary>
		/// <param name="patientId"> The Patient id </param>
		/// <returns> Entity Collection of type SelectPatientApptRecord </returns>
		public static EntityCollection<SelectPatientApptRecord> LoadAllApptForPatient(int patientId)
		{
			return EntityCollection<SelectPatientApptRecord>.LoadByFilter(SELECT_BYPATID, patientId);
		}
		#endregion

		#region IMetaDataCollection Members

		/// <summary>Query the specified meta data.</summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public object QueryMetaData(EMetaDataType type)
		{
			object data =null;
			if (type == EMetaDataType.RallatoUtlraGrid)
			{
				// The "A" suffix gives this grid its own metadata key, separate from other grids
				// built on this type's name. The indexes 0–11 set the default column order, and
				// the last number is the column width.
				data = new DUGMetaData(this.GetType().ToString() + "A" )
							{
								new DUGMetaDataElement("LastName", "Last Name", EDefaultColumnState.Undefined, 0, 90),
								new DUGMetaDataElement("FirstName", "First Name", EDefaultColumnState.Undefined, 1, 90),
								new DUGMetaDataElement("MiddleName","MI", EDefaultColumnState.Undefined, 2, 25),
								new DUGMetaDataElement("PreferredName","Preferred Name", EDefaultColumnState.Undefined, 3, 93),
								new DUGMetaDataElement("Phone", "Phone", EDefaultColumnState.Undefined, 4, 80),
								new DUGMetaDataElement("ChartNumber", "Chart #", EDefaultColumnState.Undefined, 5, 80),
								new DUGMetaDataElement("GetMaskedSSN", RegionSpecificStringGetter.GetTINString(false), EDefaultColumnState.Undefined, 6, 80),
								new DUGMetaDataElement("BirthDateFormat","Birthday", EDefaultColumnState.Undefined, 7, 80),
                                new DUGMetaDataElement("Status", "Status", EDefaultColumnState.Undefined, 8, 80),
                                new DUGMetaDataElement("Provider","Prov", EDefaultColumnState.Undefined, 9, 60),
								new DUGMetaDataElement("AppointmentTime", "Ap. Time", EDefaultColumnState.Undefined, 10, 80){ESortComparer = DUGMetaDataElement.ESortCompareColumnOverride.StringAsTime},
								new DUGMetaDataElement("ApptProvider", "Ap. Prov", EDefaultColumnState.Undefined, 11, 90),
							};
			}
			return data;
		}

		#endregion


	}
	#endregion

}
