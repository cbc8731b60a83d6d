using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using Rallato.Shared.Nondb;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Totals the collections of the selected providers and billing types for the previous month,
    /// this month up to the as-of date and the year to date: insurance and patient payments, the
    /// over-the-counter part of the patient payments (the payment types that Assign Payment Types
    /// saves as OCCTYPES) and the adjustments that count against collections. Amounts keep the
    /// ledger's sign (payments are credits), and each percent is a whole percent of production.
    /// </summary>
    public class CollectionsData
    {
        DatabaseData m_databaseData;
        AllProviders m_allProviders;
        List<byte> m_occPaymentTypes;
        List<byte> m_collectionAdjustmentTypes;

        public decimal MTD_prevPatientPayments { get; private set; }
        public decimal MTD_patientPayments { get; private set; }
        public decimal YTD_patientPayments { get; private set; }

        public decimal MTD_prevInsuranceCollections { get; private set; }
        public decimal MTD_actualInsuranceCollections { get; private set; }
        public decimal YTD_actualInsuranceCollections { get; private set; }

        public decimal MTD_prevOTCCollections { get; private set; }
        public decimal MTD_actualOTCCollections { get; private set; }
        public decimal YTD_actualOTCCollections { get; private set; }

        public decimal MTD_prevCollectionsAdjustments { get; private set; }
        public decimal MTD_actualCollectionsAdjustments { get; private set; }
        public decimal YTD_actualCollectionsAdjustments { get; private set; }

        public decimal MTD_prevCollectionsOffsettingAdjustments { get; private set; }
        public decimal MTD_actualCollectionsOffsettingAdjustments { get; private set; }
        public decimal YTD_actualCollectionsOffsettingAdjustments { get; private set; }

        public decimal MTD_prevTotalCollections { get { return MTD_prevPatientPayments + MTD_prevInsuranceCollections; } }
        public decimal MTD_totalCollections { get { return MTD_patientPayments + MTD_actualInsuranceCollections; } }
        public decimal YTD_totalCollections { get { return YTD_patientPayments + YTD_actualInsuranceCollections; } }

        public decimal MTD_prevAdjustedCollections { get { return MTD_prevTotalCollections + MTD_prevCollectionsAdjustments; } }
        public decimal MTD_actualAdjustedCollections { get { return MTD_totalCollections + MTD_actualCollectionsAdjustments; } }
        public decimal YTD_actualAdjustedCollections { get { return YTD_totalCollections + YTD_actualCollectionsAdjustments; } }

        public int MTD_prevTotalCollections_percent { get; private set; }
        public int MTD_totalCollections_percent { get; private set; }
        public int YTD_totalCollections_percent { get; private set; }
        public int MTD_prevOTCCollections_percent { get; private set; }
        public int MTD_actualOTCCollections_percent { get; private set; }
        public int YTD_actualOTCCollections_percent { get; private set; }
        public int MTD_prevAdjustedCollections_percent { get; private set; }
        public int MTD_actualAdjustedCollections_percent { get; private set; }
        public int YTD_actualAdjustedCollections_percent { get; private set; }

        public CollectionsData(DatabaseData dbData, AllProviders allProviders)
        {
            m_databaseData = dbData;
            m_allProviders = allProviders;
            m_occPaymentTypes = ParseTypes(RegFuncs.GetInfString("PRAC_DIAGNOSTIC", "OCCTYPES", ""));
            LoadCollectionAdjustmentTypes();

            bool useCreateDate = m_databaseData.m_filterOptions.ByEntryDate;
            CalculatePatientPayments(useCreateDate);
            CalculateInsPayments(useCreateDate);
            CalculateAdjustments(useCreateDate);
            CalculatePercents();
        }

        public void ClearMemory()
        {
            m_databaseData = null;
            m_allProviders = null;
        }

        private static List<byte> ParseTypes(string setting)
        {
            byte type;
            return setting.Split(',').Where(s => byte.TryParse(s.Trim(), out type)).Select(s => byte.Parse(s.Trim())).ToList();
        }

        /// <summary>
        /// The adjustment types that count against collections: those listed under
        /// [ADJUSTMENTS] COLLECTIONS and not under PRODUCTION, and, of the types listed under
        /// neither, those that decrease ('-'), as ProductionData takes the rest as production.
        /// </summary>
        private void LoadCollectionAdjustmentTypes()
        {
            List<string> production = RegFuncs.GetInfString("ADJUSTMENTS", "PRODUCTION", "", 912).Split(',').ToList();
            List<string> collections = RegFuncs.GetInfString("ADJUSTMENTS", "COLLECTIONS", "", 912).Split(',').ToList();
            m_collectionAdjustmentTypes = ParseTypes(string.Join(",", collections.Where(c => !production.Contains(c)).ToArray()));
            foreach (DefAdjustmentRecord defRec in DefAdjustmentRecord.LoadAll())
            {
                string id = defRec.DefId.ToString();
                if (!production.Contains(id) && !collections.Contains(id) &&
                    !string.IsNullOrEmpty(defRec.Description) && defRec.Description[0] == '-')
                {
                    m_collectionAdjustmentTypes.Add(defRec.DefId);
                }
            }
        }

        private bool IsIncluded(string providerId, int guarId)
        {
            return m_databaseData.m_filterOptions.IsProviderSelected(providerId) &&
                   m_databaseData.GuarHasSelectedBillingType(guarId);
        }

        private bool IsPreviousMonth(DateTime date)
        {
            return date.Month == m_databaseData.m_firstDayOfPreviousMonth.Month &&
                   date.Year == m_databaseData.m_firstDayOfPreviousMonth.Year;
        }

        private bool IsThisMonth(DateTime date)
        {
            return date.Month == m_databaseData.m_asOfDate.Month &&
                   date.Year == m_databaseData.m_asOfDate.Year &&
                   date.Date <= m_databaseData.m_asOfDate;
        }

        private bool IsYearToDate(DateTime date)
        {
            return date >= m_databaseData.m_firstDayOfYear && date <= m_databaseData.m_asOfDate;
        }

        private void CalculatePatientPayments(bool useCreateDate)
        {
            foreach (PatPaymentRecord payment in m_databaseData.m_patientPayments)
            {
                if (!IsIncluded(payment.ProviderId, payment.GuarId))
                    continue;
                DateTime date = useCreateDate ? payment.CreateDate : payment.Date;
                decimal otc = m_occPaymentTypes.Contains(payment.DefPayId) ? payment.Amount : 0M;
                if (IsPreviousMonth(date))
                {
                    MTD_prevPatientPayments += payment.Amount;
                    MTD_prevOTCCollections += otc;
                }
                else if (IsThisMonth(date))
                {
                    MTD_patientPayments += payment.Amount;
                    MTD_actualOTCCollections += otc;
                }
                if (IsYearToDate(date))
                {
                    YTD_patientPayments += payment.Amount;
                    YTD_actualOTCCollections += otc;
                }
            }
        }

        private void CalculateInsPayments(bool useCreateDate)
        {
            foreach (InsPaymentRecord payment in m_databaseData.m_insurancePayments)
            {
                if (!IsIncluded(payment.ProviderId, payment.GuarId))
                    continue;
                DateTime date = useCreateDate ? payment.CreateDate : payment.Date;
                if (IsPreviousMonth(date))
                    MTD_prevInsuranceCollections += payment.Amount;
                else if (IsThisMonth(date))
                    MTD_actualInsuranceCollections += payment.Amount;
                if (IsYearToDate(date))
                    YTD_actualInsuranceCollections += payment.Amount;
            }
        }

        private void CalculateAdjustments(bool useCreateDate)
        {
            foreach (AdjustmentRecord record in m_databaseData.m_adjustments)
            {
                if (!m_collectionAdjustmentTypes.Contains((byte)record.OrderX) || !IsIncluded(record.ProviderId, record.GuarId))
                    continue;
                DateTime date = useCreateDate ? record.CreateDate : record.Date;
                decimal offsetting = record.OffsettingAdjustment ? record.Amount : 0M;
                if (IsPreviousMonth(date))
                {
                    MTD_prevCollectionsAdjustments += record.Amount;
                    MTD_prevCollectionsOffsettingAdjustments += offsetting;
                }
                else if (IsThisMonth(date))
                {
                    MTD_actualCollectionsAdjustments += record.Amount;
                    MTD_actualCollectionsOffsettingAdjustments += offsetting;
                }
                if (IsYearToDate(date))
                {
                    YTD_actualCollectionsAdjustments += record.Amount;
                    YTD_actualCollectionsOffsettingAdjustments += offsetting;
                }
            }
        }

        private void CalculatePercents()
        {
            ProductionData production = m_allProviders.ProductionData;
            MTD_prevTotalCollections_percent = GetPercent(MTD_prevTotalCollections, production.MTD_prevTotalProduction);
            MTD_totalCollections_percent = GetPercent(MTD_totalCollections, production.MTD_totalProduction);
            YTD_totalCollections_percent = GetPercent(YTD_totalCollections, production.YTD_totalProduction);
            MTD_prevOTCCollections_percent = GetPercent(MTD_prevOTCCollections, production.MTD_prevTotalProduction);
            MTD_actualOTCCollections_percent = GetPercent(MTD_actualOTCCollections, production.MTD_totalProduction);
            YTD_actualOTCCollections_percent = GetPercent(YTD_actualOTCCollections, production.YTD_totalProduction);
            MTD_prevAdjustedCollections_percent = GetPercent(MTD_prevAdjustedCollections, production.MTD_prevAdjustedProduction);
            MTD_actualAdjustedCollections_percent = GetPercent(MTD_actualAdjustedCollections, production.MTD_actualAdjustedProduction);
            YTD_actualAdjustedCollections_percent = GetPercent(YTD_actualAdjustedCollections, production.YTD_actualAdjustedProduction);
        }

        /// <summary>A whole percent of the production, halves away from zero; 0 without production.</summary>
        private static int GetPercent(decimal amount, decimal production)
        {
            if (production == decimal.Zero)
                return 0;
            return (int)decimal.Round(amount / production * 100, 0, MidpointRounding.AwayFromZero);
        }
    }
}
