/*
 * Maps rows of the erxmedicine table to eRxMedicineRecord objects and exposes part of each row
 * through IPrescriptionData. A record is either built empty or loaded at construction from an
 * Int32 or a String. After that, each setter sets Dirty only when the new value differs, and Medid
 * also sets KeyValueChanged. LoadAllMedForPat returns the rows whose PatId equals a given patient
 * id, using a connection the caller supplies. The IPrescriptionData members read the mapped values
 * and add two flags that are true for every record.
 */
using System;

// Rallato using declarations
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Rx
{
	/// <summary>
	/// The single ? in this filter is bound to the first value passed to LoadByFilter, which
	/// LoadAllMedForPat supplies as patientId.
	/// </summary>
	[TableMapping("erxmedicine")]
	[DefineFilter(SELBY_MED_PAT, "PatId = ? ", "@Patient_Id")]
	public class eRxMedicineRecord : Persistent, IPrescriptionData
	{
		private DateTime _automodifiedtimestamp;
		private Int32 _medid;
		private String _medguid;
		private DateTime _lastupload;
		private Int32 _source;
		private Int32 _patid;
		private String _provid1;
		private String _provid2;
		private DateTime _prescripdate;
		private DateTime _enddate;
		private DateTime _expiredate;
		private Int32 _status;
		private String _medname;
		private String _ndccode;
		private String _medispanparid;
		private Int32 _txmethod;
		private String _icd9code;
		private String _strength;
		private String _strengthuom;
		private String _medform;
		private String _route;
		private String _sigtext;
		private String _refills;
		private Int32 _quantity;
		private Int32 _daysofsupply;
		private String _pharmcomments;
		private bool _daw;
		private String _pharmname;

		public eRxMedicineRecord() { }
		/// <summary>
		/// These two constructors differ only in argument type: the overload the compiler picks
		/// decides whether an Int32 or a String is handed to Load.
		/// </summary>
		public eRxMedicineRecord(Int32 medid) { this.Load<eRxMedicineRecord>(medid); }
		public eRxMedicineRecord(String medguid) { this.Load<eRxMedicineRecord>(medguid); }

		#region Data Members

		/// <summary>
		/// Unlike the properties below, this one carries no ColumnMapping attribute. A change still
		/// sets Dirty.
		/// </summary>
		public DateTime Automodifiedtimestamp
		{
			get { return _automodifiedtimestamp; }
			set
			{
				if (_automodifiedtimestamp != value)
				{
					this.Dirty = true;
					_automodifiedtimestamp = value;
				}
			}
		}

		/// <summary>
		/// Medid is the AutoNumber column and the only property in this class that also sets
		/// KeyValueChanged.
		/// </summary>
		[ColumnMapping("Medid"), AutoNumber()]
		public Int32 Medid
		{
			get { return _medid; }
			set
			{
				if (_medid != value)
				{
					this.KeyValueChanged = true;
					this.Dirty = true;
					_medid = value;
				}
			}
		}

		[ColumnMapping("Medguid")]
		public String Medguid
		{
			get { return _medguid; }
			set
			{
				if (_medguid != value)
				{
					this.Dirty = true;
					_medguid = value;
				}
			}
		}

		[ColumnMapping("Lastupload")]
		public DateTime Lastupload
		{
			get { return _lastupload; }
			set
			{
				if (_lastupload != value)
				{
					this.Dirty = true;
					_lastupload = value;
				}
			}
		}

		[ColumnMapping("Source")]
		public Int32 Source
		{
			get { return _source; }
			set
			{
				if (_source != value)
				{
					this.Dirty = true;
					_source = value;
				}
			}
		}

		[ColumnMapping("Patid")]
		public Int32 Patid
		{
			get { return _patid; }
			set
			{
				if (_patid != value)
				{
					this.Dirty = true;
					_patid = value;
				}
			}
		}

		[ColumnMapping("Provid1")]
		public String Provid1
		{
			get { return _provid1; }
			set
			{
				if (_provid1 != value)
				{
					this.Dirty = true;
					_provid1 = value;
				}
			}
		}

		[ColumnMapping("Provid2")]
		public String Provid2
		{
			get { return _provid2; }
			set
			{
				if (_provid2 != value)
				{
					this.Dirty = true;
					_provid2 = value;
				}
			}
		}

		[ColumnMapping("Prescripdate")]
		public DateTime Prescripdate
		{
			get { return _prescripdate; }
			set
			{
				if (_prescripdate != value)
				{
					this.Dirty = true;
					_prescripdate = value;
				}
			}
		}

		/// <summary>
		/// Derived from the same field as Prescripdate, with no setter and no mapping.
		/// ToShortDateString follows the current culture, so a record never given a date yields the
		/// short form of DateTime.MinValue, for example 1/1/0001 under en-US.
		/// </summary>
		public String PrescripDateStr { get { return _prescripdate.ToShortDateString(); } }
		[ColumnMapping("Enddate")]
		public DateTime Enddate
		{
			get { return _enddate; }
			set
			{
				if (_enddate != value)
				{
					this.Dirty = true;
					_enddate = value;
				}
			}
		}

		[ColumnMapping("Expiredate")]
		public DateTime Expiredate
		{
			get { return _expiredate; }
			set
			{
				if (_expiredate != value)
				{
					this.Dirty = true;
					_expiredate = value;
				}
			}
		}

		[ColumnMapping("Status")]
		public Int32 Status
		{
			get { return _status; }
			set
			{
				if (_status != value)
				{
					this.Dirty = true;
					_status = value;
				}
			}
		}

		[ColumnMapping("Medname")]
		public String Medname
		{
			get { return _medname; }
			set
			{
				// The string != compares by value. Assigning an equal string leaves Dirty as it
				// was, while changing null to an empty string counts as a change and sets Dirty.
				if (_medname != value)
				{
					this.Dirty = true;
					_medname = value;
				}
			}
		}

		[ColumnMapping("Ndccode")]
		public String Ndccode
		{
			get { return _ndccode; }
			set
			{
				if (_ndccode != value)
				{
					this.Dirty = true;
					_ndccode = value;
				}
			}
		}

		[ColumnMapping("Medispanparid")]
		public String Medispanparid
		{
			get { return _medispanparid; }
			set
			{
				if (_medispanparid != value)
				{
					this.Dirty = true;
					_medispanparid = value;
				}
			}
		}

		[ColumnMapping("Txmethod")]
		public Int32 Txmethod
		{
			get { return _txmethod; }
			set
			{
				if (_txmethod != value)
				{
					this.Dirty = true;
					_txmethod = value;
				}
			}
		}

		[ColumnMapping("Icd9code")]
		public String Icd9code
		{
			get { return _icd9code; }
			set
			{
				if (_icd9code != value)
				{
					this.Dirty = true;
					_icd9code = value;
				}
			}
		}

		[ColumnMapping("Strength")]
		public String Strength
		{
			get { return _strength; }
			set
			{
				if (_strength != value)
				{
					this.Dirty = true;
					_strength = value;
				}
			}
		}

		[ColumnMapping("Strengthuom")]
		public String Strengthuom
		{
			get { return _strengthuom; }
			set
			{
				if (_strengthuom != value)
				{
					this.Dirty = true;
					_strengthuom = value;
				}
			}
		}

		[ColumnMapping("Medform")]
		public String Medform
		{
			get { return _medform; }
			set
			{
				if (_medform != value)
				{
					this.Dirty = true;
					_medform = value;
				}
			}
		}

		[ColumnMapping("Route")]
		public String Route
		{
			get { return _route; }
			set
			{
				if (_route != value)
				{
					this.Dirty = true;
					_route = value;
				}
			}
		}

		[ColumnMapping("Sigtext")]
		public String Sigtext
		{
			get { return _sigtext; }
			set
			{
				if (_sigtext != value)
				{
					this.Dirty = true;
					_sigtext = value;
				}
			}
		}

		[ColumnMapping("Refills")]
		public String Refills
		{
			get { return _refills; }
			set
			{
				if (_refills != value)
				{
					this.Dirty = true;
					_refills = value;
				}
			}
		}

		[ColumnMapping("Quantity")]
		public Int32 Quantity
		{
			get { return _quantity; }
			set
			{
				if (_quantity != value)
				{
					this.Dirty = true;
					_quantity = value;
				}
			}
		}

		[ColumnMapping("Daysofsupply")]
		public Int32 Daysofsupply
		{
			get { return _daysofsupply; }
			set
			{
				if (_daysofsupply != value)
				{
					this.Dirty = true;
					_daysofsupply = value;
				}
			}
		}

		[ColumnMapping("Pharmcomments")]
		public String Pharmcomments
		{
			get { return _pharmcomments; }
			set
			{
				if (_pharmcomments != value)
				{
					this.Dirty = true;
					_pharmcomments = value;
				}
			}
		}

		[ColumnMapping("Daw")]
		public bool Daw
		{
			get { return _daw; }
			set
			{
				if (_daw != value)
				{
					this.Dirty = true;
					_daw = value;
				}
			}
		}

		[ColumnMapping("Pharmname")]
		public String Pharmname
		{
			get { return _pharmname; }
			set
			{
				if (_pharmname != value)
				{
					this.Dirty = true;
					_pharmname = value;
				}
			}
		}

		#endregion Data Members

		#region Load Filters
		private const String SELBY_MED_PAT = "AllMedForPatient";
		/// <summary>
		/// The caller owns con: this method neither opens nor disposes it, so the connection must
		/// be open before the call and closed by the caller afterwards.
		/// </summary>
		public static EntityCollection<eRxMedicineRecord> LoadAllMedForPat(Connection con, Int32 patientId)
		{
			return EntityCollection<eRxMedicineRecord>.LoadByFilter(con, SELBY_MED_PAT, patientId);
		}
		#endregion Load Filters

		#region IPrescriptionData Members

		public string DrugName
		{
			get { return this.Medname; }
		}

		public string ProviderId
		{
			// Only Provid1 is reported as the provider; Provid2 is not exposed through the
			// interface.
			get { return this.Provid1; }
		}

		public DateTime RxDate
		{
			get { return this.Prescripdate; }
		}

		public bool EPrescribeScript
		{
			// EPrescribeScript and NotStandardRx both return true for every record, whatever its
			// data.
			get { return true; }
		}

		public bool NotStandardRx
		{
			get { return true; }
		}

		public string Description
		{
			// Reads the _medname field directly, which is the same value Medname returns, so
			// Description always equals DrugName.
			get { return this._medname; }
		}

		#endregion
	}
}
