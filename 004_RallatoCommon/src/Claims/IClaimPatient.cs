/*
 * Read-only patient or subscriber data that a claim is filled from: identity, address, birth date,
 * gender and fee schedule.
 */
using System;
using Rallato.Common.Patient;

namespace Rallato.Common.Claims
{
    public interface IClaimPatient
    {
        int PatientId { get; }
        IClaimAddress ClaimAddress { get; }
        DateTime BirthDate { get; }
        string FirstName { get; }
        string ActualSSN { get; }
        string LastName { get; }
        string MiddleName { get; }
        ESex Gender { get; }
        /// <summary>
        /// One relationship per insurance slot, matching the four primary and secondary, dental and
        /// medical slots of EClaimInsType.
        /// </summary>
        ERelationToPatient PriInsRelationship { get; }
        ERelationToPatient SecInsRelationship { get; }
        ERelationToPatient PriMedInsRelationship { get; }
        ERelationToPatient SecMedInsRelationship { get; }

        /// <summary>
        /// Member IDs follow the same four slots and are kept as strings.
        /// </summary>
        string PrimaryDentalInsuranceIDNum { get; }
        string SecondaryDentalInsuranceIDNum { get; }
        string PrimaryMedicalInsuranceIDNum { get; }
        string SecondaryMedicalInsuranceIDNum { get; }
        short FeeSchedule { get; }

    }
}
