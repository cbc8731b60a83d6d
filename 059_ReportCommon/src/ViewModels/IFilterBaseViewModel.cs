/*
 * A filter view model that reports whether it may close and returns its options as an object.
 */
namespace Report.Common.ViewModels
{
    public interface IFilterBaseViewModel
    {
        bool CanClose { get; }
        object GetOptionsData();
    }
}
