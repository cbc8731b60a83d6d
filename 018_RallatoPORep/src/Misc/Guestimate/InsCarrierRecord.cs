using System.Collections.Generic;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.XMLEngine;

namespace Rallato.PORep.Misc.Guestimate
{
	/// <summary>
	///		An auto generated persisted "Table Record" object with the same name as the table.
	/// </summary>
	[TableMapping("InsCarrier"), DefineFilter(InsCarrierRecord.SELECT_BY_INSID, "InsId = ?", "@InsId"), DefineFilter(InsCarrierRecord.SELECT_BY_RENEW_MONTH, "RenewMon = ?", "@RenewMon"), XMLDocument("InsCarrierRecord")]
	public class InsCarrierRecord : Persistent
	{
		#region Private Fields

		private short			_insType, _renewMonth;
		private decimal			_stdDedPerson, _stdDedPersonLT, _stdDedFamily,
			_prvDedPerson, _prvDedPersonLT, _prvDedFamily,
			_othDedPerson, _othDedLT, _othDedFamily;
		private decimal			_maxCovFamily, _maxCovPerson;
		private int				_insId, _insTableId;
		private CoPayCalcOptions _insCov;
		private bool			_dBI;

		#endregion

		#region SelectByFilters

		/// <summary>
		/// This filter is defined as: "InsId = ?" with the expected parameter type "@InsId".
		/// </summary>
		public const string		SELECT_BY_INSID = "SelectByInsId";
		/// <summary>
		/// This filter is defined as: "RenewMon = ?" with the expected parameter type "@RenewMon".
		/// </summary>
		public const string		SELECT_BY_RENEW_MONTH = "SelectByRenewMonth";

		/// <summary>
		/// This constant has no DefineFilter on the class, so LoadByFilter cannot use it.
		/// LoadByInsuranceIdList builds its own IN clause instead.
		/// </summary>
		public const string SELECT_BY_INS_IDS = "SelectByCarrierIds";

		#endregion

		#region Constructors

		/// <summary>
		///		Regular Constructor that creates a blank InsCarrier record. 
		/// </summary>
		public InsCarrierRecord()
			: base()
		{
		}

		/// <summary>
		///		Alternate Constructor that creates an InsCarrier record based on the prameterized Carrier ID.
		/// </summary>
		/// <param name="carrierId">Carrier ID</param>
		public InsCarrierRecord(int carrierId)
			: this(carrierId, null)
		{
		}

		/// <summary>
		///		Alternate Constructor that creates an InsCarrier record based on the prameterized Carrier ID.
		/// </summary>
		/// <param name="carrierId">Carrier ID</param>
		/// <param name="con">An Open Database Connection</param>
		public InsCarrierRecord(int carrierId, Connection con)
			: base()
		{
			// Loads the row whose key equals carrierId into this instance. The one-argument
			// constructor passes a null connection here.
			this.Load<InsCarrierRecord>(carrierId, con);
		}

		#endregion

		#region Table Mapped Properties

