/*
 * Totals patient and insurance payments for the selected providers over the previous day and the
 * current month. It then expresses each total as a whole-number percent of the matching provider
 * production figure. All the work runs once in the constructor. It reads payment lists, date
 * bounds and the filter option from DatabaseData, and provider selection and production totals
 * from AllProviders, so both must already be loaded. The results are read-only afterwards.
 */
using System;
using Rallato.PORep.Production;

namespace RptDailyHuddle
{
    public class CollectionsData
    {
        DatabaseData m_databaseData;

        AllProviders m_allProviders;

        public decimal prevDayTotalCollections { get; private set; }
        public decimal MTD_totalCollections { get; private set; }

        public int prevDayTotalCollections_percent { get; private set; }
        public int MTD_totalCollections_percent { get; private set; }

        public CollectionsData(DatabaseData dbData, AllProviders allProviders)
        {
            m_databaseData = dbData;
            m_allProviders = allProviders;

            prevDayTotalCollections = 0.0M;
            MTD_totalCollections = 0.0M;

            prevDayTotalCollections_percent = 0;
            MTD_totalCollections_percent = 0;

            CalculateCollections();
        }

        private void CalculateCollections()
        {
            // ByEntryDate switches both payment passes from the payment date to the create date.
            bool useCreateDate = m_databaseData.m_filterOptions.ByEntryDate;
            CalculatePatientPayments(useCreateDate);
            CalculateInsPayments(useCreateDate);
            // Must run after both payment passes, because it divides the finished totals.
            CalculatePercents();
        }


        private void CalculatePercents()
        {
            // A zero production total skips the division and leaves the percent at 0.
            if (m_allProviders.ProductionData.m_prevDayTotalProviderProduction
                      != decimal.Zero)
            {
                prevDayTotalCollections_percent = GetPercent(
                       prevDayTotalCollections
                       / m_allProviders.ProductionData.m_prevDayTotalProviderProduction);
            }

            if (m_allProviders.ProductionData.m_MTD_TotalProviderProduction
                   != decimal.Zero)
            {
                MTD_totalCollections_percent = GetPercent(
                      MTD_totalCollections
                      / m_allProviders.ProductionData.m_MTD_TotalProviderProduction);
            }
        }

        /// <summary>
        /// Scales a ratio to a percent and rounds halves away from zero. For example, 0.125 becomes
        /// 12.5 and then 13, and 250 collected against 1000 produced gives 25.
        /// </summary>
        private int GetPercent(decimal decimalValue)
        {
            return (int)decimal.Round(decimalValue * 100, 0, MidpointRounding.AwayFromZero);
        }

        private void CalculatePatientPayments(bool useCreateDate)
        {
            foreach (PatPaymentRecord payment in m_databaseData.m_patientPayments)
            {
                if (m_allProviders.ProviderIsSelected(payment.ProviderId))
                {
                    DateTime paymentDate;
                    if (useCreateDate)
                    {
                        paymentDate = payment.CreateDate;
                    }
                    else
                    {
                        paymentDate = payment.Date;
                    }
                    // The month window includes both bounds; a payment on the prior date can count
                    // in both totals.
                    if (paymentDate >= m_databaseData.m_firstDayOfThisMonth
                           && paymentDate <= m_databaseData.m_LastDayOfThisMonth)
                    {
                        // Uses the absolute value, so a negative amount adds its size rather than
                        // reducing the total.
                        MTD_totalCollections += System.Math.Abs(payment.Amount);
                    }
                    // Uses exact DateTime equality, so a date carrying a time of day matches only
                    // if m_priorDate has the same time.
                    if (paymentDate == m_databaseData.m_priorDate)
                    {
                        prevDayTotalCollections += System.Math.Abs(payment.Amount);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rules as the patient pass to insurance payments, adding into the same
        /// two totals.
        /// </summary>
        private void CalculateInsPayments(bool useCreateDate)
        {
            foreach (InsPaymentRecord payment in m_databaseData.m_insurancePayments)
            {
                if (m_allProviders.ProviderIsSelected(payment.ProviderId))
                {
                    DateTime paymentDate;
                    if (useCreateDate)
                    {
                        paymentDate = payment.CreateDate;
                    }
                    else
                    {
                        paymentDate = payment.Date;
                    }
                    if (paymentDate >= m_databaseData.m_firstDayOfThisMonth
                           && paymentDate <= m_databaseData.m_LastDayOfThisMonth)
                    {
                        MTD_totalCollections += System.Math.Abs(payment.Amount);
                    }
                    if (paymentDate == m_databaseData.m_priorDate)
                    {
                        prevDayTotalCollections += System.Math.Abs(payment.Amount);
                    }
                }
            }
        }
    }
}
