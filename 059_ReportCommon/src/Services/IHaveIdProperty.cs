/*
 * A selectable item identified by a string Id.
 */
namespace Report.Common.Services
{
    public interface IHaveIdProperty
    {
        string Id { get; }
        bool IsSelected { get; }
    }
}
