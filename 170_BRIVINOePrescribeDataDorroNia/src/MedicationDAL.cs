/*
 * Saves a prescription or medication record from the ePrescribe side into the local database
 * through one stored procedure with 41 parameters. Save first checks the database version set by
 * SetVersionInfo, then decides from the provider id whether the record is a local prescription.
 * SaveErxMedication maps each Medication field, fills fixed defaults for the rest and reads the
 * row count. SetVersionInfo must be called before Save, because the stored major version starts at
 * 0 and Save does nothing until it is at least 7. Get and GetPending throw NotSupportedException.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using System;
using System.Collections.Generic;

using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class MedicationDAL : TableDAL, IMedicationDAL
    {
        /// <summary>
        /// The version parts default to 0; only _MajorDBVer is ever read, by NeedToSave.
        /// </summary>
        private int _MajorDBVer = 0;
        private int _MinorDBVer = 0;
        private int _ReleaseDBVer = 0;
        private int _BuildDBVer = 0;

        private const string SaveErxRxMedProcedureName = "sp_erx_insert_update_rx_med";
        private const string GetDbVersionProcedureName = "sp_dx1_get_db_version";

        public void SetVersionInfo(int majorver, int minorVer, int releaseVer, int buildVer)
        {
            this._MajorDBVer = majorver;
            this._MinorDBVer = minorVer;
            this._ReleaseDBVer = releaseVer;
            this._BuildDBVer = buildVer;
        }

        public bool Save(Medication medication)
        {
            // Returns false without touching the database when the major version is below 7, so
            // callers cannot tell a skipped save from a failed one.
            if (!NeedToSave())
            {
                return false;
            }

            TraceLog.LogInformation("MedicationDAL.Save: Begin");
            // IsLocalRx picks the @LocProv flag passed to the procedure; the two log lines only
            // record which path was taken.
            bool isLocalRx = IsLocalRx(medication);
            if (isLocalRx == true)
            {
                TraceLog.LogInformation("MedicationDAL.Save: Saving to Rx");
            }
            else
            {
                TraceLog.LogInformation("MedicationDAL.Save: Saving to Med");
            }
            bool retVal = SaveErxMedication(medication, isLocalRx);

            TraceLog.LogInformation("MedicationDAL.Save: End");

            return retVal;
        }

        public bool NeedToSave()
        {
            bool retVal = false;
            // Example: SetVersionInfo(7, 0, 0, 0) enables saving, while a major version of 6, or
            // no call at all, disables it whatever the other parts are.
            if (_MajorDBVer >= 7)
            {
                        retVal = true;
            }

            return retVal;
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

        private bool SaveErxMedication(Medication medication, bool localRx)
        {
            bool retVal = false;
            // A closed connection is logged and reported as false rather than thrown.
            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand dbCommand = deConnection.CreateCommand())
                {
                    // Each of the 41 slots, indexes 0 to 40, is filled below, so adding a
                    // parameter means growing this size.
                    SqlParameter[] dbParams = new SqlParameter[41];

                    int defaultGPIdVal;
                    // A non-blank LocalProviderId1 sends 1 as @LocProv, otherwise 0.
                    if (localRx == true)
                    {
                        defaultGPIdVal = 1;
                    }
                    else
                    {
                        defaultGPIdVal = 0;
                    }
                    dbCommand.CommandText = MedicationDAL.SaveErxRxMedProcedureName;

                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbParams[0] = new SqlParameter("@RxSourceID", enumRxSourceInfo.ERX_IMPORT);
                    dbParams[1] = new SqlParameter("@LocProv", defaultGPIdVal);
                    dbParams[2] = new SqlParameter("@RxExtID", medication.ePrescribeId);
                    dbParams[3] = new SqlParameter("@ProvID", medication.LocalProviderId1);
                    dbParams[4] = new SqlParameter("@ProvDB", medication.LocalProviderId2);
                    dbParams[5] = new SqlParameter("@PatID", medication.LocalPatientId1);
                    dbParams[6] = new SqlParameter("@PatDB", medication.LocalPatientId2);
                    // Dates earlier than SqlDateTime.MinValue, such as an unset default DateTime,
                    // are sent as NULL because SQL datetime cannot hold them. The expiration and
                    // end dates below follow the same rule.
                    if (medication.PrescriptionDate < SqlDateTime.MinValue.Value)
                    {
                        dbParams[7] = new SqlParameter("@RxPatDate", DBNull.Value);
                    }
                    else
                    {
                        dbParams[7] = new SqlParameter("@RxPatDate", medication.PrescriptionDate);
                    }
                    if (medication.ExpirationDate < SqlDateTime.MinValue.Value)
                    {
                        dbParams[8] = new SqlParameter("@ExpirationDate", DBNull.Value);
                    }
                    else
                    {
                        dbParams[8] = new SqlParameter("@ExpirationDate", medication.ExpirationDate);
                    }
                    if (medication.EndDate < SqlDateTime.MinValue.Value)
                    {
                        dbParams[9] = new SqlParameter("@EndDate", DBNull.Value);
                    }
                    else
                    {
                        dbParams[9] = new SqlParameter("@EndDate", medication.EndDate);
                    }
                    dbParams[10] = new SqlParameter("@OperatorID", medication.LocalUserId1);
                    dbParams[11] = new SqlParameter("@OperatorDB", medication.LocalUserId2);
                    // Encounter, dose, dose unit, RxNorm code and brand name are always sent as
                    // empty strings, and duration unit, auto-refill and OTC flag as 0, since
                    // Medication supplies no value for them.
                    dbParams[12] = new SqlParameter("@EncounterNum", "");
                    dbParams[13] = new SqlParameter("@Duration", medication.DaysOfSupply);

                    short durationUnit = 0;
                    dbParams[14] = new SqlParameter("@DurationUnit", durationUnit);
                    dbParams[15] = new SqlParameter("@Dose", "");
                    dbParams[16] = new SqlParameter("@DoseUnit", "");

                        // Each listed MedicationStatus maps to a code from 11 to 19; any other
                        // status keeps 10.
                        int rxStatus = 10;
                        if (medication.Status == MedicationStatus.NewRescription)
                        {
                            // new
                            rxStatus = 11;
                        }
                        else if (medication.Status == MedicationStatus.Changed)
                        {
                            // changed
                            rxStatus = 12;
                        }
                        else if (medication.Status == MedicationStatus.DiscontinueRx)
                        {
                            // discontinued
                            rxStatus = 13;
                        }
                        else if (medication.Status == MedicationStatus.CanceledRx)
                        {
                            // cancelled
                            rxStatus = 14;
                        }
                        else if (medication.Status == MedicationStatus.DelayedStart)
                        {
                            // pending
                            rxStatus = 15;
                        }
                        else if (medication.Status == MedicationStatus.Refused)
                        {
                            // refused
                            rxStatus = 16;
                        }
                        else if (medication.Status == MedicationStatus.CoPay)
                        {
                            rxStatus = 17;
                        }
                        else if (medication.Status == MedicationStatus.Denied)
                        {
                            rxStatus = 18;
                        }
                        else if (medication.Status == MedicationStatus.ReplacementRx)
                        {
                            rxStatus = 19;
                        }
                        else
                        {
                            rxStatus = 10;
                        }


                    dbParams[17] = new SqlParameter("@RxStatusID", rxStatus);

                    short daw = 0;
                    if (medication.DAW == true)
                    {
                        daw = 1;
                    }
                    else
                    {
                        daw = 0;
                    }
                    dbParams[18] = new SqlParameter("@bAsWritten", daw);

                    // Refills must be numeric text within the short range. Null, non-numeric or
                    // out-of-range text throws here, while a negative count such as "-1" is
                    // clamped to 0.
                    short refills = Int16.Parse(medication.Refills);
                    if (refills <= 0)
                    {
                        refills = 0;
                    }
                    dbParams[19] = new SqlParameter("@Refills", refills);

                    short autoRefill = 0;
                    dbParams[20] = new SqlParameter("@AutoRefill", autoRefill);
                    short isActive = 1;

                    // Records whose status is NewRescription, Changed, CoPay or Denied are saved
                    // as inactive (0); every other status is saved active (1).
                    if (rxStatus == 11 || rxStatus == 12
                   || rxStatus == 17 || rxStatus == 18)
                    {
                        isActive = 0;
                    }
                    dbParams[21] = new SqlParameter("@bActive", isActive);
                    dbParams[22] = new SqlParameter("@DrugName", medication.MedicationName);
                    string description = "";

                    // MedicationForm must not be null. A name with a form gives "Name - Form", and
                    // a blank or whitespace-only form leaves just the name.
                    if (medication.MedicationForm.TrimEnd().Length > 0)
                    {
                        description = medication.MedicationName + " - " + medication.MedicationForm;
                    }
                    else
                    {
                        description = medication.MedicationName;
                    }
                    dbParams[23] = new SqlParameter("@Description", description);
                    // Trailing decimal zeros are dropped from the quantity, so "30.00" becomes
                    // "30" and "2.50" becomes "2.5".
                    string QuantityStr = TrimTraillingZerosAfterPeriod(medication.Quantity, 0);
                    dbParams[24] = new SqlParameter("@Dispense", QuantityStr);
                    dbParams[25] = new SqlParameter("@RxNormCode", "");
                    dbParams[26] = new SqlParameter("@NDCCode", medication.NdcCode);
                    dbParams[27] = new SqlParameter("@MediSpanCode", medication.MedispanParId);
                    dbParams[28] = new SqlParameter("@BrandName", "");
                    dbParams[29] = new SqlParameter("@StrengthNum", medication.Strength);
                    dbParams[30] = new SqlParameter("@StrengthNumUnit", medication.StringthUOM);
                    dbParams[31] = new SqlParameter("@RxRoute", medication.Route);
                    dbParams[32] = new SqlParameter("@Sig", medication.SigText);

                    string notes = "";
                    if (medication.PharmacyComments != null && medication.PharmacyComments.Length > 0)
                    {
                        notes = medication.PharmacyComments;
                    }
                    dbParams[33] = new SqlParameter("@Note", notes);

                    short otcFlag = 0;
                    dbParams[34] = new SqlParameter("@OTCFlag", otcFlag);
                    dbParams[35] = new SqlParameter("@SourceProviderName", "");
                    // A null or "0" site id sends the integer 2 instead; any other value is passed
                    // as the site id string.
                    if (medication.LocalSiteId1 == null || medication.LocalSiteId1 == "0")
                    {
                        dbParams[36] = new SqlParameter("@LogOnClinicID", 2);
                    }
                    else
                    {
                        dbParams[36] = new SqlParameter("@LogOnClinicID", medication.LocalSiteId1);
                    }
                    dbParams[37] = new SqlParameter("@EntrySystem", "eRx");
                    dbParams[38] = new SqlParameter("@LastUpdateSystem", "eRx");

                    // Both output parameters are registered so the procedure can set them, but
                    // success below depends only on the row count.
                    SqlParameter outFlagParam = new SqlParameter("@ReturnFlag", SqlDbType.Int);
                    outFlagParam.Direction = ParameterDirection.Output;
                    dbParams[39] = outFlagParam;
                    SqlParameter outMessageParam = new SqlParameter("@ReturnMessage", SqlDbType.Int);
                    outMessageParam.Direction = ParameterDirection.Output;
                    dbParams[40] = outMessageParam;

                    dbCommand.Parameters.AddRange(dbParams);

                    int nRecsChanged = dbCommand.ExecuteNonQuery();
                    string returnFlag = outFlagParam.Value.ToString();
                    // Success needs exactly one reported row change. Zero, several, or -1 when
                    // counts are suppressed all give false.
                    if (nRecsChanged == 1)
                    {
                        retVal = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("MedicationDAL.SaveErxMedication: Connection is not open.");
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Only LocalProviderId1 is checked; null, empty or whitespace means the record is not
        /// local.
        /// </summary>
        private bool IsLocalRx(Medication med)
        {
            bool localRx = false;

            if (String.IsNullOrWhiteSpace(med.LocalProviderId1))
            {
                localRx = false;
            }
            else
            {
                localRx = true;
            }

            return localRx;
        }

        /// <summary>
        /// Scans from the last character back toward the period, stopping at the first non-zero
        /// digit or once only KeepDecimalLen decimals remain. Example with KeepDecimalLen 0: in
        /// "12.500" the period is at index 2, indexes 5 and 4 are zeros and index 3 is '5', so
        /// "12.5" is returned, while "12.000" exhausts the loop and returns "12". With
        /// KeepDecimalLen 2, "12.500" stops at index 4 and returns "12.50".
        /// </summary>
        private string TrimTraillingZerosAfterPeriod(string inString, int KeepDecimalLen)
        {
            int strPeriodPos;
            int OriLen;
            int Pos;
            strPeriodPos = inString.IndexOf(".");
            // Text without a period, or starting with one (index 0, as in ".5"), is returned
            // unchanged; a null input throws at IndexOf.
            if (strPeriodPos > 0)
            {
                OriLen = inString.Length;
                for (Pos = OriLen - 1; Pos > strPeriodPos; Pos--)
                {
                    if ((KeepDecimalLen >= (Pos - strPeriodPos)))
                    {
                        return inString.Substring(0, Pos + 1);
                    }
                    else
                    {
                        if (inString.Substring(Pos, 1) != "0")
                        {
                            return inString.Substring(0, Pos + 1);
                        }
                    }
                }
                // Reached when every decimal digit was zero, so the period is removed too.
                return inString.Substring(0, strPeriodPos);
            }
            return inString;
        }
    }
}
