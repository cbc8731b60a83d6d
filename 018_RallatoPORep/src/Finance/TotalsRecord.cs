/*
 * Keeps a provider's running financial totals in the Totals table and applies finance transactions
 * to them. Each property maps to a column, and its setter marks the record dirty only when the
 * value changes; the four key properties also flag a key change. UpdateCurrentTotals is the main
 * path: it finds the guarantor's primary provider, backs a moved transaction out of its first
 * provider, adds the net amount to the transaction provider's current row (type, month and year
 * all zero), and then shifts the aging bins and credit balance on the primary provider's row,
 * saving each with Update on the caller's connection. Total_Update, TotalTransType and TotalTrans
 * drive the same Adjust methods from a transaction-type enum, for a row chosen by type, month and
 * year.
 */
namespace Rallato.PORep.Finance
{
	using Common;
	using Persist;
	using Persist.Common;
	using Persist.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The key is made of the four KeyColumn properties: totals type, month, year and provider id.
    /// Every Load call in this class passes the key values in that same order.
    /// </summary>
    [TableMapping("Totals")]
	public class TotalsRecord : Persistent
	{
		private const int INITIAL_BALFORWARD = 1;
		/// <summary>
		/// Key fields. A row whose type, month and year are all zero is the one that
		/// LoadCurrentTotalsForProvider and the current-totals update path read and write.
		/// </summary>
		private short _totalsType;
		private short _month;
		private short _year;
		private string _providerId;
		private short _begMonth;
		private short _begYear;
		/// <summary>
		/// Monetary period totals. Most Adjust methods below move one of these and its YTD partner
		/// by the same amount in a single call.
		/// </summary>
		private decimal _totalCharges;
		private decimal _insCharges;
		private decimal _adjCharges;
		private decimal _finCharges;
		private decimal _guarPmts;
		private decimal _insPmts;
		private decimal _adjPmt;
		private decimal _specAdjCharges;
		private decimal _specAdjPmts;
		private decimal _lateChargesMTD;
		private decimal _lateChargesYTD;
		private decimal _curPmtAgreeBalance;
		/// <summary>
		/// Receivable aging buckets behind the Aging0to30 through Aging91plus properties, stored in
		/// the rec0 to rec90 columns.
		/// </summary>
		private decimal _rec_0;
		private decimal _rec_30;
		private decimal _rec_60;
		private decimal _rec_90;
		private decimal _payPlan;
		private decimal _creditBalance;
		private decimal _begBalance;
		/// <summary>
		/// Patient and family counts. They are loaded and saved through their properties, but no
		/// method in this class changes them.
		/// </summary>
		private int _newPats;
		private int _deletedPats;
		private int _referredPats;
		private int _activePats;
		private int _totalPats;
		private int _insuredPats;
		private int _malePats;
		private int _femalePats;
		private int _otherGenderPats;
		private int _patsUnder12;
		private int _patsOver65;
		private int _families;
		private int _missedPmts;
		private decimal _lateCharges;
		/// <summary>
		/// Year-to-date partners of the period fields. They change only inside the paired Adjust
		/// methods, never on their own.
		/// </summary>
		private decimal _begBalanceYTD;
		private decimal _totalChargesYTD;
		private decimal _insChargesYTD;
		private decimal _adjChargesYTD;
		private decimal _financeChargesYTD;
		private decimal _guarPmtsYTD;
		private decimal _insPmtsYTD;
		private decimal _adjPmtYTD;
		private int _newPatsYTD;
		private int _deletedPatsYTD;
		private int _referredPatsYTD;
		private int _missedPmtsYTD;
		private decimal _specAdjChargesYTD;
		private decimal _specAdjPmtsYTD;

		/// <summary>
		/// Used by the static helpers, which create an empty record and then call Load themselves
		/// so they can test its result.
		/// </summary>
		public TotalsRecord()
		{
		}

		public TotalsRecord(short totalsType, short month, short year, string providerId) : this(totalsType, month, year, providerId, null)
		{
		}

		/// <summary>
		/// Loads the row for the given key on construction, so the caller gets a populated record
		/// without a separate Load call.
		/// </summary>
		public TotalsRecord(short totalsType, short month, short year, string providerId, IConnection con)
		{
			// When no connection is passed, one is opened here and disposed in the finally block.
			// A connection the caller supplies is left open for the caller.
			IConnection connection = con ?? Rallato.Persist.Core.Manager.GetNewConnection();

			try
			{
				// The boolean result of Load is ignored here. Total_Update instead checks
				// ProviderId afterward to decide whether a row was found.
				base.Load<TotalsRecord>((new object[] { totalsType, month, year, providerId }), connection);
			}
			finally
			{
				if (con == null)
					connection.Dispose();
			}
		}

		/// <summary>
		/// Setters on key columns raise both KeyValueChanged and Dirty. Non-key setters further
		/// down raise only Dirty.
		/// </summary>
		[ColumnMapping("totalstype"), KeyColumn]
		public short TotalsType
		{
			get { return this._totalsType; }
			set
			{
				// Assigning the value the field already holds sets neither flag, so re-assigning a
				// key does not mark the record as changed.
				if (this._totalsType != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;

					this._totalsType = value;
				}
			}
		}