		/// <summary>
		///		Gets or sets the CarrierId property which maps to the "InsId" column.
		/// </summary>
		[ColumnMapping("InsId"), AutoNumber, XMLSingleNode("InsId")]
		public int				CarrierId
		{
			get
			{
				return _insId;
			}

			set
			{
				// Setting the same value leaves both flags untouched, so reassigning an unchanged
				// value never marks the record for saving.
				if (_insId != value)
				{
					// CarrierId is the AutoNumber key column, so the key-changed flag is raised
					// along with Dirty. Other setters raise only Dirty.
					KeyValueChanged = true;
					Dirty = true;
					_insId = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the RenewMonth property which maps to the "RenewMon" column.
		/// The original value is zero based and can be "normalized" to 
		/// match calendar months by using the RenewMonthNormalized property.
		/// </summary>
		[ColumnMapping("RenewMon"), XMLSingleNode("RenewMonth")]
		public short			RenewMonth
		{
			get
			{
				return _renewMonth;
			}

			set
			{
				if (_renewMonth != value)
				{
					Dirty = true;
					_renewMonth = value;
				}
			}
		}

		/// <summary>
		/// Not mapped to a column. Maps the zero-based stored month onto calendar months only for
		/// zero: a stored 0 reads as 1, and any other stored value is returned as is. A stored 1
		/// and a stored 0 therefore both read as 1.
		/// </summary>
		public short			RenewMonthNormalized
		{
			get
			{
				// Zero is the only value adjusted. No offset is added to values above zero.
				if (RenewMonth == 0)
					return 1;
				else
					return RenewMonth;
			}
		}
		
		/// <summary>
		///		Gets or sets the MaxCovPerson property which maps to the "MaxCovPerson" column.
		/// </summary>
		[ColumnMapping("MaxCovPerson"), XMLSingleNode("MaxCovPerson")]
		public decimal			MaxCovPerson
		{
			get
			{
				return _maxCovPerson;
			}

			set
			{
				if (_maxCovPerson != value)
				{
					Dirty = true;
					_maxCovPerson = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the MaxCovFamily property which maps to the "MaxCovFam" column.
		/// </summary>
		[ColumnMapping("MaxCovFam"), XMLSingleNode("MaxCovFamily")]
		public decimal			MaxCovFamily
		{
			get
			{
				return _maxCovFamily;
			}

			set
			{
				if (_maxCovFamily != value)
				{
					Dirty = true;
					_maxCovFamily = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the InsTableId property which maps to the "InsTableId" column.
		/// </summary>
		[ColumnMapping("InsTableId"), XMLSingleNode("InsTableId")]
		public int				InsTableId
		{
			get
			{
				return _insTableId;
			}

			set
			{
				if (_insTableId != value)
				{
					Dirty = true;
					_insTableId = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the CoPayOption property which maps to the "InsCov" column.
		/// </summary>
		[ColumnMapping("InsCov"), XMLSingleNode("InsCov")]
		public CoPayCalcOptions	CoPayOption
		{
			get
			{
				return _insCov;
			}

			set
			{
				if (_insCov != value)
				{
					Dirty = true;
					_insCov = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the InsType property which maps to the "InsType" column.
		/// </summary>
		[ColumnMapping("InsType"), XMLSingleNode("InsType")]
		public short			InsType
		{
			get
			{
				return _insType;
			}

			set
			{
				if (_insType != value)
				{
					Dirty = true;
					_insType = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the StdDedPerson property which maps to the "StdDedPerPerson" column.
		/// </summary>
		[ColumnMapping("StdDedPerPerson"), XMLSingleNode("StdDedPerson")]
		public decimal			StdDedPerson
		{
			get
			{
				return _stdDedPerson;
			}

			set
			{
				if (_stdDedPerson != value)
				{
					Dirty = true;
					_stdDedPerson = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the PrvDedPerson property which maps to the "PrvDedPerPerson" column.
		/// </summary>
		[ColumnMapping("PrvDedPerPerson"), XMLSingleNode("PrvDedPerson")]
		public decimal			PrvDedPerson
		{
			get
			{
				return _prvDedPerson;
			}

			set
			{
				if (_prvDedPerson != value)
				{
					Dirty = true;
					_prvDedPerson = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the OthDedPerson property which maps to the "OtherDedPerPerson" column.
		/// </summary>
		[ColumnMapping("OtherDedPerPerson"), XMLSingleNode("OthDedPerson")]
		public decimal			OthDedPerson
		{
			get
			{
				return _othDedPerson;
			}

			set
			{
				if (_othDedPerson != value)
				{
					Dirty = true;
					_othDedPerson = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the StdDedPersonLT property which maps to the "StdDedPerPersonLT" column.
		/// </summary>
		[ColumnMapping("StdDedPerPersonLT"), XMLSingleNode("StdDedPersonLT")]
		public decimal			StdDedPersonLT
		{
			get
			{
				return _stdDedPersonLT;
			}

			set
			{
				if (_stdDedPersonLT != value)
				{
					Dirty = true;
					_stdDedPersonLT = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the PrvDedPersonLT property which maps to the "PrvDedPerPersonLT" column.
		/// </summary>
		[ColumnMapping("PrvDedPerPersonLT"), XMLSingleNode("PrvDedPersonLT")]
		public decimal			PrvDedPersonLT
		{
			get
			{
				return _prvDedPersonLT;
			}

			set
			{
				if (_prvDedPersonLT != value)
				{
					Dirty = true;
					_prvDedPersonLT = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the OthDedLT property which maps to the "OtherDedPerPersonLT" column.
		/// </summary>
		[ColumnMapping("OtherDedPerPersonLT"), XMLSingleNode("OthDedLT")]
		public decimal			OthDedLT
		{
			get
			{
				return _othDedLT;
			}

			set
			{
				if (_othDedLT != value)
				{
					Dirty = true;
					_othDedLT = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the StdDedFamily property which maps to the "StdDedPerFam" column.
		/// </summary>
		[ColumnMapping("StdDedPerFam"), XMLSingleNode("StdDedFamily")]
		public decimal			StdDedFamily
		{
			get
			{
				return _stdDedFamily;
			}

			set
			{
				if (_stdDedFamily != value)
				{
					Dirty = true;
					_stdDedFamily = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the PrvDedFamily property which maps to the "PrvDedPerFam" column.
		/// </summary>
		[ColumnMapping("PrvDedPerFam"), XMLSingleNode("PrvDedFamily")]
		public decimal			PrvDedFamily
		{
			get
			{
				return _prvDedFamily;
			}

			set
			{
				if (_prvDedFamily != value)
				{
					Dirty = true;
					_prvDedFamily = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the OthDedFamily property which maps to the "OtherDedPerFam" column.
		/// </summary>
		[ColumnMapping("OtherDedPerFam"), XMLSingleNode("OthDedFamily")]
		public decimal			OthDedFamily
		{
			get
			{
				return _othDedFamily;
			}

			set
			{
				if (_othDedFamily != value)
				{
					Dirty = true;
					_othDedFamily = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the DBI property which maps to the 
		/// "DoNotBillInsFlag" column.
		/// </summary>
		[ColumnMapping("DoNotBillInsFlag"), XMLSingleNode("DBI")]
		public bool				DBI
		{
			get
			{
				return _dBI;
			}

			set
			{
				if (_dBI != value)
				{
					Dirty = true;
					_dBI = value;
				}
			}
		}
		
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the individual deductible for a specific deductible type.
		/// Note that this method delegates to the XXXDedPerson member for each type
		/// and has been put in place to avoid a large switch in order to simplify
		/// the caller on deductible processing.
		/// </summary>
		/// <param name="dedType"></param>
		/// <returns></returns>
		public decimal			GetIndividualDeductible(EDeductibleType dedType)
		{
			// The switch has no default, so an EDeductibleType value other than Standard,
			// Preventive or Other yields zero rather than an error.
			decimal	ret = decimal.Zero;

			switch (dedType)
			{
				case EDeductibleType.Standard :
					ret = StdDedPerson;
					break;
				case EDeductibleType.Preventive :
					ret = PrvDedPerson;
					break;
				case EDeductibleType.Other :
					ret = OthDedPerson;
					break;
			}

			return ret;
		}

		/// <summary>
		/// Returns the family deductible for a specific deductible type.
		/// Note that this method delegates to the XXXDedFamily member for each type
		/// and has been put in place to avoid a large switch in order to simplify
		/// the caller on deductible processing.
		/// </summary>
		/// <param name="dedType"></param>
		/// <returns></returns>
		public decimal			GetFamilyDeductible(EDeductibleType dedType)
		{
			// Same rule as the individual deductible: an unlisted deductible type returns zero.
			decimal	ret = decimal.Zero;

			switch (dedType)
			{
				case EDeductibleType.Standard :
					ret = StdDedFamily;
					break;
				case EDeductibleType.Preventive :
					ret = PrvDedFamily;
					break;
				case EDeductibleType.Other :
					ret = OthDedFamily;
					break;
			}

			return ret;
		}

		/// <summary>
		/// Returns the lifetime deductible for a specific deductible type.
		/// Note that this method delegates to the lifetime deductible member for each type
		/// and has been put in place to avoid a large switch in order to simplify
		/// the caller on deductible processing.
		/// </summary>
		/// <param name="dedType"></param>
		/// <returns></returns>
		public decimal			GetLifetimeDeductible(EDeductibleType dedType)
		{
			// An unlisted deductible type returns zero. The Other lifetime amount comes from
			// OthDedLT, which maps to OtherDedPerPersonLT.
			decimal	ret = decimal.Zero;

			switch (dedType)
			{
				case EDeductibleType.Standard :
					ret = StdDedPersonLT;
					break;
				case EDeductibleType.Preventive :
					ret = PrvDedPersonLT;
					break;
				case EDeductibleType.Other :
					ret = OthDedLT;
					break;
			}

			return ret;
		}
		#endregion

		#region Public Properties

		/// <summary>
		///		Gets a boolean value designating whether or not this object is valid.
		/// </summary>
		public bool				IsValid
		{
			// Only a loaded or saved record has a nonzero AutoNumber key, so a blank record or a
			// failed load reads as not valid.
			get { return CarrierId != 0; }
		}

		#endregion
		
		#region Methods for Loading by Filter

		/// <summary>
		///		Returns an EntityCollection of InsCarrier records by the following filter:
		/// InsId = ?.
		/// </summary>
		/// <param name="insId">An int intended for the InsId.</param>
		/// <returns>An EntityCollection of InsCarrier records.</returns>
		public static EntityCollection<InsCarrierRecord> LoadInsByInsId(int insId)
		{
			return EntityCollection<InsCarrierRecord>.LoadByFilter(SELECT_BY_INSID, insId);
		}

		/// <summary>
		/// Builds ad hoc SQL instead of a defined filter. With a null connection a new one is taken
		/// from Manager.
		/// </summary>
		public static List<InsCarrierRecord> LoadByInsuranceIdList(List<int> idList, IGenerationConnection con)
		{
			bool ownsConnection = con == null;
			if (con == null)
				con = Manager.GetNewConnection();

			try
			{
				// For the ids 4, 9 and 12 this gives "4,9,12", and the clause becomes "WHERE InsId IN
				// (4,9,12)". An empty list gives "IN ()", which SQL rejects. A null list throws before
				// any query is sent.
				var filterValue = string.Join(",", idList);
				var sqlString = con.GenerateBaseSelectStatementStringForAdhocQuery<InsCarrierRecord>();
				// Appended straight after the generated base select, so that statement must not
				// already end in a WHERE clause.
				sqlString += " WHERE InsId IN (" + filterValue + ")";

				return con.ExecuteSQLQuerySelect<InsCarrierRecord>(sqlString);
			}
			finally
			{
				if (ownsConnection)
					con.Dispose();
			}
		}
		/// <summary>
		///		Returns an EntityCollection of InsCarrier records by the following filter:
		/// RenewMon = ?.
		/// </summary>
		/// <param name="month">An int intended for the RenewMon.</param>
		/// <param name="con">A database connection to use when querying the joined tables.</param>
		/// <returns>An EntityCollection of InsCarrier records.</returns>
		public static EntityCollection<InsCarrierRecord> LoadInsByRenewMonth(int month, Connection con)
		{
			// The month is matched against the raw zero-based RenewMon column, not the normalized
			// value.
			return EntityCollection<InsCarrierRecord>.LoadByFilter(con, SELECT_BY_RENEW_MONTH, month);
		}
		#endregion
	}
}
