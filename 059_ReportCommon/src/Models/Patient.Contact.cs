using Rallato.Common.Patient;

namespace Report.Common.Models
{
    /// <summary>
    /// What a report shows of a patient beside the name (185's Provider Aging): the chart number, the phone
    /// of the patient's address, the privacy request and the note of the patient's guarantor. The patient
    /// range filters don't read them: the report's repository fills them.
    /// </summary>
    public partial class Patient
    {
        public string ChartNumber { get; set; }

        public string Phone { get; set; }

        public EPrivacyFlag Privacy { get; set; }

        public GuarantorNote GuarantorNote { get; set; }
    }

    /// <summary>The guarantor note of an account (admin.fullnotes, note type 16).</summary>
    public class GuarantorNote
    {
        public string Note { get; set; }
    }
}