		[KeyColumn, ColumnMapping("mon")]
		public short Month
		{
			get { return this._month; }
			set
			{
				if (this._month != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;

					this._month = value;
				}
			}
		}

		[ColumnMapping("yr"), KeyColumn]
		public short Year
		{
			get { return this._year; }
			set
			{
				if (this._year != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;

					this._year = value;
				}
			}
		}

		[KeyColumn, ColumnMapping("provid")]
		public string ProviderId
		{
			get { return this._providerId; }
			set
			{
				// String inequality compares by value, so a null and an empty provider id count as
				// different and would set both flags.
				if (this._providerId != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;

					this._providerId = value;
				}
			}
		}

		[ColumnMapping("begmon")]
		public short BegMonth
		{
			get { return this._begMonth; }
			set
			{
				// This is not a key column, so only Dirty is raised.
				if (this._begMonth != value)
				{
					base.Dirty = true;

					this._begMonth = value;
				}
			}
		}

		[ColumnMapping("begyr")]
		public short BegYear
		{
			get { return this._begYear; }
			set
			{
				if (this._begYear != value)
				{
					base.Dirty = true;

					this._begYear = value;
				}
			}
		}

		[ColumnMapping("totalcharges")]
		public decimal TotalCharges
		{
			get { return this._totalCharges; }
			set
			{
				if (this._totalCharges != value)
				{
					base.Dirty = true;

					this._totalCharges = value;
				}
			}
		}

		[ColumnMapping("chargesins")]
		public decimal InsCharges
		{
			get { return this._insCharges; }
			set
			{
				if (this._insCharges != value)
				{
					base.Dirty = true;

					this._insCharges = value;
				}
			}
		}

		[ColumnMapping("chargesadj")]
		public decimal AdjCharges
		{
			get { return this._adjCharges; }
			set
			{
				if (this._adjCharges != value)
				{
					base.Dirty = true;

					this._adjCharges = value;
				}
			}
		}

		[ColumnMapping("financecharges")]
		public decimal FinCharges
		{
			get { return this._finCharges; }
			set
			{
				if (this._finCharges != value)
				{
					base.Dirty = true;

					this._finCharges = value;
				}
			}
		}

		[ColumnMapping("payments")]
		public decimal GuarantorPayments
		{
			get { return this._guarPmts; }
			set
			{
				if (this._guarPmts != value)
				{
					base.Dirty = true;

					this._guarPmts = value;
				}
			}
		}

		[ColumnMapping("paymentsins")]
		public decimal InsPmts
		{
			get { return this._insPmts; }
			set
			{
				if (this._insPmts != value)
				{
					base.Dirty = true;

					this._insPmts = value;
				}
			}
		}

		[ColumnMapping("paymentsadj")]
		public decimal AdjPmt
		{
			get { return this._adjPmt; }
			set
			{
				if (this._adjPmt != value)
				{
					base.Dirty = true;

					this._adjPmt = value;
				}
			}
		}

		[ColumnMapping("chargesspecialadjmtd")]
		public decimal SpecAdjCharges
		{
			get { return this._specAdjCharges; }
			set
			{
				if (this._specAdjCharges != value)
				{
					base.Dirty = true;

					this._specAdjCharges = value;
				}
			}
		}

		[ColumnMapping("paymentsspecialadjmtd")]
		public decimal SpecAdjPmts
		{
			get { return this._specAdjPmts; }
			set
			{
				if (this._specAdjPmts != value)
				{
					base.Dirty = true;

					this._specAdjPmts = value;
				}
			}
		}

		[ColumnMapping("latechargesmtd")]
		public decimal LateChargesMTD
		{
			get { return this._lateChargesMTD; }
			set
			{
				if (this._lateChargesMTD != value)
				{
					base.Dirty = true;

					this._lateChargesMTD = value;
				}
			}
		}

		[ColumnMapping("latechargesytd")]
		public decimal LateChargesYTD
		{
			get { return this._lateChargesYTD; }
			set
			{
				if (this._lateChargesYTD != value)
				{
					base.Dirty = true;

					this._lateChargesYTD = value;
				}
			}
		}

		[ColumnMapping("currentpaymentagreementbalance")]
		public decimal CurPmtAgreeBalance
		{
			get { return this._curPmtAgreeBalance; }
			set
			{
				if (this._curPmtAgreeBalance != value)
				{
					base.Dirty = true;

					this._curPmtAgreeBalance = value;
				}
			}
		}

		/// <summary>
		/// This bucket is also changed directly by AdjustFinanceCharges and AdjustLateCharges, not
		/// only by AdjustAgingBins.
		/// </summary>
		[ColumnMapping("rec0")]
		public decimal Aging0to30
		{
			get { return this._rec_0; }
			set
			{
				if (this._rec_0 != value)
				{
					base.Dirty = true;

					this._rec_0 = value;
				}
			}
		}

