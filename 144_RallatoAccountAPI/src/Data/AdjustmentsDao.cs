/*
 * Reads adjustment records into AdjustmentModel objects and removes adjustments and their
 * offsetting links. LoadAdjustment maps one adjustment by ID, and
 * LoadOffsettingAdjustmentsByGuarAndDate maps every offsetting adjustment of a guarantor on a
 * date. Both name the patient through GetPatientAdjustmentId and take the description from the
 * adjustment's definition. DeleteAdjustment calls the native LEDGER_ML_DeleteEntry export in
 * Ledger.dll, and DeleteEntityLink removes the OffsettingAdjustments links of the same adjustment.
 * Exceptions are caught and written to the console, so callers get null, a possibly partial list
 * or false instead of an exception.
 */
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.AllocateCreditBalances.Models;
using Rallato.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Rallato.PORep.Finance;
using Rallato.PORep.ViewBasedClasses;
using Rallato.PORep.FamilyFile;
using AdjustmentRecord = Rallato.PORep.Finance.AdjustmentRecord;

namespace Rallato.AccountAPI.Data
{
    public class AdjustmentsDao
    {
        /// <summary>
        /// Passed as the bQuery argument of LEDGER_ML_DeleteEntry by DeleteAdjustment.
        /// </summary>
        private const int doNotShowUI = 1;

        /// <summary>
        /// This method deletes the passed adjustment
        /// </summary>
        /// <param name="adjustmentId">The ID of the Adjusment to Delete</param>
        [DllImport("Ledger.dll", CharSet = CharSet.Ansi)]
        public static extern int LEDGER_ML_DeleteEntry (int adjustmentId, int bQuery);

        /// <summary>
        /// This method loads adjustment by ID
        /// </summary>
        /// <param name="adjustmentId">Adjustment ID</param>
        /// <returns></returns>
        public static IAdjustmentModel LoadAdjustment(int adjustmentId)
        {
            try
            {
                using (var conn = Manager.GetNewConnection())
                {
                    AdjustmentRecord adjustment = new AdjustmentRecord(adjustmentId);

                    // The definition ID is cast to byte before it keys the DefAdjustmentRecord
                    // lookup, and that lookup supplies Description.
                    byte defId = (byte)adjustment.DefinitionId;
                    int PatientAdjustmentId = GetPatientAdjustmentId(adjustment);

                    DefAdjustmentRecord defRec = new DefAdjustmentRecord(defId, conn);
                    var res = new AdjustmentModel()
                    {
                        Date = adjustment.Date,
                        PatId = adjustment.PatId,
                        AdjustmentId = adjustment.AdjustmentId,
                        GuarId = adjustment.GuarId,
                        Name = new SmallPatientRecord(PatientAdjustmentId).Name_FML,
                        Code = "Adj",
                        Description = defRec.Description,
                        Amount = adjustment.Amount,
                        Prov = adjustment.ProviderId
                    };
                    return res;
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while loading the record, its definition or the patient
                // name ends here, and the method then returns null, so callers must check for
                // null.
                Console.WriteLine($"[E] Error loading specific Adjustment, ID {adjustmentId} : " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Get Adjustment Id from Patient Id based on the PayAdjustPatId when it was not 0 else use the AdjustmentRecord's PatId 
        /// </summary>
        /// <param name="adjustmentRecord">Adjusment Record</param>
        /// <returns>return Patient Adjustment Id</returns>
        private static int GetPatientAdjustmentId(AdjustmentRecord adjustmentRecord)
        {
            // Example: PayAdjustPatId 0 and PatId 1502 gives 1502, while PayAdjustPatId 1610 gives
            // 1610 whatever PatId holds. The result only chooses whose name fills the model's
            // Name; the model's PatId stays the record's own.
            int ret = adjustmentRecord.PayAdjustPatId;
            if (ret == 0)
            {
                ret = adjustmentRecord.PatId;
            }
            return ret;
        }

        /// <summary>
        /// This method loads the same guarantor's atjusments by guarId with the passed Date
        /// </summary>
        /// <param name="guarId">the Adjustment Record's GuarantorId</param>
        /// <param name="date">date of the adjustment</param>
        /// <returns>Adjustment Lisr from database</returns>
        public static List<IAdjustmentModel> LoadOffsettingAdjustmentsByGuarAndDate(int guarId, DateTime date)
        {
            List <IAdjustmentModel> offsettingAdjustments = new List<IAdjustmentModel>();

            try
            {
                using (var conn = Manager.GetNewConnection())
                {
                    // Each record is mapped as in LoadAdjustment, except that the description
                    // comes from v_DEF_AdjustmentTypes.Descript rather than from
                    // DefAdjustmentRecord.
                    foreach (AdjustmentRecord adjustment in AdjustmentRecord.GetOffsettingAdjByGuarIdAndDate(guarId, date))
                    {
                        byte defId = (byte)adjustment.DefinitionId;

                        v_DEF_AdjustmentTypes defId2 = new v_DEF_AdjustmentTypes(defId);

                        var adjToAdd = new AdjustmentModel()
                        {
                            Date = adjustment.Date,
                            PatId = adjustment.PatId,
                            AdjustmentId = adjustment.AdjustmentId,
                            GuarId = adjustment.GuarId,
                            Name = new SmallPatientRecord(GetPatientAdjustmentId(adjustment)).Name_FML,
                            Code = "Adj",
                            Description = defId2.Descript,
                            Amount = adjustment.Amount,
                            Prov = adjustment.ProviderId
                        };

                        offsettingAdjustments.Add(adjToAdd);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so the returned list holds only the models added
                // before it, possibly none; an empty list does not by itself mean that no
                // adjustments exist.
                Console.WriteLine("[E] Error load Offsetting Adjustments by Guar and Date: " + ex.Message);
            }

            return offsettingAdjustments;
        }

        /// <summary>
        /// Returns false only when the native call raises an exception; the integer the call
        /// returns does not affect the result.
        /// </summary>
        public static bool DeleteAdjustment(IAdjustmentModel recToDelete)
        {
            var ret = true;
            try
            {
                LEDGER_ML_DeleteEntry(recToDelete.AdjustmentId, doNotShowUI);
            }
            catch (Exception ex)
            {
                ret = false;
                Console.WriteLine($"[E] Error deleting Offsetting Adjustment, ID {recToDelete.AdjustmentId}  : " + ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Deletes every EntityLinkRecord whose item ID is this adjustment's ID and whose link type
        /// is OffsettingAdjustments, each on the one connection opened here; when no links match,
        /// it still returns true.
        /// </summary>
        public static bool DeleteEntityLink(IAdjustmentModel adjRec)
        {
            var ret = true;
            try
            {
                using (var conn = Manager.GetNewConnection())
                {
                    foreach (var item in EntityLinkRecord.GetByItemIdAndLinkType(adjRec.AdjustmentId, EntityLinkType.OffsettingAdjustments))
                    {
                        item.Delete(conn);
                    }
                }
            }
            catch (Exception ex)
            {
                ret = false;
                Console.WriteLine($"[E] Error deleting EntityLink, ID {adjRec.AdjustmentId}  : " + ex.Message);
            }

            return ret;
        }
    }
}
