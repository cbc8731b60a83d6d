using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.PORep.Finance;


namespace Rallato.PORep
{
	/// <summary>
	/// Off-instrument payment agreements.  Usually entered by the Business office.
	/// </summary>
	[TableMapping("PmtAgree")]
	[DefineFilter( "LoadByGuarId", "agreementtype = 1 AND guarid = ?", "@GuarId" )]

    //new payment agreements are type 1

	[DefineFilter("LoadByType", "agreementtype = ?", "@agreementtype")]
	[DefineFilter("LoadTemplates", "AgreementType <> 1", "@PmtAgreeType")]
	public class PmtAgreeRecord : Persistent
	{
		internal const string DTXUTILS = "RallatoUtils_Dll.dll";

		#region typedefs

		/// <summary>
		/// Sequential layout with Pack = 1 matches the native struct filled by DTXUTIL_GetPAData.
		/// The field order and types must not change. Amounts are in cents, and dates are in the
		/// format read by RALLATODateConverter.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, Pack = 1 )]
		public class PaymentAgreementInfo
		{
			public int NextPmtDate { get; set; }
						public int RemainingBal { get; set; }
						public int AmtPastDue { get; set; }
						public int AmtDue { get; set; }
						public int RemainingPmts { get; set; }
						public byte MissedPmts { get; set; }
						public int LastPmtDate { get; set; }
						public int LastPmtAmt { get; set; }

		}
		/// <summary>
		/// Information class populated from instrument data
		/// </summary>
		public class PaymentInfo
		{
			/// <summary>
			/// Next payment date
			/// </summary>
			public DateTime NextPmtDate { get; set; }
			/// <summary>
			/// Remaining balance in payment agreement
			/// </summary>
			public decimal RemainingBal { get; set; }
			/// <summary>
			/// Amount past due
			/// </summary>
			public decimal AmtPastDue { get; set; }
			/// <summary>
			/// Amount due on next payment date
			/// </summary>
			public decimal AmtDue { get; set; }
			/// <summary>
			/// Remaining payment count after next payment date
			/// </summary>
			public int RemainingPmts { get; set; }

			/// <summary>
			/// Missed payment count
			/// </summary>
			public int MissedPmts { get; set; }

			/// <summary>
			/// Last payment date posted against this agreement
			/// </summary>
			public DateTime LastPmt { get; set; }
			/// <summary>
			/// Last payment amount posted against this agreement
			/// </summary>
			public decimal LastPmtAmt { get; set; }

			public PaymentInfo()
			{

			}

			public PaymentInfo(PmtAgreeRecord Source, DateTime AsOfDate, Connection con)
			{
				var pa = Source;
				this.GetPAPmtInfo( pa, AsOfDate, con );
			}

