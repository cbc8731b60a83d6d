/*
 * Time block kinds whose values are digit characters, so ProviderTime equals (int)'2', which is
 * 50.
 */
namespace Rallato.Office.API.InactivateProvider.Models
{
    public enum ApptTimeBlockPattern
    {
        ProviderTime = '2',
        AssistantTime = '1',
        ChairTime = '0',
    }
}
