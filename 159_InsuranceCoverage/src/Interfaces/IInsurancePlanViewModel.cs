/*
 * Contract for the view model of an insurance plan's information page. Carrier details such as
 * name, group, phone, contact, web page, fax and email are read-only here. Plan terms are
 * settable, including coverage level, renewal month, plan type, coordination of benefits, waiting
 * period, maximum age, the missing-tooth clause and the claim deadline.
 * LaunchParticipatingProviderViewCommand is the member that opens a participating-provider view.
 */
using System;
using System.Collections.Generic;
using Pelnero.Common.Entities;
using Rallato.Common.Insurance;

namespace InsuranceCoverage.Interfaces {
    public interface IInsurancePlanViewModel : IDirtySupportViewModel {
        bool IsEditMode { get; set; }
        int CarrierId { get; }
        string CarrierName { get; }
        string Group { get; }
        string GroupNum { get; }
        string Phone { get; }
        string Ext { get; }
        string Contact { get; }
        string WebPage { get; }
        DateTime? LastContacted { get; set; }
        string ContactedBy { get; set; }
        string Representative { get; set; }
        EligibilityCoverageLevel CoverageLevel { get; set; }

        RenewalMonths RenewalMonth { get; set; }

        PlanType PlanType { get; set; }

        BlankYesNo OonBenefits { get; set; }
        /// <summary>
        /// CobVisible has no setter, so whether Cob is shown is decided inside the implementation.
        /// </summary>
        bool CobVisible { get; }
        CoordinationOfBenefits Cob { get; set; }

        int WaitingPeriod { get; set; }
        int MaxAge { get; set; }
        BlankYesNo MissingToothClause { get; set; }
        PaidOn PaidOn { get; set; }
        /// <summary>
        /// The claim deadline spans three properties: a checkbox, a count and a unit type. The
        /// nullable LastContacted likewise pairs with LastContactedIsChecked.
        /// </summary>
        bool ClaimDeadlineChecked { get; set; }
        int ClaimDeadlineValue { get; set; }
        ClaimDeadline ClaimDeadlineType { get; set; }
        bool ProviderParticipation { get; }
        List<String> ProvStaffList { get; }
        bool LastContactedIsChecked { get; set; }
        string ParticipatingProviderText { get; }
        System.Windows.Input.ICommand LaunchParticipatingProviderViewCommand { get; }
        string DateFormat { get; }

        string Fax { get; }
        string Email { get; }

        bool IsOutOfNetworkAvailable { get; }
    }
}