			/// <summary>
			/// Works out the agreement status in managed code from payments and charges posted
			/// between PADate and asOfDate.
			/// </summary>
			public void GetPAPmtInfo( PmtAgreeRecord Source, DateTime asOfDate, Connection con )
			{
				decimal RemainingBal, AmtOwed = ( decimal ) 0;
				decimal GuarTotal;
				decimal CalcAmtDue = ( decimal ) 0;
				decimal[] GuarAmts = { 0, 0, 0 };
				Int32 MonthlyPmts;
				Int32 RemainingPmts = ( Int32 ) 0;
				Int32 MissedPmts = ( Int32 ) 0;
				List<DateTime> dLast = new List<DateTime>(10);
				DateTime dArray = new DateTime();
				DateTime dFirstPmt = Source.FirstPmtDate;



				// Seeds the list with the first payment date, so dLast is never empty when its
				// last element is read.
				dLast.Add( Source.FirstPmtDate );

				GuarTotal = GetPAProcTotals( Source.GuarId, ref GuarAmts, asOfDate, Source.PADate, con );

				LastPmtAmt = GuarAmts[ 0 ];

				//start with the agreement balance
				RemainingBal = Source.PABalance;
				//substract anything posted agains the agreement since PA creation date
				RemainingBal -= GuarTotal - GuarAmts[ 1 ] - GuarAmts[ 2 ];
				//set floor on remaining balance at zero
				if ( RemainingBal < ( decimal ) 0 ) RemainingBal = ( decimal ) 0;




				if ( RemainingBal > ( decimal ) 0 )
				{
					Int32 num = 1;
					// dArray is an unset DateTime, so GetNextPmtDates uses asOfDate as its end
					// point. Its return value is the count of payment dates already due before
					// asOfDate.
					MonthlyPmts = Source.GetNextPmtDates( asOfDate, dArray, ref dLast, ref num );
					if ( MonthlyPmts > Source.PmtCount ) // 14354
						MonthlyPmts = Source.PmtCount;
					RemainingPmts = Source.CalcPmtCount(
						RemainingBal,
						dFirstPmt,
						( Int32 ) Source.Interval,
						Source.FinanceCharge,
						Source.PmtAmount );



					// This is the amount owed for the payments already due, less what was paid.
					// Finance charges are added back because they were not counted as payments. A
					// negative value means the guarantor has paid ahead.
					AmtOwed = ( ( decimal ) MonthlyPmts * Source.PmtAmount ) - GuarTotal + GuarAmts[ 2 ];





					// determine next payment date
					NextPmtDate = dLast[ dLast.Count - 1 ];
					// On the final scheduled payment, the amount due is the actual remaining
					// amortized balance rather than a full PmtAmount.
					if ( MonthlyPmts == ( Source.PmtCount - 1 ) )
					{
						NextPmtDate = dFirstPmt;
						dLast.Clear();
						dLast.Add( NextPmtDate );
						num = 1;
						Source.GetNextPmtDates( asOfDate, dArray, ref dLast, ref num );
						NextPmtDate = dLast[ dLast.Count - 1 ];
						{
							Int32 plastpmt = MonthlyPmts + 1;
							CalcAmtDue = AmtOwed + Source.GetLastPmt( Source.PABalance, dFirstPmt, Source.Interval, Source.FinanceCharge, ref plastpmt, Source.PmtAmount );
						}
					}
					else if ( MonthlyPmts >= Source.PmtCount )
					{
						int temp = MonthlyPmts;
						CalcAmtDue = AmtOwed - Source.PmtAmount + Source.GetLastPmt( Source.PABalance, dFirstPmt, Source.Interval, Source.FinanceCharge, ref temp, Source.PmtAmount );
						AmtOwed = CalcAmtDue;
					}
					else
					{
						CalcAmtDue = AmtOwed + Source.PmtAmount;
					}
					MissedPmts = ( Byte ) 0;
					if ( AmtOwed > ( decimal ) 0 )
					{
						// Rounds up, so any partial shortfall counts as one missed payment; for
						// example, 150 owed on a 100 payment gives 2. The cast to Byte wraps when
						// the result goes past 255.
						MissedPmts = ( Byte ) ( AmtOwed / Source.PmtAmount );
						if ( ( AmtOwed % Source.PmtAmount ) != 0 )
							MissedPmts++;
					}

				}


				this.RemainingBal = RemainingBal;
				if ( AmtOwed < ( decimal ) 0 ) AmtOwed = ( decimal ) 0;
				this.AmtPastDue = AmtOwed;

				if ( CalcAmtDue <= ( decimal ) 0 ) CalcAmtDue = ( decimal ) 0;
				this.AmtDue = CalcAmtDue;

				this.RemainingPmts =  RemainingPmts;
				this.MissedPmts = MissedPmts;

			}

			/// <summary>
			/// Sums the absolute amounts of agreement payments dated from pmtAgDate through
			/// asOfDate, inclusive at both ends. Amts receives the amount of the latest payment,
			/// and the finance and late charge totals of the same dates. Amts totals are added to, so
			/// the caller must pass zeros.
			/// </summary>
			decimal GetPAProcTotals( int GuarantorID, ref decimal[] Amts, DateTime asOfDate, DateTime pmtAgDate, Connection con )
			{
				decimal theTotal = ( decimal ) 0;
				LastPmt = new DateTime();

				var payments = PaymentRecord.LoadByGuarId(con,GuarantorID);
				foreach( var item in payments )
				{
                    // for changing payment agreement creation dates,
					// always consider payment post dates, not service dates
					// ** using the record date field from now on,
					//	  for more accurate amounts
					DateTime AcctDate = item.Date;
					int prevDate = AcctDate.CompareTo( pmtAgDate );
					int postDate = AcctDate.CompareTo( asOfDate );
					if ( prevDate >= 0 && postDate <= 0 )
					{
						if ( item.ApplyToPaymentAgreement )
						{
							//check if we have a new max date
							AcctDate = item.Date;
							if ( AcctDate.CompareTo( LastPmt ) > 0 )
							{
								//we have a new max date, reset the amount to ignore 
								//previous amounts
								LastPmt = item.Date;
								// Keeps the signed amount of the latest dated payment. When two
								// payments share that date, the first one read wins.
								Amts[ ( int ) PATotals.PA_TOTAL_LAST_PMT ] = item.Amount;
							}

							//add the payment amount to the agreement
							theTotal += Math.Abs( item.Amount );
						}
					}
				}





				// Only the charges dated within the same range as the payments are counted.
				foreach( var item in ChargesRecord.LoadFinanceAndLateCharges_ByPatId( con, GuarantorID ) )
				{
					if( item.ChargeDate.CompareTo( pmtAgDate ) < 0 || item.ChargeDate.CompareTo( asOfDate ) > 0 )
						continue;
					if( item.ChargeClass == EProcLogClass.FinanceCharge )
					{
						Amts[ (int)PATotals.PA_TOTAL_FC ] += Math.Abs( item.Amount );
					}
					else if( item.ChargeClass == EProcLogClass.LateCharge )
					{
						Amts[ (int)PATotals.PA_TOTAL_LC ] += Math.Abs( item.Amount );
					}
				}
				return theTotal;
			}

		}

