using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.XMLEngine;

namespace Rallato.PORep.Misc.Guestimate
{
	/// <summary>
	///		An auto generated persisted "Table Record" object with the same name as the table.
	/// </summary>
	[TableMapping("InsTab2"), DefineFilter(InsTab2Record.SELBY_INSTAB2ID, "InsTabId = ?", "@InsTabId"), XMLDocument("InsTab2Record")]
	public class InsTab2Record : Persistent, IComparable<InsTab2Record>
	{
		#region Private Fields

		/// <summary>
		/// Percent and age values are stored as bytes, so each is limited to the range 0 to 255.
		/// </summary>
		private byte _preAuthReq;
		private byte _percentPay;
		private decimal _coPayment;
		private int	_insTabId;
		private string _begProc, _endProc, _name;
		private byte _cutOffAge;
		private byte _deductibleType;
		#endregion

		#region SelectByFilters

		/// <summary>
		/// This filter is defined as: "InsTabId = ?" with the expected parameter type "@InsTabId".
		/// </summary>
		public const string		SELBY_INSTAB2ID = "SelectByInsTab2Id";

		#endregion

		#region Constructors

		/// <summary>
		///		Regular Constructor that creates a blank InsTab2 record. 
		/// </summary>
		public InsTab2Record()
			: base()
		{
		}

		/// <summary>
		///		Alternate Constructor that creates an InsTab2 record based on 
		/// the prameterized insTabId and begProc.
		/// </summary>
		/// <param name="insTabId">Insurance Table ID</param>
		/// <param name="begProc">Beginning procedure</param>
		public InsTab2Record(int insTabId, string begProc)
		{
			// The key is composite: InsTabId and BegProc, passed in that order to match the two
			// KeyColumn properties. No explicit connection is given.
			this.Load<InsTab2Record>(new object[] { insTabId, begProc });
		}

		#endregion

		#region Table Mapped Properties

		/// <summary>
		///		Gets or sets the InsTabId property which maps to the "instabid" column.
		/// </summary>
		[ColumnMapping("instabid"), XMLSingleNode("InsTabId"),  KeyColumn]
		public int				InsTabId
		{
			get
			{
				return _insTabId;
			}

			set
			{
				if (_insTabId != value)
				{
					// Changing InsTabId raises the key-changed flag. BegProc is also a KeyColumn,
					// but its setter raises only Dirty.
					KeyValueChanged = true;
					Dirty = true;
					_insTabId = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the BegProc property which maps to the "begproc" column.
		/// </summary>
		[ColumnMapping("begproc"), XMLSingleNode("BegProc"), KeyColumn]
		public string			BegProc
		{
			get
			{
				return _begProc;
			}

			set
			{
				// Strings are compared by value. A change from null to an empty string counts as a
				// change and marks the record dirty.
				if (_begProc != value)
				{
					Dirty = true;
					_begProc = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the EndProc property which maps to the "endproc" column.
		/// </summary>
		[ColumnMapping("endproc"), XMLSingleNode("EndProc")]
		public string			EndProc
		{
			get
			{
				return _endProc;
			}

			set
			{
				if (_endProc != value)
				{
					Dirty = true;
					_endProc = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the CoPayment property which maps to the "copayment" column.
		/// </summary>
		[ColumnMapping("copayment"), XMLSingleNode("CoPayment")]
		public decimal			CoPayment
		{
			get
			{
				return _coPayment;
			}

			set
			{
				if (_coPayment != value)
				{
					Dirty = true;
					_coPayment = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the PercentPay property which maps to the "percentpay" column.
		/// </summary>
		[ColumnMapping("percentpay"), XMLSingleNode("PercentPay")]
		public byte				PercentPay
		{
			get
			{
				return _percentPay;
			}

			set
			{
				if (_percentPay != value)
				{
					Dirty = true;
					_percentPay = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the PreAuthReq property which maps to the "preauthreq" column.
		/// </summary>
		[ColumnMapping("preauthreq"), XMLSingleNode("PreAuthReq")]
		public byte				PreAuthReq
		{
			get
			{
				return _preAuthReq;
			}

			set
			{
				if (_preAuthReq != value)
				{
					Dirty = true;
					_preAuthReq = value;
				}
			}
		}
		
		/// <summary>
		///		Gets or sets the Name property which maps to the "Name" column.
		/// </summary>
		[ColumnMapping("Name"), XMLSingleNode("Name")]
		public string			Name
		{
			get
			{
				return _name;
			}

			set
			{
				if (_name != value)
				{
					Dirty = true;
					_name = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the CutOffAge property which maps to the "cutoffage" column.
		/// </summary>
		[ColumnMapping("cutoffage"), XMLSingleNode("CutOffAge")]
		public byte				CutOffAge
		{
			get
			{
				return _cutOffAge;
			}

			set
			{
				if (_cutOffAge != value)
				{
					Dirty = true;
					_cutOffAge = value;
				}
			}
		}

		/// <summary>
		///		Gets or sets the Deductible Type property which maps to the "dedtype" column.
		/// </summary>
		[ColumnMapping("dedtype"), XMLSingleNode("DeductibleType")]
		public byte DeductibleType
		{
			get
			{
				return _deductibleType;
			}

			set
			{
				if (_deductibleType != value)
				{
					Dirty = true;
					_deductibleType = value;
				}
			}
		}

		#endregion

		#region Methods for Loading by Filter

        /// <summary>
        /// The connection must be non-null here. Unlike the carrier loader, no fallback connection
        /// is created.
        /// </summary>
        public static EntityCollection<InsTab2Record> LoadAll(IConnection con)
        {
            // Loads every row of InsTab2 without a filter.
            return EntityCollection<InsTab2Record>.PopulatedCollection(con.GetEntities<InsTab2Record>());
        }

		/// <summary>
		///		Returns an EntityCollection of InsTab2 records by the following filter:
		/// InsTabId = ?.
		/// </summary>
		/// <param name="insTabId">An int intended for the InsTabId.</param>
		/// <param name="con">A database connection to use when querying the joined tables.</param>
		/// <returns>An EntityCollection of InsTab2 records.</returns>
		public static EntityCollection<InsTab2Record> LoadInsTab2ByInsTabId(IConnection con, int insTabId)
		{
			// Returns every range row belonging to one coverage table. Several rows share the same
			// InsTabId and differ by BegProc.
			return EntityCollection<InsTab2Record>.LoadByFilter(con, SELBY_INSTAB2ID, insTabId);
		}
		#endregion

		#region Sorting Implementation
		/// <summary>
		/// Method to faciltate the sorting of the InsTab2 table entries.
		/// Sorting will be accomplished by defining comparitors in the
		/// C# "CompareTo" method of InsTab2Record object
		/// </summary>
		/// <param name="other">InsTab2Record to use in the compare operation</param>
		/// <returns></returns>
		int IComparable<InsTab2Record>.CompareTo(InsTab2Record other)
		{
			// Orders rows by InsTabId only. Rows in the same table compare equal whatever their
			// BegProc, so sorting does not order procedure ranges within a table. The method is an
			// explicit interface implementation, so it is reached only through IComparable.
			int result = 0;
	
			// Throws a NullReferenceException when other is null.
			if (this.InsTabId > other.InsTabId)
				result = 1;
			else if (this.InsTabId < other.InsTabId)
				result = -1;

			return result;
		}
		#endregion

	}
}
