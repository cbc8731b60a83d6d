/*
 * Contract for signing or editing one clinical note identified by note, patient and provider ids;
 * both operations return a ClinicalNoteRecord.
 */
using System;

using Rallato.PORep.Progress;
using Rallato.Persist.Common;

namespace SignatureManager.Entities
{
    public interface ISignatureManagerService
    {
        ClinicalNoteRecord SignClinicalNote(int clinicalNoteId, int patientId, string provId);
        ClinicalNoteRecord EditClinicalNote(int clinicalNoteId, int patientId, string provId, DateTime appointmentDateTime);
    }
}
