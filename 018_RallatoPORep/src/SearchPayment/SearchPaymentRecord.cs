/*
 * Reads patient payment rows from Payment_view, with the same guarantor and inclusive date-range
 * lookups as the insurance payment record, plus a family link and a default payment id. The
 * cache-id properties choose which id callers use to look up a name or status: FamilyLink when it
 * is set, otherwise GuarId. The description lookup keys on DefPaymentId.
 */
using Rallato.Persist;
using Rallato.Persist.Core;
using System;
using System.Text;

namespace Rallato.PORep.SearchPayment
{
    [TableMapping( "Payment_view" )]
	[IgnoreAutoTimestamp]
    [DefineFilter( SELBY_GUARID, "GuarId = ?", new string[] { "@GuarId" } )]
	[DefineFilter( SELBY_PROCDATERANGE,  "PaymentDate >= ? AND PaymentDate <=?", new string[] { "@ProcFromDate", "@ProcToDate" } )]
	[DefineFilter( SELBY_ENTRYDATERANGE, "CreateDate >= ? AND CreateDate <=?", new string[] { "@EntryFromDate", "@EntryToDate" })]
	public class SearchPaymentRecord : Persistent
	{
		public SearchPaymentRecord ()
		{ }

		#region Selects
			private const string SELBY_GUARID = "LoadByGuarId";
			private const string SELBY_PROCDATERANGE = "LoadByProcDateRange";
			private const string SELBY_ENTRYDATERANGE = "LoadByEntryDateRange";
		#endregion

		public SearchPaymentRecord ( int paymentId )
		{
			base.Load<SearchPaymentRecord>(paymentId);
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

		[ColumnMapping ("PatPaymentLink")]
		public int FamilyLink { get; set; }

		[ColumnMapping ("PaymentDate")]
		public DateTime Date { get; set; }

		[ColumnMapping ("Defpayid")]
		public byte DefPaymentId { get; set; }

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
        [ColumnMapping( "BankNum" )]
		public byte[] BankNumberArray
		{
			get
			{
				if (_bankNumberArray == null)
				{
					// The lazy 20-byte zero array means neither this getter nor BankNumber ever
					// sees null.
					_bankNumberArray = new byte[ 20 ];
				}
				return _bankNumberArray;
			}
			set
			{
				if (_bankNumberArray != value)
				{ Dirty = true; _bankNumberArray = value; }
			}
		}
		public string BankNumber
		{
			// Decodes every byte through the property, so zero bytes are kept as '\0' characters
			// instead of ending the text, and an unloaded record gives 20 of them. Under ASCII,
			// bytes above 127 decode as '?'.
			get { return System.Text.Encoding.ASCII.GetString ( BankNumberArray ); }
		}
		#endregion

		#region Dynamic Cached
		public int PatientNameCacheId
		{
			get 
			{
				// A zero FamilyLink counts as not set. For example, FamilyLink 0 with GuarId 42
				// gives 42, while FamilyLink 7 gives 7 whatever GuarId is.
				if (FamilyLink != 0)
				{
					return FamilyLink;
				}
				return GuarId;
			}
		}
		public byte PaymentDescriptionCacheId	{ get { return DefPaymentId;} }
		public int PatientStatusChacheId { 
			get 
			{
				if (FamilyLink != 0)
				{
					return FamilyLink;
				}
				return GuarId;
			}
		}
		#endregion

		#region Extended Queries
		public static EntityCollection<SearchPaymentRecord> LoadByGuarID ( Connection con, int GuarId )
		{
			return EntityCollection<SearchPaymentRecord>.LoadByFilter (con, SELBY_GUARID, GuarId );
		}

		// When useProcDate is true the filter uses PaymentDate, and when false it uses CreateDate;
		// both fromDate and toDate are included.
		public static EntityCollection<SearchPaymentRecord> LoadByDateRange ( Connection con, DateTime fromDate, DateTime toDate, bool useProcDate )
		{
			if (useProcDate)
			{
				return EntityCollection<SearchPaymentRecord>.LoadByFilter ( con, SELBY_PROCDATERANGE, fromDate, toDate );
			}
			else
			{
				return EntityCollection<SearchPaymentRecord>.LoadByFilter ( con, SELBY_ENTRYDATERANGE, fromDate, toDate );
			}
		}
		#endregion
	}
}
