/*
 * Holds the base URI used for product registration web requests.
 */
namespace Pelnero.Common.Entities
{
    public class WebEndPointSettings
    {
        public string ProductRegistrationBaseUri { get; set; }
    }
}
