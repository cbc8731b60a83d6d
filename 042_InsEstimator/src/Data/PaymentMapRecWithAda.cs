/*
 * Describes payment map rows joined to the procedure code table, giving each plan's payment and
 * allowed amounts per code. The ByCarrier filter narrows rows by plan id and network flag, and
 * Populate builds one record from a data reader row.
 */
using Rallato.Persist;
using System;
using System.Data;

namespace InsEstimator.Data
{
    /// <summary>
    /// The two named parameters bind, in order, to the two ? placeholders.
    /// </summary>
    [DefineFilter(ByCarrier, "pm.planid = ? AND pm.outofnetworkflag = ?", "planid", "outofnetworkflag")]
    [NamedQueryStatement(
        "SelectWithAdaCode",
        @"SELECT pm.paymapid, pm.planid, pm.adacode as adacodeid, pc.adacode, pm.payamt, pm.allowedamount, pm.outofnetworkflag
          FROM admin.ins_paymentmap pm
          LEFT JOIN admin.proccode pc
          ON pm.adacode = pc.proccodeid")]
    public class PaymentMapRecWithAda
    {
        public const string ByCarrier = "PaymentMapRecWithAda.ByCarrier";

        [ColumnMapping("paymapid")]
        public int PayMapId { get; set; }

        [ColumnMapping("planid")]
        public int PlanId { get; set; }

        /// <summary>
        /// The payment map's numeric code column is aliased adacodeid in the query so it does not
        /// clash with the procedure code text.
        /// </summary>
        [ColumnMapping("adacodeid")]
        public int AdaCodeId { get; set; } // map from `adacode` in paymentmap table

        [ColumnMapping("adacode")]
        public string AdaCode { get; set; } // map from `adacode` in proccode table

        [ColumnMapping("payamt")]
        public decimal? PaymentAmount { get; set; }

        [ColumnMapping("allowedamount")]
        public decimal? AllowedAmount { get; set; }

        [ColumnMapping("outofnetworkflag")]
        public bool IsOutOfNetwork { get; set; }


        /// <summary>
        /// A null payamt or allowedamount becomes null rather than 0. Because of the LEFT JOIN, a
        /// missing code row gives DBNull for adacode, which Convert.ToString turns into an empty
        /// string. The out-of-network flag is true only for the value 1.
        /// </summary>
        public static PaymentMapRecWithAda Populate(IDataRecord rec)
        {
            var item = new PaymentMapRecWithAda
            {
                PayMapId = Convert.ToInt32(rec["paymapid"]),
                PlanId = Convert.ToInt32(rec["planid"]),
                AdaCodeId = Convert.ToInt32(rec["adacodeid"]),
                AdaCode = Convert.ToString(rec["adacode"]).Trim(),
                PaymentAmount = rec.IsDBNull(rec.GetOrdinal("payamt")) ? default(decimal?) : Convert.ToDecimal(rec["payamt"]),
                AllowedAmount = rec.IsDBNull(rec.GetOrdinal("allowedamount")) ? default(decimal?) : Convert.ToDecimal(rec["allowedamount"]),
                IsOutOfNetwork = Convert.ToInt32(rec["outofnetworkflag"]) == 1
            };

            return item;
        }
    }
}
