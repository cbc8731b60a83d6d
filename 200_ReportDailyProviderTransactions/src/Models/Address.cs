/*
 * Holds a phone number; Patient and LinkedPatient wrap their record's phone in one.
 */
namespace Report.DailyProviderTransactions.Models
{
    public class Address
    {
        public string Phone { get; set; }
    }
}
