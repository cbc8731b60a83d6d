using System;
using System.Linq;
using Rallato.Common.Patient;

namespace Rallato.PORep.Production
{
    /// <summary>
    /// A patient's insurance eligibility on a day, from the patient's latest eligibility row (admin.eligibility).
    /// </summary>
    public static class EligibilityStatus
    {
        /// <summary>
        /// None without a row; Yes while the latest row says eligible and has not expired on the day,
        /// YesExpired once it has; Other for an "other" row. The row's begin and expiry dates are handed back.
        /// </summary>
        public static EligibilityEnums.EligibilityCurrentStatus IsPatientEligible(int patientId, ref DateTime requestedDate,
            ref DateTime expirationDate, DateTime onDate)
        {
            EligibilityStatusRecord latest = EligibilityStatusRecord.LoadByPatientId(patientId).FirstOrDefault();
            if (latest == null)
                return EligibilityEnums.EligibilityCurrentStatus.None;
            requestedDate = latest.BeginDate;
            expirationDate = latest.Expirationdate;
            if (latest.Status != EligibilityEnums.EligibilityStatus.Yes)
                return EligibilityEnums.EligibilityCurrentStatus.Other;
            return expirationDate == DateTime.MinValue || expirationDate.Date >= onDate.Date
                ? EligibilityEnums.EligibilityCurrentStatus.Yes
                : EligibilityEnums.EligibilityCurrentStatus.YesExpired;
        }
    }
}
