/*
 * Read-only employer contract, implemented by Employer and returned lazily by Patient.EmployedBy.
 */
namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoEmployer
    {
        int ID { get; }
        string Name { get; }
        string Address_Line1 { get; }
        string Address_Line2 { get; }
        string City { get; }
        string State { get; }
        string Zip { get; }
        string Phone { get; }
    }
}
