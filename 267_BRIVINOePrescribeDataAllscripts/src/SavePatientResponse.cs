/*
 * Patient save result that carries the local patient together with any GUID returned by the
 * service.
 */
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class SavePatientResponse : AllscriptsWebServiceResponse
    {
        public Patient Patient { get; set; }
    }
}
