/*
 * Single yes/no query telling whether saving the raw ERA is switched on.
 */
namespace ERA.Interfaces
{
    public interface ISaveEraFeatureFlipper
    {
        bool IsSaveRawEraFeatureAvailable();
    }
}
