/*
 * A new-patient recipient identified by appointment ID, with a name and two phone numbers; the
 * parameterless constructor leaves every string empty rather than null.
 */
namespace BlastASAP.Core
{
    public class TextNewPatientData
    {
        public TextNewPatientData()
        {
            this.AppointmentID = 0;
            this.PatientName = string.Empty;
            this.MobilePhone = string.Empty;
            this.HomePhone = string.Empty;
        }
        public TextNewPatientData(int apptId, string name, string mobile, string home)
        {
            this.AppointmentID = apptId;
            this.PatientName = name;
            this.MobilePhone = mobile;
            this.HomePhone = home;
        }

        public int AppointmentID { get; set; }
        public string PatientName { get; set; }
        public string MobilePhone { get; set; }
        public string HomePhone { get; set; }
    }
}