		[ColumnMapping("rec30")]
		public decimal Aging31to60
		{
			get { return this._rec_30; }
			set
			{
				if (this._rec_30 != value)
				{
					base.Dirty = true;

					this._rec_30 = value;
				}
			}
		}

		[ColumnMapping("rec60")]
		public decimal Aging61to90
		{
			get { return this._rec_60; }
			set
			{
				if (this._rec_60 != value)
				{
					base.Dirty = true;

					this._rec_60 = value;
				}
			}
		}

		[ColumnMapping("rec90")]
		public decimal Aging91plus
		{
			get { return this._rec_90; }
			set
			{
				if (this._rec_90 != value)
				{
					base.Dirty = true;

					this._rec_90 = value;
				}
			}
		}

		[ColumnMapping("payplan")]
		public decimal PayPlan
		{
			get { return this._payPlan; }
			set
			{
				if (this._payPlan != value)
				{
					base.Dirty = true;

					this._payPlan = value;
				}
			}
		}

		/// <summary>
		/// AdjustCreditBalance keeps this as the running sum of negative 0-30 bucket values, so it
		/// holds zero or a negative amount if it starts at zero.
		/// </summary>
		[ColumnMapping("currentcreditbalance")]
		public decimal CreditBalance
		{
			get { return this._creditBalance; }
			set
			{
				if (this._creditBalance != value)
				{
					base.Dirty = true;

					this._creditBalance = value;
				}
			}
		}

		[ColumnMapping("begbalance")]
		public decimal BegBalance
		{
			get { return this._begBalance; }
			set
			{
				if (this._begBalance != value)
				{
					base.Dirty = true;

					this._begBalance = value;
				}
			}
		}

		[ColumnMapping("newpatcount")]
		public int NewPats
		{
			get { return this._newPats; }
			set
			{
				if (this._newPats != value)
				{
					base.Dirty = true;

					this._newPats = value;
				}
			}
		}

		[ColumnMapping("deletedpatcount")]
		public int DeletedPats
		{
			get { return this._deletedPats; }
			set
			{
				if (this._deletedPats != value)
				{
					base.Dirty = true;

					this._deletedPats = value;
				}
			}
		}

		[ColumnMapping("referredpatcount")]
		public int ReferredPats
		{
			get { return this._referredPats; }
			set
			{
				if (this._referredPats != value)
				{
					base.Dirty = true;

					this._referredPats = value;
				}
			}
		}

		[ColumnMapping("activepatcount")]
		public int ActivePats
		{
			get { return this._activePats; }
			set
			{
				if (this._activePats != value)
				{
					base.Dirty = true;

					this._activePats = value;
				}
			}
		}

		[ColumnMapping("totalpatcount")]
		public int TotalPats
		{
			get { return this._totalPats; }
			set
			{
				if (this._totalPats != value)
				{
					base.Dirty = true;

					this._totalPats = value;
				}
			}
		}

		[ColumnMapping("insuredpatcount")]
		public int InsuredPats
		{
			get { return this._insuredPats; }
			set
			{
				if (this._insuredPats != value)
				{
					base.Dirty = true;

					this._insuredPats = value;
				}
			}
		}

		[ColumnMapping("malepatcount")]
		public int MalePats
		{
			get { return this._malePats; }
			set
			{
				if (this._malePats != value)
				{
					base.Dirty = true;

					this._malePats = value;
				}
			}
		}

		[ColumnMapping("femalepatcount")]
		public int FemalePats
		{
			get { return this._femalePats; }
			set
			{
				if (this._femalePats != value)
				{
					base.Dirty = true;

					this._femalePats = value;
				}
			}
		}

		[ColumnMapping("otherGenderpatcount")]
		public int OtherGenderPats
		{
			get { return this._otherGenderPats; }
			set
			{
				if (this._otherGenderPats != value)
				{
					base.Dirty = true;

					this._otherGenderPats = value;
				}
			}
		}

		[ColumnMapping("under12patcount")]
		public int PatsUnder12
		{
			get { return this._patsUnder12; }
			set
			{
				if (this._patsUnder12 != value)
				{
					base.Dirty = true;

					this._patsUnder12 = value;
				}
			}
		}

		[ColumnMapping("over65patcount")]
		public int PatsOver65
		{
			get { return this._patsOver65; }
			set
			{
				if (this._patsOver65 != value)
				{
					base.Dirty = true;

					this._patsOver65 = value;
				}
			}
		}

		[ColumnMapping("familycount")]
		public int Families
		{
			get { return this._families; }
			set
			{
				if (this._families != value)
				{
					base.Dirty = true;

					this._families = value;
				}
			}
		}

		[ColumnMapping("missedpaymentcount")]
		public int MissedPmts
		{
			get { return this._missedPmts; }
			set
			{
				if (this._missedPmts != value)
				{
					base.Dirty = true;

					this._missedPmts = value;
				}
			}
		}

		/// <summary>
		/// This column is separate from LateChargesMTD; AdjustLateCharges does not touch it.
		/// </summary>
		[ColumnMapping("latecharges")]
		public decimal LateCharges
		{
			get { return this._lateCharges; }
			set
			{
				if (this._lateCharges != value)
				{
					base.Dirty = true;

					this._lateCharges = value;
				}
			}
		}

