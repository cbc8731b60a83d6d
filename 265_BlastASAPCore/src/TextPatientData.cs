/*
 * An existing-patient recipient identified by a GUID string and a name, with both defaulting to
 * empty.
 */
namespace BlastASAP.Core
{
    public class TextPatientData
    {
        public TextPatientData()
        {
            this.PatientGUID = string.Empty;
            this.PatientName = string.Empty;
        }

        public TextPatientData(string guid, string name)
        {
            this.PatientGUID = guid;
            this.PatientName = name;
        }

        public string PatientGUID { get; set; }
        public string PatientName { get; set; }
    }
}
