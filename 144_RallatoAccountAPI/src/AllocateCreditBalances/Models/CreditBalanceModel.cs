using System;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.Payments;
using Rallato.Common;
using Rallato.PORep;
using Rallato.PORep.Practice;

namespace Rallato.AccountAPI.AllocateCreditBalances.Models
{
    /// <summary>
    /// One patient row of the allocate grid. Members required by the payment display interface are
    /// mapped onto the grid fields.
    /// </summary>
    internal class CreditBalanceModel : IFillListView, IPaymentDisplayData
    {
        #region Public Properties
        /// <summary>
        /// Also exposed as Amount, so writing either property changes both.
        /// </summary>
        public decimal Adjustment { get; set; }
        public decimal Balance { get; set; }
        public decimal GuarEst { get; set; }
        public decimal NewBalance { get; set; }
        public decimal NewGuarEst { get; set; }
        public int PatientId { get; set; }
        public string PatientName { get; set; }
        public string ProviderId { get; set; }
        public string ProvIdString { get; set; }
        public bool Inactive { get; set; }
        /// <summary>
        /// Mirrors GuarEst and has no storage of its own.
        /// </summary>
        public decimal Estimate => GuarEst;
        #endregion

        /// <summary>
        ///     Only here to implement <see cref="IPaymentDisplayData" />
        /// </summary>
        public decimal Amount { get => Adjustment; set => Adjustment = value; }

        /// <summary>
        ///     Only here to implement <see cref="IPaymentDisplayData" />
        /// </summary>
        public int GuarantorId { get; set; }

        /// <summary>
        ///     Only here to implement <see cref="IPaymentDisplayData" />
        /// </summary>
        public int PaymentDBId { get; set; }

        /// <summary>
        ///     Only here to implement <see cref="IPaymentDisplayData" />
        /// </summary>
        public bool IsProviderInactive => throw new NotImplementedException();

        /// <summary>
        ///     Only here to implement <see cref="IPaymentDisplayData" />
        /// </summary>
        public bool IsPatientArchived { get; set; }

        /// <summary>
        ///     Only here to implement <see cref="IPaymentDisplayData" />
        /// </summary>
        public bool IsPatientGuarantor => Inactive; // this was pre-existing logic

        /// <summary>
        /// Independent of Amount, and not set by Copy.
        /// </summary>
        public decimal PaymentAmount { get; set; }

        public int PaymentId { get; set; }

        public string PatientDisplayString { get; set; }

        public string ProviderDisplayString => ProvIdString; //this was the pre-existing logic

        /// <summary>
        /// Get-only with no initializer, so it is always false.
        /// </summary>
        public bool CanAddProvider { get; }

        /// <summary>
        ///     Copies the values of the AccountAllocateBalance grid to a new instance
        /// </summary>
        /// <param name="fillListView"></param>
        /// <returns></returns>
        public static CreditBalanceModel Copy(IFillListView fillListView)
        {
            // Builds a separate object, so editing the copy leaves the grid row untouched.
            // PaymentAmount, PaymentId, GuarantorId and PaymentDBId stay at zero.
            return new CreditBalanceModel
            {
                Adjustment          = fillListView.Adjustment,
                Balance             = fillListView.Balance,
                GuarEst             = fillListView.GuarEst,
                Inactive            = fillListView.Inactive,
                IsPatientArchived   = fillListView.IsPatientArchived,
                NewBalance          = fillListView.NewBalance,
                NewGuarEst          = fillListView.NewGuarEst,
                PatientDisplayString= fillListView.PatientDisplayString,
                PatientId           = fillListView.PatientId,
                PatientName         = fillListView.PatientName,
                ProviderId          = fillListView.ProviderId,
                ProvIdString        = fillListView.ProvIdString,
            };
        }
    }
}
