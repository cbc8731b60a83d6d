/*
 * Minimal patient record with an ID, first and last name, and MI.
 */
namespace Pelnero.BillingStatements.Entities
{
    public class SimplePatient
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MI { get; set; }
    }
}
