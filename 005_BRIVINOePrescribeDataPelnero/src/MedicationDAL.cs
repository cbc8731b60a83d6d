/*
 * Writes medication records into the admin.ERXMedicine table over the ODBC connection inherited
 * from TableDAL. Save passes the NeedToSave gate, which always returns true, and uses IsLocalRx to
 * pick a log message. It then hands off to SaveErxMedication. That method reuses one command for
 * two steps. A COUNT(*) by medguid decides between INSERT and UPDATE, and then the medication's
 * fields are bound as positional ? parameters whose order must match the chosen SQL text. Failures
 * are caught and logged with the command text and every bound parameter, so the caller only sees a
 * bool. Get and GetPending throw NotSupportedException.
 */
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;
using BRIVINO.ePrescribe.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;

namespace BRIVINO.ePrescribe.Data.Pelnero
{
    internal class MedicationDAL : TableDAL, IMedicationDAL
       
    {
       /// <summary>
       /// lastupload is filled by the server's SYSTIMESTAMP, so only 23 of the 24 listed columns
       /// take a placeholder, and medguid is the first of them.
       /// </summary>
       private const string InsertStr = "INSERT INTO admin.ERXMedicine (medguid, lastupload, patid, provid1, prescripdate , enddate, expiredate , status, medname, ndccode, medispanparid, txmethod, icd9code, strength, strengthuom, medform, route, sigtext, refills, quantity, daysofsupply, pharmcomments, daw, pharmname)  VALUES (?, SYSTIMESTAMP, ?, ?, ?, ?, ?, ?, ?, ? , ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
         private const string DeleteStr = "DELETE FROM admin.ERXMedicine WHERE medid = ?";
        /// <summary>
        /// medguid is the last placeholder, in the WHERE clause, so on update it must be bound
        /// after all 22 field values rather than first as for insert.
        /// </summary>
        private const string UpdateStr = "UPDATE admin.ERXMedicine SET lastupload = SYSTIMESTAMP, patid = ?, provid1 = ?, prescripdate = ?, enddate = ?, expiredate = ?, status = ?, medname = ?, "
                                   + " ndccode = ?, medispanparid = ?, txmethod = ?, icd9code = ?, strength = ?, strengthuom = ?, medform = ?, route = ?, sigtext = ?, refills = ?, quantity = ?, daysofsupply = ?, "
                                   + " pharmcomments = ?, daw = ?, pharmname = ? where medguid = ? ";
        private const string GetStr = "SELECT t.medid, t.medguid, t.lastupload, t.patid, t.provid1, t.prescripdate, t.enddate, t.expiredate, t.status, t.medname, t.ndccode, t.medispanparid, t.txmethod, t.icd9code, t.strengtht.strengthuom, t.medform, t.route, t.sigtext, t.refills, t.quantity, t.daysofsupply, t.pharmcomments, t.daw, t.pharmname FROM admin.ERXMedicine t WHERE t.medId = ?";
        private const string GetCountStr = "SELECT COUNT(*) FROM admin.ERXMedicine";

        /// <summary>
        /// SaveErxMedication runs this first; a result below 1 means no row carries the GUID yet
        /// and an insert is done, otherwise an update.
        /// </summary>
        private const string MedExistsStr = "SELECT COUNT(*) FROM admin.ERXMedicine WHERE medGUID = ?";
        /// <summary>
        /// Returns true only when SaveErxMedication reports exactly one affected row; false covers
        /// a closed connection, a database error and bad input such as a non-numeric quantity.
        /// </summary>
        public bool Save(Medication medication)
        {
            if (!NeedToSave())
                return false;
            
            TraceLog.LogInformation ("MedicationDAL.Save: Begin");
            bool localRx = IsLocalRx(medication);
            if (localRx)
                TraceLog.LogInformation("MedicationDAL.Save: Saving to Rx");
            else
                TraceLog.LogInformation("MedicationDAL.Save: Saving to Med");
            bool retVal = SaveErxMedication(medication, localRx);
            TraceLog.LogInformation ("MedicationDAL.Save: End");
            return retVal;
        }

     
        /// <summary>
        /// Always true, so Save never skips the write.
        /// </summary>
        public bool NeedToSave()
        {
            return true;
        }

