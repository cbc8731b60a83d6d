/*
 * Read-only view of a WebPatientRec: PatientHasPassword maps PatFamPassword and PatientPassword
 * maps PatPassword; a null record throws on access.
 */
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Models
{
    public class WebPatient : PersistentWrapperBase<WebPatientRec>
    {
        public WebPatient(WebPatientRec record)
        {
            Record = record;
        }
        public bool PatientHasPassword
        {
            get
            {
                return Record.PatFamPassword;
            }
        }

        public string PatientPassword
        {
            get
            {
                return Record.PatPassword;
            }
        }
    }
}
