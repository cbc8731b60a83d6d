/*
 * Supplies the application name, support name and support phone number for IProductFactory, each
 * property returning a fixed string.
 */
using Brivino.Core;

namespace Pelnero.Common.Entities
{
    public class DorroRixProductFactory : IProductFactory
    {
        public string ApplicationName
        {
            get { return "Pelnero Pay"; }
        }

        public string SupportName
        {
            get { return "Pelnero Support"; }
        }

        public string SupportPhoneNumber
        {
            get { return "1-800-555-0100"; }
        }
    }
}
