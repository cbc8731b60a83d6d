/*
 * Defines the patient model contract: a family record, its document attachments, a display string
 * for each patient, and the selected index.
 */
using System.Collections.Generic;
using Rallato.Common.Documents;
using Rallato.POAssist;

namespace Rallato.AccountAPI.AllocateCreditBalance.Models
{
    public interface IPatientsModel
    {
        Patient Family { get; set; }
        List<IDocumentAttachmentEntity> DocumentFamily { get; set; }

        string[] PatientDisplayStrings { get; set; }

        int SelectedPatientIndex { get; set; }
    }
}
