/*
 * Answers whether a procedure code ID is one of the tax discount definitions' procedure adjustment
 * IDs. It loads the IDs on the first query and keeps them until ClearTaxProcCodes is called.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.POAssist.TaxDiscount;
using System.Collections.Generic;

namespace ClaimsApi.Dao
{
    public class TaxProcCodeIdsDao : ITaxProcCodeIdsDao
    {
        private List<int> taxProcCodeIds = new List<int>();

        public bool AdjustFeeForTaxDiscounts(int procCodeId)
        {
            LoadProcCodeIds();
            return taxProcCodeIds.Contains(procCodeId);
        }

        public void ClearTaxProcCodes()
        {
            taxProcCodeIds.Clear();
        }

        private void LoadProcCodeIds()
        {
            // An empty list is taken to mean "not loaded yet", so if no definitions exist the
            // definitions are loaded again on every call.
            if(taxProcCodeIds.Count < 1)
            {
                var tempIds = TaxDiscountDefinition.LoadAll();

                foreach (TaxDiscountDefinition def in tempIds)
                {
                    taxProcCodeIds.Add(def.ProcedureAdjustmentId);
                }
            }
        }
    }
}
