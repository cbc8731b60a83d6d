/*
 * Holds a practice's address lines, title and admin contact as plain strings. Only Country and
 * CountrySubCode start as empty strings; every other property starts as null.
 */
namespace ClaimsApi.Dao
{
    public class ClaimPracticeData
    {
        public string Street { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; } = string.Empty;
        public string CountrySubCode { get; set; } = string.Empty;
        public string Title { get; set; }
        public string AdminContact { get; set; }
    }
}
