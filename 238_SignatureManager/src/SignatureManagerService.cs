/*
 * Opens the clinical-note editing and signing forms for a patient, then reloads the note from the
 * database by id so the caller gets the record as it stands after the form. Both methods catch any
 * exception, log it, and return a new empty ClinicalNoteRecord instead of throwing.
 */
using System;
using Rallato.Controls.ClinicalNotes;
using Rallato.Controls.ProgressNotes.Helper_Forms;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.Persist.Core;
using Rallato.PORep.Progress;
using Brivino.Core;
using Brivino.Logging;
using SignatureManager.Entities;

// ReSharper disable PossibleNullReferenceException

namespace SignatureManager
{
    public class SignatureManagerService : ISignatureManagerService
    {
        public static IFactory<ISignatureManagerService> Factory { get; set; }
        private readonly ILog _log = Logging.MakeLogger(typeof(SignatureManagerService));

        public ClinicalNoteRecord EditClinicalNote(int clinicalNoteId, int patientId, string provId, DateTime appointmentDateTime)
        {
            try
            {
                ClinicalNoteContainer clinicalNoteContainer;
                var patientPoToEdit = new Patient(patientId);
                
                // Id 0 means no note exists yet: an empty, unsigned record dated at the
                // appointment is added to the database first, and the key it receives replaces the
                // id so the reload below finds it.
                if (clinicalNoteId == 0)
                {
                    var currentTimestamp = ServerTime.Now;
                    var newClinicalNoteRecord = new ClinicalNoteRecord
                    {
                        CreateDate = currentTimestamp,
                        SignatureId = 0,
                        PatientId = patientId,
                        ProviderId = provId,
                        EntryDate = appointmentDateTime,
                        Text = ""
                    };
                    clinicalNoteContainer = new ClinicalNoteContainer(newClinicalNoteRecord);
                    clinicalNoteContainer.DbAdd(patientPoToEdit);
                    clinicalNoteId = newClinicalNoteRecord.Key;
                }
                else
                {
                    clinicalNoteContainer = new ClinicalNoteContainer(new ClinicalNoteRecord(clinicalNoteId));
                }
                EditClinicalNoteForm.Launch(patientPoToEdit, clinicalNoteContainer);

                // Read again after the form so the result reflects what the form left in the
                // database.
                var clinicalNoteRecord = new ClinicalNoteRecord(clinicalNoteId);

                return clinicalNoteRecord;
            }
            catch (Exception ex)
            {
                _log.Error("Error while editing clinical note", ex);
                Console.WriteLine(ex);
            }

            return new ClinicalNoteRecord();
        }
        public ClinicalNoteRecord SignClinicalNote(int clinicalNoteId, int patientId, string provId)
        {
            try
            {
                // Null here, unlike the empty record returned on error, means nothing was signed:
                // either there is no note or the length check below rejects it.
                if (clinicalNoteId == 0)
                    return null;
                var clinicalNoteContainer = new ClinicalNoteContainer(new ClinicalNoteRecord(clinicalNoteId));
                var patientPoToEdit = new Patient(patientId);

                var clinicalNotesControl = new ClinicalNotesControl();
                if (!clinicalNotesControl.HandleClinicalNoteExceedsMaxLength(clinicalNoteContainer))
                    return null;
                // The note is saved before the signing form opens.
                clinicalNotesControl.SaveNoteNonTreeNode(clinicalNoteContainer ,false, patientPoToEdit);

                Rallato.Controls.ClinicalNotes.Helper_Forms.SignClinicalNotesForm.Launch(clinicalNoteContainer, patientPoToEdit, provId);
                
                var clinicalNoteRecord = new ClinicalNoteRecord(clinicalNoteId);

                return clinicalNoteRecord;
            }
            catch (Exception ex)
            {
                _log.Error("Error while signing clinical note", ex);
                Console.WriteLine(ex);
            }

            return new ClinicalNoteRecord();
        }
    }
}