		[ColumnMapping("yrbegbalance")]
		public decimal BegBalanceYTD
		{
			get { return this._begBalanceYTD; }
			set
			{
				if (this._begBalanceYTD != value)
				{
					base.Dirty = true;

					this._begBalanceYTD = value;
				}
			}
		}

		[ColumnMapping("chargesytd")]
		public decimal TotalChargesYTD
		{
			get { return this._totalChargesYTD; }
			set
			{
				if (this._totalChargesYTD != value)
				{
					base.Dirty = true;

					this._totalChargesYTD = value;
				}
			}
		}

		[ColumnMapping("chargesinsytd")]
		public decimal InsChargesYTD
		{
			get { return this._insChargesYTD; }
			set
			{
				if (this._insChargesYTD != value)
				{
					base.Dirty = true;

					this._insChargesYTD = value;
				}
			}
		}

		[ColumnMapping("chargesadjytd")]
		public decimal AdjChargesYTD
		{
			get { return this._adjChargesYTD; }
			set
			{
				if (this._adjChargesYTD != value)
				{
					base.Dirty = true;

					this._adjChargesYTD = value;
				}
			}
		}

		[ColumnMapping("financechargeytd")]
		public decimal FinanceChargesYTD
		{
			get { return this._financeChargesYTD; }
			set
			{
				if (this._financeChargesYTD != value)
				{
					base.Dirty = true;

					this._financeChargesYTD = value;
				}
			}
		}

		[ColumnMapping("paymentsytd")]
		public decimal GuarantorPaymentsYTD
		{
			get { return this._guarPmtsYTD; }
			set
			{
				if (this._guarPmtsYTD != value)
				{
					base.Dirty = true;

					this._guarPmtsYTD = value;
				}
			}
		}

		[ColumnMapping("paymentsinsytd")]
		public decimal InsPmtsYTD
		{
			get { return this._insPmtsYTD; }
			set
			{
				if (this._insPmtsYTD != value)
				{
					base.Dirty = true;

					this._insPmtsYTD = value;
				}
			}
		}

		[ColumnMapping("paymentsadjytd")]
		public decimal AdjPmtYTD
		{
			get { return this._adjPmtYTD; }
			set
			{
				if (this._adjPmtYTD != value)
				{
					base.Dirty = true;

					this._adjPmtYTD = value;
				}
			}
		}

		[ColumnMapping("newpatcountytd")]
		public int NewPatsYTD
		{
			get { return this._newPatsYTD; }
			set
			{
				if (this._newPatsYTD != value)
				{
					base.Dirty = true;

					this._newPatsYTD = value;
				}
			}
		}

		[ColumnMapping("deletedpatcountytd")]
		public int DeletedPatsYTD
		{
			get { return this._deletedPatsYTD; }
			set
			{
				if (this._deletedPatsYTD != value)
				{
					base.Dirty = true;

					this._deletedPatsYTD = value;
				}
			}
		}

		[ColumnMapping("referredpatcountytd")]
		public int ReferredPatsYTD
		{
			get { return this._referredPatsYTD; }
			set
			{
				if (this._referredPatsYTD != value)
				{
					base.Dirty = true;

					this._referredPatsYTD = value;
				}
			}
		}

		[ColumnMapping("missedpaymentcountytd")]
		public int MissedPmtsYTD
		{
			get { return this._missedPmtsYTD; }
			set
			{
				if (this._missedPmtsYTD != value)
				{
					base.Dirty = true;

					this._missedPmtsYTD = value;
				}
			}
		}

		[ColumnMapping("chargesspecialadjytd")]
		public decimal SpecAdjChargesYTD
		{
			get { return this._specAdjChargesYTD; }
			set
			{
				if (this._specAdjChargesYTD != value)
				{
					base.Dirty = true;

					this._specAdjChargesYTD = value;
				}
			}
		}

		[ColumnMapping("paymentsspecialadjytd")]
		public decimal SpecAdjPmtsYTD
		{
			get { return this._specAdjPmtsYTD; }
			set
			{
				if (this._specAdjPmtsYTD != value)
				{
					base.Dirty = true;

					this._specAdjPmtsYTD = value;
				}
			}
		}

        /// <summary>
        /// Returns the provider's current-totals row, or null when Load reports no row. The static
        /// update paths rely on this null to skip providers that have no totals.
        /// </summary>
        public static TotalsRecord LoadCurrentTotalsForProvider(string providerId, IConnection connection)
        {
            var totalsRecord = new TotalsRecord();
            // The zeros are cast to short because the array holds objects, and a bare 0 would be
            // boxed as int rather than matching the short key properties.
            if (totalsRecord.Load<TotalsRecord>(new object[] { (short)0, (short)0, (short)0, providerId }, connection))
                return totalsRecord;
            else
                return null;
        }

