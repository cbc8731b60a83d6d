/*
 * Extension methods that turn payment enums into display labels and turn labels back into enums.
 * For split methods, StringValue picks one of three label sets by dialog type. The parse methods
 * walk every enum value and compare its label with the text, so editing a label also changes what
 * parses back. Unknown values give an empty string, or "Undefined" for intervals, and unmatched
 * text parses to Undefined. The check-payment label also depends on a shared business-rule region
 * setting.
 */
using System;
using System.Dynamic;

namespace Rallato.Common.Finance
{
	public static class PaymentExtensionHelper
	{
		/// <summary>
		/// Turns an EPaymentSplitMethod enum into an easy-to read string based on the dialog type
		/// </summary>
		/// <param name="eSplitMethod">EPaymentSplitMethod to convert</param>
		/// <param name="dialogType">Type of dialog payment is being for</param>
		/// <returns></returns>
		public static string StringValue(this EPaymentSplitMethod eSplitMethod, TransactionDialogType dialogType)
		{
			// Both adjustment dialog types share one label set, and any other dialog type gives an
			// empty string.
			switch (dialogType)
			{
				case TransactionDialogType.Options:
					return StringValueOptions(eSplitMethod);

				case TransactionDialogType.Payments:
					return StringValuePayments(eSplitMethod);

				case TransactionDialogType.CreditAdjustment:
				case TransactionDialogType.ChargeAdjustment:
					return StringValueAdjustments(eSplitMethod);

				default:
					return "";
			}
		}

		/// <summary>
		/// Returns an EPaymentSplitMethod in a human-readable format for payments.
		/// </summary>
		/// <param name="eSplitMethod">Current split method</param>
		/// <returns>Human-readable string</returns>
		public static string StringValuePayments(this EPaymentSplitMethod eSplitMethod)
		{
			switch (eSplitMethod)
			{
				// Only Equal and Percent differ between the three label sets; FIFO and Guarantor
				// Estimate read the same everywhere.
				case EPaymentSplitMethod.Equal:
					return "Equal Payments";
				case EPaymentSplitMethod.FIFO:
					return "FIFO [First In First Out]";
				case EPaymentSplitMethod.GuarEstimate:
					return "Guarantor Estimate";
				case EPaymentSplitMethod.Percent:
					return "Percentage Payments";
				default:
					return "";
			}
		}

		/// <summary>
		/// Returns an EPaymentSplitMethod in a human-readable format for adjustments.
		/// </summary>
		/// <param name="eSplitMethod">Current split method</param>
		/// <returns>Human-readable string</returns>
		public static string StringValueAdjustments(this EPaymentSplitMethod eSplitMethod)
		{
			switch (eSplitMethod)
			{
				case EPaymentSplitMethod.Equal:
					return "Equal Adjustments";
				case EPaymentSplitMethod.FIFO:
					return "FIFO [First In First Out]";
				case EPaymentSplitMethod.GuarEstimate:
					return "Guarantor Estimate";
				case EPaymentSplitMethod.Percent:
					return "Percentage Adjustments";
				default:
					return "";
			}
		}

		/// <summary>
		/// Returns an EPaymentSplitMethod in a human-readable format for options.
		/// </summary>
		/// <param name="eSplitMethod">Current split method</param>
		/// <returns>Human-readable string</returns>
		public static string StringValueOptions(this EPaymentSplitMethod eSplitMethod)
		{
			switch (eSplitMethod)
			{
				// ParsePaymentSplitMethod matches against these Options labels only, so text from
				// the other sets, such as "Equal Payments", parses to Undefined.
				case EPaymentSplitMethod.Equal:
					return "Equal Payments/Adjustments";
				case EPaymentSplitMethod.FIFO:
					return "FIFO [First In First Out]";
				case EPaymentSplitMethod.GuarEstimate:
					return "Guarantor Estimate";
				case EPaymentSplitMethod.Percent:
					return "Percentage Payments/Adjustments";
				default:
					return "";
			}
		}

		public static bool IsFamilyAccountAllocation(this EPaymentAllocationType eAllocationType)
		{
			// True only for DoNotSplit_AttachToFamilyAccount and ByAccount; ByMultiPatient gives
			// false here.
			if (eAllocationType == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount || eAllocationType == EPaymentAllocationType.ByAccount)
			{
				return true;
			}
			return false;
		}

		public static bool IsSpecificPatientAllocation(this EPaymentAllocationType eAllocationType)
		{
			// True only for the two allocation types tied to one patient, whether split or not.
			if (eAllocationType == EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient ||
				eAllocationType == EPaymentAllocationType.BySpecificPatient)
			{
				return true;
			}
			return false;
		}

