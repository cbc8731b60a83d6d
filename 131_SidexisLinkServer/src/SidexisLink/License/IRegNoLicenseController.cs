/*
 * Contract for a single check that reports whether a client key passes.
 */
namespace SidexisLink.License
{
    public interface IRegNoLicenseController
    {
        bool CheckClientKey();
    }
}
