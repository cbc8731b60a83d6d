/*
 * Base result for partner web service calls: the returned messages, whether the call succeeded,
 * and whether a local exception occurred.
 */
using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class AllscriptsWebServiceResponse
    {
        public List<ResponseMessage> ResponseMessages { get; set; }
        public bool Success { get; set; }
        public bool LocalException { get; set; }
    }
}
