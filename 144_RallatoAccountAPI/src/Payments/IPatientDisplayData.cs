/*
 * Read-only patient row with ids, names, guarantor and archive flags, and primary provider.
 */
namespace Rallato.AccountAPI.Payments
{
    public interface IPatientDisplayData
    {
        int ID { get; }
        int GuarantorId { get; }
        string FullName { get; }
        string DisplayName { get; }
        bool IsGuarantor { get; }
        bool IsArchived { get; }
        string PrimaryProviderId { get; }
    }
}
