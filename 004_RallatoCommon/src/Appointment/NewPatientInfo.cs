/*
 * Carries a new patient's name, contact details and referral for XML under the NEWPAT_Rec root.
 * The parameterless constructor serves the serializer. The other constructor splits a combined
 * name and leaves MI, RefByType and RefByID at their defaults.
 */
using System.Xml.Serialization;

namespace Rallato.Common.Appointment
{
    [XmlRoot("NEWPAT_Rec")]
    public class NewPatientInfo
    {
        public string LName { get; set; }
        public string FName { get; set; }
        public string MI { get; set; }
        public string HPhone { get; set; }
        public string MPhone { get; set; }
        public string Email { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string ST { get; set; }
        public string Zip { get; set; }
        public int RefByType { get; set; }
        public int RefByID { get; set; }

        public NewPatientInfo() { }

        /// <summary>
        /// A new patient as an appointment holds one: the name as "Last, First", the address, the
        /// home and mobile phones and the e-mail address.
        /// </summary>
        public NewPatientInfo(string name, string street1, string street2, string city, string state, string zip, string homePhone, string mobilePhone, string email)
        {
            // The split is limited to two parts, so only the first comma separates the names.
            // "Lee, Ann Marie" gives LName "Lee" and FName "Ann Marie". "Doe, Jane, Jr" gives
            // FName "Jane, Jr". A null name gives empty LName and FName.
            string[] parts = (name ?? string.Empty).Split(new[] { ',' }, 2);
            LName = parts[0].Trim();
            // With no comma the whole trimmed text becomes LName and FName is empty.
            FName = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            Street1 = street1;
            Street2 = street2;
            City = city;
            ST = state;
            Zip = zip;
            HPhone = homePhone;
            MPhone = mobilePhone;
            Email = email;
        }
    }
}
