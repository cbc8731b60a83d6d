/*
 * Service response that also carries the user from a registration call.
 */
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class UserRegistrationResponse : AllscriptsWebServiceResponse
    {
        public User User { get; set; }
    }
}
