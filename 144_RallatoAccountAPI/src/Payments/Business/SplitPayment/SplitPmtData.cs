using Pelnero.Common.Entities;
using Pelnero.DorroRix.Core;

namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
    /// <summary>
    /// Contains display string and payment information of a patient or a provider.
    /// This class is used in the Split Payment User Control.
    /// </summary>
    public class SplitPmtData : IPaymentDisplayData
    {
        /// <summary>
        /// Marker shown before a provider ID when the provider is inactive, so the split payment
        /// list can flag the provider without dropping it.
        /// </summary>
        private const string InactivePrefix = "<I>";

        /// <summary>
        /// Initializes a new instance of the <see cref="SplitPmtData"/> class.
        /// </summary>
        /// <param name="patientId">The patient ID.</param>
        /// <param name="guarantorId">The guarantor ID.</param>
        /// <param name="paymentDBId">The payment database ID.</param>
        /// <param name="providerId">The provider ID.</param>
        /// <param name="estimate">The estimate amount.</param>
        public SplitPmtData(int patientId, int guarantorId, int paymentDBId, string providerId, decimal estimate)
        {
            PatientId = patientId;
            GuarantorId = guarantorId;
            PaymentDBId = paymentDBId;
            ProviderId = providerId;
            Estimate = estimate;
        }

        /// <summary>
        /// Used only by FromPaymentEntry, whose object initializer can set the private setters on
        /// PatientId, GuarantorId and PaymentDBId because it runs inside this class.
        /// </summary>
        private SplitPmtData()
        {
        }

        /// <summary>
        /// Gets or sets the provider ID.
        /// </summary>
        public string ProviderId { get; set; }

        /// <summary>
        /// Gets or sets the patient name.
        /// </summary>
        public string PatientName { get; set; }

        /// <summary>
        /// Gets the patient ID.
        /// </summary>
        public int PatientId { get; private set; }

        /// <summary>
        /// Gets or sets the balance.
        /// </summary>
        public decimal Balance { get; set; }

        /// <summary>
        /// Gets or sets the estimate amount.
        /// </summary>
        public decimal Estimate { get; set; }

        /// <summary>
        /// Gets or sets the payment amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets the guarantor ID.
        /// </summary>
        public int GuarantorId { get; private set; }

        /// <summary>
        /// Gets the payment database ID.
        /// </summary>
        public int PaymentDBId { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the provider is inactive.
        /// </summary>
        public bool IsProviderInactive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the patient is archived.
        /// </summary>
        public bool IsPatientArchived { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the patient is the guarantor.
        /// </summary>
        public bool IsPatientGuarantor { get; set; }

        /// <summary>
        /// Gets a value indicating whether a provider can be added.
        /// </summary>
        public bool CanAddProvider
        {
            // Archived patients cannot take a new provider line; provider inactivity has no effect
            // on this rule.
            get { return !IsPatientArchived; }
        }

        /// <summary>
        /// Gets or sets the patient display string.
        /// </summary>
        public string PatientDisplayString { get; set; }

        /// <summary>
        /// Gets the provider display string with inactive prefix if applicable.
        /// </summary>
        public string ProviderDisplayString
        {
            get
            {
                // An inactive provider "DDS1" shows as "<I>DDS1" and an active one as "DDS1". A
                // null ProviderId concatenates as empty, so an inactive provider with no ID shows
                // just "<I>".
                return (IsProviderInactive ? InactivePrefix : string.Empty) + ProviderId;
            }
        }

        /// <summary>
        /// Creates a new instance of <see cref="SplitPmtData"/> from an <see cref="IPaymentEntry"/>.
        /// </summary>
        /// <param name="paymentEntry">The payment entry.</param>
        /// <returns>A new instance of <see cref="SplitPmtData"/>.</returns>
        public static SplitPmtData FromPaymentEntry(IPaymentEntry paymentEntry)
        {
            // Only provider, patient, guarantor, database ID and amount are copied. Estimate,
            // Balance, names and the inactive, archived and guarantor flags keep their defaults,
            // so callers must fill them in if the display needs them.
            return new SplitPmtData
            {
                ProviderId = paymentEntry.ProviderId,
                PatientId = paymentEntry.LinkedToId,
                GuarantorId = paymentEntry.GuarantorId,
                PaymentDBId = paymentEntry.Id,
                Amount = paymentEntry.Amount
            };
        }
    }
}
