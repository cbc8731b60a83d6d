namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>Builds the procedure text of a case that its treatment consents show.</summary>
    public delegate string GenerateCaseInfoString(TxCase txCase);

    public partial class TreatmentCases
    {
        /// <summary>The host's builder of the case text of new treatment consents; none gives no text.</summary>
        public GenerateCaseInfoString CaseInfoOverrideDelegate { get; set; }
    }

    public partial class TxCase
    {
        /// <summary>The case text for a new treatment consent, from the cases' builder.</summary>
        public string GenerateCaseInfo()
        {
            GenerateCaseInfoString builder = TreamentCases != null ? TreamentCases.CaseInfoOverrideDelegate : null;
            return builder != null ? builder(this) : string.Empty;
        }
    }
}
