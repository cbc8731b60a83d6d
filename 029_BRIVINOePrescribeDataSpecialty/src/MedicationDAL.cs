/*
 * Persists an ePrescribe medication into a SQL Anywhere database through stored procedures,
 * writing either to a written-prescription (Rx) store or to a medication-history store. Save first
 * classifies the record with IsLocalRx. It then looks up an existing local id by the ePrescribe
 * GUID, inserts when none is found or updates otherwise, and only after that succeeds writes a
 * link row through SaveErxMedication. Every database helper checks that the inherited dvConnection
 * is open and returns a failure value (-1 or false) without running any command when it is not.
 * The two parameter builders serve both the insert and the update of their kind, so the field
 * sequence they produce is shared by both procedures.
 */
namespace BRIVINO.ePrescribe.Data.Specialty
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using iAnywhere.Data.SQLAnywhere;
    using BRIVINO.ePrescribe.Data.Common;
    using BRIVINO.ePrescribe.Common;
    using CommandType = System.Data.CommandType;

    /// <summary>
    /// Only Save does real work; the read methods throw NotSupportedException, and NeedToSave
    /// reports true on every call.
    /// </summary>
    public class MedicationDAL : TableDAL, IMedicationDAL
    {
        /// <summary>
        /// The names come in pairs for the same step: the Rx name is used when IsLocalRx returns
        /// true, and the medication name otherwise.
        /// </summary>
        private const string UpdateRxProcedureName = "dba.sp_erx_update_rx_written";
        private const string InsertRxProcedureName = "dba.sp_erx_insert_rx_written";
        private const string GetRxIdProcedureName = "dba.sp_erx_get_rx_id";
        private const string SaveErxRxProcedureName = "dba.sp_erx_save_erx_rx";
        private const string UpdateMedicationProcedureName = "dba.sp_erx_update_endochartmedicationhx";
        private const string InsertMedicationProcedureName = "dba.sp_erx_insert_endochartmedicationhx";
        private const string GetMedicationIdProcedureName = "dba.sp_erx_get_medication_id";
        private const string SaveErxMedicationProcedureName = "dba.sp_erx_save_erx_medication";


        /// <summary>
        /// Returns true only when the insert or update succeeds and the following link save also
        /// succeeds; a failed insert leaves done false, so no link row is written. The local id is
        /// stored on medication.LocalMedicationId before SaveErxMedication runs, because that
        /// method reads it from there, so the order of these steps matters.
        /// </summary>
        public bool Save(Medication medication)
        {
            bool result = false;
            bool done = false;
            TraceLog.LogInformation("MedicationDAL.Save: Begin");

            //See if the record is a written Rx or Med
            bool localRx = this.IsLocalRx(medication);

            if (localRx)
            {
                TraceLog.LogInformation("MedicationDAL.Save: Saving to Rx");
            }
            else
            {
                TraceLog.LogInformation("MedicationDAL.Save: Saving to Med");
            }

            //Look to see if the medicationId already exists
            int localMedicationId = this.GetMedicationId(medication.ePrescribeId, localRx);
            // -1 stands for not found, a closed connection and an unparseable id alike, so any of
            // these leads to an insert attempt.
            if (localMedicationId == -1)
            {
                //Not Found
                 localMedicationId = this.InsertMedication(medication, localRx);
                 if (localMedicationId != -1)
                 {
                     //No need to update the medication
                     done = true;
                     medication.LocalMedicationId = localMedicationId.ToString();
                 }
            }
            else
            {
                //Found
                medication.LocalMedicationId = localMedicationId.ToString();

                // The id is assigned before the update because UpdateMedication sends
                // LocalMedicationId as its first parameter.
                done = this.UpdateMedication(medication, localRx);
            }

            if (done)
            {
                result = this.SaveErxMedication(medication, localRx);
            }

            TraceLog.LogInformation("MedicationDAL.Save: End");
            return result;

        }

        /// <summary>
        /// Returns true on every call, so callers are never told to skip a save.
        /// </summary>
        public bool NeedToSave()
        {
            return true;
        }

        // Not suitable for PM integration
        public Medication Get(string primaryKey)
        {
            throw new NotSupportedException();
        }

        // Not suitable for PM integration
        public List<Medication> GetPending(string localPatientId1, string localPatientId2)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Records the link between the local id and the ePrescribe GUID, together with the last
        /// download and upload times and the source system; it returns true only when exactly one
        /// row is affected.
        /// </summary>
        private bool SaveErxMedication(Medication medication, bool localRx)
        {
            bool result = false;

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand saveErxMedCommand = dvConnection.CreateCommand())
                {
                    if (localRx)
                    {
                        saveErxMedCommand.CommandText = SaveErxRxProcedureName;
                    }
                    else
                    {
                        saveErxMedCommand.CommandText = SaveErxMedicationProcedureName;
                    }
                    saveErxMedCommand.CommandType = CommandType.StoredProcedure;

                    // The local id is sent as numeric(8,0) for the Rx procedure and as
                    // numeric(12,0) for the medication procedure, the same widths UpdateMedication
                    // uses for each kind.
                    if (localRx)
                    {
                        saveErxMedCommand.Parameters.Add(this.CreateNumericParameter(saveErxMedCommand, 8, 0, medication.LocalMedicationId));
                    }
                    else
                    {
                        saveErxMedCommand.Parameters.Add(this.CreateNumericParameter(saveErxMedCommand, 12, 0, medication.LocalMedicationId));
                    }

                    // The ePrescribe GUID is passed with a LongVarchar type, as in the
                    // GetMedicationId lookup.
                    saveErxMedCommand.Parameters.Add(this.CreateParameter(saveErxMedCommand, SADbType.LongVarchar, medication.ePrescribeId));
                    saveErxMedCommand.Parameters.Add(this.CreateParameter(saveErxMedCommand, SADbType.DateTime, medication.LastDownload));
                    saveErxMedCommand.Parameters.Add(this.CreateParameter(saveErxMedCommand, SADbType.DateTime, medication.LastUpload));
                    saveErxMedCommand.Parameters.Add(this.CreateParameter(saveErxMedCommand, SADbType.Integer, medication.SourceSystem));

                    if (saveErxMedCommand.ExecuteNonQuery() == 1)
                    {
                        result = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("MedicationDAL.SaveErxMedication: Connection is not open.");
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Returns the local id stored for the GUID in the Rx or medication store, or -1.
        /// </summary>
        private int GetMedicationId(Guid medicationGuid, bool localRx)
        {
            int result = -1;

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand medCommand = dvConnection.CreateCommand())
                {
                    if (localRx)
                    {
                        medCommand.CommandText = GetRxIdProcedureName;
                    }
                    else
                    {
                        medCommand.CommandText = GetMedicationIdProcedureName;
                    }

                    medCommand.CommandType = CommandType.StoredProcedure;
                    medCommand.Parameters.Add(this.CreateParameter(medCommand, SADbType.LongVarchar, medicationGuid.ToString()));

                    // A null scalar leaves result at -1. A database NULL arrives as DBNull, whose
                    // ToString is empty, so TryParse fails and -1 is returned as well.
                    object medIdObject = medCommand.ExecuteScalar();
                    if (medIdObject != null)
                    {
                        // When the parse fails, TryParse sets result to 0, not -1, so it is
                        // reset to -1 and Save treats the record as not found.
                        if (!int.TryParse(medIdObject.ToString(), out result))
                        {
                            result = -1;
                        }
                    }
                }
            }
            else
            {
                TraceLog.LogError("MedicationDAL.GetMedicationId: Connection is not open.");
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Creates a new Medication
        /// </summary>
        /// <param name="medication"> Medication to save</param>
        /// <returns>Id of the created medication, or -1</returns>
        private int InsertMedication(Medication medication, bool localRx)
        {
            int result = -1;

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand insertMedCommand = dvConnection.CreateCommand())
                {
                    if (localRx)
                    {
                        insertMedCommand.CommandText = InsertRxProcedureName;
                    }
                    else
                    {
                        insertMedCommand.CommandText = InsertMedicationProcedureName;
                    }

                    insertMedCommand.CommandType = CommandType.StoredProcedure;
                    
                    // The insert procedures take no id parameter; only the builder's field list is
                    // sent.
                    if (localRx)
                    {
                        this.AddSaveRxParameters(insertMedCommand, medication);
                    }
                    else
                    {
                        this.AddSaveMedicationParameters(insertMedCommand, medication);
                    }

                    // Only a one-row insert counts as success; the returned id then comes from the
                    // inherited GetIdentity call made right after the insert.
                    if (insertMedCommand.ExecuteNonQuery() == 1)
                    {
                        result = this.GetIdentity();
                    }
                    else
                    {
                        result = -1;
                    }
                }

            }
            else
            {
                TraceLog.LogError("MedicationDAL.InsertMedication: Connection is not open.");
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Updates an Existing Medication
        /// </summary>
        /// <param name="medication"> Medicaiton to save</param>
        /// <returns>True if the medication was updated</returns>
        private bool UpdateMedication(Medication medication, bool localRx)
        {
            bool result = false;

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand updateMedCommand = dvConnection.CreateCommand())
                {
                    updateMedCommand.CommandType = CommandType.StoredProcedure;
                    // Unlike the insert, the update sends the existing local id first and then the
                    // same field list the insert uses, so after the id both procedures of a kind
                    // see the same positions.
                    if (localRx)
                    {
                        updateMedCommand.CommandText = UpdateRxProcedureName;
                        updateMedCommand.Parameters.Add(this.CreateNumericParameter(updateMedCommand, 8, 0, medication.LocalMedicationId));
                        this.AddSaveRxParameters(updateMedCommand, medication);
                    }
                    else
                    {
                        updateMedCommand.CommandText = UpdateMedicationProcedureName;
                        updateMedCommand.Parameters.Add(this.CreateNumericParameter(updateMedCommand, 12, 0, medication.LocalMedicationId));
                        this.AddSaveMedicationParameters(updateMedCommand, medication);
                    }

                    if (updateMedCommand.ExecuteNonQuery() == 1)
                    {
                        result = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("MedicationDAL.UpdateMedication: Connection is not open.");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Fills the fields for the Rx procedure. Values are added in a fixed sequence, so
        /// reordering these lines changes which value reaches which procedure argument.
        /// </summary>
        private void AddSaveRxParameters(SACommand saveMedCommand, Medication medication)
        {
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.MedicationName));

            // Combines quantity and form into one text value; for example, quantity 30 and form
            // Tablet give "30 Tablet". Quantity and form are also sent separately further down.
            string quanityFormString = string.Format("{0} {1}", medication.Quantity, medication.MedicationForm);
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, quanityFormString));

            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.SigText));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.Refills));

            // For the Rx procedure, DAW true is sent as 0 and false as 1.
            int daw = (medication.DAW ? 0 : 1);
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.SmallInt, daw));

            // The patient id goes as numeric(10,2) and the provider id as numeric(6,0), the same
            // precisions the medication builder uses.
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 10, 2, medication.LocalPatientId1));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.PrescriptionDate));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 6, 0, medication.LocalProviderId1));

            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.EndDate));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.ExpirationDate));

            // Status and TransmissionStatus are sent as numeric(2,0); TransmissionStatus is also
            // the value IsLocalRx reads to choose the target store.
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 2, 0, medication.Status));

            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.NdcCode));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.MedispanParId));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 2, 0, medication.TransmissionStatus));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.IDC9Code));

            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.Strength));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.StringthUOM));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.MedicationForm));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.Route));
            // Quantity is sent as numeric(9,2), so a value such as 2.5 keeps its fraction.
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 9, 2, medication.Quantity));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 3, 0, medication.DaysOfSupply));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.PharmacyComments));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.PharmacyName));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.LastModified));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 2, 0, medication.SourceSystem));
        }

        /// <summary>
        /// Fills the fields for the medication-history procedure with mostly the same values as the
        /// Rx builder but in a different sequence, without the combined quantity-form text and
        /// without LastModified.
        /// </summary>
        private void AddSaveMedicationParameters(SACommand saveMedCommand, Medication medication)
        {
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 10, 2, medication.LocalPatientId1));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.MedicationName));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.MedicationForm));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.PrescriptionDate));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.EndDate));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.DateTime, medication.ExpirationDate));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 2, 0, medication.Status));

            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.NdcCode));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.MedispanParId));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 2, 0, medication.TransmissionStatus));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.IDC9Code));

            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.Strength));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.StringthUOM));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.Route));
            
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 3, 0, medication.DaysOfSupply));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.PharmacyComments));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.PharmacyName));
            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 2, 0, medication.SourceSystem));

            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 9, 2, medication.Quantity));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.SigText));
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.LongVarchar, medication.Refills));

            // For the medication procedure, DAW true is sent as 1 and false as 0.
            int daw = (medication.DAW ? 1 : 0);
            saveMedCommand.Parameters.Add(this.CreateParameter(saveMedCommand, SADbType.SmallInt, daw));

            saveMedCommand.Parameters.Add(this.CreateNumericParameter(saveMedCommand, 6, 0, medication.LocalProviderId1));
        }

        /// <summary>
        /// A record counts as a written Rx only when it has a non-blank local provider id and its
        /// transmission status is neither ERxTransmitted nor ERxInProcess. For example, a record
        /// with a provider id and status ERxTransmitted goes to the medication store, as does any
        /// record with a blank provider id.
        /// </summary>
        private bool IsLocalRx(Medication med)
        {
            bool result = false;

            if (String.IsNullOrWhiteSpace(med.LocalProviderId1))
            {
                result = false;
            }
            else
            {
                TransmissionStatus status = med.TransmissionStatus;
                switch (status)
                {
                    case TransmissionStatus.ERxTransmitted:
                    case TransmissionStatus.ERxInProcess:
                        result = false;
                        break;
                    default:
                        result = true;
                        break;
                }
            }

            return result;
        }
    }
}
