/*
 * Reads one guarantor's payment plans that still have an amount left to charge, and maps each row
 * into a PaymentPlans entity. The public overloads take an optional connection.
 * GetMyActivePaymentPlans runs the query either on that connection or on one it opens itself and
 * disposes afterwards. BuildPaymentPlans then copies each MyFuturePaymentPlan row field by field.
 * Rows keep the order the query returns them in, and no matching rows gives an empty list.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class FuturePaymentPlanDao : IFuturePaymentPlanDao
    {
        public List<PaymentPlans> GetActivePaymentPlans(int guarId)
        {
            // Passing null makes GetMyActivePaymentPlans open a connection of its own and dispose
            // it when the query ends.
            return GetActivePaymentPlans(guarId, null);
        }

        public List<PaymentPlans> GetActivePaymentPlans(int guarId, IConnection connection)
        {
            // The query and the mapping are separate steps, and the list returned by the first is
            // the only thing they share.
            var myFuturePaymentPlan = GetMyActivePaymentPlans(guarId, connection);
            var futurePaymentPlan = BuildPaymentPlans(myFuturePaymentPlan);

            return futurePaymentPlan;
        }

        /// <summary>
        /// Makes one PaymentPlans per row and keeps the order. PaymentPlanDate is copied into
        /// PayPlanDate, which is the only property whose name differs between the two types.
        /// </summary>
        private List<PaymentPlans> BuildPaymentPlans(List<MyFuturePaymentPlan> myFuturePaymentPlan)
        {
            var futurePaymentPlans = new List<PaymentPlans>();

            foreach (var plan in myFuturePaymentPlan)
            {
                futurePaymentPlans.Add(new PaymentPlans
                {
                    PatientId = plan.PatientId,
                    Total = plan.Total,
                    ChargeAmount = plan.ChargeAmount,
                    PayPlanDate = plan.PaymentPlanDate,
                    FirstChargeDate = plan.FirstChargeDate,
                    TotalCharges = plan.TotalCharges
                });
            }
            return futurePaymentPlans;
        }

        private List<MyFuturePaymentPlan> GetMyActivePaymentPlans(int guarid, IConnection connectionParam)
        {
            var connection = connectionParam;
            // A connection is created here only when the caller gave none. The same null test is
            // repeated in the finally block to decide who disposes it.
            if (connectionParam == null)
            {
                connection = new Manager().CreateConnection();
            }
            var parameters = new List<SPParamTuple>
            {
                new SPParamTuple(
                    name: "@balanceForwardDate",
                    value: guarid)
            };

            // The final condition keeps only plans that still have a remainder. For example, total
            // 500 with totalcharges 300 leaves 200, so the plan is returned. Total 500 with
            // totalcharges 500 leaves 0, so the plan is dropped.
            string query = "SELECT " +
                        " patid, " +
                        " total, " +
                        " chargeamt, " +
                        " payplandate, " +
                        " firstchargedate, " +
                        " totalcharges " +
                    "FROM admin.payplan " +
                        string.Format("WHERE " +
                        "guarid = {0} ",
                        guarid) +
                    "AND total - totalcharges > 0 ";

            List<MyFuturePaymentPlan> queryResults;
            // The finally block runs whether or not the query throws, so a connection opened above
            // is released on both paths.
            try
            {
                queryResults = connection.ExecuteSQLQuerySelect<MyFuturePaymentPlan>(query, parameters.ToArray());
            }
            finally
            {
                // Only a connection created in this method is disposed here. A connection supplied
                // by the caller is left for the caller to manage.
                if (connectionParam == null)
                {
                    connection.Dispose();
                }
            }


            return queryResults;
        }
    }

    /// <summary>
    /// Holds one row of the admin.payplan query. Each ColumnMapping attribute names the result
    /// column that fills its property.
    /// </summary>
    public class MyFuturePaymentPlan
    {
        [ColumnMapping("patid")]
        public int PatientId { get; set; }

        [ColumnMapping("total")]
        public decimal Total { get; set; }

        [ColumnMapping("chargeamt")]
        public decimal ChargeAmount { get; set; }

        [ColumnMapping("payplandate")]
        public System.DateTime PaymentPlanDate { get; set; }

        [ColumnMapping("firstchargedate")]
        public System.DateTime FirstChargeDate { get; set; }

        [ColumnMapping("totalcharges")]
        public decimal TotalCharges { get; set; }
    }
}
