/*
 * Carries one offsetting adjustment to be made: the patient, the provider, the amount and whether
 * it is a charge or a credit.
 */
using Rallato.Common.Finance;

namespace Pelnero.Family.Models
{
    public class OffsettingAdjustmentInfo
    {
        #region Constructors
        public OffsettingAdjustmentInfo(Patient patient, Provider provider, IAdjustmentType type, decimal amount)
        {
            this.Patient = patient;
            this.Provider = provider;
            this.Type = type;
            this.Amount = amount;            
            // With no type, the sign of the amount decides: 0 or 25.00 counts as a charge, and
            // -25.00 counts as a credit.
            this.IsChargeType = type != null? type.IsChargeType: amount >= decimal.Zero;
        }

        public OffsettingAdjustmentInfo(Patient patient, Provider provider, bool isChargeType, decimal amount)
        {
            this.Patient = patient; 
            this.Provider = provider; 
            this.IsChargeType = isChargeType;
            this.Amount = amount;
        }

        public Patient Patient { get; }

        public Provider Provider { get; }

        /// <summary>
        /// Type stays null with the bool constructor, and setting it later does not recompute
        /// IsChargeType.
        /// </summary>
        public IAdjustmentType Type { get; set; }

        public decimal Amount { get; }

        public bool IsChargeType { get; private set; }        

        #endregion
    }
}
