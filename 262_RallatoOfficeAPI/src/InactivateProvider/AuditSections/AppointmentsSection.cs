/*
 * Audit report section listing appointments, with one line per scheduled or unscheduled
 * appointment. Each Add method bumps its counter and appends a tab-separated line; ToString
 * rebuilds the footer from the counters before rendering, so the footer covers every line added so
 * far. The header is built with the value 5.
 */
using System;
using AuditProvider.Base;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class AppointmentsSection : AuditComplexElementBase
    {
        public AppointmentsSection()
        {
            this.Header = new SimpleAuditElement("<{0}>\n", 5);
        }

        /// <summary>
        /// Set once any scheduled appointment is added with its pattern cleared and never reset, so
        /// it stays true for the rest of the section's life.
        /// </summary>
        protected virtual Boolean ShouldAddDoubleBookedMessage { get; set; }

        protected virtual Int32 NumberOfScheduledAppointments { get; set; }

        protected virtual Int32 NumberOfUncheduledAppointments { get; set; }

        public virtual IAuditElement AddScheduledAppointmentDetailsLine(Appointment appointment, Boolean isPatternCleared)
        {
            ++this.NumberOfScheduledAppointments;
            // Marker placed right after the duration, e.g. "30m*" for a cleared pattern and "30m "
            // otherwise.
            Char islot;
            if (isPatternCleared)
            {
                this.ShouldAddDoubleBookedMessage = true;
                islot = '*';
            }
            else
            {
                islot = ' ';
            }

            // The date uses the region-specific format from RegionSpecificStringGetter, unlike the
            // other sections, which use DefaultDateFormat.
            String fdate = appointment.BeginningDateTime.ToString(RegionSpecificStringGetter.GetDateTimeFormat());
            SimpleAuditElement element =
                new SimpleAuditElement("{0} \t{1} \t{2} \t{3}m{4} \t{5}\n",
                                       fdate,
                                       appointment.OperatoryId,
                                       appointment.StatusString,
                                       appointment.Duration,
                                       islot,
                                       appointment.PatientName);

            this.AddElement(element);
            return element;
        }

        /// <summary>
        /// The line starts with three tabs and carries no date or operatory, only status, duration
        /// and patient name.
        /// </summary>
        public virtual IAuditElement AddUnscheduledAppointmentDetailsLine(Appointment appointment)
        {
            ++this.NumberOfUncheduledAppointments;
            SimpleAuditElement element =
                new SimpleAuditElement("\t\t\t{0} \t{1}m  \t{2}\n",
                                       appointment.StatusString,
                                       appointment.Duration,
                                       appointment.PatientName);

            this.AddElement(element);
            return element;
        }

        /// <summary>
        /// The footer holds 1, the scheduled count and the unscheduled count, plus the flag as a
        /// fourth field only when a cleared-pattern appointment was seen; e.g. 3 scheduled and 2
        /// unscheduled with no cleared pattern give arguments 1, 3 and 2.
        /// </summary>
        public virtual void FormatFooter()
        {
            if (this.ShouldAddDoubleBookedMessage)
            {
                this.Footer = new SimpleAuditElement("<{0}>\t{1}\t{2}\t{3}\n",
                                                     1,
                                                     this.NumberOfScheduledAppointments,
                                                     this.NumberOfUncheduledAppointments,
                                                     ShouldAddDoubleBookedMessage);
            }
            else
            {
                this.Footer = new SimpleAuditElement("<{0}>\t{1}\t{2}\n",
                                                     1,
                                                     this.NumberOfScheduledAppointments,
                                                     this.NumberOfUncheduledAppointments);
            }
        }

        /// <summary>
        /// Each call replaces the footer rather than adding another one.
        /// </summary>
        public override String ToString()
        {
            FormatFooter();
            return base.ToString();
        }
    }
}
