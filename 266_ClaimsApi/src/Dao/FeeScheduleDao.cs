/*
 * Looks up a procedure's fee for a fee schedule category and keeps each amount it finds in a
 * per-instance list. Later calls with the same pair skip the query until ClearFeeScheduleTuples
 * empties the list.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dao
{
    public class FeeScheduleDao : IFeeScheduleDao
    {
        /// <summary>
        /// Each tuple is procedure code ID, fee category and amount. Only amounts that were found
        /// are added, so the cache only holds found rows.
        /// </summary>
        private List<Tuple<int, short, decimal>> feeScheduleTuples = new List<Tuple<int, short, decimal>>();
        public decimal GetFeeSchedule(int ProcCodeID, short FeeNumber, IConnection connection)
        {
            decimal amt = 0.0M;
            // A linear search, so the cost grows with the number of cached pairs.
            var tuple = feeScheduleTuples.Find(t => t.Item1 == ProcCodeID && t.Item2 == FeeNumber);
            if (tuple != null)
            {
                amt = tuple.Item3;
                return amt;
            }
            
            SPParamTuple parms = new SPParamTuple("ProcCodeID", ProcCodeID)
                      , parms2 = new SPParamTuple("feeschedcategoryid", FeeNumber);
            string sqlSelect = @"SELECT fs.amt From Admin.feeSchedule fs WHERE fs.ProcCodeID = ? AND fs.feeschedcategoryid = ?";
            var feeResults = connection.ExecuteSQLQuerySelect(sqlSelect, parms, parms2);

            if (feeResults.Count > 0)
            {
                amt = (decimal)feeResults[0];
                feeScheduleTuples.Add(new Tuple<int, short, decimal>(ProcCodeID, FeeNumber, amt));
            }
            // A pair with no row returns 0 and is not cached, so it is queried again on every
            // call.
            return amt;
        }
        public void ClearFeeScheduleTuples()
        {
            feeScheduleTuples.Clear();
        }
    }
}
