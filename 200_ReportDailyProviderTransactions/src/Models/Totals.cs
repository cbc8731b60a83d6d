/*
 * Builds the named total lines for a report in three groups: general amounts, balance and
 * patient-seen figures. The constructor picks one of two sets. The short set has only finance and
 * late charges, the day's balance and no patient-seen lines. The full set has thirteen lines. Each
 * item is named with a resource string, and ToString finds items by those same names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Report.DailyProviderTransactions.Properties;

namespace Report.DailyProviderTransactions.Models
{
    [Serializable]
    public class Totals
    {
        public Totals()
            : this(false)
        { }

        public Totals(bool buildShortTotals)
        {
            if (buildShortTotals)
            {
                General = new List<TotalsItem>
                {
                    new TotalsItem(Resources.ReportTotalsFinanceChargesItemName),
                    new TotalsItem(Resources.ReportTotalsLateChargesItemName)
                };

                // In both sets only the balance-for-day item is highlighted.
                Balance = new List<TotalsItem>
                {
                    new TotalsItem(Resources.ReportTotalsBalanceForDayName, true)
                };

                PatientSeen = new List<TotalsItem>();
            }
            else
            {
                General = new List<TotalsItem>
                {
                    new TotalsItem(Resources.ReportTotalsChargesItemName),
                    new TotalsItem(Resources.ReportTotalsPaymentsItemName),
                    new TotalsItem(Resources.ReportTotalsCreditAdjustmentsItemName),
                    new TotalsItem(Resources.ReportTotalsChargeAdjustmentsItemName),
                    new TotalsItem(Resources.ReportTotalsOffsettingAdjustmentsItemName),
                    new TotalsItem(Resources.ReportTotalsFinanceChargesItemName),
                    new TotalsItem(Resources.ReportTotalsLateChargesItemName),
                };

                Balance = new List<TotalsItem>
                {
                    new TotalsItem(Resources.ReportTotalsBalanceForDayName, true),
                    new TotalsItem(Resources.ReportTotalsChargesBilledToInsuranceName)
                };

                PatientSeen = new List<TotalsItem>
                {
                    new TotalsItem(Resources.ReportTotalsNewPatientsSeenName)
                    {
                        // Both patient counts clear DisplayFormat, so later values print without
                        // "N" grouping and decimals, e.g. 12 rather than 12.00. The initializer
                        // runs after the constructor, so DisplayValue keeps the "N" text of 0
                        // until Value is next set.
                        DisplayFormat = string.Empty
                    },
                    new TotalsItem(Resources.ReportTotalsPatientsSeenName)
                    {
                        DisplayFormat = string.Empty
                    },
                    new TotalsItem(Resources.ReportTotalsAverageChargePerPatientName),
                    new TotalsItem(Resources.ReportTotalsAverageChargePerProcedureName)
                };
            }

            // Set last; it records which of the two sets was built.
            IsShortTotals = buildShortTotals;
        }

        public List<TotalsItem> General { get; set; }

        public List<TotalsItem> Balance { get; set; }

        public List<TotalsItem> PatientSeen { get; set; }

        public bool IsShortTotals { get; set; }

        public string ToString(string format)
        {
            // The "audit" format is matched ignoring case. It yields one line with the display
            // values of charges, payments, credit adjustments and charge adjustments, each found
            // by its resource name. Any other format falls back to object's default string, the
            // type name.
            if (format.Equals("audit", StringComparison.InvariantCultureIgnoreCase))
            {
                return $"Charges: {General.First(i => i.Name == Resources.ReportTotalsChargesItemName).DisplayValue} " +
                       $"Payments: {General.First(i => i.Name == Resources.ReportTotalsPaymentsItemName).DisplayValue} " +
                       $"Credit Adj: {General.First(i => i.Name == Resources.ReportTotalsCreditAdjustmentsItemName).DisplayValue} " +
                       $"Charge Adj: {General.First(i => i.Name == Resources.ReportTotalsChargeAdjustmentsItemName).DisplayValue}";
            }

            return base.ToString();
        }
        }
}
