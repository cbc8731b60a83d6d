/*
 * Holds one insurance claim's patient, insured, carrier and other-coverage identifiers and flags.
 * Derived properties classify the claim type and build the subscriber's display name from the
 * insured name parts.
 */
using System;
using Rallato.Common.Claims;

namespace InsuranceCoverage.Models
{
  public class Claim
  {
    public int PatientId { get; set; }
    /// <summary>
    /// True for both the primary and the secondary medical claim types; any other insurance type
    /// counts as not medical.
    /// </summary>
    public bool IsMedical => InsType == EClaimInsType.PrimaryMedicalClaim || InsType == EClaimInsType.SecondaryMedicalClaim;
    public bool IsPreAuth => ClaimType == EClaimType.Preauthorize;
    public EClaimType ClaimType { get; set; }
    public EClaimInsType InsType { get; set; }
    public int InsuredId { get; set; }
    public int OtherClaimId { get; set; }
    public string SubscriberIdNumber { get; set; }

    public string SubscriberName
    {
      get
      {
        // The middle initial and its trailing space are added only when it has non-whitespace
        // text. The outer Trim removes the spaces left by a missing first or last name, so first
        // "Ann" with no other parts yields "Ann".
        string insuredMi = !string.IsNullOrWhiteSpace(InsuredMI) ? InsuredMI.Trim() + " " : string.Empty;
        return ((InsuredFirstName?.Trim() + " " + insuredMi + InsuredLastName?.Trim()).Trim());
      }
    }

    public bool AssignmentOfBenefits { get; set; }
    public bool ReleaseOfInformation { get; set; }

    public string InsuredFirstName { get; set; }
    public string InsuredMI { get; set; }
    public string InsuredLastName { get; set; }
    /// <summary>
    /// OrgTimestamp and ClaimId have internal setters, so only code in this assembly can assign
    /// them.
    /// </summary>
    public DateTime OrgTimestamp { get; internal set; }
    public int ClaimId { get; internal set; }
    public int CarrierId { get; set; }
    public int OtherInsuredId { get; set; }
    public int OtherCarrierId { get; set; }
    public string OtherSubscriberId { get; set; }
    public int OtherInsuredPartyId { get; set; }
    public bool OtherAssignmentOfBenefits { get; set; }
    public bool OtherReleaseOfInformation { get; set; }
    public int OtherEmployerId { get; set; }
  }
}
