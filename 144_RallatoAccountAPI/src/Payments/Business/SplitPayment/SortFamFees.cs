namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
	using System;
	using PORep.FamilyFile;
	using POAssist;

	#region My Class

	internal class ProcedureInfo : IComparable<ProcedureInfo>
	{
		#region My Constructors/Destructors

		internal ProcedureInfo()
		{
			// DateTime.MinValue sorts before every real date, so an entry whose date is never set
			// comes first in date order.
			this.ProcedureDate = DateTime.MinValue;
			this.ProviderId = string.Empty;
			this.Amount = decimal.Zero;
			this.TempAmount = decimal.Zero;
			this.PatientId = 0;
		}
		#endregion

		#region Properties

		/// <summary>	Gets or sets the date of the procedure. </summary>
		internal DateTime ProcedureDate { get; set; }

		/// <summary>	Gets or sets the identifier of the patient. </summary>
		internal int PatientId { get; set; }

		/// <summary>	Gets or sets the identifier of the provider. </summary>
		internal string ProviderId { get; set; }

		/// <summary>	Gets or sets the amount. </summary>
		internal decimal Amount { get; set; }

		/// <summary>	Gets or sets the temporary amount. </summary>
		internal decimal TempAmount { get; set; }
		#endregion

		#region IComparable<ProcedureInfo> Members

		/// <summary>	Compares this object to another to determine their relative ordering. </summary>
		/// <param name="other">	Another instance to compare. </param>
		/// <returns>	Negative if this object is less than the other, 0 if they are equal, or positive if this is greater. </returns>
		int IComparable<ProcedureInfo>.CompareTo(ProcedureInfo other)
		{
			// Only the date is compared, so two procedures on the same day compare equal, and
			// List.Sort, which is not stable, may put them in either order.
			return this.ProcedureDate.CompareTo(other.ProcedureDate);
		}
		#endregion
	}

	public class PaymentAllocCreditBal : IComparable<PaymentAllocCreditBal>
	{
		#region Internal members
		internal DateTime dDate;
		internal string szProv;
		internal decimal mAmount;
		internal decimal mTempAmount;
		internal int PatientId;
		#endregion

		#region My Constructor/Destructor

		internal PaymentAllocCreditBal()
		{
			this.dDate = DateTime.MinValue;
			this.szProv = string.Empty;
			this.mAmount = new decimal();
			this.mTempAmount = new decimal();
			this.PatientId = 0;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Makes a copy.
		/// </summary>
		/// <returns></returns>
		public PaymentAllocCreditBal MakeCopy()
		{
			// This is a field-by-field copy and every field is a value type or an immutable
			// string, so changing the copy never changes the source entry.
			return new PaymentAllocCreditBal
			{
				dDate = this.dDate,
				szProv = this.szProv,
				mAmount = this.mAmount,
				mTempAmount = this.mTempAmount,
				PatientId = this.PatientId
			};
		}
		#endregion

		#region IComparable<PaymentAllocCreditBal> Members

		/// <summary>	Compares this object to another to determine their relative ordering. </summary>
		/// <param name="other">	Another instance to compare. </param>
		/// <returns>	Negative if this object is less than the other, 0 if they are equal, or positive if this is greater. </returns>
		int IComparable<PaymentAllocCreditBal>.CompareTo(PaymentAllocCreditBal other)
		{
			// Credits compare by date alone, which gives the oldest-first order; entries sharing a
			// date have no fixed relative order after sorting.
			return this.dDate.CompareTo(other.dDate);
		}
		#endregion
	}
	#endregion

	#region Provider Data Structure
	/// <summary>	Information about the provider. </summary>
	public class ProviderInfo : IComparable<ProviderInfo>
	{
		#region internal member
		/// <summary>holds the sum of Work.Amount which has the SameDate</summary>
		internal decimal SameDateTempBucket;
		#endregion

		public ProviderInfo()
		{
		}

		#region My Attributes/Properties

		/// <summary>	The provider identifier. </summary>
		internal string ProviderId { get; set; }
		/// <summary>	true if the provider is inactive. </summary>
		internal bool IsInactive { get; set; }
		/// <summary>	The completed work total. </summary>
		internal decimal CompletedWorkTotal { get; set; }
		/// <summary>	The payments total. </summary>
		internal decimal PaymentsTotal { get; set; }
		/// <summary>	The guarantor estimate. </summary>
		internal decimal GuarEstimate { get; set; }
		/// <summary>	The payment amount. </summary>
		internal decimal PaymentAmount { get; set; }
		/// <summary>	true to include, false to exclude. </summary>
		internal bool Include { get; set; }
		/// <summary>	Identifier for the patient. </summary>
		internal int PatientId { get; set; }
		/// <summary>	Gets the balance. </summary>
		/// <value>	The balance. </value>
		internal decimal Balance
		{
			// Payments are added rather than subtracted, so the balance is only a net figure when
			// PaymentsTotal carries the opposite sign to work, e.g. 150 work + -100 payments = 50.
			get { return this.CompletedWorkTotal + this.PaymentsTotal; }
		}
		#endregion

		#region My Constructor

		/// <param name="providerId"></param>
		/// <param name="isInactive"></param>
		/// <param name="completedWorkTotal"></param>
		/// <param name="paymentsTotal"></param>
		/// <param name="patientId"></param>
		internal ProviderInfo(string providerId, bool isInactive, decimal completedWorkTotal, decimal paymentsTotal, int patientId = default)
		{
			this.ProviderId = providerId;
			this.IsInactive = isInactive;
			this.CompletedWorkTotal = completedWorkTotal;
			this.PaymentsTotal = paymentsTotal;
			this.PatientId = patientId;
			this.GuarEstimate = decimal.Zero;
			this.PaymentAmount = decimal.Zero;
			this.Include = false;
			// Each provider starts from an empty same-date bucket and a zero payment, and stays
			// excluded until Include is set.
			this.SameDateTempBucket = decimal.Zero;
		}
		#endregion

		#region IComparable<ProviderInfo> Members

		/// <summary>	Compares this object to another to determine their relative ordering. </summary>
		/// <param name="other">	Another instance to compare. </param>
		/// <returns>	Negative if this object is less than the other, 0 if they are equal, or positive if this is greater. </returns>
		public int CompareTo(ProviderInfo other)
		{
			int x = 0;
			// Orders by balance, then by guarantor estimate, then by provider id, so a sorted list
			// goes from the lowest balance to the highest and ties break on estimate and then id.
			x = this.Balance.CompareTo(other.Balance);
			if (x == 0)
			{
				x = this.GuarEstimate.CompareTo(other.GuarEstimate);
				if (x == 0)
				{
					// This throws NullReferenceException when this ProviderId is null, which the
					// parameterless constructor leaves it as; a null other.ProviderId sorts first.
					x = this.ProviderId.CompareTo(other.ProviderId);
				}
			}
			return x;
		}
		#endregion
	}
	#endregion
}
