/*
 * Reads and saves the one License record; Get takes no key.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public interface ILicenseDAL
    {
        License Get();

        bool Save(License license);
    }
}