		public static string StringValue(this EPaymentAllocationType eAllocationType)
		{
			// ParsePaymentAllocationType compares text against these labels, so each labelled
			// value parses back from its label.
			switch (eAllocationType)
			{
				//Family Account
				case EPaymentAllocationType.ByAccount:
					return "Family Account";
				case EPaymentAllocationType.ByMultiPatient:
					return "Split By Family Members";
				case EPaymentAllocationType.BySpecificPatient:
					return "Current Patient";
				//Do not split Specific
				case EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient:
					return "Do Not Split Patient";
				//Do not split Account
				case EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount:
					return "Do Not Split Account";
				default:
					return "";
			}
		}

		public static EPaymentAllocationType ParsePaymentAllocationType(this string allocationTypeString)
		{
			var allocationType = EPaymentAllocationType.Undefined;
			// Steps through every defined allocation type. Unmatched text returns Undefined.
			foreach (EPaymentAllocationType a in Enum.GetValues(typeof(EPaymentAllocationType)))
			{
				// == is an ordinal, case-sensitive match, so "family account" does not match
				// "Family Account"; the first matching value wins.
				if (a.StringValue() == allocationTypeString)
				{
					allocationType = a;
					break;
				}
			}
			return allocationType;
		}

		public static EPaymentSplitMethod ParsePaymentSplitMethod(this string splitMethodString)
		{
			// For example, "Percentage Payments/Adjustments" gives Percent, and any text that
			// matches no Options label leaves Undefined.
			var splitMethod = EPaymentSplitMethod.Undefined;
			foreach (EPaymentSplitMethod m in Enum.GetValues(typeof(EPaymentSplitMethod)))
			{
				if (m.StringValueOptions() == splitMethodString)
				{
					splitMethod = m;
					break;
				}
			}
			return splitMethod;
		}

		public static bool IsSplitType(this EPaymentAllocationType eType)
		{
			// Undefined and both DoNotSplit types are the only non-split values; every other value
			// counts as a split type.
			if (eType == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount ||
				eType == EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient ||
				eType == EPaymentAllocationType.Undefined)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public static string StringValue(this EPaymentType eType)
		{
			switch (eType)
			{
				case EPaymentType.CheckPayment:
					// The region is read at call time, so the same enum value gives the "Cheque"
					// or the "Check" spelling depending on the current setting.
					if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
						return "Insurance Cheque Payment";
					else
						return "Insurance Check Payment";
				case EPaymentType.InsurancePayment:
					return "Insurance Electronic Payment";
				case EPaymentType.CreditCardPayment:
				// Both credit card types share one label, and any other payment type returns an
				// empty string.
				case EPaymentType.InsurancePayCreditCardPayment:
					return "Insurance Credit Card Payment";
				default:
					return "";
			}
		}

		public static string StringValue(this EPaymentAgreementInterval eValue)
		{
			// These labels are exactly the strings ParseString accepts, so each named interval
			// round-trips, and "Undefined" also maps back to Undefined.
			switch (eValue)
			{
				case EPaymentAgreementInterval.Once:
					return "Once";
				case EPaymentAgreementInterval.Monthly:
					return "Monthly";
				case EPaymentAgreementInterval.SemiMonthly:
					return "Semi-Monthly";
				case EPaymentAgreementInterval.BiWeekly:
					return "Bi-Weekly";
				case EPaymentAgreementInterval.Weekly:
					return "Weekly";
				default:
					return "Undefined";
			}
		}


		/// <summary>
		/// Takes a string name and parses it for the corresponding EPaymentAgreementInterval enumeration value.
		/// </summary>
		/// <param name="name">The string to be parsed</param>
		/// <returns>The EPaymentAgreementInterval enumeration equivalent</returns>
		public static EPaymentAgreementInterval ParseString(this string name)
		{
			var interval = EPaymentAgreementInterval.Undefined;

			// Matching is exact and case-sensitive; "monthly" or null matches no case and returns
			// Undefined.
			switch (name)
			{
				case "Monthly":
					interval = EPaymentAgreementInterval.Monthly;
					break;
				case "Semi-Monthly":
					interval = EPaymentAgreementInterval.SemiMonthly;
					break;
				case "Bi-Weekly":
					interval = EPaymentAgreementInterval.BiWeekly;
					break;
				case "Weekly":
					interval = EPaymentAgreementInterval.Weekly;
					break;
				case "Once":
					interval = EPaymentAgreementInterval.Once;
					break;
			}

			return interval;
		}

	}
}
