/*
 * Fixed product identity values exposed as read-only properties. RegistrySubKey ends with a
 * backslash, so a section name such as "General" can be appended directly to form a registry key
 * path.
 */
namespace UpdateManager.Core.Settings
{
    public class PelneroDentalSettings
    {
        private const string NAME = "Pelnero Dental Systems";
        private const string PRODUCT_ID = "RALLATO";
        private const string PRODUCT_NAME = "Pelnero Update Manager";
        private const string REGISTRY_SUBKEYPATH = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";
        private const string SHORT_NAME = "Pelnero";

        public string Caption => NAME;

        public string PMName => SHORT_NAME;

        public string ProductID => PRODUCT_ID;

        public string ProductName => PRODUCT_NAME;

        public string RegistrySubKey => REGISTRY_SUBKEYPATH;
    }
}
