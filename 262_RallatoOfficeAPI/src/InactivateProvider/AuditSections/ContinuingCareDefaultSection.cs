/*
 * Sorted audit section, header built with 7, with one line per patient and recall type; the footer
 * is rebuilt on every ToString with 1 and the current line count.
 */
using System;
using AuditProvider.Base;
using Rallato.Common;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class ContinuingCareDefaultSection : AuditSortedComplexElement
    {
        public ContinuingCareDefaultSection()
        {
            this.Header = new SimpleAuditElement("<{0}>\n", 7);
        }

        public virtual IAuditElement AddDetailsLine(String patientName, String recallTypeName)
        {
            SimpleAuditElement element = new SimpleAuditElement("{0} \t{1} \n", patientName, recallTypeName);
            this.AddElement(element);
            return element;
        }

        public override String ToString()
        {
            // The count is read from AuditElements at render time, so lines added after an earlier
            // ToString are included.
            this.Footer = new SimpleAuditElement("<{0}>\t{1}\n", 1, this.AuditElements.Count);
            return base.ToString();
        }
    }
}
