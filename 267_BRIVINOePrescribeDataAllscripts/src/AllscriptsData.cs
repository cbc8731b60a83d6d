/*
 * Groups the registration and patient data-access objects, creating one of each whenever an
 * instance is constructed.
 */
namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class AllscriptsData
    {
        public RegistrationDAL RegistrationData;
        public PatientDAL PatientData;

        public AllscriptsData()
        {
            RegistrationData = new RegistrationDAL();
            PatientData = new PatientDAL();
        }
    }
}
