namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    using System;
    using System.Collections.Generic;

    using AuditProvider.Base;
    using Rallato.Common;

    /// <summary>
    /// Represents the audit text section listing future due payment plans.
    /// </summary>
    public class FutureDuePayPlansSection : AuditSortedComplexElement
    {
        private readonly HashSet<string> _patients;
        private decimal _totalAmount;

        /// <summary>
        /// Initializes a new instance of the <see cref="FutureDuePayPlansSection"/> class.
        /// </summary>
        public FutureDuePayPlansSection()
        {
            this._patients = new HashSet<string>();
            this.Header = new SimpleAuditElement("<{0}>\n", 9);
        }

        /// <summary>
        /// Adds the details line.
        /// </summary>
        /// <param name="patientName">Name of the patient.</param>
        /// <param name="date">The date.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="isDeleted">True if this payment plan was deleted.</param>
        /// <returns>IAuditElement.</returns>
        public virtual IAuditElement AddDetailsLine(string patientName, DateTime date, decimal amount, bool isDeleted)
        {
            // A HashSet is used so each patient is counted once in the footer, however many plans
            // they have.
            this._patients.Add(patientName);
            // Negative amounts are printed in the line but add zero to the total. For example,
            // lines of 50, -20 and 30 give a total of 80.
            this._totalAmount += Math.Max(amount, 0);

            string amountString = amount.ToString("0.00");
            var detailsLine = new SimpleAuditElement(
                "{0} \t{1} \t{2} \t{3} \n",
                patientName,
                date.ToString(AuditComplexElementBase.DefaultDateFormat),
                amountString,
                isDeleted ? "DELETED" : " ");

            this.AddElement(detailsLine);

            return detailsLine;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            const string footerMask = "<{0}>\t{1}\t{2}\n";

            // The footer is rebuilt on every call, so it always shows the counts and total as they
            // are at that moment.
            this.Footer = new SimpleAuditElement(
                footerMask,
                1,
                this._patients.Count,
                this._totalAmount.ToString("0.00"));

            return base.ToString();
        }
    }
}
