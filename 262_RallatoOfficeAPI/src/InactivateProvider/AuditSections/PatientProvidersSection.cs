/*
 * Sorted audit section with header 2 and fixed footer 1, holding one line per patient whose
 * providers changed: name, birth date, formatted SSN, chart and which of Prov1 and Prov2 changed.
 */
using System;
using System.Text;
using AuditProvider.Base;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class PatientProvidersSection : AuditSortedComplexElement
    {
        public PatientProvidersSection()
        {
            this.Header = new SimpleAuditElement("<{0}>\n", 2);
            this.Footer = new SimpleAuditElement("<{0}>\n", 1);
        }

        public virtual IAuditElement AddDetailsLine(Boolean isProv1Changed, Boolean isProv2Changed, Patient patient)
        {
            String providers = GetChangedProvidersInfoString(isProv1Changed, isProv2Changed);
            // Built by concatenation rather than format arguments; the name reads "Last, First
            // Middle", so an empty middle name leaves a trailing space before the tab.
            SimpleAuditElement element =
                new SimpleAuditElement(
                    patient.LastName + ", " +
                    patient.FirstName + " " +
                    patient.MiddleName + "\t" +
                    patient.BirthDate + " \t" +
                    patient.SSN.FormatSSN() + " \t" +
                    patient.Chart + " \t" +
                    providers + "\n");

            this.AddElement(element);
            return element;
        }

        /// <summary>
        /// Prov1 is appended only when its flag is set, and Prov2 goes through AppendNext with "/"
        /// as the separator; with neither flag set the result is empty.
        /// </summary>
        protected virtual String GetChangedProvidersInfoString(Boolean isProv1Changed, Boolean isProv2Changed)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendIf(isProv1Changed, "Prov1");
            if (isProv2Changed)
            {
                sb.AppendNext("Prov2", "/");
            }

            return sb.ToString();
        }
    }
}