        /// <summary>
        /// Adds the rounded per-bucket difference between the new and original aging. For example,
        /// a 0-30 bucket that goes from 100.00 to 60.00 lowers Aging0to30 by 40.00, and unchanged
        /// buckets add zero.
        /// </summary>
        public void AdjustAgingBins(AgingRecord orignalAging, AgingRecord newAging)
        {
            this.Aging0to30 += Math.Round(newAging.Aging0to30 - orignalAging.Aging0to30, 2);
            this.Aging31to60 += Math.Round(newAging.Aging31to60 - orignalAging.Aging31to60, 2);
            this.Aging61to90 += Math.Round(newAging.Aging61to90 - orignalAging.Aging61to90, 2);
            this.Aging91plus += Math.Round(newAging.Aging91plus - orignalAging.Aging91plus, 2);
        }

        /// <summary>
        /// Only the 0-30 bucket affects the credit balance. If it goes from -20 to 10, the -20 is
        /// removed (+20). If it goes from 5 to -15, -15 is added. If it goes from -20 to -50, the
        /// -30 difference is added. When both values are zero or positive, nothing is added.
        /// </summary>
        public void AdjustCreditBalance(AgingRecord originalAging, AgingRecord newAging)
        {
            if (newAging.Aging0to30 >= 0 && originalAging.Aging0to30 < 0)
                this.CreditBalance -= originalAging.Aging0to30;
            else if (newAging.Aging0to30 < 0 && originalAging.Aging0to30 >= 0)
                this.CreditBalance += newAging.Aging0to30;
            else if (newAging.Aging0to30 < 0 && originalAging.Aging0to30 < 0)
                this.CreditBalance += newAging.Aging0to30 - originalAging.Aging0to30;

            // Rounds to cents even when no branch above ran, so earlier unrounded balances are
            // normalized too.
            this.CreditBalance = Math.Round(this.CreditBalance, 2);
        }
        /// <summary>
        /// Returns 1 or 0 as a decimal rather than a bool. The result is 1 only when the guarantor
        /// has a payment agreement, the transaction qualifies, and the agreement date is on or
        /// before the transaction date.
        /// </summary>
        public static decimal ShouldAmountApplyToPayAgreement(IFinanceData data)
        {
            PmtAgreeRecord par = PmtAgreeRecord.GetPmtAgreementForGuar(data.GuarantorId, null);
            if (par == null)
                return 0;

            // Payments qualify only when flagged to apply to the agreement. Charge and credit
            // adjustments qualify without the flag, and every other finance type returns 0.
            if (data.FinanceType == EFinanceType.Payment)
            {
                if (!data.ApplyToPaymentAgreement)
                    return 0;
            }
            else if (data.FinanceType != EFinanceType.ChargeAdjustment && data.FinanceType != EFinanceType.CreditAdjustment)
                return 0;

            // An agreement dated after the transaction does not take it, so back-dated entries are
            // excluded.
            if (par.PADate <= data.Date)
                return 1;

            return 0;
        }

        /// <summary>
        /// The order matters. The initial provider is reversed first, then the transaction provider
        /// gets the net amount, then the primary provider gets the aging and credit changes. Each
        /// Update failure throws, and no earlier Update is rolled back here.
        /// </summary>
        public static void UpdateCurrentTotals(AgingRecord initialAging, AgingRecord newAging, IFinanceData data, IConnection connection)
        {
            var guarantorPrimaryProviderId = LoadGuarantorPrimaryProviderId(data.GuarantorId, connection);
            var mutableData = data as IFinanceDataMutable;

            // The old provider is reversed whenever the provider id changed, whatever the action
            // is. The net amount below then adds the full new amount to the new provider.
            if (mutableData != null && mutableData.InitialProviderId != data.ProviderId)
                UpdateInitialProviderTotals(mutableData, connection);

            var primaryProviderTotals = LoadCurrentTotalsForProvider(guarantorPrimaryProviderId, connection);

            // Use the primary provider if the transaction provider is the same. Improves performance in the case both providers are the same.
            var transactionProviderTotals = primaryProviderTotals;

            // When the two ids match, both variables refer to the same object. The amount change
            // is then saved first, and the aging changes are saved on the same record in a second
            // Update.
            if (guarantorPrimaryProviderId != data.ProviderId)
                transactionProviderTotals = LoadCurrentTotalsForProvider(data.ProviderId, connection);

            // A provider with no current-totals row is skipped silently rather than treated as an
            // error.
            if (transactionProviderTotals != null)
                UpdateTransactionProviderTotals(data, mutableData, transactionProviderTotals, connection);

            if (primaryProviderTotals != null)
            {
                // Aging and credit balance always go to the guarantor's primary provider, not to
                // the provider named on the transaction.
                primaryProviderTotals.AdjustAgingBins(initialAging, newAging);
                primaryProviderTotals.AdjustCreditBalance(initialAging, newAging);
                if (!primaryProviderTotals.Update(connection))
                    throw new InvalidOperationException("Cannot update Totals Record of guarantor's primary provider.");

            }
        }

