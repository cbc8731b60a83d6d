/*
 * Adds an inactive flag to a selectable, identified item.
 */
namespace Report.Common.Services
{
    public interface IHaveInactiveProperty : IHaveIdProperty
    {
        bool IsInactive { get; }
    }
}
