/*
 * Reads insurance payment rows from InsPayment_view, one per PaymentId, with lookups by guarantor
 * and by inclusive date ranges on either PaymentDate or CreateDate. Most columns are
 * auto-properties with no Dirty tracking; only the BankNum byte array marks Dirty when it is
 * replaced. BankNumber turns that array into text, and the cache-id properties give callers
 * ClaimId or PatId as keys for related display values.
 */
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Persist;
using Rallato.Persist.Core;
using System;
using System.Text;

namespace Rallato.PORep.SearchPayment
{
    [TableMapping( "InsPayment_view" )]
	[IgnoreAutoTimestamp]
	[DefineFilter( SELBY_GUARID, "GuarId = ?", new string[] { "@GuarId" } )]
	[DefineFilter( SELBY_PROCDATERANGE,  "PaymentDate >= ? AND PaymentDate <=?", new string[] { "@ProcFromDate", "@ProcToDate" } )]
	[DefineFilter( SELBY_ENTRYDATERANGE, "CreateDate >= ? AND CreateDate <=?", new string[] { "@EntryFromDate", "@EntryToDate" })]
	public class InsPaymentRecord : Persistent
	{
		public InsPaymentRecord ()
		{ }

		#region Selects
			private const string SELBY_GUARID = "LoadByGuarId";
			private const string SELBY_PROCDATERANGE = "LoadByProcDateRange";
			private const string SELBY_ENTRYDATERANGE = "LoadByEntryDateRange";
		#endregion

		public InsPaymentRecord ( int paymentId )
		{
			base.Load<InsPaymentRecord>(paymentId);
		}

		#region Mapped Columns
		#region Keys
		[ColumnMapping ("PatId")]
		public int PatId { get; set; }

		[ColumnMapping ("PaymentId")]
		[AutoNumber]
		public int PaymentId { get; set; }


		[ColumnMapping("GuarId")]
		public int GuarId { get; set; }

		#endregion

		[ColumnMapping("InsPayType")]
		public EPaymentType InsPayType { get; set; }

		[ColumnMapping("PaymentDate")]
		public DateTime Date { get; set; }

		[ColumnMapping("EasyPayTransId")]
		public int EasyPayTransId { get; set; }

		[ColumnMapping("ClaimId")]
		public int ClaimId { get; set; }

		[ColumnMapping("ProvId")]
		public string ProviderId { get; set; }

		[ColumnMapping("History")]
		public bool History { get; set; }

		[ColumnMapping("Amt")]
		public decimal Amount { get; set; }

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate { get; set; }

		[ColumnMapping("CheckNum")]
		public string CheckNum { get; set; }


		private byte[] _bankNumberArray;
		[ColumnMapping("BankNum")]
		public byte[] BankNumberArray
		{
			get
			{
				if (_bankNumberArray == null)
				{
					// Lazily gives an unloaded record a 20-byte array of zeros, so this getter
					// never returns null.
					_bankNumberArray = new byte[20];
				}
				return _bankNumberArray;
			}
			set
			{
				// Compares references, not contents, so a new array holding identical bytes still
				// sets Dirty.
				if (_bankNumberArray != value)
				{
					Dirty = true;
					_bankNumberArray = value;
				}
			}
		}
		public string BankNumber
		{
			get
			{
				StringBuilder stbl = new StringBuilder(string.Empty);
				// Reads the field rather than the property, so a record whose array was never set
				// or read gives an empty string without allocating an array.
				if (_bankNumberArray != null)
				{
					foreach (byte x in _bankNumberArray)
					{
						// A zero byte ends the text. For bytes 0x31, 0x32, 0x00, 0x39 the result
						// is "12", and the 0x39 after the zero is ignored.
						if (x == 0)
						{
							break;
						}
						stbl.Append((char)x);
					}
				}
				return stbl.ToString();
			}
		}
		#endregion

		#region Dynamic Cached
		// The insurance flag, subscriber name and carrier lookups all key on ClaimId, while
		// patient name and status key on PatId.
		public int InsFlagCacheId { get { return ClaimId; } }
		public int PatientNameCacheId { get { return PatId; } }
		public int SubscriberNameCacheId { get { return ClaimId; } }
		public string PaymentDescription { get { return PaymentExtensionHelper.StringValue(InsPayType); } }
		public int InsuranceCarrierCacheId { get { return ClaimId; } }
		public int PatientStatusChacheId { get {return PatId;}}
		#endregion

		#region Extended Queries
		public static EntityCollection<InsPaymentRecord> LoadByGuarID ( Connection con, int GuarId )
		{
			return EntityCollection<InsPaymentRecord>.LoadByFilter (con, SELBY_GUARID, GuarId);
		}

		// Both bounds are inclusive (>= and <=). When useProcDate is true the filter uses
		// PaymentDate; otherwise it uses CreateDate.
		public static EntityCollection<InsPaymentRecord> LoadByDateRange ( Connection con, DateTime fromDate, DateTime toDate, bool useProcDate )
		{
			if (useProcDate)
			{
				return EntityCollection<InsPaymentRecord>.LoadByFilter ( con, SELBY_PROCDATERANGE, fromDate, toDate );
			}
			else
			{
				return EntityCollection<InsPaymentRecord>.LoadByFilter ( con, SELBY_ENTRYDATERANGE, fromDate, toDate );
			}
		}
		#endregion
	}
}
