/*
 * Sorted audit section, header built with 6, listing a patient name, date and recall type per
 * line; the footer is rebuilt on each ToString with 1 and the number of lines.
 */
using System;
using AuditProvider.Base;
using Rallato.Common;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class ContinuingCarePendingSection : AuditSortedComplexElement
    {
        public ContinuingCarePendingSection()
        {
            this.Header = new SimpleAuditElement("<{0}>\n", 6);
        }

        public virtual IAuditElement AddDetailsLine(String patientName, DateTime date, String recallTypeName)
        {
            // The date is written with DefaultDateFormat from the base class, unlike
            // AppointmentsSection, which uses the region-specific format.
            SimpleAuditElement element = new SimpleAuditElement("{0} \t{1} \t{2} \n",
                                                                patientName,
                                                                date.ToString(DefaultDateFormat),
                                                                recallTypeName);
            this.AddElement(element);
            return element;
        }

        public override String ToString()
        {
            this.Footer = new SimpleAuditElement("<{0}>\t{1}\n", 1, this.AuditElements.Count);
            return base.ToString();
        }
    }
}
