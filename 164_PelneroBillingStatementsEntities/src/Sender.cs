/*
 * Sender name, address, phone and ID. SenderSubmission serializes Name and Phone, and its address
 * is set separately.
 */
namespace Pelnero.BillingStatements.Entities
{
    public class Sender
    {
        public string Name { get; set; }

        public Address Address { get; set; }

        public string Phone { get; set; }

        public bool UseProviderInfo { get; set; }

        public string Id { get; set; }
    }
}
