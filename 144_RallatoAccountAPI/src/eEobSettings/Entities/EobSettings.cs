/*
 * Holds the eEOB option values that SelectedAdjustmentTypeDao loads and saves, together with
 * field-by-field equality and copying.
 */
namespace Rallato.AccountAPI.eEobSettings.Entities
{
    public class EobSettings
    {
        public bool EnableAutomaticWriteOff { get; set; }

        public bool UpdatePaymentTable { get; set; }

        public bool EnableAutomaticInsuranceCorrection { get; set; }

        public bool CopyeEobToDocCenter { get; set; }

        public int DefaultInsuranceRefundAdjustmentType { get; set; }

        public int DefaultInsuranceWriteOffAdjustmentType { get; set; }

        public int DefaultInsuranceOverpaymentAdjustmentType { get; set; }

        public int DefaultInsuranceUnderpaymentAdjustmentType { get; set; }

        public AutomaticAdjustments HowToGetAdjustments { get; set; }

        /// <summary>
        /// Returns true only when all nine properties match, and settings must not be null. A
        /// property added to this class must also be added here, in Copy, and in
        /// SelectedAdjustmentTypeDao's LoadAll and SaveAll, or changes to it go undetected or
        /// unsaved.
        /// </summary>
        public bool Compare(EobSettings settings)
        {
            if (this.EnableAutomaticWriteOff == settings.EnableAutomaticWriteOff
                && this.UpdatePaymentTable == settings.UpdatePaymentTable
                && this.EnableAutomaticInsuranceCorrection == settings.EnableAutomaticInsuranceCorrection
                && this.CopyeEobToDocCenter == settings.CopyeEobToDocCenter
                && this.DefaultInsuranceRefundAdjustmentType == settings.DefaultInsuranceRefundAdjustmentType
                && this.DefaultInsuranceWriteOffAdjustmentType == settings.DefaultInsuranceWriteOffAdjustmentType
                && this.DefaultInsuranceOverpaymentAdjustmentType == settings.DefaultInsuranceOverpaymentAdjustmentType
                && this.DefaultInsuranceUnderpaymentAdjustmentType == settings.DefaultInsuranceUnderpaymentAdjustmentType
                && this.HowToGetAdjustments == settings.HowToGetAdjustments)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overwrites each property of the existing object the caller passes. The caller's
        /// reference is not replaced, so anything else holding that object also sees the new
        /// values.
        /// </summary>
        public void Copy(ref EobSettings settings)
        {
            settings.EnableAutomaticWriteOff                = this.EnableAutomaticWriteOff;
            settings.UpdatePaymentTable                     = this.UpdatePaymentTable;
            settings.EnableAutomaticInsuranceCorrection     = this.EnableAutomaticInsuranceCorrection;
            settings.CopyeEobToDocCenter                    = this.CopyeEobToDocCenter;
            settings.DefaultInsuranceRefundAdjustmentType   = this.DefaultInsuranceRefundAdjustmentType;
            settings.DefaultInsuranceWriteOffAdjustmentType = this.DefaultInsuranceWriteOffAdjustmentType;
            settings.DefaultInsuranceOverpaymentAdjustmentType = this.DefaultInsuranceOverpaymentAdjustmentType;
            settings.DefaultInsuranceUnderpaymentAdjustmentType = this.DefaultInsuranceUnderpaymentAdjustmentType;
            settings.HowToGetAdjustments                      = this.HowToGetAdjustments;
        }
    }
}