		private enum PATotals : int
		{
			PA_TOTAL_LAST_PMT,
			PA_TOTAL_FC,
			PA_TOTAL_LC
		}
		#endregion



		#region ivars

		private int _pAID;
		private byte _type;
		private int _guarId;
		private DateTime _pADate;
		private decimal _pABalance;
		private decimal _pmtAmount;
		private DateTime _firstPmtDate;
		private EPaymentAgreementInterval _interval;
		private Int16 _pmtCount;
		private decimal _minBalanceToCharge;
		private decimal _financeCharge;
		private decimal _lateCharge;
		private decimal _minLateCharge;
		private Byte _gracePeriod;
		private string _description;
		private int _creditCardTokenId;

		#endregion

		#region C O N S T R U C T O R S

		/// <summary>
		/// The default constructor for a PmtAgreeRecord
		/// </summary>
		///
		public PmtAgreeRecord()
		{
			// New agreements default to a one-cent minimum balance to charge.
			this.MinBalanceToCharge = 0.01m;
		}


		/// <summary>
		/// This will fetch an already existing payment agreement record from the database
		/// </summary>
		///
		public PmtAgreeRecord( int pAID )
		{
			this.Load<PmtAgreeRecord>( pAID );
		}




		#endregion

		#region P R O P E R T I E S
		/// <summary>
		/// <c>int</c>Property - Defines the PAID property
		/// </summary>
		///
		[ColumnMapping( "agreementid" )]
		[AutoNumber]
		public int PAID
		{
			get
			{
				return _pAID;
			}
			set
			{
				if ( _pAID != value )
				{
					KeyValueChanged = true;
					Dirty = true;
					_pAID = value;
				}
			}
		}

		[ColumnMapping("agreementtype")]
		public byte Type {
			get {
				return _type;
			}
			set {
				if (_type != value)
				{
					Dirty = true;
					_type = value;
				}
			}
		}
		/// <summary>
		/// <c>int</c>Property - Defines the GuarId property
		/// </summary>
		///
		[ColumnMapping( "guarid" )]
		public int GuarId
		{
			get
			{
				return _guarId;
			}
			set
			{
				if ( _guarId != value )
				{
					Dirty = true;
					_guarId = value;
				}
			}
		}

		/// <summary>
		/// <c>DateTime</c>Property - Defines the PADate property
		/// </summary>
		///
		[ColumnMapping( "agreementdate" )]
		public DateTime PADate
		{
			get
			{
				return _pADate;
			}
			set
			{
				if ( _pADate != value )
				{
					Dirty = true;
					_pADate = value;
				}
			}
		}

		/// <summary>
		/// <c>decimal</c>Property - Defines the PABalance property
		/// </summary>
		///
		[ColumnMapping( "pabalance" )]
		public decimal PABalance
		{
			get
			{
				return _pABalance;
			}
			set
			{
				if ( _pABalance != value )
				{
					Dirty = true;
					_pABalance = value;
				}
			}
		}

		/// <summary>
		/// <c>decimal</c>Property - Defines the PmtAmount property
		/// </summary>
		///
		[ColumnMapping( "paymentamt" )]
		public decimal PmtAmount
		{
			get
			{
				return _pmtAmount;
			}
			set
			{
				if ( _pmtAmount != value )
				{
					Dirty = true;
					_pmtAmount = value;
				}
			}
		}

		/// <summary>
		/// <c>DateTime</c>Property - Defines the FirstPmtDate property
		/// </summary>
		///
		[ColumnMapping( "firstpaymentdate" )]
		public DateTime FirstPmtDate
		{
			get
			{
				return _firstPmtDate;
			}
			set
			{
				if ( _firstPmtDate != value )
				{
					Dirty = true;
					_firstPmtDate = value;
				}
			}
		}

