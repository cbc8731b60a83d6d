/*
 * Holds one procedure line of a claim, with read-only string forms of its billed and paid amounts.
 */
using System;

namespace ClaimsManager.Entities
{
    public class ProcedureModel
    {
        public DateTime ProcedureDate { get; set; }
        public string ProcedureCode { get; set; }
        public string Tooth_Surface { get; set; }
        public decimal InsPaid { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Both strings use "N2" with the current culture: 1234.5 becomes "1,234.50" under en-US.
        /// </summary>
        public string AmountString { get { return String.Format("{0:N2}", Amount); } }
        public string InsPaidString { get { return String.Format("{0:N2}", InsPaid); } }
    }
}