        /// <summary>
        /// Reads the first provider column of the guarantor's own patient row. It throws when no
        /// row is found or the value is blank, so UpdateCurrentTotals never continues without a
        /// primary provider.
        /// </summary>
        private static string LoadGuarantorPrimaryProviderId(int guarantorId, IConnection connection)
        {
            // The query result is cast to List<object>, and its first item is taken with an as
            // string cast. An empty list or a value that is not a string both end up as null and
            // hit the throw below.
            var providerId = ((List<object>)connection.ExecuteSQLQuerySelect(string.Format(@"SELECT ProvID1 FROM admin.Patient WHERE GuarId = {0} AND isguar = 1", guarantorId), null)).FirstOrDefault() as string;

            if (string.IsNullOrWhiteSpace(providerId))
                throw new InvalidOperationException("Cannot load guarantor's primary provider.");

            return providerId;
        }

        /// <summary>
        /// Works out how much the totals should change for this transaction, applies it by finance
        /// type, and saves the record.
        /// </summary>
        private static void UpdateTransactionProviderTotals(IFinanceData data, IFinanceDataMutable mutableData, TotalsRecord transactionProviderTotalsRecord, IConnection connection)
        {
            // Calculate the net amount to adjust the totals for
            decimal netAmount = data.Amount;

            // Without braces, the else-if belongs to the inner check on Action. Example: a void of
            // 50 gives -50, and an update from 50 to 80 on the same provider gives 30. Any other
            // case, including an update that moved provider, uses the full amount.
            if (mutableData != null)
                if (mutableData.Action == Rallato.Common.Finance.FinanceAction.Void)
                    netAmount = mutableData.InitialAmount * -1;
                else if(mutableData.Action == Rallato.Common.Finance.FinanceAction.Update && data.ProviderId == mutableData.InitialProviderId)
                    netAmount = data.Amount - mutableData.InitialAmount;
            
            // The payment-agreement flag comes from the transaction itself, not from
            // ShouldAmountApplyToPayAgreement.
            AdjustTotalsAmount(transactionProviderTotalsRecord, data.FinanceType, netAmount, data.ApplyToPaymentAgreement);

            if (!transactionProviderTotalsRecord.Update(connection))
                throw new InvalidOperationException("Cannot update Totals Record of current transaction Provider.");
        }

        /// <summary>
        /// Reverses the original amount on the provider the transaction was first recorded under,
        /// for example adding -50 for an original 50. Nothing happens if that provider has no
        /// current-totals row.
        /// </summary>
        private static void UpdateInitialProviderTotals(IFinanceDataMutable data, IConnection connection)
        {
            if (data == null)
                return;

            var initialProviderTotalRecord = LoadCurrentTotalsForProvider(data.InitialProviderId, connection);

            if (initialProviderTotalRecord != null)
            {
                AdjustTotalsAmount(initialProviderTotalRecord, data.FinanceType, data.InitialAmount * -1, data.ApplyToPaymentAgreement);

                if (!initialProviderTotalRecord.Update(connection))
                    throw new InvalidOperationException("Cannot update Totals Record of initial Provider.");
            }
        }

        /// <summary>
        /// Applies the full transaction amount, with no void or update netting, plus the aging and
        /// credit changes, all to the transaction provider's current row in one Update. It returns
        /// false instead of throwing when the row is missing or the save fails.
        /// </summary>
        [Obsolete("Use UpdateCurrentTotals")]
        public static bool AdjustAgingBins(IConnection con, AgingRecord originalAging, AgingRecord newAging, IFinanceData data)
        {
            bool success = false;
            TotalsRecord totals = new TotalsRecord();

            if (totals.Load<TotalsRecord>(new object[] { (short)0, (short)0, (short)0, data.ProviderId }, con))
            {
                AdjustTotalsAmount(totals, data.FinanceType, data.Amount, data.ApplyToPaymentAgreement);
                totals.AdjustAgingBins(originalAging, newAging);
                totals.AdjustCreditBalance(originalAging, newAging);
                success = totals.Update(con);
            }
            return success;
        }

        /// <summary>
        /// Routes the amount to one total by finance type. Credit adjustments go to AdjPmt and
        /// charge adjustments to AdjCharges, while procedures raise TotalCharges.
        /// </summary>
        static void AdjustTotalsAmount(TotalsRecord totals, EFinanceType financeType, decimal amount, bool applyToPaymentAgreement)
        {
            switch (financeType)
            {
                case EFinanceType.Payment:
                    totals.AdjustPayments(amount, applyToPaymentAgreement);
                    break;
                case EFinanceType.ChargeAdjustment:
                    totals.AdjustAdjustmentCharges(amount);
                    break;
                case EFinanceType.CreditAdjustment:
                    totals.AdjustPayment(amount);
                    break;
                case EFinanceType.Procedure:
                    totals.AdjustTotalCharges(amount);
                    break;
                // Any finance type not listed above is booked as a finance charge. That path also
                // raises Aging0to30, separately from any change AdjustAgingBins makes.
                default:
                    totals.AdjustFinanceCharges(amount, applyToPaymentAgreement);
                    break;
            }
        }

