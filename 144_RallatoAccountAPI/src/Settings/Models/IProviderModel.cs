/*
 * Provider record: id plus name parts and title, all settable.
 */
namespace Rallato.AccountAPI.Settings.Models
{
    public interface IProviderModel
    {
        string ProviderId { get; set; }
        string LastName { get; set; }
        string FirstName { get; set; }
        string Initial { get; set; }
        string Title { get; set; }
    }
}
