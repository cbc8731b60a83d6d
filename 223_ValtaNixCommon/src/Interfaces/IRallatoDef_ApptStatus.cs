/*
 * Read-only pairing of an appointment status ID with its description.
 */
namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoDef_ApptStatus
    {
        int ID { get; }
        string Description { get; }
    }
}
