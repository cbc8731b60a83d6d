using Rallato.Common.Progress;

namespace Rallato.POAssist.Progress.TxCases
{
    public partial class TxCase
    {
        private ElectronicConsentList _electronicConsents;

        /// <summary>The patient's cases that this case was read with.</summary>
        public TreatmentCases TreamentCases { get; internal set; }

        /// <summary>The case's signed treatment consents, read once on first use.</summary>
        public ElectronicConsentList ElectronicConsents
        {
            get
            {
                if (_electronicConsents == null)
                    _electronicConsents = new ElectronicConsentList(EConsentType.TreatmentCaseConsent, this, CaseId);
                return _electronicConsents;
            }
        }
    }
}
