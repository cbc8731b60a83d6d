/*
 * Moves account submission rows from one guarantor id to another, using a connection the caller
 * supplies.
 */
using Rallato.Persist.Common;
using System;

namespace FamilyEdit.Data
{
    class AccountSubmissionsDao : IAccountSubmissionsDao
    {
        /// <summary>
        /// The array order must match the ? placeholders: the destination id fills SET and the
        /// source id fills WHERE. Any exception is written to the console and gives false. The
        /// method still returns true when no rows match.
        /// </summary>
        public bool UpdateAccoutSubmissionsGuarId(int destinationGuaratorId, int sourceGuarId, IConnection con)
        {
            try
            {
                SPParamTuple[] stpTupParams = new SPParamTuple[2];
                stpTupParams[0] = new SPParamTuple("destinationGuarId", destinationGuaratorId);
                stpTupParams[1] = new SPParamTuple("sourceGuarId", sourceGuarId);
                con.ExecuteSQLNonQuery("UPDATE admin.accountSubmissions set guarid = ? WHERE guarid = ?", stpTupParams);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to update AccountSubmissions: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
