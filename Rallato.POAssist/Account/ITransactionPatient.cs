using System.Collections.Generic;
using Rallato.Common.Documents;
using Rallato.Common.Patient;

namespace Rallato.POAssist.Account
{
    /// <summary>
    /// A patient as the ledger's transactions see it: who the patient is, the family and its guarantor.
    /// </summary>
    public interface ITransactionPatient : IDocumentAttachmentEntity
    {
        int PatientId { get; }
        int GuarantorId { get; }
        bool IsGuarantor { get; }
        Patient Guarantor { get; }
        string PrimaryProviderId { get; }
        EPatientStatus Status { get; }
        string Name_LFM { get; }
        string Name_FML { get; }
        string Name_LFMP_Chart { get; }
        string Name_LFMP_Chart_WithStatusMarks { get; }
        Address Address { get; }
        IEnumerable<ITransactionPatient> FamilyList { get; }
    }
}