        /// <summary>
        /// Reading one medication back is not offered by this data source; every call throws
        /// NotSupportedException.
        /// </summary>
        public Medication Get(string primaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pending medications cannot be listed here either; every call throws
        /// NotSupportedException.
        /// </summary>
        public List<Medication> GetPending(string localPatientId1, string localPatientId2)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// If the connection is not open, nothing is queried and false is returned after an error
        /// is logged. Otherwise any exception from the count, parameter building or execution is
        /// caught, logged and turned into false.
        /// </summary>
        private bool SaveErxMedication( Medication medication, bool localRx)
        {
            bool retVal = false;
            if(deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand saveErxMedicationCommand = deConnection.CreateCommand())
                {
                    try
                    {
                        #region Verify if there is a Med
                        saveErxMedicationCommand.CommandText = MedExistsStr;
                        // The GUID is sent as a fixed-length ANSI string, matching how the medguid
                        // column is compared.
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("medGUID", medication.ePrescribeId.ToString()));
                        saveErxMedicationCommand.Parameters[0].DbType = DbType.AnsiStringFixedLength;
                        saveErxMedicationCommand.CommandType = CommandType.Text;
                        TraceLog.LogInformation("Verifying if there is a Med: " + medication.ePrescribeId.ToString());
                        // The cast to int assumes the driver returns COUNT(*) as Int32; any other
                        // boxed type throws InvalidCastException, which the catch below turns into
                        // false.
                        int medPresent = (int)saveErxMedicationCommand.ExecuteScalar();
                        // The same command object is reused, so the count parameter must be
                        // removed; a leftover value would shift every positional value of the
                        // insert or update by one.
                        saveErxMedicationCommand.Parameters.Clear();
                        #endregion
                       

                        #region Execute Insert or Update
                        if (medPresent < 1)
                        {
                            saveErxMedicationCommand.CommandText = InsertStr;
                            // For insert, medguid is bound before the shared fields because it is
                            // the first placeholder of InsertStr.
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("medguid", medication.ePrescribeId.ToString()));
                            TraceLog.LogInformation("MedicationDAL::Save Insert CommandText = " + saveErxMedicationCommand.CommandText);
                        }
                        else
                        {
                            saveErxMedicationCommand.CommandText = UpdateStr;
                            TraceLog.LogInformation("MedicationDAL::Save Update CommandText = " + saveErxMedicationCommand.CommandText);
                        }
                        
                        // From here the 22 field parameters are added in the exact column order
                        // shared by InsertStr and UpdateStr. ODBC binds ? markers by position, so
                        // the names given here do not affect which column gets the value.
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("patid", medication.LocalPatientId1));
                        // For the LocalPrint and TransmissionScript transmission statuses the
                        // provider id is stored as an empty string; every other status stores
                        // LocalProviderId1.
                        if (medication.TransmissionStatus != TransmissionStatus.LocalPrint && medication.TransmissionStatus != TransmissionStatus.TransmissionScript)
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("provid1", medication.LocalProviderId1));
                        else
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("provid1",""));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("prescripdate", medication.PrescriptionDate));
                           
                        // End dates before year 1760 are replaced with DateTime.MaxValue. For
                        // example, an unset DateTime (year 1) is saved as MaxValue, while
                        // 2030-01-31 is saved as given.
                        if (medication.EndDate.Year >= 1760)
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("enddate", medication.EndDate));
                        else
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("enddate", DateTime.MaxValue));
                            
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("expiredate", medication.ExpirationDate));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("status", (int)medication.Status));
                        // Names longer than 49 characters are cut, e.g. a 60-character name keeps
                        // its first 49; a null name goes through Truncate unchanged.
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("medname", Truncate(medication.MedicationName, 49)));
                        // Optional text fields below use the same pattern: null becomes "0",
                        // anything else is cut to its column length.
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("ndccode", medication.NdcCode != null ? Truncate(medication.NdcCode, 10) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("medispanparid", medication.MedispanParId != null ? Truncate(medication.MedispanParId, 6) : "0"));
                         saveErxMedicationCommand.Parameters.Add(new OdbcParameter("txmethod", (int)medication.TransmissionStatus));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("icd9code", medication.IDC9Code != null ? Truncate(medication.IDC9Code, 10) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("strength", medication.Strength != null ? Truncate(medication.Strength, 10) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("strengthuom", medication.StringthUOM != null ? Truncate(medication.StringthUOM, 10) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("medform", medication.MedicationForm != null ? Truncate(medication.MedicationForm, 20) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("route", medication.Route != null ? Truncate(medication.Route, 20) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("sigtext", medication.SigText != null ? Truncate(medication.SigText, 100) : "0"));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("refills", medication.Refills != null ? Truncate(medication.Refills, 100) : "0"));
                        // int.Parse throws on a null, empty or non-numeric quantity such as "30
                        // tabs", and the whole save then fails through the catch block.
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("quantity", int.Parse(medication.Quantity)));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("daysofsupply", medication.DaysOfSupply));
                        // Unlike the other optional text fields, a missing pharmacy comment is
                        // stored as an empty string rather than "0".
                        if (medication.PharmacyComments != null)
                           saveErxMedicationCommand.Parameters.Add(new OdbcParameter("pharmcomments", Truncate(medication.PharmacyComments, 512)));
                        else
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("pharmcomments", ""));
                        saveErxMedicationCommand.Parameters.Add(new OdbcParameter("daw", medication.DAW));
                         saveErxMedicationCommand.Parameters.Add(new OdbcParameter("pharmname", medication.PharmacyName != null ? Truncate(medication.PharmacyName, 100) : "0"));

                        // For Update where clause
                        if (medPresent > 0)
                            saveErxMedicationCommand.Parameters.Add(new OdbcParameter("medguid", medication.ePrescribeId.ToString()));

                        // Success is exactly one affected row; zero rows (e.g. the GUID vanished
                        // between count and update) or several rows both yield false.
                        if (saveErxMedicationCommand.ExecuteNonQuery() == 1)
                            retVal = true;
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        TraceLog.LogError("MedicationDAL.Save: There was an error saving the prescription into Pelnero.");
                        TraceLog.LogError("  " + ex.Message);
                        if (ex.InnerException != null)
                            TraceLog.LogError("  " + ex.InnerException.Message);
                        TraceLog.LogError("  " + saveErxMedicationCommand.CommandText);
                        // Every bound value is logged so that a failed statement can be reproduced
                        // from the log alone.
                        foreach (OdbcParameter parm in saveErxMedicationCommand.Parameters)
                            TraceLog.LogError("Param: " + parm.ToString() + "Value: " + Convert.ToString(parm.Value));
                        retVal = false;
                    }
                }
            }
            else
            {
                // With the connection closed, no command is created at all.
                TraceLog.LogError("MedicationDAL.Save: Connection is not open.");
                retVal = false;
            }
            TraceLog.LogInformation("MedicationDAL.Save: End");
            return retVal;
        }

     
        /// <summary>
        /// True when the medication carries a non-blank local provider id; null, empty or
        /// whitespace-only ids give false.
        /// </summary>
        private bool IsLocalRx(Medication med)
        {
            bool retVal = false;
            if (string.IsNullOrWhiteSpace(med.LocalProviderId1))
                retVal = false;
            else
                retVal = true;
            return retVal;
        }
        private string TrimTraillingZerosAfterPeriod(string inString, int KeepDecimalLen)
        {
            int PerPos = inString.IndexOf("."); // Find decimal point
            if (PerPos <= 0)
                return inString; // No fractional part, don't touch anything
            for (int i = inString.Length - 1; i > PerPos; i--) // Go from end backwards until decimal point
            {
                if (KeepDecimalLen >= i - PerPos) // Check if we found enough decimals
                    return inString.Substring(0, i + 1);
                if (inString.Substring(i - 1, 1) != "0")
                {  // If this is not a trailing zero with the fractional part
                    if (inString.Substring(i - 1, 1) == ".") // No fractional part remains 
                        return inString.Substring(0, i - 1);
                    else
                        return inString.Substring(0, i);
                }
            }
            return inString; // No change needed, keep original string
           
        }
       
        /// <summary>
        /// Null or empty input is returned as is; otherwise the first maxLength characters are
        /// kept, e.g. Truncate("ABCDEFGHIJKL", 10) gives "ABCDEFGHIJ".
        /// </summary>
        private string Truncate(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
