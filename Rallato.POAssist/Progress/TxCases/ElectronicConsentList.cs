using System.Collections.Generic;
using Rallato.Common.Progress;
using Rallato.PORep.Consents;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>
    /// The signed consents of one owner (a treatment case, for EConsentType.TreatmentCaseConsent),
    /// read from admin.signedconsent by consent type and owner id.
    /// </summary>
    public class ElectronicConsentList : List<ElectronicConsent>
    {
        public ElectronicConsentList(EConsentType type, object owner, int ownerId)
        {
            EConsentType = type;
            Owner = owner;
            foreach (SignedConsentRecord record in SignedConsentRecord.LoadAllByOwner(type, ownerId))
                Add(new ElectronicConsent(record));
        }

        public EConsentType EConsentType { get; private set; }

        public object Owner { get; private set; }
    }
}
