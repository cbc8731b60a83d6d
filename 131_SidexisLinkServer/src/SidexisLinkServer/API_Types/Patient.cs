/*
 * Plain data shape for one patient as returned by the API. Birth and last-media dates are
 * nullable, while the entry date always has a value.
 */
using System;

namespace SidexisLinkServer.API_Types
{
    public class Patient
    {
        /// <summary>
        /// Filled by the mapper with a Guid in hyphenated "D" format.
        /// </summary>
        public string Id { get; set; }
        public string CardId { get; set; }
        public bool IsReadOnly { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Sex { get; set; }
        public DateTime? BirthDate { get; set; }
        public DateTime EntryDate { get; set; }
        public string InsuranceNumber { get; set; }
        public DateTime? LastMediaDate { get; set; }
        public string Birthplace { get; set; }
        public Doctor AttendingDoctor { get; set; }
    }
}
