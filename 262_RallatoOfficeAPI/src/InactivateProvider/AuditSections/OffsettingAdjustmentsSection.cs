/*
 * Sorted audit section, header built with 16, listing offsetting adjustments with patient, signed
 * type, amount and provider; its footer counts distinct patients rather than lines.
 */
using System.Collections.Generic;
using AuditProvider.Base;
using Rallato.Common;
using Rallato.Common.Finance;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class OffsettingAdjustmentsSection : AuditSortedComplexElement
    {
        /// <summary>
        /// Distinct patient names: a patient's offsetting and transfer adjustments add two lines
        /// but one entry here, and the footer reports this count.
        /// </summary>
        private readonly HashSet<string> patients;

        public OffsettingAdjustmentsSection()
        {
            this.patients = new HashSet<string>();
            this.Header = new SimpleAuditElement("<{0}>\n", 16);
        }

        public virtual IAuditElement AddDetailsLine(string patientName, 
                                                    IAdjustmentType adjustmentType, 
                                                    decimal amount, 
                                                    string providerId)
        {
            this.patients.Add(patientName);
            // Example: a credit type described "Desc" with amount -120 gives "-Desc" and "
            // -120.00"; a charge type with 120 gives "+Desc" and "   120.00", the amount padded to
            // nine characters.
            var type = (adjustmentType.IsChargeType ? "+" : "-") + adjustmentType.Description;
            var am = amount.ToString("0.00").PadLeft(9);
            var element = new SimpleAuditElement("{0}\t{1}\t{2}\t{3}\n", patientName, type, am, providerId);
            this.AddElement(element);
            return element;
        }

        public override string ToString()
        {
            this.Footer = new SimpleAuditElement("<{0}>\t{1}\n", 1, this.patients.Count);
            return base.ToString();
        }
    }
}
