/*
 * Defines a five-string row holder, initialized to empty strings, plus four enums naming huddle
 * sections, list layouts, payment agreement states and section types.
 */
using System.Collections.Concurrent;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace RptDailyHuddle
{
public class ColumnData
{
  public string column1;
  public string column2;
  public string column3;
  public string column4;
  public string column5;

  public ColumnData()
  {
    // Every column starts as an empty string rather than null, so callers can read or concatenate
    // any of them without a null check.
    column1 = string.Empty;
    column2 = string.Empty;
    column3 = string.Empty;
    column4 = string.Empty;
    column5 = string.Empty;
  }
}

/// <summary>
/// With no explicit values, members number from 0 in declaration order up to 24, so inserting or
/// moving one renumbers every member after it.
/// </summary>
public enum EHuddleSectionAndOrder
{
  AppointmentsWithAppointmentNote,
  AppointmentsWithLabCase,
  AppointmentsWithSelectedStatus,
  AppointmentsWithSelectedType,
  PatientsWithMoreThan_MissedAppointments,
  PatientsWhoHaveMedicalAlerts,
  PatientsWhoHavePatientFamilyAlerts,
  PatientsWhoHaveNoteInFamilyFile,
  PatientsWithBirthdayWithin,
  NewPatients,
  PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment,
  PatientsWhoHaveTreatmentPlans,
  PatientsWhoHaveUnscheduledOrBrokenAppointment,
  PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment,
  PatientsWhoHaveFamilyMemberWithNoFutureAppointment,
  PatientsWhoHaveConsentDate_ago,
  PatientsWhoHavePreviousQuestionnaireResponse_ago,
  PatientsWhoHaveNoEmailAddress,
  PatientsWhoDoNotHave_PhoneNum,
  PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible,
  PatientsWhoHaveNoInsurance,
  PatientsWhoHaveAccountBalanceOver_Size,
  PatientsWhoHaveFamilyPaymentAgreementPastDue,
  PatientsWhoHaveGuarantorNoteInLedger,
  PatientsWhoHaveSelectedBillingType,
}

public enum EPatListGroupType
{
  /// <summary>
  /// Explicit values start at 1, so the default value 0 matches no member.
  /// </summary>
  OneColumnLeft = 1,
  TwoColumnBothCenteredShort = 2,
  ThreeColumns = 3,
  TwoColumnFirstCentered = 4,
  FiveColumns = 5,
  TwoColumnBothLeft = 6,
  TwoColumnBothLeftWithNotes = 7,
  TwoColumnFirstRight = 8,
}

public enum EPaymentAgreementState
{
  /// <summary>
  /// The explicit values are not consecutive, so they cannot be stepped through by adding one.
  /// </summary>
  Unknown = 120,
  NoAgreement = 121,
  HasAgreement = 212,
}

public enum SectionType
{
  /// <summary>
  /// Numbering from 1 leaves default(SectionType), which is 0, without a name.
  /// </summary>
  DentistProduction = 1,
  DentistNewPatients = 2,
  DentistScheduling = 3,
  HygienistProduction = 4,
  HygienistScheduling = 5,
}
}
