/*
 * Web service result that also carries the patient's Continuity of Care Record as raw XML text.
 */
namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class CcrResponse : AllscriptsWebServiceResponse
    {
        public string CcrXml { get; set; }
    }
}
