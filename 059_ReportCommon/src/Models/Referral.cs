using Rallato.Common.Referral;
using Rallato.Persist;
using Report.Common.ReportBase.Formatters;

namespace Report.Common.Models
{
    /// <summary>
    /// A referral source or target (a doctor or other person) of the practice's referral list.
    /// </summary>
    [TableMapping("Referral")]
    [DefineFilter(NameFilterName, "LastName LIKE ?", "@LastName")]
    public class Referral : Persistent
    {
        public const string NameFilterName = nameof(NameFilterName);

        [ColumnMapping("RefId"), KeyColumn]
        public int Id { get; set; }

        [ColumnMapping("RefType")]
        public EReferralType Type { get; set; }

        [ColumnMapping("LastName")]
        public string LastName { get; set; }

        [ColumnMapping("FirstName")]
        public string FirstName { get; set; }

        [ColumnMapping("MI")]
        public string MiddleName { get; set; }

        [ColumnMapping("Title")]
        public string Title { get; set; }

        [ColumnMapping("SpecialtyId")]
        public short SpecialtyId { get; set; }

        [ColumnMapping("NonPersonFlag")]
        public bool IsNonPerson { get; set; }

        /// <summary>The specialty's name, a practice definition of type ReferralSpeciality.</summary>
        public string Specialty => SpecialtyId <= 0 || SpecialtyId > byte.MaxValue ? string.Empty : new Rallato.PORep.Referral.ReferralSpecialtyRecord((byte)SpecialtyId).Description;

        /// <summary>The name in a NameStringFormatter pattern, such as "L, F M".</summary>
        public string ToString(string format) => new NameStringFormatter(format).Format(FirstName, LastName, MiddleName, Title);

        public override string ToString() => ToString("L, F M");
    }
}
