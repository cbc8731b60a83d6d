/*
 * Turns a provider totals row into a "Percent:" row that gives each bank and the
 * billed-to-insurance amount as a share of the balance, formatted with "P". The balance column is
 * always 100 percent.
 */
namespace Report.ProviderAging.Models
{
    public class ProviderTotalsPercentageData : ProviderTransactionData
    {
        public ProviderTotalsPercentageData()
        {
            
        }

        public ProviderTotalsPercentageData(ProviderTotalsData totalsData)
        {
            RecordTitle = "Percent:";
            Bank0To30 = CalculatePercentage(totalsData.BalanceValue, totalsData.Bank0To30Value).ToString("P");
            Bank31To60 = CalculatePercentage(totalsData.BalanceValue, totalsData.Bank31To60Value).ToString("P");
            Bank61To90= CalculatePercentage(totalsData.BalanceValue, totalsData.Bank61To90Value).ToString("P");
            Bank91To120= CalculatePercentage(totalsData.BalanceValue, totalsData.Bank91To120Value).ToString("P");
            Bank121To150= CalculatePercentage(totalsData.BalanceValue, totalsData.Bank121To150Value).ToString("P");
            Bank151To180= CalculatePercentage(totalsData.BalanceValue, totalsData.Bank151To180Value).ToString("P");
            Bank181Plus= CalculatePercentage(totalsData.BalanceValue, totalsData.Bank181PlusValue).ToString("P");
            BilledToInsurance= CalculatePercentage(totalsData.BalanceValue, totalsData.BilledToInsuranceValue).ToString("P");
            // The balance is by definition the whole, so 1 is shown as 100 percent with no
            // decimals.
            Balance = 1.ToString("P0");
        }

        private decimal CalculatePercentage(decimal balance, decimal bankValue)
        {
            // With a zero balance there is no division: an empty bank reads 100 percent and a
            // non-zero bank reads 0 percent.
            if (balance == 0)
            {
                return bankValue == 0 ? 1 : 0;
            }
            // Example: a bank of 25 with a balance of 200 gives 0.125, which "P" shows as 12.50
            // percent under en-US.
            return bankValue / balance;
        }
    }
}