        /// <summary>
        /// Adds the payment to the guarantor payment totals. When the flag is set, the same amount
        /// also goes to the payment-agreement balance.
        /// </summary>
        void AdjustPayments(decimal amount,bool applyToPayment)
        {
            this.GuarantorPayments += amount;
            this.GuarantorPaymentsYTD += amount;

            if (applyToPayment)
            {
                this.CurPmtAgreeBalance += amount;
            }

        }
        /// <summary>
        /// Transaction kinds used by TotalTrans. TotalTransType produces only some of these.
        /// </summary>
        public enum ETotalsFTransType
        {
            TRANS_NOTHING,
            TRANS_CHARGE,
            TRANS_CHARGE_INS,
            TRANS_CHARGE_ADJ,
            TRANS_FINCHARGE,
            TRANS_PAYMENT,
            TRANS_PAYMENT_INS,
            TRANS_PAYMENT_ADJ,
            TRANS_PAYMENTPLAN,
            TRANS_CREDIT_BAL,
            TRANS_RECALLS,
            TRANS_RECALLSCOMP,
            TRANS_RECALLSOLDCOMP,
            TRANS_MISSEDPAYMENT,
            TRANS_CHARGE_SPECIALADJ,
            TRANS_PAYMENT_SPECIALADJ,
            TRANS_LATE_CHARGE,
            TRANS_PAYMENT_AGREEMENT
        }

        /// <summary>
        /// Classifies a transaction from its chart status, sign and charge class. Completed items
        /// are charges. Financial items with a positive amount map to charge kinds, and zero or
        /// negative amounts map to payment kinds.
        /// </summary>
        public static ETotalsFTransType TotalTransType(IFinanceData data)
        {
            // Anything that is neither Completed nor Financial keeps this finance-charge default.
            // So do the cases below that do not assign a value.
            ETotalsFTransType TransType = ETotalsFTransType.TRANS_FINCHARGE;

            if (data.Chart_Status == Rallato.Common.Progress.EChartStatus.Completed)
                TransType = ETotalsFTransType.TRANS_CHARGE; // Charge
            else if (data.Chart_Status == Rallato.Common.Progress.EChartStatus.Financial)
            {
                // A zero amount falls into the else branch and is classified as a payment kind.
                if (data.Amount > 0)
                {
                    switch (data.ChargeClass)
                    {
                        case Rallato.Common.Progress.EProcLogClass.Payment:
                            TransType = ETotalsFTransType.TRANS_CHARGE_ADJ;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.FinanceCharge:
                            TransType = ETotalsFTransType.TRANS_FINCHARGE;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.LateCharge:
                            TransType = ETotalsFTransType.TRANS_LATE_CHARGE;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.SpecialAdjustment:
                            TransType = ETotalsFTransType.TRANS_CHARGE_SPECIALADJ;
                            break;
                        default:
                            TransType = ETotalsFTransType.TRANS_CHARGE_ADJ;
                            break;
                    }
                }
                else
                {
                    switch (data.ChargeClass)
                    {
                        case Rallato.Common.Progress.EProcLogClass.Payment:
                            // A Payment-class entry with an order other than 1 is not reclassified
                            // and stays TRANS_FINCHARGE.
                            if (data.Order == 1)
                                TransType = ETotalsFTransType.TRANS_PAYMENT_ADJ;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.PayBook:
                            TransType = ETotalsFTransType.TRANS_PAYMENT_ADJ;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.Insurance:
                            TransType = ETotalsFTransType.TRANS_PAYMENT_INS;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.FinanceCharge:
                            TransType = ETotalsFTransType.TRANS_FINCHARGE;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.LateCharge:
                            TransType = ETotalsFTransType.TRANS_LATE_CHARGE;
                            break;
                        case Rallato.Common.Progress.EProcLogClass.SpecialAdjustment:
                            TransType = ETotalsFTransType.TRANS_PAYMENT_SPECIALADJ;
                            break;
                        default:
                            TransType = ETotalsFTransType.TRANS_PAYMENT;
                            break;
                    }
                }
            }

            return TransType;
        }

        /// <summary>
        /// Applies one classified amount to the row for the given year, month, type and provider,
        /// then saves it. It returns false, after writing a console message, when the row is not
        /// found or the save fails.
        /// </summary>
        public static bool Total_Update(IConnection con, short yr, short month, short type,
                                      string provid, TotalsRecord.ETotalsFTransType ByTrans, 
                                      decimal Amount, decimal Amount2)
        {
            // When both amounts are zero, it returns success without loading anything, since no
            // total would change.
            if (Amount == 0 && Amount2 == 0)
                return true;

            // The arguments are passed to the constructor in key order: type, month, year,
            // provider.
            TotalsRecord trec = new TotalsRecord(type, month, yr, provid, con);
            // An empty ProviderId after loading is taken to mean no row matched the key.
            if (!string.IsNullOrEmpty(trec.ProviderId))
            {
                TotalsRecord tRec = trec;

                TotalTrans(tRec, ByTrans, Amount, Amount2);

                if (tRec.Update(con))
                    return true;
            }
            
            // Reached both when the row is missing and when Update returns false. The message does
            // not say which of the two happened.
            Console.WriteLine(string.Format("Failed to update totals record={0}/{1} for provid={2} and type={3}", month, yr, provid, type));
            return false;
        }

        public void AdjustTotalCharges(decimal amount)
        {
            this.TotalCharges += amount;
            this.TotalChargesYTD += amount;
        }

