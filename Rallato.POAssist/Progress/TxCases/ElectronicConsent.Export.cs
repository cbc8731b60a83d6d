using System.Text;

namespace Rallato.POAssist.Progress.TxCases
{
    public partial class ElectronicConsent
    {
        /// <summary>The consent as a text file: its name, its form (RTF), its note and who signed it when.</summary>
        public string ExportToText()
        {
            var text = new StringBuilder();
            text.AppendLine(FormName);
            text.AppendLine(RtfString);
            if (!string.IsNullOrEmpty(Note))
                text.AppendLine(Note);
            if (PatientSignature != null)
                text.AppendLine("Signed by " + PatientSignature.SignerName + " on " + PatientSignature.SignedDate);
            if (PraticeSignature != null)
                text.AppendLine("Signed by " + PraticeSignature.SignerName + " on " + PraticeSignature.SignedDate);
            return text.ToString();
        }
    }
}
