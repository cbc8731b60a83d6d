/*
 * Reads an integer setting from the Features section, defaulting to 0; only the value 1 turns the
 * raw-ERA save on.
 */
using ERA.Interfaces;
using Rallato.Shared.Nondb;

namespace ERA.DAL
{
    public class SaveEraFeatureFlipper : ISaveEraFeatureFlipper
    {
        public bool IsSaveRawEraFeatureAvailable()
        {
            return RegFuncs.ReadInfInt("Features", "IsSaveRawEraFeatureAvailable", 0) == 1;
        }
    }
}
