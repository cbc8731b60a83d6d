/*
 * Collects the inputs for inactivating a provider through a fluent builder. New creates an
 * instance whose ProviderStatus starts empty. Each With method then sets one value, or appends a
 * warning, on that same instance and returns it, so calls chain. The InactivateProviderContext
 * constructor copies these values and appends further warnings to the ProviderStatus it takes from
 * here.
 */
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider
{
	public class ContextParameters
	{
		public IAdjustmentType OffsettingChargeAdjustmentType { get; private set; }

		public IAdjustmentType OffsettingCreditAdjustmentType { get; private set; }

		public Provider ReplacementProvider { get; private set; }

		public IReadOnlyCollection<Provider> Providers { get; private set; }

		public IReadOnlyCollection<Staff> Staff { get; private set; }

		public Practice Practice { get; private set; }

		public ProviderStatus ProiderStatus { get; private set; }

		public IReadOnlyCollection<Transaction> Transactions { get; private set; }

		public bool ShouldTransferBalances { get; private set; }

	    public bool ShouldUpdatePostDatedCheques { get; private set; }

        /// <summary>
        /// Use New rather than the constructor: only New fills ProiderStatus, and the two warning
        /// methods call AppendStatus on it, which would fail on a null status.
        /// </summary>
        public static ContextParameters New()
		{
			return new ContextParameters
			{
				ProiderStatus = new ProviderStatus()
			};
		}

		/// <summary>
		/// Each With method changes this instance in place and returns it, not a copy.
		/// </summary>
		public ContextParameters WithReplacementProvider(Provider provider)
		{
			ReplacementProvider = provider;
			return this;
		}

		public ContextParameters WithOffsettingChargeAdjustmentType(IAdjustmentType offsettingChargeAdjustmentType)
		{
			OffsettingChargeAdjustmentType = offsettingChargeAdjustmentType;
			return this;
		}

		public ContextParameters WithOffsettingCreditAdjustmentType(IAdjustmentType offsettingCreditAdjustmentType)
		{
			OffsettingCreditAdjustmentType = offsettingCreditAdjustmentType;
			return this;
		}

		public ContextParameters WithProviders(IReadOnlyCollection<Provider> providers)
		{
			Providers = providers;
			return this;
		}

		public ContextParameters WithStaff(IReadOnlyCollection<Staff> staff)
		{
			Staff = staff;
			return this;
		}

		public ContextParameters WithPractice(Practice practice)
		{
			Practice = practice;
			return this;
		}

		/// <summary>
		/// Passing false adds nothing and never removes a warning appended earlier; each call with
		/// true calls AppendStatus again.
		/// </summary>
		public ContextParameters WithIsProviderTheOnlyPasswordAdministrator(bool isProviderPassAdmin)
		{
			if (isProviderPassAdmin)
			{
				ProiderStatus.AppendStatus(InactivationWarningStatus.TheOnlyPasswordAdministrator);
			}

			return this;
		}

		public ContextParameters WithTheOnlyPrimaryInPractice(bool isTheOnlyPrimaryInPractice)
		{
			if (isTheOnlyPrimaryInPractice)
			{
				ProiderStatus.AppendStatus(InactivationWarningStatus.TheOnlyPrimaryProvider);
			}

			return this;
		}

		public ContextParameters WithProviderTransactions(IReadOnlyCollection<Transaction> transactions)
		{
			Transactions = transactions;
			return this;
		}

        public ContextParameters WithShouldTransferBalances(bool shouldTransferBalances)
		{
			ShouldTransferBalances = shouldTransferBalances;
			return this;
		}

        public ContextParameters WithShouldUpdatePostDatedCheques(bool shouldUpdate)
        {
            ShouldUpdatePostDatedCheques = shouldUpdate;
            return this;
        }
    }
}
