/*
 * Contract for a view that displays a ClaimsManagerViewModel.
 */
namespace ClaimsManager.Core
{
    public interface IClaimsManagerView
    {
        void View(ClaimsManagerViewModel claimsManagerViewModel);
    }
}
