/*
 * Sorted audit section, header built with 4, with one line per treatment-planned procedure; the
 * footer holds 1, the line count and the summed amount.
 */
using System;
using AuditProvider.Base;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class TreatmentPlannedProceduresSection : AuditSortedComplexElement
    {
        public TreatmentPlannedProceduresSection()
        {
            this.Header = new SimpleAuditElement("<{0}>\n", 4);
        }

        /// <summary>
        /// Running total of every procedure added, kept apart from the lines so the footer can show
        /// it.
        /// </summary>
        private Decimal TotalAmount { get; set; }

        public virtual IAuditElement AddDetailsLine(TxProcedure procedure, String toothRange)
        {
            // Columns are patient, date in DefaultDateFormat, tooth range, ADA code, description
            // and amount with two decimals.
            SimpleAuditElement element = new SimpleAuditElement("{0} \t{1} \t{2} \t{3} \t{4} \t{5} \n",
                                                                procedure.Patient.ToString(),
                                                                procedure.ProcedureDate.ToString(DefaultDateFormat),
                                                                toothRange,
                                                                procedure.ProcedureCode.ADACode,
                                                                procedure.ProcedureCode.Description,
                                                                procedure.Amount.ToString("0.00"));
            this.TotalAmount += procedure.Amount;
            this.AddElement(element);
            return element;
        }

        public override String ToString()
        {
            // Example: procedures of 80.00 and 45.50 give footer arguments 1, 2 and "125.50"; the
            // footer is rebuilt on every ToString.
            this.Footer = new SimpleAuditElement("<{0}>\t{1}\t{2}\n", 
                                                 1,
                                                 this.AuditElements.Count,
                                                 this.TotalAmount.ToString("0.00"));
            return base.ToString();
        }
    }
}
