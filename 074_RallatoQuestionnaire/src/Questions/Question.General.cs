/*
 * Two plain data holders with no behavior of their own. SubscriberInfo carries the flat set of
 * insured and patient fields for one subscriber. SubscriberDisplay pairs a display name, carrier,
 * employer and insured id with the patient object and the SubscriberInfo record they came from, so
 * both travel together.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Rallato.Questionnaire.Questions
{
    public class SubscriberInfo
    {
        public int InsuredID { get; set; }
        public string Idnum { get; set; }
        public short InsFlag { get; set; }
        public int PatID { get; set; }
        public int PatFamID { get; set; }
        public string PatLastName { get; set; }
        public string PatFirstName { get; set; }
        public string PatMI { get; set; }
        public string InsCoName { get; set; }
        public string EmployerName { get; set; }
    }
    public class SubscriberDisplay 
    {
        public string SubscriberName { get; set; }
        public string InsCoName { get; set; }
        public string EmployerName { get; set; }
        public int InsuredID { get; set; }
        /// <summary>
        /// Patient OBJECT Associated With Insured
        /// </summary>
        public Rallato.POAssist.Patient Patient { get; set; }
        /// <summary>
        /// Keeps the source record next to the display fields, so code that gets a selected display
        /// row can reach every field behind it.
        /// </summary>
        public SubscriberInfo SubscriberInfoRec { get; set; }
    }
}
