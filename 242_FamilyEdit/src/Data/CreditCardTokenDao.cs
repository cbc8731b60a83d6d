/*
 * Moves credit card token rows from one guarantor id to another, using a connection the caller
 * supplies.
 */
using Rallato.Persist.Common;
using System;

namespace FamilyEdit.Data
{
    class CreditCardTokenDao : ICreditCardTokenDao
    {
        /// <summary>
        /// Parameters fill the placeholders in array order: the new id for SET, then the old id for
        /// WHERE. Errors are logged to the console and give false; no matching rows still gives
        /// true.
        /// </summary>
        public bool UpdateCreditCardTokenGuarId(int destinationGuarantorId, int guarId, IConnection con)
        {
            try
            {
                SPParamTuple[] stpTupParams = new SPParamTuple[2];
                stpTupParams[0] = new SPParamTuple("destinationGuarId", destinationGuarantorId);
                stpTupParams[1] = new SPParamTuple("guarId", guarId);
                con.ExecuteSQLNonQuery("UPDATE admin.creditcardtokens set guarid = ? WHERE guarid = ?", stpTupParams);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to update CreditCardToken: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
