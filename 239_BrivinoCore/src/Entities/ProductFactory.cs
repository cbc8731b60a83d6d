/*
 * Holds an application name and support contact details, set once in the constructor and exposed
 * read-only through IProductFactory; it implements no Make method.
 */
using Brivino.Core;

namespace Brivino.Core.Entities
{
    public class ProductFactory : IProductFactory
    {
        /// <summary>
        /// Stores each argument exactly as given, with no null or format checks.
        /// </summary>
        public ProductFactory(string applicationName, string supportName, string supportPhoneNumber)
        {
            ApplicationName = applicationName;
            SupportName = supportName;
            SupportPhoneNumber = supportPhoneNumber;
        }

        public string ApplicationName { get; }
        public string SupportName { get; }
        public string SupportPhoneNumber { get; }
    }
}
