/*
 * Postal address fields plus phone numbers. BillingStatement's validity checks require non-blank
 * Line1, City, State and Zip, and its text check also requires MobilePhone.
 */
namespace Pelnero.BillingStatements.Entities
{
    /// <summary>
    /// Mail address
    /// </summary>
    public class Address
    {
        public string Line1 { get; set; }

        public string Line2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Phone { get; set; }

        public string MobilePhone { get; set; }
    }
}
