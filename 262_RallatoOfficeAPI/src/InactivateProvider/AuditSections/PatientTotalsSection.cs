/*
 * Audit section comparing patient statistics before and after the inactivation. The constructor
 * sets a fixed header of 3 and footer of 1, and AddTotalsDetails appends twelve lines, each a
 * label followed by the matching BEFORE and AFTER counts taken from two CurrentTotals snapshots.
 */
using AuditProvider.Base;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.AuditSections
{
    public class PatientTotalsSection : AuditComplexElementBase
    {
        public PatientTotalsSection()
        {
            this.Header = new SimpleAuditElement("<{0}>\n", 3);
            this.Footer = new SimpleAuditElement("<{0}>\n", 1);
        }

        /// <summary>
        /// Both snapshots are dereferenced for every line, so neither may be null; nothing is
        /// cleared, so a second call appends another twelve lines after the first set.
        /// </summary>
        public virtual void AddTotalsDetails(CurrentTotals before, CurrentTotals after)
        {
            // Example: 40 active patients before and 35 after give "TOTAL WITH ACTIVE
            // STATUS\tBEFORE:\t40 \tAFTER:\t35 \n"; every line uses this label, BEFORE, AFTER
            // layout with a space before each tab and before the newline.
            this.AddElement(new SimpleAuditElement("TOTAL WITH ACTIVE STATUS\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.ActivePatientsCount,
                                                   after.ActivePatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL INSURED\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.InsuredPatientsCount,
                                                   after.InsuredPatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL MALE\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.MalePatientsCount,
                                                   after.MalePatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL FEMALE\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.FemalePatientsCount,
                                                   after.FemalePatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL OTHER\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.OtherGenderPatientsCount,
                                                   after.OtherGenderPatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL OVER AGE 65\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.PatientsOver65Count,
                                                   after.PatientsOver65Count));
            this.AddElement(new SimpleAuditElement("TOTAL UNDER AGE 12\tBEFORE:\t{0} \tAFTER:\t{1} \n",
                                                   before.PatientsUnder12Count,
                                                   after.PatientsUnder12Count));
            // TOTAL PATIENTS comes from its own field on each snapshot and is not summed from the
            // lines above.
            this.AddElement(new SimpleAuditElement("TOTAL PATIENTS\tBEFORE:\t{0} \tAFTER:\t{1} \n",
                                                   before.TotalPatientsCount,
                                                   after.TotalPatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL FAMILIES\tBEFORE:\t{0} \tAFTER:\t{1} \n",
                                                   before.FamiliesCount,
                                                   after.FamiliesCount));
            this.AddElement(new SimpleAuditElement("TOTAL NEW\tBEFORE:\t{0} \tAFTER:\t{1} \n", 
                                                   before.NewPatientsCount,
                                                   after.NewPatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL REFERRED\tBEFORE:\t{0} \tAFTER:\t{1} \n",
                                                   before.ReferredPatientsCount,
                                                   after.ReferredPatientsCount));
            this.AddElement(new SimpleAuditElement("TOTAL DELETED\tBEFORE:\t{0} \tAFTER:\t{1} \n",
                                                   before.DeletedPatientsCount,
                                                   after.DeletedPatientsCount));
        }
    }
}
