/*
 * Holds a patient's name, numeric id and four kinds of phone number as plain settable properties,
 * with no serialization attributes.
 */
namespace Rallato.RequestToPay.Entities
{
    public class PatientPhones
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string HomePhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string OtherPhoneNumber { get; set; }
    }
}
