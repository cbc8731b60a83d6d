/*
 * Holds one description; Transaction uses it for both payment and adjustment descriptions.
 */
namespace Report.DailyProviderTransactions.Models
{
    public class Definition
    {
        public string Description { get; set; }
    }
}
