/*
 * Builds a provider's totals row by summing each aging bank and the billed-to-insurance amount
 * over the given rows. The balance is the sum of the seven bank totals only. The title is stored
 * in ProviderId, and the row is labelled "Total:".
 */
using System.Collections.Generic;
using System.Linq;

namespace Report.ProviderAging.Models
{
    public class ProviderTotalsData : ProviderTransactionData
    {

        public ProviderTotalsData()
        {
            
        }

        public ProviderTotalsData(IEnumerable<ReportPartData> patientAgingData, string title)
        {
            ProviderId = title;
            RecordTitle = "Total:";
            Bank0To30Value = patientAgingData.Sum(p => p.Bank0To30Value);
            Bank31To60Value = patientAgingData.Sum(p => p.Bank31To60Value);
            Bank61To90Value = patientAgingData.Sum(p => p.Bank61To90Value);
            Bank91To120Value = patientAgingData.Sum(p => p.Bank91To120Value);
            Bank121To150Value = patientAgingData.Sum(p => p.Bank121To150Value);
            Bank151To180Value = patientAgingData.Sum(p => p.Bank151To180Value);
            Bank181PlusValue = patientAgingData.Sum(p => p.Bank181PlusValue);
            BilledToInsuranceValue = patientAgingData.Sum(p => p.BilledToInsuranceValue);
            // Billed-to-insurance is left out of the balance, e.g. banks of 100 and 50 with 30
            // billed give a balance of 150.
            BalanceValue = Bank0To30Value + Bank31To60Value + Bank61To90Value + Bank91To120Value +
                           Bank121To150Value + Bank151To180Value + Bank181PlusValue;
            BilledToInsurance = BilledToInsuranceValue.ToString("C");
        }
    }
}
