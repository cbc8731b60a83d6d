/*
 * Holds a patient's address parts, a birth date kept as a string and the numeric patient id, with
 * no logic of its own.
 */
namespace ClaimsApi.Business
{
    public class PatientSaveData
    {
        public string StreetAddress1 { get; set; }
        public string StreetAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Birthdate { get; set; }
        public int PatientId { get; set; }
    }
}
