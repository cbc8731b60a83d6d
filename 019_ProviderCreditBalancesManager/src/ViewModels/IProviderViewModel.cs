/*
 * Provider entry in a selectable list, with id, name, title, status, inactive flag and a selection
 * toggle.
 */
namespace ProviderCreditBalancesManager.ViewModels
{
    public interface IProviderViewModel
    {
        string Id { get; }

        bool IsInactive { get; }

        bool IsSelected { get; set; }

        string Name { get; }

        string Status { get; }

        string Title { get; }
    }
}