        public void AdjustAdjustmentCharges(decimal amount)
        {
            this.AdjCharges += amount;
            this.AdjChargesYTD += amount;
        }

        public void AdjustInsuranceCharges(decimal amount)
        {
            this.InsCharges += amount;
            this.InsChargesYTD += amount;
        }

        public void AdjustSpecialAdjCharges(decimal amount)
        {
            this.SpecAdjCharges += amount;		
            this.SpecAdjChargesYTD += amount;
        }

        /// <summary>
        /// A finance charge raises FinCharges and its YTD, and also adds straight into the 0-30
        /// aging bucket.
        /// </summary>
        public void AdjustFinanceCharges(decimal amount, bool applyToPaymentAgreement)
        {
            this.FinCharges += amount;
            this.Aging0to30 += amount;
            this.FinanceChargesYTD += amount;

            if (applyToPaymentAgreement)
            {
                this.CurPmtAgreeBalance += amount;
            }
        }

        /// <summary>
        /// Works like AdjustFinanceCharges, but for late charges. It moves LateChargesMTD, not the
        /// separate LateCharges column.
        /// </summary>
        public void AdjustLateCharges(decimal amount, bool applyToPaymentAgreement)
        {
            this.LateChargesMTD += amount;
            this.Aging0to30 += amount;
            this.LateChargesYTD += amount;

            if (applyToPaymentAgreement)
                this.CurPmtAgreeBalance += amount;
        }

        /// <summary>
        /// The decimal-to-int cast truncates toward zero, so 2.9 adds 2. A value outside int range
        /// throws OverflowException.
        /// </summary>
        public void AdjustMissedPayments(decimal amount)
        {
            this.MissedPmts += (int)amount;
            this.MissedPmtsYTD += (int)amount;
        }

        /// <summary>
        /// Here amount2 acts only as a switch: when it is positive, amount (not amount2) is added
        /// to the payment-agreement balance.
        /// </summary>
        public void AdjustGuarPayments(decimal amount, decimal amount2)
        {
            this.GuarantorPayments += amount;
            this.GuarantorPaymentsYTD += amount;

            if (amount2 > 0)
                this.CurPmtAgreeBalance += amount;

        }

        /// <summary>
        /// Debits lower the pay plan and credits raise it. For example, a debit of 100 and a credit
        /// of 30 change PayPlan by -70.
        /// </summary>
        public void AdjustPayPlan(decimal debitAmount, decimal creditAmount)
        {
            this.PayPlan -= debitAmount;
            this.PayPlan += creditAmount;
        }

        public void AdjustPayment(decimal amount)
        {
            this.AdjPmt += amount;
            this.AdjPmtYTD += amount;
        }

        public void AdjustCurrentPaymentAgreement(decimal amount)
        {
            this.CurPmtAgreeBalance += amount;
        }

        public void AdjustInsurancePayments(decimal amount)
        {
            this.InsPmts += amount;
            this.InsPmtsYTD += amount;
        }

        public void AdjustSpecialAdjPayments(decimal amount)
        {
            this.SpecAdjPmts += amount;
            this.SpecAdjPmtsYTD += amount;
        }

        /// <summary>
        /// For finance charges, late charges and payments, any nonzero amount2 becomes the
        /// payment-agreement flag. Kinds with no case here, such as TRANS_NOTHING, TRANS_CREDIT_BAL
        /// and the recall kinds, change nothing.
        /// </summary>
        [Obsolete("call the adjust functions directly.")]
        public static bool TotalTrans(TotalsRecord tRec, TotalsRecord.ETotalsFTransType byTrans, decimal amount, decimal amount2)
        {
            switch (byTrans)
            {
                case TotalsRecord.ETotalsFTransType.TRANS_CHARGE:
                    tRec.AdjustTotalCharges(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_CHARGE_ADJ:
                    tRec.AdjustAdjustmentCharges(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_CHARGE_INS:
                    tRec.AdjustInsuranceCharges(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_CHARGE_SPECIALADJ:
                    tRec.AdjustSpecialAdjCharges(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_FINCHARGE:
                    tRec.AdjustFinanceCharges(amount, amount2 != 0);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_LATE_CHARGE:
                    tRec.AdjustLateCharges(amount, amount2 != 0);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_MISSEDPAYMENT:
                    tRec.AdjustMissedPayments(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_PAYMENT:
                    tRec.AdjustPayments(amount, amount2 != 0);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_PAYMENTPLAN:
                    tRec.AdjustPayPlan(amount, amount2);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_PAYMENT_ADJ:
                    tRec.AdjustPayment(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_PAYMENT_AGREEMENT:
                    tRec.AdjustCurrentPaymentAgreement(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_PAYMENT_INS:
                    tRec.AdjustInsurancePayments(amount);
                    break;
                case TotalsRecord.ETotalsFTransType.TRANS_PAYMENT_SPECIALADJ:
                    tRec.AdjustSpecialAdjPayments(amount);
                    break;
            }

            // Returns true for every input, including kinds that changed nothing.
            return true;
        }
    }
}
