using Rallato.Common.Patient;
using Rallato.Persist;
using Report.Common.ReportBase.Formatters;

namespace Report.Common.Models
{
    /// <summary>
    /// A patient as the patient range filters look it up: by the start of the patient's last name, or of
    /// the last name of the patient's guarantor.
    /// </summary>
    [TableMapping("Patient")]
    [DefineFilter(NameFilterName, "LastName LIKE ?", "@LastName")]
    [DefineFilter(GurantorNameFilterName, "GuarId IN (SELECT g.PatId FROM Patient g WHERE g.LastName LIKE ?)", "@LastName")]
    public partial class Patient : Persistent
    {
        public const string NameFilterName = nameof(NameFilterName);

        public const string GurantorNameFilterName = nameof(GurantorNameFilterName);

        [ColumnMapping("PatId"), KeyColumn]
        public int Id { get; set; }

        [ColumnMapping("GuarId")]
        public int GuarantorId { get; set; }

        [ColumnMapping("LastName")]
        public string LastName { get; set; }

        [ColumnMapping("FirstName")]
        public string FirstName { get; set; }

        [ColumnMapping("MI")]
        public string MiddleName { get; set; }

        [ColumnMapping("Status")]
        public EPatientStatus Status { get; set; }

        /// <summary>The name in a NameStringFormatter pattern, such as "L, F M".</summary>
        public string ToString(string format) => new NameStringFormatter(format).Format(FirstName, LastName, MiddleName);

        public override string ToString() => ToString("L, F M");
    }
}
