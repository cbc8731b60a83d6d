// Stand-in for the Sidexis V3 patient model types: the members the bridge reads, plain data; the others are named in the client's signatures only.
using System;

namespace Sirona.Api.AppServices.V3.Types.Patient
{
    public enum Sex { Unknown, Male, Female, Other }

    public class DoctorInfo
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public class PatientInfo
    {
        public Guid Id { get; set; }
        public string CardId { get; set; }
        public bool IsReadOnly { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Sex Sex { get; set; }
        public DateTime? BirthDate { get; set; }
        public DateTime EntryDate { get; set; }
        public string InsuranceNumber { get; set; }
        public DateTime? LastMediaDate { get; set; }
        public string Birthplace { get; set; }
        public DoctorInfo AttendingDoctor { get; set; }
    }

    public class PatientInfoCreate { }
    public class PatientInfoUpdate { }

    public class PatientList
    {
        public int OverallCount { get; set; }
        public PatientInfo[] Patients { get; set; }
    }
}