		/// <summary>
		/// <c>EPaymentAgreementInterval</c>Property - Defines the Interval property
		/// </summary>
		///
		[ColumnMapping( "interval" )]
		public EPaymentAgreementInterval Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				if ( _interval != value )
				{
					Dirty = true;
					_interval = value;
				}
			}
		}

		/// <summary>
		/// <c>String</c>Read-only property exposing the interval property in string form
		/// </summary>
		///
		public string IntervalString
		{
			get
			{
				return PaymentExtensionHelper.StringValue( Interval );
			}
		}

		/// <summary>
		/// <c>short</c>Property - Defines the PmtCount property
		/// </summary>
		///
		[ColumnMapping( "paymentcount" )]
		public Int16 PmtCount
		{
			get
			{
				return _pmtCount;
			}
			set
			{
				if ( _pmtCount != value )
				{
					Dirty = true;
					_pmtCount = value;
				}
			}
		}

		/// <summary>
		/// <c>decimal</c>Property - Defines the MinBalanceToCharge property
		/// </summary>
		///
		[ColumnMapping( "minbalancetocharge" )]
		public decimal MinBalanceToCharge
		{
			get
			{
				return _minBalanceToCharge;
			}
			set
			{
				if ( _minBalanceToCharge != value )
				{
					Dirty = true;
					_minBalanceToCharge = value;
				}
			}
		}

		/// <summary>
		/// <c>decimal</c>Property - Defines the FinanceCharge property
		/// </summary>
		///
		[ColumnMapping( "financecharge" )]
		public decimal FinanceCharge
		{
			get
			{
				return _financeCharge;
			}
			set
			{
				if ( _financeCharge != value )
				{
					Dirty = true;
					_financeCharge = value;
				}
			}
		}

		/// <summary>
		/// Property exposing the finance charge as a percent value
		/// </summary>
		///
		public decimal FinanceChargePercent
		{
			get
			{
				// FinanceCharge is stored as percent times 1000. Dividing by 1000 yields the
				// fraction used by the "P3" format; for example, 18000 gives 18 and is shown as
				// 1,800.000 %.
				return _financeCharge / 1000m;
			}
			set
			{
				// The value is rounded to two places after scaling, so precision past 0.00001 of
				// the entered percent is lost.
				this.FinanceCharge = Math.Round( value * 1000m, 2 );
			}
		}

		/// <summary>
		/// <c>decimal</c>Property - Defines the LateCharge property
		/// </summary>
		///
		[ColumnMapping( "latecharge" )]
		public decimal LateCharge
		{
			get
			{
				return _lateCharge;
			}
			set
			{
				if ( _lateCharge != value )
				{
					Dirty = true;
					_lateCharge = value;
				}
			}
		}

		/// <summary>
		/// Property exposing the late charge as a percent value
		/// </summary>
		///
		public decimal LateChargePercent
		{
			get
			{
				return _lateCharge / 1000;
			}
			set
			{
				this.LateCharge = Math.Round( value * 1000m, 2 );
			}
		}

		/// <summary>
		/// <c>decimal</c>Property - Defines the MinLateCharge property
		/// </summary>
		///
		[ColumnMapping( "minlatecharge" )]
		public decimal MinLateCharge
		{
			get
			{
				return _minLateCharge;
			}
			set
			{
				if ( _minLateCharge != value )
				{
					Dirty = true;
					_minLateCharge = value;
				}
			}
		}

		/// <summary>
		/// <c>byte</c>Property - Defines the GracePeriod property
		/// </summary>
		///
		[ColumnMapping( "graceperiod" )]
		public byte GracePeriod
		{
			get
			{
				return _gracePeriod;
			}
			set
			{
				if ( _gracePeriod != value )
				{
					Dirty = true;
					_gracePeriod = value;
				}
			}
		}

		/// <summary>
		/// <c>String</c>Property - Defines the Description property
		/// </summary>
		///
		[ColumnMapping( "descript" )]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if ( _description != value )
				{
					Dirty = true;
					_description = value;
				}
			}
		}

		[ColumnMapping( "creditcardtokenid" )]
		public int CreditCardTokenId
		{
			get
			{
				return _creditCardTokenId;
			}
			set
			{
				if( _creditCardTokenId != value )
				{
					Dirty = true;
					_creditCardTokenId = value;
				}
			}
		}

		PaymentAgreementInfo _PAData;

		#region Imports


		[DllImport( PmtAgreeRecord.DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
		static extern int DTXUTIL_GetPAData( int PAId, int dAsOfDate, [MarshalAs( UnmanagedType.LPStruct )]PmtAgreeRecord.PaymentAgreementInfo data );

		#endregion


		/// <summary>
		/// Ensures payment agreement info is loaded from DB store
		/// </summary>
		///
		private void EnsurePaymentAgreementInfoIsLoaded()
		{
			// The data is loaded only once, and RefreshPaymentAgreementInfo forces a reload. An
			// unsaved record keeps the zeroed object.
			if ( null == this._PAData )
			{
				this._PAData = new PaymentAgreementInfo();
				if ( this.PAID != 0 )
				{
					// The native call computes values as of today, and its return code is ignored.
					PmtAgreeRecord.DTXUTIL_GetPAData( this.PAID, RALLATODateConverter.ToRallatoDate( DateTime.Today ), _PAData );
				}
				else return;
			}
		}

		public void RefreshPaymentAgreementInfo()
		{
			this._PAData = null;
			this.EnsurePaymentAgreementInfoIsLoaded();
		}


		/// <summary>
		/// <c>decimal</c>Read-only property exposing the amount past due
		/// </summary>
		///
		public decimal AmtPastDue
		{
			get
			{
				if ( this.PAID == 0 ) return 0.0m;
				this.EnsurePaymentAgreementInfoIsLoaded();
				// The native layer returns cents, so the value is divided by 100 to give currency.
				return ( ( ( decimal ) _PAData.AmtPastDue ) / 100m );
			}
		}

		/// <summary>
		/// <c>int</c>Read-only property exposing the number of payments missed
		/// </summary>
		///
		public int NumberOfPaymentsMissed
		{
			get
			{
				if ( this.PAID == 0 ) return 0;
				this.EnsurePaymentAgreementInfoIsLoaded();
				return _PAData.MissedPmts;
			}
		}

		/// <summary>
		/// <c>decimal</c>Calculates the amount due as of the next payment date
		/// </summary>
		/// <returns>The amount due for the next payment</returns>
		///
		public decimal AmountDueAtNextPaymentDate()
		{
			// don't want to take up a bunch of memory for this case
			// will be computed less often
			return this.AmtPastDue + this.PmtAmount;
		}

		/// <summary>
		/// <c>decimal</c>Read-only property exposing the amount due for the next payment
		/// </summary>
		///
		public decimal AmountDue
		{
			get
			{
				if ( this.PAID == 0 ) return this.PmtAmount;
				this.EnsurePaymentAgreementInfoIsLoaded();
				return ( ( ( decimal ) _PAData.AmtDue ) / 100m );
			}
		}

		/// <summary>
		/// <c>decimal</c>Read-only property exposing the remaining balance due
		/// </summary>
		///
		public decimal RemainingBalance
		{
			get
			{
				if ( this.PAID == 0 ) return this.PABalance;
				this.EnsurePaymentAgreementInfoIsLoaded();
				return ( ( ( decimal ) _PAData.RemainingBal ) / 100m );
			}
		}


		/// <summary>
		/// <c>int</c>Read-only property exposing number of remaining payments
		/// </summary>
		///
		public int RemainingPaymentCount
		{
			get
			{
				if ( this.PAID == 0 ) return this.PmtCount;
				this.EnsurePaymentAgreementInfoIsLoaded();
				return _PAData.RemainingPmts;
			}
		}


		/// <summary>
		/// <c>decimal</c>Read-only property exposing the last payment amount received for this PA
		/// </summary>
		///
		public decimal LastPaymentAmount
		{
			get
			{
				// if PaID is 0 then there should not be any payments 
				// for this PA, it is not even persisted in the DB
				if ( this.PAID == 0 ) return 0.0m;
				this.EnsurePaymentAgreementInfoIsLoaded();
				decimal ret = (decimal) Math.Abs( _PAData.LastPmtAmt );
				return ret / 100m;
			}
		}


		/// <summary>
		/// <c>DateTime</c>Read-only property exposing the last posting date
		/// </summary>
		///
		public DateTime LastPaymentDate
		{
			get
			{
				if ( this.PAID == 0 ) return DateTime.MinValue;
				this.EnsurePaymentAgreementInfoIsLoaded();
				return RALLATODateConverter.ToDateTime( _PAData.LastPmtDate );
			}
		}

		/// <summary>
		/// <c>DateTime</c>Read-only property exposing the next payment date
		/// </summary>
		///
		public DateTime NextPaymentDate
		{
			get
			{
				if( this.PAID == 0 )
					return this.FirstPmtDate;
				
				this.EnsurePaymentAgreementInfoIsLoaded();
				return RALLATODateConverter.ToDateTime( _PAData.NextPmtDate );
			}
		}

		/// <summary>
		/// Read-only property exposing the string representation of the payment agreement
		/// </summary>
		///
		public string AgreementString
		{
			get
			{
				string tempStr = "PMT AGREEMENT: " + this.PADate.ToShortDateString() + " FC: " + this.FinanceChargePercent.ToString( "P3" ) + "\n";
				tempStr = tempStr + "INTERVAL: " + this.IntervalString + " BALANCE FOR PA: " + this.PABalance.ToString( "C" ) + " FIRST DUE: " + this.FirstPmtDate.ToShortDateString() + "\n";
				tempStr = tempStr + "PMT AMT: " + this.PmtAmount.ToString( "C" ) + " BAL REMAINING: " + this.RemainingBalance.ToString( "C" ) + " AMT PAST DUE: " + this.AmtPastDue.ToString( "C" ) + "\n";
				// A zero last payment amount is treated as no payment, and the date is not shown.
				if ( this.LastPaymentAmount == 0.0m )
				{
					tempStr += "LAST PMT: None";
				}
				else
				{
					tempStr = tempStr + "LAST PMT: " + this.LastPaymentAmount.ToString( "C" ) + ", " + this.LastPaymentDate.ToShortDateString();
				}
				return tempStr;
			}
		}

		#endregion

		#region M E T H O D S

		/// <summary>
		/// Will load a collection of predefined pmt agreement templates
		/// </summary>
		/// <returns>Collection of most recent predefined pmt agreements</returns>
		public static EntityCollection<PmtAgreeRecord> GetPreDefinedPmtAgreementTerms()
		{
			// The 0 fills the filter's parameter placeholder, and this filter selects every
			// agreement type other than 1.
			return EntityCollection<PmtAgreeRecord>.LoadByFilter( "LoadTemplates", 0 );
		}

		/// <summary>
		/// Will load a collection of pmt agreement data for a given patient
		/// </summary>
		/// <returns>Collection of pmt agreement collectiondata for the patient</returns>
		[Obsolete( "use GetPmtAmountForGuar instead" )]
		public static EntityCollection<PmtAgreeRecord> GetPmtAmountForPatient( Int32 guarId )
		{
			return EntityCollection<PmtAgreeRecord>.LoadByFilter( "LoadByGuarId", guarId );
		}

		public static PmtAgreeRecord GetPmtAgreementForGuar( Int32 guarId, IConnection con = null )
		{
            // A connection is opened only when none is supplied, and only that connection is
            // disposed here. A caller's connection is left open.
            var c = con ?? Manager.GetNewConnection();

			EntityCollection<PmtAgreeRecord> ec = EntityCollection<PmtAgreeRecord>.LoadByFilter( c, "LoadByGuarId", guarId );

            if( con == null )
            {
                ( ( IDisposable ) c ).Dispose();
            }

			if( ec != null && ec.Count > 0 )
			{
				// Only the first agreement of type 1 for the guarantor is returned, or null when
				// there is none.
				return ec[ 0 ];
			}
			return null;
		}


		public static EntityCollection<PmtAgreeRecord> GetPmtAgreeRecsbyType( byte type, Connection con = null)
		{
			var connection = con ?? Manager.GetNewConnection();

			string sql = connection.GenerateBaseSelectStatementStringForAdhocQuery<PmtAgreeRecord>();
			// The type is a byte formatted as a number, so only digits go into the SQL text.
			sql += " where agreementtype = " + type.ToString();

			List<PmtAgreeRecord> records = connection.ExecuteSQLQuerySelect<PmtAgreeRecord>(sql);

            if( con == null )
            {
                connection.Dispose();
            }

			return EntityCollection<PmtAgreeRecord>.PopulatedCollection( records );
		}

		/// <summary>
		/// Fills pmtArray with scheduled dates from FirstPmtDate that fall between dBeginning and
		/// dEnding, adding at most PmtMax dates, and sets PmtMax to the number added. It returns
		/// how many scheduled dates fall before dBeginning. A year of 1 marks an unset DateTime.
		/// </summary>
		public int GetNextPmtDates( DateTime dBeginning, DateTime dEnding, ref List<DateTime> pmtArray, ref Int32 PmtMax )
		{
			int beforeBeginning = 0;
			int year, month, day, dayMax, secondDay;
			int finalDay = 0;
			DateTime pmtDate = this.FirstPmtDate;
			Boolean NoFinalDate = false;
			int firstPmtDay = 0;

			// An unset end date is replaced by a far-future date so the range is open-ended.
			if ( dEnding.Year == 1 )
				dEnding = new DateTime( 3000, 12, 31 );

			// With no beginning date, the end date is used instead, and the loop only keeps the
			// latest date before it, replacing the list each time. This makes pmtArray end with
			// the last payment date due up to dEnding.
			if ( dBeginning.Year == 1 )
			{
				dBeginning = dEnding;
				NoFinalDate = true;
			}

			firstPmtDay = pmtDate.Day;
			if ( this.Interval == EPaymentAgreementInterval.SemiMonthly )
			{
				if ( firstPmtDay > 15 )
				{
					finalDay = firstPmtDay;
					firstPmtDay -= 15;
					// Day 31 would otherwise give an earlier day of 16, which falls in the second
					// half of the month and would break the day <= 15 test below.
					if ( firstPmtDay > 15 ) // 14610 if day is 31, firstpmtDay == 31-15 = 16, > 15 so firstpmtDay == 15
						firstPmtDay = 15;
				}
				else
				{
					finalDay = firstPmtDay + 15; // split days scenario	
				}
			}

			int arrayIndex = 0;
			while ( true )
			{
				int compDate = pmtDate.CompareTo( dBeginning );
				if ( compDate < 0 )
				{
					beforeBeginning++;
					if ( NoFinalDate == true )
					{
						pmtArray.Clear();
						pmtArray.Add( pmtDate );
					}
				}
				else
				{
					compDate = pmtDate.CompareTo( dEnding );
					if ( NoFinalDate == true || compDate > 0 )
						break;

					pmtArray.Add( pmtDate );
					arrayIndex++;
					if ( arrayIndex >= PmtMax )
						break;
				}

				year = pmtDate.Year;
				month = pmtDate.Month;
				day = pmtDate.Day;
				switch ( this.Interval )
				{
					case EPaymentAgreementInterval.Monthly:
						month++;
						if ( month > 12 )
						{
							month = 1;
							year++;
						}
						dayMax = DateTime.DaysInMonth( year, month );
						// Months shorter than the first payment day use their last day. The
						// original day is kept in firstPmtDay, so later months return to it; for
						// example, Jan 31 is followed by Feb 28 and then Mar 31.
						if ( firstPmtDay <= dayMax )
						{
							pmtDate = new DateTime( year, month, firstPmtDay );
						}
						else
							pmtDate = new DateTime( year, month, dayMax );

						break;

					case EPaymentAgreementInterval.SemiMonthly:
						dayMax = DateTime.DaysInMonth( year, month );
						if ( day <= 15 )
						{
							secondDay = finalDay;
							if ( secondDay > dayMax )
								pmtDate = new DateTime( year, month, dayMax );
							else
								pmtDate = new DateTime( year, month, secondDay );
						}
						else
						{
							month++;
							if ( month > 12 )
							{
								month = 1;
								year++;
							}
							pmtDate = new DateTime( year, month, firstPmtDay );
						}
						break;

					case EPaymentAgreementInterval.BiWeekly:
						pmtDate = pmtDate.AddDays( 14 );
						break;

					case EPaymentAgreementInterval.Weekly:
						pmtDate = pmtDate.AddDays( 7 );
						break;

					default:
						// An interval outside the four handled cases returns 0 at once and leaves
						// PmtMax unchanged.
						return 0;
				}
			}
			PmtMax = arrayIndex;
			return beforeBeginning;
		}

		/// <summary>
		/// Walks the amortization schedule and returns the balance plus interest due at payment
		/// number pLastPmt. When the balance clears before that payment, it returns 0 and sets
		/// pLastPmt to the number of payments actually simulated.
		/// </summary>
		decimal GetLastPmt( decimal Balance, DateTime FstPmtDate, EPaymentAgreementInterval interval, decimal FC, ref Int32 pLastPmt, decimal Pmt )
		{
			decimal TempInterest;
			int iPmt = 1;
			int month = 1;
			int day = 1;
			int dayMax = 1;
			int year = 1;
			int SplitSemiMonthPayment = 1;
			int PmtCount = 0;
			DateTime DateDue = FstPmtDate;
			if ( interval == EPaymentAgreementInterval.SemiMonthly )
			{
				// Sets up the two semimonthly days the same way as CalcPmtCount: a first day after
				// the 15th becomes the later day, and the earlier day is 15 less.
				SplitSemiMonthPayment = FstPmtDate.Day;
				if ( SplitSemiMonthPayment > 15 )
				{
					iPmt = SplitSemiMonthPayment;
					SplitSemiMonthPayment -= 15;
				}
				else
				{
					iPmt = SplitSemiMonthPayment + 15; // split days scenario
				}
			}

			// The first step charges interest on every interval, unlike the loop below, which
			// charges it only once per month.
			if ( Balance > 0 )
			{

				TempInterest = ( decimal ) 0;
				year = DateDue.Year;
				month = DateDue.Month;
				day = DateDue.Day;
				dayMax = DateTime.DaysInMonth( year, month );
				switch ( interval )
				{
					case EPaymentAgreementInterval.Monthly:
						TempInterest = CalcInterest( Balance, FC );
						break;
					case EPaymentAgreementInterval.SemiMonthly:
						TempInterest = CalcInterest( Balance, FC );
						if ( day > 15 )
						{
							month++;
							if ( month > 12 )
							{
								month = 1;
								year++;
							}
							DateDue = new DateTime( year, month, SplitSemiMonthPayment );
						}
						else
						{
							if ( iPmt > dayMax )
								DateDue = new DateTime( year, month, dayMax );
							else
								DateDue = new DateTime( year, month, iPmt );
						}
						break;
					case EPaymentAgreementInterval.BiWeekly:
						TempInterest = CalcInterest( Balance, FC );
						DateDue = DateDue.AddDays( 14 );
						break;
					case EPaymentAgreementInterval.Weekly:
						TempInterest = CalcInterest( Balance, FC );
						DateDue = DateDue.AddDays( 7 );
						break;

				}
				// PmtCount is checked before the payment is subtracted, so the returned amount is
				// the whole balance still owed at that payment, including its interest.
				PmtCount++;
				if ( PmtCount == pLastPmt )
					return ( Balance + TempInterest );
				Balance = Balance + TempInterest - Pmt;
			}

			while ( Balance > 0 )
			{
				TempInterest = ( decimal ) 0;
				year = DateDue.Year;
				month = DateDue.Month;
				day = DateDue.Day;
				dayMax = DateTime.DaysInMonth( year, month );
				switch ( interval )
				{
					case EPaymentAgreementInterval.Monthly:
						TempInterest = CalcInterest( Balance, FC );
						break;
					case EPaymentAgreementInterval.SemiMonthly:
						if ( day > 15 )
						{
							month++;
							if ( month > 12 )
							{
								month = 1;
								year++;
							}
							DateDue = new DateTime( year, month, SplitSemiMonthPayment );
						}
						else
						{
							TempInterest = CalcInterest( Balance, FC );
							if ( iPmt > dayMax )
								DateDue = new DateTime( year, month, dayMax );
							else
								DateDue = new DateTime( year, month, iPmt );
						}
						break;
					case EPaymentAgreementInterval.BiWeekly:
						// Interest is charged only on a payment falling in the first 14 days of a
						// month, so interest accrues about once a month rather than on every
						// biweekly payment.
						if ( day <= 14 )
							TempInterest = CalcInterest( Balance, FC );
						DateDue = DateDue.AddDays( 14 );
						break;
					case EPaymentAgreementInterval.Weekly:
						if ( day <= 7 )
							TempInterest = CalcInterest( Balance, FC );
						DateDue = DateDue.AddDays( 7 );
						break;
				}
				PmtCount++; // this was added as a bandaid for COB-3099.
				if ( PmtCount == pLastPmt )
					return ( Balance + TempInterest );
				Balance = Balance + TempInterest - Pmt;
			}

			pLastPmt = PmtCount;
			return ( ( decimal ) 0.0m );
		}


		/// <summary>
		/// Simulates the schedule from the first payment date and counts how many payments clear
		/// Balance, charging interest once per month. The result is zero when the balance or
		/// payment is zero, and Int32.MaxValue when the balance cannot be paid off.
		/// </summary>
		public Int32 CalcPmtCount(
			decimal Balance,
			DateTime FirstPmtDate,
			Int32 Interval,
			decimal FC,
			decimal Pmt )
		{
			decimal TempInterest, OrigBal;
			int day, month, year,daysInMonth;
			int SplitSemiMonthPayment = 0;
			int NumPmts = 0;
			int Temp = 0;
			DateTime DateDue = FirstPmtDate;

			// A zero payment would divide by zero below, so a zero balance or a zero payment
			// yields zero payments.
			if ( Balance == 0 || Pmt == 0 )
				return 0;

			// More than 400 payments is treated as never paying off, and Int32.MaxValue is
			// returned without running the loop.
			if ( ( Balance / Pmt ) > 400 )
				return Int32.MaxValue;

			OrigBal = Balance;
			// The interval arrives as an int. Value 1 is taken as semimonthly here, while the
			// switch below compares against the enum values cast to int.
			if ( Interval == 1 )
			{
				SplitSemiMonthPayment = FirstPmtDate.Day;
				if ( SplitSemiMonthPayment > 15 )
				{
					// For a first day after the 15th, Temp keeps the later day of the month and
					// SplitSemiMonthPayment becomes the earlier day. For example, a first day of
					// 20 gives 20 and 5.
					Temp = SplitSemiMonthPayment;
					SplitSemiMonthPayment -= 15;
				}
				else
				{
					Temp = SplitSemiMonthPayment + 15;    // split days scenario
				}
			}

			while ( Balance > 0 )
			{
				TempInterest = ( decimal ) 0.0;
				year = DateDue.Year;
				month = DateDue.Month;
				day = DateDue.Day;
				daysInMonth = DateTime.DaysInMonth( year, month );
				switch ( Interval )
				{
					case ( int ) EPaymentAgreementInterval.Monthly:
						TempInterest = CalcInterest( Balance, FC );
						break;

					case ( int ) EPaymentAgreementInterval.SemiMonthly:
						// A payment in the second half of the month moves to next month's earlier
						// day with no interest. The first-half payment carries the monthly
						// interest.
						if ( day > 15 )
						{
							month++;
							if ( month > 12 )
							{
								month = 1;
								year++;
							}
							DateDue = new DateTime( year, month, SplitSemiMonthPayment );
						}
						else
						{
							TempInterest = CalcInterest( Balance, FC );

							if ( Temp > daysInMonth )
								DateDue = new DateTime( year, month, daysInMonth );
							else
								DateDue = new DateTime( year, month, Temp );
						}
						break;

					case ( int ) EPaymentAgreementInterval.BiWeekly:
						if ( day <= 14 )
							TempInterest = CalcInterest( Balance, FC );
						DateDue = DateDue.AddDays( 14 );
						break;

					case ( int ) EPaymentAgreementInterval.Weekly:
						// Interest is charged only on a payment in the first 7 days of a month,
						// keeping interest roughly monthly for weekly payments.
						if ( day <= 7 )
							TempInterest = CalcInterest( Balance, FC );
						DateDue = DateDue.AddDays( 7 );
						break;
				}

				Balance = Balance + TempInterest - Pmt;
				NumPmts++;
				// After five payments, a balance that has not dropped below its starting value
				// means interest is outrunning the payment. Int32.MaxValue is returned here so the
				// loop cannot run forever.
				if ( NumPmts > 5 && OrigBal <= Balance )   // stop in scenario in which payment is less than calculated interest.
					return Int32.MaxValue;
			}

			return NumPmts;

		}


		decimal CalcInterest( decimal Balance, decimal FC )
		{
			// Converts to double before multiplying, so the result can carry binary rounding
			// before the two-place round. FC is stored as percent times 1000, and dividing by
			// 12000 gives one twelfth of the annual rate. For example, a balance of 1000.00 with
			// FC 18000 gives 1000 * 18000 / 12000 = 1500.00.
			return ( decimal.Round( ( decimal ) ( ( ( double ) Balance ) * ( ( double ) FC ) / 12000.0 ), 2 ) );
		}



		#endregion
	}
}
