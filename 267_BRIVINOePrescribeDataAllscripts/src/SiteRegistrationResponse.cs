/*
 * Site registration result that carries the registered site, including any license ID assigned by
 * the service.
 */
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class SiteRegistrationResponse : AllscriptsWebServiceResponse
    {
        public Site Site { get; set; }
    }
}
