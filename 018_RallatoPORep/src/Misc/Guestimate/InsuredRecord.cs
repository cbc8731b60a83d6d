using System;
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
	[TableMapping("Insured"), DefineFilter(InsuredRecord.SELECT_BY_CARRIER_ID, "InsPlanId = ?", "@InsPlanId"), XMLDocument("InsuredRecord")]
	public class InsuredRecord : Persistent
	{
		#region Private Fields

		private short			_ins, _ptrCount;
		private byte			_sigOnFile;
		private string			_idNum, _idNum2;
		private int				_insuredId, _insPlanId, _insPartyId;
		private decimal			_familyBenefits;
		private decimal			_famStdDeductMet, _famPrvDeductMet, _famOthDeductMet;
		private decimal			_famBenefitsLastYr;
		private decimal			_famStdDeductLastYr, _famPrvDeductLastYr, _famOthDeductLastYr;
		private DateTime		_benefitBeginDate;
		#endregion

		#region SelectByFilters

		/// <summary>
		/// This filter is defined as: "InsPlanId = ?" with the expected parameter type "@InsPlanId".
		/// </summary>
		public const string		SELECT_BY_CARRIER_ID = "SelectByCarrierId";
        
		#endregion

		#region Constructors

		/// <summary>
		///		Regular Constructor that creates a blank InsuredList record. 
		/// </summary>
		public InsuredRecord()
			: base()
		{
		}

		/// <summary>
		///		Alternate Constructor that creates an InsuredList record based on the prameterized Insured ID.
		/// </summary>
		/// <param name="insuredId">Insured ID</param>
		public InsuredRecord(int insuredId)
			: this(insuredId, null)
		{
		}

		/// <summary>
		///		Alternate Constructor that creates an InsuredList record based on the prameterized Insured ID.
		/// </summary>
		/// <param name="insuredId">Insured ID</param>
		/// <param name="con">An Open Database Connection</param>
		public InsuredRecord(int insuredId, IConnection con)
			: base()
		{
			// Loads by the AutoNumber key insuredid. The one-argument constructor passes a null
			// connection.
			Load<InsuredRecord>(insuredId, con);
		}

		#endregion

		#region Table Mapped Properties

		/// <summary>
		///		Gets or sets the InsuredId property which maps to the "insuredid" column.
		/// </summary>
		[ColumnMapping("insuredid"), AutoNumber, XMLSingleNode("InsuredId")]
		public int				InsuredId
		{
			get
			{
				return _insuredId;
			}

			set
			{
				if (_insuredId != value)
				{
					// InsuredId is the AutoNumber key, so the key-changed flag is raised as well
					// as Dirty.
					KeyValueChanged = true;
					Dirty = true;
					_insuredId = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the CarrierId property which maps to the "insplanid" column.
		/// </summary>
		[ColumnMapping("insplanid"), XMLSingleNode("InsPlanId")]
		public int				CarrierId
		{
			get
			{
				return _insPlanId;
			}

			set
			{
				if (_insPlanId != value)
				{
					Dirty = true;
					_insPlanId = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the InsPartyId property which maps to the "inspartyid" column.
		/// </summary>
		[ColumnMapping("inspartyid"), XMLSingleNode("InsPartyId")]
		public int				InsPartyId
		{
			get
			{
				return _insPartyId;
			}

			set
			{
				if (_insPartyId != value)
				{
					Dirty = true;
					_insPartyId = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the FamilyBenefits property which maps to the "fambenefits" column.
		/// </summary>
		[ColumnMapping("fambenefits"), XMLSingleNode("FamilyBenefits")]
		public decimal			FamilyBenefits
		{
			get
			{
				return _familyBenefits;
			}

			set
			{
				if (_familyBenefits != value)
				{
					Dirty = true;
					_familyBenefits = value;
				}
			}
		}
		/// <summary>
		///		Gets or sets the SignatureOnFile property which maps to the "sigonfile" column.
		/// </summary>
		[ColumnMapping("sigonfile"), XMLSingleNode("sigonfile")]
		public byte				SignatureOnFile
		{
			get
			{
				return _sigOnFile;
			}

			set
			{
				if (_sigOnFile != value)
				{
					Dirty = true;
					_sigOnFile = value;
				}
			}
		}
		/// <summary>
		///		Gets or sets the IdNum property which maps to the "idnum" column.
		/// </summary>
		[ColumnMapping("idnum"), XMLSingleNode("IdNum")]
		public string			IdNum
		{
			get
			{
				return _idNum;
			}

			set
			{
				if (_idNum != value)
				{
					Dirty = true;
					_idNum = value;
				}
			}
		}
		/// <summary>
		///		Gets or sets the PtrCount property which maps to the "ptrcount" column.
		/// </summary>
		[ColumnMapping("ptrcount"), XMLSingleNode("PtrCount")]
		public short			PtrCount
		{
			get
			{
				return _ptrCount;
			}

			set
			{
				if (_ptrCount != value)
				{
					Dirty = true;
					_ptrCount = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the IdNum2 property which maps to the "idnum2" column.
		/// </summary>
		[ColumnMapping("idnum2"), XMLSingleNode("IdNum2")]
		public string			IdNum2
		{
			get
			{
				return _idNum2;
			}

			set
			{
				if (_idNum2 != value)
				{
					Dirty = true;
					_idNum2 = value;
				}
			}
		}
		/// <summary>
		///		Gets or sets the Ins property which maps to the "ins" column.
		/// </summary>
		[ColumnMapping("ins"), XMLSingleNode("Ins")]
		public short			Ins
		{
			get
			{
				return _ins;
			}

			set
			{
				if (_ins != value)
				{
					Dirty = true;
					_ins = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the FamStdDeductMet property which maps to the "famstddedmet" column.
		/// </summary>
		[ColumnMapping("famstddedmet"), XMLSingleNode("FamStdDeductMet")]
		public decimal			FamStdDeductMet
		{
			get
			{
				return _famStdDeductMet;
			}

			set
			{
				if (_famStdDeductMet != value)
				{
					Dirty = true;
					_famStdDeductMet = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the FamPrvDeductMet property which maps to the "famprvdedmet" column.
		/// </summary>
		[ColumnMapping("famprvdedmet"), XMLSingleNode("FamPrvDeductMet")]
		public decimal			FamPrvDeductMet
		{
			get
			{
				return _famPrvDeductMet;
			}

			set
			{
				if (_famPrvDeductMet != value)
				{
					Dirty = true;
					_famPrvDeductMet = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the FamOthDeductMet property which maps to the "famotherdedmet" column.
		/// </summary>
		[ColumnMapping("famotherdedmet"), XMLSingleNode("FamOthDeductMet")]
		public decimal			FamOthDeductMet
		{
			get
			{
				return _famOthDeductMet;
			}

			set
			{
				if (_famOthDeductMet != value)
				{
					Dirty = true;
					_famOthDeductMet = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the FamBenefitsLastYr property which maps to the 
		/// "famBenefitsLastYr" column.
		/// </summary>
		[ColumnMapping("FamBenefitsLastYr"), XMLSingleNode("FamBenefitsLastYr")]
		public decimal			FamBenefitsLastYr
		{
			get
			{
				return _famBenefitsLastYr;
			}

			set
			{
				if (_famBenefitsLastYr != value)
				{
					Dirty = true;
					_famBenefitsLastYr = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the FamStdDeductLastYr property which maps to the "famstddedlastyr" column.
		/// </summary>
		[ColumnMapping("famstddedlastyr"), XMLSingleNode("FamStdDeductLastYr")]
		public decimal			FamStdDeductLastYr
		{
			get
			{
				return _famStdDeductLastYr;
			}

			set
			{
				if (_famStdDeductLastYr != value)
				{
					Dirty = true;
					_famStdDeductLastYr = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the FamPrvDeductLastYr property which maps to the "famprvdedlastyr" column.
		/// </summary>
		[ColumnMapping("famprvdedlastyr"), XMLSingleNode("FamPrvDeductLastYr")]
		public decimal			FamPrvDeductLastYr
		{
			get
			{
				return _famPrvDeductLastYr;
			}

			set
			{
				if (_famPrvDeductLastYr != value)
				{
					Dirty = true;
					_famPrvDeductLastYr = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the FamOthDeductLastYr property which maps to the "famotherdedlastyr" column.
		/// </summary>
		[ColumnMapping("famotherdedlastyr"), XMLSingleNode("FamOthDeductLastYr")]
		public decimal			FamOthDeductLastYr
		{
			get
			{
				return _famOthDeductLastYr;
			}

			set
			{
				if (_famOthDeductLastYr != value)
				{
					Dirty = true;
					_famOthDeductLastYr = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the "BenefitBeginDate" column.
		/// </summary>
		[ColumnMapping("BenefitBeginDate")]
		public DateTime BenefitBeginDate
		{
			get
			{
				return _benefitBeginDate;
			}

			set
			{
				if (_benefitBeginDate != value)
				{
					Dirty = true;
					_benefitBeginDate = value;
				}
			}
		}
		#endregion

		#region Methods for Loading by Filter

		/// <summary>
		/// Picks one of six family deductible-met columns by type and year. An unlisted deductible
		/// type returns zero.
		/// </summary>
		public decimal GetDeductibleMet(EDeductibleType dedType, EInsYearFlag yearFlag)
		{
			switch (dedType)
			{
				case EDeductibleType.Standard :
					return GetStandardDeductibleMet(yearFlag);
				case EDeductibleType.Preventive :
					return GetPreventiveDeductibleMet(yearFlag);
				case EDeductibleType.Other :
					return GetOtherDeductibleMet(yearFlag);
			}

			return Decimal.Zero;
		}

		private decimal GetStandardDeductibleMet(EInsYearFlag yearFlag)
		{
			// A year flag other than PriorYear or CurrentYear returns zero. The same rule holds
			// for the Preventive and Other lookups below.
			if (yearFlag == EInsYearFlag.PreviousYear)
				return FamStdDeductLastYr;
			else if (yearFlag == EInsYearFlag.CurrentYear)
				return FamStdDeductMet;

			return Decimal.Zero;
		}

		private decimal GetPreventiveDeductibleMet(EInsYearFlag yearFlag)
		{
			if (yearFlag == EInsYearFlag.PreviousYear)
				return FamPrvDeductLastYr;
			else if (yearFlag == EInsYearFlag.CurrentYear)
				return FamPrvDeductMet;

			return Decimal.Zero;
		}

		private decimal GetOtherDeductibleMet(EInsYearFlag yearFlag)
		{
			if (yearFlag == EInsYearFlag.PreviousYear)
				return FamOthDeductLastYr;
			else if (yearFlag == EInsYearFlag.CurrentYear)
				return FamOthDeductMet;

			return Decimal.Zero;
		}

		/// <summary>
		/// This property is set to true in the event that benefits or deductibles
		/// were used for the current or last insurance year.  This matters for insurances
		/// that require the deductible to be met for benefits to be available OR
		/// in the event that the benefits have run out.
		/// </summary>
		public bool UsedBenifitsOrDeductions
		{
			get 
			{ 
				// Returns false only when all eight benefit and deductible amounts, for both the
				// current and the last year, are exactly zero. A negative amount left behind by an
				// adjustment still counts as used.
				if ((this.FamilyBenefits == decimal.Zero) && 
					(this.FamBenefitsLastYr == decimal.Zero) &&
					(this.FamStdDeductMet == decimal.Zero) && 
					(this.FamPrvDeductMet == decimal.Zero) && 
					(this.FamOthDeductMet == decimal.Zero) && 
					(this.FamStdDeductLastYr == decimal.Zero) && 
					(this.FamPrvDeductLastYr == decimal.Zero) && 
					(this.FamOthDeductLastYr == decimal.Zero))
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Rolls the current year into the last-year columns. Any earlier last-year values are
		/// overwritten, not added. For example, benefits of 300 and last year's 120 become current
		/// 0 and last year 300.
		/// </summary>
		public void PurgeBenefits()
		{
			// Each current value is copied before it is cleared. Reversing these pairs would store
			// zeros into the last-year columns.
			this.FamBenefitsLastYr	= this.FamilyBenefits;
			this.FamilyBenefits		= decimal.Zero;
			this.FamStdDeductLastYr = this.FamStdDeductMet;
			this.FamPrvDeductLastYr = this.FamPrvDeductMet;
			this.FamOthDeductLastYr = this.FamOthDeductMet;
			this.FamStdDeductMet	= decimal.Zero;
			this.FamPrvDeductMet	= decimal.Zero;
			this.FamOthDeductMet	= decimal.Zero;
		}
		/// <summary>
		/// Applies the totalRecived amount to the familyBenefit column for this
		/// instance according to the applyToCurrent flag.
		/// </summary>
		/// <param name="applyToCurrent">The flag designating whether to 
		/// adjust the FamilyBenefits or FamBenefitLastYr column's value.</param>
		/// <param name="totalReceived">The decimal amount to use when 
		/// incrementing/decrementing the column's value
		/// opertation.</param>
		public void AdjustFamilyBenefits(bool applyToCurrent, decimal totalReceived)
		{
			// if we are using the 'current' years column for benefits (InsYear = 0)
			// then we start off from the family benefits, else we use the family benefits
			// from last year to start our calculations with (InsYear > 0)
			if (applyToCurrent)
			{
				// Moves the amount from last year into the current year, so the sum of the two
				// benefit columns stays the same. For example, a current 100 and last 50 with 20
				// received become 120 and 30. Last year can go negative.
				FamilyBenefits += totalReceived;
				FamBenefitsLastYr -= totalReceived;
			}
			else
			{
				// Only last year is raised here, and nothing is taken from the current year.
				FamBenefitsLastYr += totalReceived;
			}
		}

		/// <summary>
		/// Applies the decuction amounts to the appropriate Family Deduction member (last year vs. this year).
		/// </summary>
		/// <param name="applyToCurrent"></param>
		/// <param name="stdAmount"></param>
		/// <param name="prvAmount"></param>
		/// <param name="otherAmount"></param>
		public void AdjustFamilyDeductions(bool applyToCurrent, decimal stdAmount, decimal prvAmount, decimal otherAmount)
		{
			// if we are using the 'current' years column for deductions (InsYear = 0)
			// then we start off from the family deducts, else we use the family deductions
			// from last year to start our calculations with (InsYear > 0)
			if (applyToCurrent)
			{
				// As with benefits, each amount moves from its last-year column into its current
				// column. Each type keeps the sum of its two columns unchanged.
				FamStdDeductMet += stdAmount;
				FamPrvDeductMet += prvAmount;
				FamOthDeductMet += otherAmount;
				FamStdDeductLastYr -= stdAmount;
				FamPrvDeductLastYr -= prvAmount;
				FamOthDeductLastYr -= otherAmount;
			}
			else
			{
				FamStdDeductLastYr += stdAmount;
				FamPrvDeductLastYr += prvAmount;
				FamOthDeductLastYr += otherAmount;
			}
		}

		/// <summary>
		///		Returns an EntityCollection of InsuredList records by the following filter:
		/// InsPlanId = ?.
		/// </summary>
		/// <param name="carrierId">An int intended for the InsPlanId.</param>
		/// <param name="con">A database connection to use when querying the joined tables.</param>
		/// <returns>An EntityCollection of InsuredList records.</returns>
		public static EntityCollection<InsuredRecord> LoadInsByCarrierId(int carrierId, Connection con)
		{
			// The filter matches the insplanid column, which this class exposes as CarrierId.
			return EntityCollection<InsuredRecord>.LoadByFilter(con, SELECT_BY_CARRIER_ID, carrierId);
		}
		#endregion

		#region Public Static Methods

		public static bool	IsPatientFound(int insuredId, List<int> patIdList, IConnection con)
		{
			bool ret = false;

			// A zero id or an empty list returns false before any SQL is built. This also avoids
			// an empty "IN()". A null list throws here.
			if (insuredId == 0 || patIdList.Count < 1)
				return false;

			// The table name is schema-qualified as admin.Insured in this raw query.
			var sqlString = "SELECT count(*) FROM admin.Insured";
			sqlString += " WHERE insuredId = " + insuredId + " AND insPartyId " + CreateInString(patIdList);

			// The scalar result is cast to Int32. A count of more than zero means at least one
			// listed party is on this insured record.
			if ((Int32)(con.ExecuteSQLScalarQuery(sqlString)) > 0)
				ret = true;

			return ret;
		}

		public static string	CreateInString(List<int> patIds)
		{
			// For the ids 7 and 8 this returns " IN(7, 8)", with a leading space so it can follow
			// a column name directly. An empty list yields " IN()".
			return " IN(" + string.Join(", ", patIds) + ")";
		}

		#endregion
	}
}
