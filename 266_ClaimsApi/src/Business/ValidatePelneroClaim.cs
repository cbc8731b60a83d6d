/*
 * Wraps one insurance claim DTO as a bindable view model that checks the claim before electronic
 * submission, exposes its editable fields and builds the text that explains each problem. The
 * editable properties read and write the DTO's nested patient, subscriber, other-subscriber, payer
 * and provider objects on every access. A setter writes only when the value really differs, sets
 * one of the public change flags, and for patient and subscriber address parts also raises
 * PropertyChanged. Small Is...Valid predicates feed four group methods (providers, patient and
 * subscribers, claim, insurance), which TheValidationState combines into Valid, Warning or
 * Rejected. Parallel Build...RejectionText methods turn the same predicates into messages,
 * procedure checks go to an IValidateClaimProcedures built in the constructor, and the
 * IDataErrorInfo indexer gives per-field binding errors. Validation results are not cached: each
 * read recomputes them, apart from the latched billing last-name truncation.
 */
using ClaimsApi.Interfaces;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Mvvm;
using Rallato.Common.Patient;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;

namespace ClaimsApi.Business
{
    /// <summary>
    /// Implements INotifyPropertyChanged for the bound address fields and IDataErrorInfo for
    /// per-field error text. Several getters (PatientId, AddressId, SubscriberAddressId, the payer
    /// group, payer id and payer address checks) follow the DTO's Patient and Payer chains without
    /// null checks. TheValidationState, which the constructor evaluates, can reach them, so a DTO
    /// handed to this class is expected to carry a patient with info and address and a payer with
    /// subscriber and payer addresses.
    /// </summary>
    public class ValidatePelneroClaim : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Raised by the setters that call NotifyPropertyChanged: the five patient address parts,
        /// the five subscriber address parts and SubmitClaim. The derived Is...Valid, Show... and
        /// state properties raise nothing of their own.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName would fill the name if a property setter called this with no argument.
        /// Every call in this class passes nameof explicitly, so the default is not relied on. The
        /// null-conditional Invoke turns a raise with no subscribers into a no-op.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The single claim being checked. Every property reads or writes its members on each
        /// access, so edits made through this class go into the object the caller passed in, and
        /// each validity read sees the latest values.
        /// </summary>
        private readonly IPelneroClaimDto pelneroClaimDto;
        /// <summary>
        /// Set once in the constructor from BuildProcedureValidator. Each read of
        /// ClaimHasRejectedProcedureCodes, ClaimHasWarningProcedureCodes,
        /// ProcedureCodesHaveValidPlaceOfService and ProcedureCodeErrorType calls it again.
        /// </summary>
        private IValidateClaimProcedures procedureValidator;
        /// <summary>
        /// Becomes true the first time the patient address is copied onto the subscriber and is
        /// never reset to false. ResetSubscriberAddress restores only once it is true, so
        /// unchecking before any copy leaves the subscriber address untouched.
        /// </summary>
        private bool OriginalSubscriberAddressSet = false;
        /// <summary>
        /// Converts between the DTO's stored date strings and display strings for the patient,
        /// subscriber, other-subscriber and service dates.
        /// </summary>
        private DateHelper dateHelper = new DateHelper();
        /// <summary>
        /// Snapshot of the subscriber's five address parts, taken by SetSubscriberAddressToPatient
        /// just before it overwrites them, so that unchecking the copy box can put them back.
        /// </summary>
        private string OriginalSubscriberStreet1 = string.Empty;
        private string OriginalSubscriberStreet2 = string.Empty;
        private string OriginalSubscriberCity = string.Empty;
        private string OriginalSubscriberState = string.Empty;
        private string OriginalSubscriberZipCode = string.Empty;
        /// <summary>
        /// Backing fields for the two copy commands. Each is created on first read and then reused.
        /// </summary>
        private ICommand copyPatientAddressToSubscriberCommand;
        private ICommand copySubscriberAddressToPatientCommand;
        /// <summary>
        /// Mirror of OriginalSubscriberAddressSet for the patient side. It is set by
        /// SetPatientAddressToSubscriber and read by ResetPatientAddressToOriginal.
        /// </summary>
        private bool OriginalPatAddressSet = false;
        /// <summary>
        /// Snapshot of the patient's five address parts, taken just before the subscriber's address
        /// is copied over them.
        /// </summary>
        private string OriginalPatStreet1 = string.Empty;
        private string OriginalPatStreet2 = string.Empty;
        private string OriginalPatCity = string.Empty;
        private string OriginalPatState = string.Empty;
        private string OriginalPatZipCode = string.Empty;
        /// <summary>
        /// Builds the ICommand instances for the two copy commands.
        /// </summary>
        private readonly CommandFactory commandFactory;
        /// <summary>
        /// Backing field for SubmitClaim. Its first real value comes from SetSubmitClaim during
        /// construction.
        /// </summary>
        private bool submitClaim = false;
        /// <summary>
        /// Latches true the first time IsBillingProviderLastNameTruncated finds an over-long name.
        /// After that the getter returns true without looking at the name again, even if the name
        /// is later shortened or replaced.
        /// </summary>
        private bool isBillingProviderLastNameTruncated = false;
        /// <summary>
        /// Longest billing provider last name kept. Longer names are cut to this many characters,
        /// and the warning text in BuildRemainingRejectionText quotes the same number, so the two
        /// must change together.
        /// </summary>
        private const int lastNameMaxLength = 60;
        /// <summary>
        /// Returned by the IDataErrorInfo indexer for any property name its switch does not list.
        /// </summary>
        private string validResult;

        public EClaimAttachType ClaimAttachType => pelneroClaimDto.ClaimAttachType;

        public string ReportName => pelneroClaimDto.ReportName;

        /// <summary>
        /// Maps the claim's insurance type to a display title. SecondaryMedicalClaim shares the
        /// default branch, so any value outside the three named cases is also titled as a secondary
        /// medical claim.
        /// </summary>
        public string InsClaimTitle
        {
            get
            {
                switch (InsClaimType)
                {
                    case EClaimInsType.PrimaryDentalClaim: return "Primary Dental Claim";
                    case EClaimInsType.SecondaryDentalClaim: return "Secondary Dental Claim";
                    case EClaimInsType.PrimaryMedicalClaim: return "Primary Medical Claim";
                    case EClaimInsType.SecondaryMedicalClaim:
                    default:
                        return "Secondary Medical Claim";
                }
            }
        }

        /// <summary>
        /// Built as "Last, First Middle" by Get_LFM_NameString. Each hop is null-conditional, so a
        /// claim with no Patient or no PatientInfo gives an empty string rather than an exception.
        /// </summary>
        public string PatientName => Get_LFM_NameString(pelneroClaimDto.Patient?.PatientInfo?.LastOrgName,
                                                        pelneroClaimDto.Patient?.PatientInfo?.FirstName,
                                                        pelneroClaimDto.Patient?.PatientInfo?.MiddleName);

        /// <summary>
        /// The getter hands the stored DTO date to DateHelper for display. The setter converts the
        /// display value back and writes it only when the result differs ordinally from the stored
        /// string, then marks patient data as changed. Unlike the patient address setters it raises
        /// no PropertyChanged.
        /// </summary>
        public string PatientBirthDate
        {
            get => dateHelper.ConvertDate(pelneroClaimDto.Patient?.PatientInfo?.DateOfBirth);
            set
            {
                var newDate = dateHelper.ConvertDateBack(value);
                if (!string.Equals(pelneroClaimDto.Patient.PatientInfo.DateOfBirth, newDate))
                {
                    patientDataHasChanged = true;
                    pelneroClaimDto.Patient.PatientInfo.DateOfBirth = newDate;
                }
            }
        }

        /// <summary>
        /// Combines the four patient address checks with the birth date and relationship code. It
        /// leaves out every subscriber field, unlike PatientSaveButtonVisibility and
        /// GetPatientState.
        /// </summary>
        public bool IsPatientValid => IsPatientStreetAddressValid && 
                                        IsPatientCityValid && 
                                        IsPatientStateValid && 
                                        IsPatientZipCodeValid &&
                                        IsPatBirthdateValid && 
                                        IsPatRelationshipCodeValid;

        public bool IsPatientNotValid => !IsPatientValid;

        /// <summary>
        /// Maps IsPatientValid onto the two-state scale: Valid or Rejected, never Warning.
        /// </summary>
        public ValidationState PatientValidationState
        {
            get
            {
                if (IsPatientValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        /// <summary>
        /// Uses the IsPatientValid set of checks plus the subscriber birth date. A missing
        /// subscriber birth date therefore gives Rejected here even while PatientValidationState is
        /// Valid.
        /// </summary>
        public ValidationState PatientSaveButtonVisibility
        {
            get
            {
                if (IsPatientStreetAddressValid && IsPatientCityValid && IsPatientStateValid && IsPatientZipCodeValid &&
                    IsPatBirthdateValid && IsSubscriberBirthDateValid && IsPatRelationshipCodeValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        /// <summary>
        /// Relationship code compared with the patient's SubscriberRelCd in ShowPatientExpander. A
        /// match hides the patient expander.
        /// </summary>
        private string Self => "18";

        /// <summary>
        /// Hidden when the whole claim is Valid or when the relationship code equals Self. Every
        /// read recomputes TheValidationState in full, including the procedure validator calls, so
        /// binding several expander flags repeats that whole evaluation once per flag.
        /// </summary>
        public bool ShowPatientExpander
        {
            get
            {
                if (TheValidationState == ValidationState.Valid || 
                    pelneroClaimDto.Patient.SubscriberRelCd == Self)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Rebuilt on every read. ShowPatientRejectionText reads it again, so showing and
        /// displaying the text builds it twice.
        /// </summary>
        public string PatientRejectionText => BuildPatientRejectionText();

        public bool ShowPatientRejectionText => !string.IsNullOrEmpty(PatientRejectionText);

        /// <summary>
        /// Despite its name, this group also covers the primary subscriber and, through
        /// GetSubscriberSecondaryInsuranceState, the other subscriber. Every check here rejects and
        /// none warns, so the group returns only Valid or Rejected. The first failing check in this
        /// order returns at once. For example, a bad relationship code returns Rejected without
        /// reading any birth date or address.
        /// </summary>
        private ValidationState GetPatientState()
        {
            if (!IsPatRelationshipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPatBirthdateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPatientCityValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPatientStateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPatientStreetAddressValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPatientZipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberBirthDateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberCityValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberStateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberAddress1Valid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberZipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberIdValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsSubscriberNameValid)
            {
                return ValidationState.Rejected;
            }

            // Reached only after every patient and primary-subscriber check has passed. The result
            // then depends only on the other subscriber, and is Valid when there is none.
            return GetSubscriberSecondaryInsuranceState();
        }

        /// <summary>
        /// Unlike GetPatientState this does not stop at the first failure, so one text lists every
        /// patient problem. For example, a missing city and a missing ZIP code give two messages,
        /// city first. It covers patient fields only; subscriber problems go to
        /// BuildSubscriberRejectionText. The order of the checks below sets the order of the
        /// messages.
        /// </summary>
        private string BuildPatientRejectionText()
        {
            string patientRejectionText = string.Empty;

            if (!IsPatRelationshipCodeValid)
            {
                patientRejectionText += Messages.Error("The Patient Relationship Code Is Not Valid");
            }

            if (!IsPatBirthdateValid)
            {
                patientRejectionText += Messages.Error("The Patient's Birth Date is missing. Update the Patient Information to add the Patient's Birth Date.");
            }


            if (!IsPatientStreetAddressValid)
            {
                patientRejectionText += Messages.Error("The Patient's Street Address is missing. Update the Patient Information to add a Street Address.");
            }

            if (!IsPatientCityValid)
            {
                patientRejectionText += Messages.Error("The Patient's City is missing from the address. Update the Patient Information to add a City for the address.");
            }

            if (!IsPatientStateValid)
            {
                patientRejectionText += Messages.Error("The Patient's State is missing from the address. Update the Patient Information to add a State for the address.");
            }

            if (!IsPatientZipCodeValid)
            {
                patientRejectionText += Messages.Error("The Patient's ZIP Code is missing from the address. Update the Patient Information to add a ZIP Code for the address.");
            }
            // The text is passed through RemoveTrailingWhiteSpace before it is returned. With no
            // failures the empty string stays empty, and ShowPatientRejectionText is then false.
            return RemoveTrailingWhiteSpace(patientRejectionText);
        }

        /// <summary>
        /// Appends each non-empty section in a fixed order: subscriber, other subscriber, patient,
        /// billing, rendering, pay-to, then the remaining claim-level text. Each section is
        /// followed by Environment.NewLine. The Show... test builds a section once and the Append
        /// builds it again, so every section that shows is computed twice. With no problems the
        /// result is empty. Otherwise it ends with a newline, because this combined text is not
        /// trimmed.
        /// </summary>
        public string BuildTotalRejectionText()
        {
            var rejectionText = new StringBuilder();
            if (ShowSubscriberRejectionText)
            {
                rejectionText.Append(SubscriberRejectionText).Append(Environment.NewLine);
            }

            if (ShowOtherSubscriberRejectionText)
            {
                rejectionText.Append(OtherSubscriberRejectionText).Append(Environment.NewLine);
            }

            if (ShowPatientRejectionText)
            {
                rejectionText.Append(PatientRejectionText).Append(Environment.NewLine);
            }

            if (ShowBillingRejectionText)
            {
                rejectionText.Append(BillingRejectionText).Append(Environment.NewLine);
            }

            if (ShowRenderingRejectionText)
            {
                rejectionText.Append(RenderingRejectionText).Append(Environment.NewLine);
            }
            if (ShowPay2RejectionText)
            {
                rejectionText.Append(Pay2RejectionText).Append(Environment.NewLine);
            }
            if (!string.IsNullOrEmpty(RemainingRejectionText))
            {
                rejectionText.Append(RemainingRejectionText).Append(Environment.NewLine);
            }
            return rejectionText.ToString();
        }

        /// <summary>
        /// A missing patient, a null or empty code and the code "21" are invalid; any other
        /// non-empty code passes. The explicit "21" test comes first so that this value fails even
        /// though it is non-empty.
        /// </summary>
        public bool IsPatRelationshipCodeValid
        {
            get
            {
                if (pelneroClaimDto.Patient?.SubscriberRelCd == "21")
                {
                    return false;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.Patient?.SubscriberRelCd);
            }
        }

        /// <summary>
        /// When the subscriber and the patient share a patient id, the patient's own birth date is
        /// not required. Otherwise the converted display date must be non-empty, so a stored date
        /// that DateHelper turns into an empty string also fails.
        /// </summary>
        public bool IsPatBirthdateValid => IsSubscriberSameAsPatient || !string.IsNullOrEmpty(PatientBirthDate);

        public bool IsPatBirthdateNotValid => !IsPatBirthdateValid;

        /// <summary>
        /// Sharing an address id with the subscriber exempts the patient's city, state, ZIP and
        /// street. For example, with AddressId 42 on both sides all four checks pass even with an
        /// empty city.
        /// </summary>
        public bool IsPatientCityValid => IsSubscriberAddressSameAsPatientAddress || !string.IsNullOrEmpty(PatientCity);

        /// <summary>
        /// The getter is null-safe along the whole chain; the setter assumes a patient address
        /// exists. The comparison ignores case under the current culture, so a case-only change
        /// such as "springfield" to "Springfield" is not written and sets no flag. A real change
        /// marks patient data as changed and raises PropertyChanged for this property only.
        /// </summary>
        public string PatientCity
        {
            get => pelneroClaimDto.Patient?.PatientAddress?.CityName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.Patient.PatientAddress.CityName, StringComparison.CurrentCultureIgnoreCase))
                {
                    patientDataHasChanged = true;
                    pelneroClaimDto.Patient.PatientAddress.CityName = value;
                    NotifyPropertyChanged(nameof(PatientCity));
                }
            }
        }

        public bool IsPatientStateValid => IsSubscriberAddressSameAsPatientAddress || !string.IsNullOrEmpty(PatientState);

        /// <summary>
        /// Unlike the other patient address setters this one compares ordinally, so a case-only
        /// change such as "ny" to "NY" is written, flags patient data as changed and raises
        /// PropertyChanged.
        /// </summary>
        public string PatientState
        {
            get => pelneroClaimDto.Patient?.PatientAddress?.StateCd;
            set
            {
                if (!string.Equals(pelneroClaimDto.Patient.PatientAddress.StateCd, value))
                {
                    patientDataHasChanged = true;
                    pelneroClaimDto.Patient.PatientAddress.StateCd = value;
                    NotifyPropertyChanged(nameof(PatientState));
                }
            }
        }

        public bool IsPatientZipCodeValid => IsSubscriberAddressSameAsPatientAddress || !string.IsNullOrEmpty(PatientZipCode);

        /// <summary>
        /// The comparison ignores case, so only a change beyond letter case is written, flagged and
        /// announced.
        /// </summary>
        public string PatientZipCode
        {
            get => pelneroClaimDto.Patient?.PatientAddress?.PostalCd;
            set
            {
                if (!string.Equals(pelneroClaimDto.Patient.PatientAddress.PostalCd, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    patientDataHasChanged = true;
                    pelneroClaimDto.Patient.PatientAddress.PostalCd = value;
                    NotifyPropertyChanged(nameof(PatientZipCode));
                }
            }
        }

        /// <summary>
        /// The same shared-address exemption as city, state and ZIP. Only street line one is
        /// required; line two is never checked.
        /// </summary>
        public bool IsPatientStreetAddressValid => IsSubscriberAddressSameAsPatientAddress || !string.IsNullOrEmpty(PatientStreetAddress1);

        /// <summary>
        /// Offered when any of the four patient address checks fails. Those checks all pass once
        /// the patient and subscriber share an address id, so the box is never offered for a
        /// patient who already shares the subscriber's address.
        /// </summary>
        public bool ShowUseSubscriberAddressCheckbox => !IsPatientStreetAddressValid ||
                                                        !IsPatientCityValid           ||
                                                        !IsPatientStateValid          ||
                                                        !IsPatientZipCodeValid;

        /// <summary>
        /// The subscriber-side counterpart: any missing subscriber street, city, state or ZIP code
        /// shows it. The subscriber address checks have no shared-address exemption, so this box
        /// can show even when both sides share an address id.
        /// </summary>
        public bool ShowUsePatientAddressCheckbox => !IsSubscriberAddress1Valid ||
                                            !IsSubscriberCityValid ||
                                            !IsSubscriberStateValid ||
                                            !IsSubscriberZipCodeValid;

        /// <summary>
        /// Case-insensitive comparison as for city. A real change flags patient data as changed and
        /// raises PropertyChanged.
        /// </summary>
        public string PatientStreetAddress1
        {
            get => pelneroClaimDto.Patient?.PatientAddress?.Address1;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.Patient.PatientAddress.Address1, StringComparison.CurrentCultureIgnoreCase))
                {
                    patientDataHasChanged = true;
                    pelneroClaimDto.Patient.PatientAddress.Address1 = value;
                    NotifyPropertyChanged(nameof(PatientStreetAddress1));
                }
            }
        }

        /// <summary>
        /// Not part of any validity check, but it is copied and restored together with the other
        /// four address parts.
        /// </summary>
        public string PatientStreetAddress2
        {
            get => pelneroClaimDto.Patient?.PatientAddress?.Address2;
            set
            {
                if (!string.Equals(pelneroClaimDto.Patient.PatientAddress.Address2, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    patientDataHasChanged = true;
                    pelneroClaimDto.Patient.PatientAddress.Address2 = value;
                    NotifyPropertyChanged(nameof(PatientStreetAddress2));
                }
            }
        }

        /// <summary>
        /// Follows Patient.PatientInfo without null checks. IsSubscriberSameAsPatient and
        /// IsOtherSubscriberSameAsPatient read it, so those checks require a patient with info on
        /// the DTO.
        /// </summary>
        public int PatientId => pelneroClaimDto.Patient.PatientInfo.PatientId;
        /// <summary>
        /// Read by CopyPatientAddressToSubscriber to choose between copying and restoring, so the
        /// binding must update it before the command runs.
        /// </summary>
        public bool CopyPatAddressChecked { get; set; }

        /// <summary>
        /// Created on first read through CommandFactory and stored in the field, so every later
        /// read returns the same command instance.
        /// </summary>
        public ICommand CopyPatientAddressToSubscriberCommand => copyPatientAddressToSubscriberCommand ?? (copyPatientAddressToSubscriberCommand = commandFactory.Make(CopyPatientAddressToSubscriber));

        /// <summary>
        /// A checked box copies the patient's address over the subscriber's. An unchecked box
        /// restores the subscriber's saved address, which does nothing if no copy has been made
        /// yet.
        /// </summary>
        public void CopyPatientAddressToSubscriber()
        {
            if (CopyPatAddressChecked)
            {
                SetSubscriberAddressToPatient();
            }
            else
            {
                ResetSubscriberAddress();
            }
        }

        /// <summary>
        /// Saves the subscriber's five address parts before overwriting them with the patient's.
        /// Each call replaces the saved values with whatever the subscriber holds at that moment.
        /// Every assignment goes through the subscriber setters, which flag subscriber data as
        /// changed and raise PropertyChanged only for the parts that really differ.
        /// </summary>
        public void SetSubscriberAddressToPatient()
        {
            if(!OriginalSubscriberAddressSet)
            {
                OriginalSubscriberAddressSet = true;
            }
            OriginalSubscriberStreet1 = SubscriberStreetAddress1;
            OriginalSubscriberStreet2 = SubscriberStreetAddress2;
            OriginalSubscriberCity = SubscriberCity;
            OriginalSubscriberState = SubscriberState;
            OriginalSubscriberZipCode = SubscriberZipCode;

            SubscriberStreetAddress1 = PatientStreetAddress1;
            SubscriberStreetAddress2 = PatientStreetAddress2;
            SubscriberCity = PatientCity;
            SubscriberState = PatientState;
            SubscriberZipCode = PatientZipCode;
        }

        /// <summary>
        /// Writes the saved parts back through the subscriber setters, so only parts that differ
        /// from the current values are flagged and announced.
        /// </summary>
        public void ResetSubscriberAddress()
        {
            if (OriginalSubscriberAddressSet)
            {
                SubscriberStreetAddress1 = OriginalSubscriberStreet1;
                SubscriberStreetAddress2 = OriginalSubscriberStreet2;
                SubscriberCity = OriginalSubscriberCity;
                SubscriberState = OriginalSubscriberState;
                SubscriberZipCode = OriginalSubscriberZipCode;
            }
        }

        /// <summary>
        /// Read by CopySubscriberAddressToPatient to choose between copying and restoring.
        /// </summary>
        public bool CopySubscriberAddressChecked { get; set; }

        /// <summary>
        /// Created once on first read and then reused, as for the patient-to-subscriber command.
        /// </summary>
        public ICommand CopySubscriberAddressToPatientCommand => copySubscriberAddressToPatientCommand ?? (copySubscriberAddressToPatientCommand = commandFactory.Make(CopySubscriberAddressToPatient));

        /// <summary>
        /// A checked box copies the subscriber's address over the patient's; an unchecked box
        /// restores the patient's saved address, if one was saved.
        /// </summary>
        public void CopySubscriberAddressToPatient()
        {
            if (CopySubscriberAddressChecked)
            {
                SetPatientAddressToSubscriber();
            }
            else
            {
                ResetPatientAddressToOriginal();
            }
        }

        /// <summary>
        /// Saves the patient's five address parts, then overwrites them with the subscriber's
        /// through the patient setters. Those setters flag patient data as changed and raise
        /// PropertyChanged only for parts that differ; the city, street and ZIP parts are compared
        /// without regard to case.
        /// </summary>
        public void SetPatientAddressToSubscriber()
        {
            if (!OriginalPatAddressSet)
            {
                OriginalPatAddressSet = true;
            }
            OriginalPatStreet1 = PatientStreetAddress1;
            OriginalPatStreet2 = PatientStreetAddress2;
            OriginalPatCity = PatientCity;
            OriginalPatState = PatientState;
            OriginalPatZipCode = PatientZipCode;

            PatientStreetAddress1 = SubscriberStreetAddress1;
            PatientStreetAddress2 = SubscriberStreetAddress2;
            PatientCity = SubscriberCity;
            PatientState = SubscriberState;
            PatientZipCode = SubscriberZipCode;
        }

        /// <summary>
        /// Restores the saved patient address only after at least one copy. Before that it does
        /// nothing.
        /// </summary>
        public void ResetPatientAddressToOriginal()
        {
            if (OriginalPatAddressSet)
            {
                PatientStreetAddress1 = OriginalPatStreet1;
                PatientStreetAddress2 = OriginalPatStreet2;
                PatientCity = OriginalPatCity;
                PatientState = OriginalPatState;
                PatientZipCode = OriginalPatZipCode;
            }
        }

        /// <summary>
        /// Same "Last, First Middle" format as PatientName, taken from the payer's subscriber
        /// entity. A missing payer or entity gives an empty string, which IsSubscriberNameValid
        /// treats as missing unless the subscriber is the patient.
        /// </summary>
        public string SubscriberName => Get_LFM_NameString(pelneroClaimDto.Payer?.SubscriberEntityInfo?.LastOrgName,
                                                           pelneroClaimDto.Payer?.SubscriberEntityInfo?.FirstName,
                                                           pelneroClaimDto.Payer?.SubscriberEntityInfo?.MiddleName);

        /// <summary>
        /// The comparison ignores case, so "ab12" replacing "AB12" is ignored. A real change sets
        /// subscriberIdHasChanged rather than subscriberDataHasChanged, and raises no
        /// PropertyChanged.
        /// </summary>
        public string SubscriberId
        {
            get => pelneroClaimDto.ClaimSubscriberId;
            set
            {
                if (!string.Equals(pelneroClaimDto.ClaimSubscriberId, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    subscriberIdHasChanged = true;
                    pelneroClaimDto.ClaimSubscriberId = value;
                }
            }
        }

        public EClaimInsType InsClaimType => pelneroClaimDto.ClaimInsType;

        public int PelneroClaimId => pelneroClaimDto.PelneroClaimId;

        /// <summary>
        /// Follows Payer.SubscriberEntityInfo without null checks. IsSubscriberSameAsPatient
        /// compares it with PatientId.
        /// </summary>
        public int SubscriberPelneroPatId => pelneroClaimDto.Payer.SubscriberEntityInfo.PatientId;

        /// <summary>
        /// Prefixes "&lt;A&gt; " when the claim carries at least one attachment. For example, payer
        /// name "Plan X" with two attachments reads "&lt;A&gt; Plan X", and with none it reads
        /// "Plan X".
        /// </summary>
        public string Payor
        {
            get
            {
                var returnValue = pelneroClaimDto.Payer.PayerName;

                if (pelneroClaimDto.ClaimAttachments.Count > 0)
                {
                    returnValue = "<A> " + returnValue;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// BuildProcedureValidator runs before pelneroClaimDto is assigned. An override must not
        /// touch the claim DTO or any property that reads it. SetSubmitClaim has to run last
        /// because it evaluates TheValidationState against the DTO.
        /// </summary>
        public ValidatePelneroClaim(IPelneroClaimDto pelneroClaimDto)
        {
            procedureValidator = BuildProcedureValidator();
            // The command factory must exist before either copy command is first read.
            commandFactory = new CommandFactory();
            // The DTO field is readonly, so this is the only place it can be set.
            this.pelneroClaimDto = pelneroClaimDto;
            // Computes the initial SubmitClaim from a full validation. This can already change the
            // DTO, because reading IsBillingProviderLastNameTruncated during validation can
            // shorten the billing provider's last name.
            SetSubmitClaim();
        }

        /// <summary>
        /// Virtual hook for supplying a different IValidateClaimProcedures, such as a stub in a
        /// subclass. The default creates ValidateClaimProcedures.
        /// </summary>
        protected virtual IValidateClaimProcedures BuildProcedureValidator()
        {
            return new ValidateClaimProcedures();
        }

        /// <summary>
        /// Preselects the claim for submission when the overall state is Valid or Warning, and
        /// leaves it unselected when Rejected. The method is private and only the constructor calls
        /// it, so later edits leave SubmitClaim as it is unless a caller sets it.
        /// </summary>
        private void SetSubmitClaim()
        {
            ValidationState theState = TheValidationState;
            SubmitClaim = theState == ValidationState.Valid || theState == ValidationState.Warning;
        }

        /// <summary>
        /// Address parts, birth date and subscriber id must all be present. It does not include
        /// IsSubscriberNameValid, which GetPatientState checks separately.
        /// </summary>
        public bool IsSubscriberValid => IsSubscriberAddress1Valid && IsSubscriberCityValid && IsSubscriberStateValid &&
                                         IsSubscriberZipCodeValid && IsSubscriberBirthDateValid && IsSubscriberIdValid;

        public bool IsSubscriberNotValid => !IsSubscriberValid;

        /// <summary>
        /// Gates every other-subscriber check and message. With no other payer on the DTO those
        /// checks are skipped or pass.
        /// </summary>
        public bool HasOtherSubscriber => pelneroClaimDto.OtherSubscriberPayer != null;

        /// <summary>
        /// A claim with no other payer counts as valid. Otherwise all seven other-subscriber checks
        /// must pass, each of which has its own same-person or same-address exemptions.
        /// </summary>
        public bool IsOtherSubscriberValid
        {
            get
            {
                if (pelneroClaimDto.OtherSubscriberPayer == null)
                {
                    return true;
                }
                return IsOtherSubscriberAddress1Valid && IsOtherSubscriberCityValid && IsOtherSubscriberStateValid &&
                        IsOtherSubscriberZipCodeValid && IsOtherSubscriberBirthDateValid && IsOtherSubscriberNameValid &&
                        IsOtherSubscriberIdValid;
            }
        }

        public bool IsOtherSubscriberNotValid => !IsOtherSubscriberValid;

        /// <summary>
        /// All eight billing checks must pass. Unlike the rendering and pay-to checks there is no
        /// exemption for being the same provider as another role. The specialty code is not part of
        /// this set, though GetProvidersState rejects on it.
        /// </summary>
        public bool IsBillingProviderValid => IsBillingProviderFirstNameValid && IsBillingProviderLastNameValid &&
                            IsBillingProviderCityValid && IsBillingProviderStateValid && IsBillingProviderStreetValid && IsBillingProviderZipCodeValid &&
                            IsBillingProviderTINValid && IsBillingProviderNpiValid;

        /// <summary>
        /// Returns the current local time on each read. The setter discards whatever is assigned,
        /// so a write has no effect.
        /// </summary>
        public DateTime DateTimeNow
        {
            get { return DateTime.Now; }
            set { }
        }

        public bool IsBillingProviderNotValid => !IsBillingProviderValid;

        /// <summary>
        /// Same conversion and ordinal comparison as PatientBirthDate. A real change sets
        /// subscriberDataHasChanged and raises no event.
        /// </summary>
        public string SubscriberBirthdate
        {
            get => dateHelper.ConvertDate(pelneroClaimDto.Payer?.SubscriberEntityInfo?.DateOfBirth);
            set
            {
                var newDate = dateHelper.ConvertDateBack(value);
                if (!string.Equals(pelneroClaimDto.Payer.SubscriberEntityInfo.DateOfBirth, newDate))
                {
                    subscriberDataHasChanged = true;
                    pelneroClaimDto.Payer.SubscriberEntityInfo.DateOfBirth = newDate;
                }
            }
        }

        /// <summary>
        /// A predetermination of benefits needs no service date. Every other claim needs a
        /// converted service date that is non-empty.
        /// </summary>
        public bool IsServiceDateValid => pelneroClaimDto.IsPredeterminationOfBenefits || !string.IsNullOrEmpty(ServiceDate);

        /// <summary>
        /// The setter writes a changed date without setting any change flag or raising
        /// PropertyChanged.
        /// </summary>
        public string ServiceDate
        {
            get => dateHelper.ConvertDate(pelneroClaimDto.ServiceDate);
            set
            {
                var newDate = dateHelper.ConvertDateBack(value);
                if (!string.Equals(newDate, pelneroClaimDto.ServiceDate))
                {
                    pelneroClaimDto.ServiceDate = newDate;
                }
            }
        }

        /// <summary>
        /// A null service line list counts as zero procedures instead of throwing.
        /// </summary>
        public int NumOfProcedures
        {
            get
            {
                var numOfProcedures = 0;
                if (pelneroClaimDto.ServiceLines != null)
                {
                    numOfProcedures = pelneroClaimDto.ServiceLines.Count;
                }
                return numOfProcedures;
            }
        }

        /// <summary>
        /// Formats TotalCharges with the standard "C" currency format of the current culture. For
        /// example, 125.5 shows as $125.50 under en-US.
        /// </summary>
        public string ClaimAmount => $"{pelneroClaimDto.TotalCharges:C}";

        /// <summary>
        /// Raises PropertyChanged only when the value really changes, so writing the same value
        /// twice notifies once.
        /// </summary>
        public bool SubmitClaim
        {
            get
            {
                return submitClaim;
            }
            set
            {
                if (this.submitClaim != value)
                {
                    this.submitClaim = value;
                    NotifyPropertyChanged(nameof(SubmitClaim));
                }
            }
        }

        /// <summary>
        /// This is the overall rating, checked in a fixed order: providers, patient and subscriber,
        /// claim, then insurance. The first Rejected from any group ends the evaluation. Earlier
        /// Warnings only turn an Accepted insurance result into Warning, and a Warning from
        /// insurance is returned as is. Each group stops at its own first rejecting check, and
        /// otherwise at its first warning, so a warning never hides a later rejection. Every read
        /// recomputes everything, including the procedure validator calls.
        /// </summary>
        public ValidationState TheValidationState
        {
            get
            {
                // Records a Warning from the providers, patient or claim group so it can be
                // reported only after the insurance group has had its chance to reject.
                var isWarning = false;

                var validationState = GetProvidersState();
                if (validationState == ValidationState.Rejected)
                {
                    return ValidationState.Rejected;
                }

                if (validationState == ValidationState.Warning)
                {
                    isWarning = true;
                }

                validationState = GetPatientState();
                if (validationState == ValidationState.Rejected)
                {
                    return ValidationState.Rejected;
                }

                if (validationState == ValidationState.Warning)
                {
                    isWarning = true;
                }

                validationState = GetClaimState();
                if (validationState == ValidationState.Rejected)
                {
                    return ValidationState.Rejected;
                }
                
                if (validationState == ValidationState.Warning)
                {
                    isWarning = true;
                }

                validationState = GetInsuranceState();
                if (validationState == ValidationState.Rejected)
                {
                    return ValidationState.Rejected;
                }

                // Example: providers give Warning because a referring provider id is missing, the
                // patient and claim groups give Valid and insurance gives Valid, so the result is
                // Warning. If insurance instead rejects a missing payer id, the result is
                // Rejected.
                if (validationState == ValidationState.Valid && isWarning)
                {
                    return ValidationState.Warning;
                }
                
                return validationState;
            }
        }

        /// <summary>
        /// Looks only at the remaining claim-level text, not at the subscriber, patient or provider
        /// sections, and builds that text in full on each read.
        /// </summary>
        public bool ShowErrorMessages => !string.IsNullOrEmpty(RemainingRejectionText);

        /// <summary>
        /// The insurance checks stop at the first rejection. A missing payer id, group number or any
        /// plan address part, or an empty filing indicator, rejects the claim. Group name,
        /// other-insurance gaps and unmet attachments only warn.
        /// </summary>
        private ValidationState GetInsuranceState()
        {
            // Holds a group-name Warning while the later checks still run, so a later rejection
            // still wins. For example, a missing group name together with a missing plan city
            // gives Rejected, while a missing group name alone gives Warning. Once the rejecting
            // checks pass, the other-insurance and attachment warnings return at once.
            ValidationState returnValue = ValidationState.Valid;

            if (!IsPayerIdValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsInsGroupNumberValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsInsGroupNameValid)
            {
                returnValue = ValidationState.Warning;
            }

            if (!IsInsPlanCityValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsInsPlanStateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsInsPlanZipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsInsPlanStreetValid)
            {
                return ValidationState.Rejected;
            }

            // Despite its name, this property tests whether the payer's filing indicator code is
            // empty.
            if (IsPlaceOfServiceSetToNone)
            {
                return ValidationState.Rejected;
            }

            if (!IsOtherInsGroupNumberValid)
            {
                return ValidationState.Warning;
            }

            if (!IsOtherInsGroupPlanNameValid)
            {
                return ValidationState.Warning;
            }

            if (!IsAttachmentRequirementsMet)
            {
                return ValidationState.Warning;
            }

            if (!IsOtherPayerIdValid)
            {
                return ValidationState.Warning;
            }

            return returnValue;
        }

        /// <summary>
        /// Every rejecting check comes before any warning check, so a zero total together with a
        /// missing service date gives Rejected. The service facility checks run only for medical
        /// claims whose facility is not marked as the billing provider; dental claims skip them.
        /// </summary>
        private ValidationState GetClaimState()
        {
            ValidationState returnValue = ValidationState.Valid;

            if (!IsServiceDateValid)
            {
                return ValidationState.Rejected;
            }

            if (!ClaimHasValidPlaceOfServiceCode)
            {
                return ValidationState.Rejected;
            }

            // This and the place-of-service check below each call the procedure validator again
            // rather than sharing one result.
            if (ClaimHasRejectedProcedureCodes)
            {
                return ValidationState.Rejected;
            }

            if (!ProcedureCodesHaveValidPlaceOfService)
            {
                return ValidationState.Rejected;
            }
            
            // The facility checks reach ServiceFacilityInformation without null checks. That is
            // safe only because IsMedicalFacilityAndBillingProviderTheSame returns true for
            // missing facility information, which skips this block.
            if (pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim || pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryMedicalClaim)
            {
                if (!IsMedicalFacilityAndBillingProviderTheSame)
                {
                    if (!IsMedicalFacilityNpiValid)
                    {
                        return ValidationState.Rejected;
                    }

                    if (!IsMedicalFacilityNameValid)
                    {
                        return ValidationState.Rejected;
                    }

                    if (!IsMedicalFacilityCityValid)
                    {
                        return ValidationState.Rejected;
                    }

                    if (!IsMedicalFacilityStateValid)
                    {
                        return ValidationState.Rejected;
                    }

                    if (!IsMedicalFacilityZipCodeValid)
                    {
                        return ValidationState.Rejected;
                    }

                    if (!IsMedicalFacilityStreetValid)
                    {
                        return ValidationState.Rejected;
                    }
                }
            }

            // The three warnings return in this order. For a secondary claim with no recorded
            // primary payment and a zero total, the payment warning is the one returned.
            if (!IsPrimaryPaymentAmountValid)
            {
                return ValidationState.Warning;
            }

            if (ClaimHasWarningProcedureCodes)
            {
                return ValidationState.Warning;
            }
            
            if (!IsTotalAmountValid)
            {
                return ValidationState.Warning;
            }
            return returnValue;
        }

        /// <summary>
        /// Two-state view of IsSubscriberValid: Valid or Rejected, never Warning.
        /// </summary>
        public ValidationState SubscriberValidationState
        {
            get
            {
                if (IsSubscriberValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        /// <summary>
        /// Looks only at the four subscriber address parts, so a missing subscriber id or birth
        /// date does not turn this Rejected.
        /// </summary>
        public ValidationState SubscriberSaveButtonVisibility
        {
            get
            {
                if (IsSubscriberAddress1Valid && IsSubscriberCityValid && IsSubscriberStateValid && IsSubscriberZipCodeValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        public ValidationState OtherSubscriberValidationState
        {
            get
            {
                if (IsOtherSubscriberValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        /// <summary>
        /// A rendering provider whose id matches the pay-to or billing provider is valid without
        /// any of its own fields being checked. Otherwise all eight fields must pass. The specialty
        /// code is not part of this set.
        /// </summary>
        public bool IsRenderingProviderValid => RenderingAndPayToProvidersAreSame ||
                                                RenderingAndBillingProvidersAreSame ||
                                                (IsRenderingProvFirstNameValid && IsRenderingProvLastNameValid &&
                                                IsRenderingProviderCityValid && IsRenderingProviderStateValid &&
                                                IsRenderingProviderStreetValid && IsRenderingProviderZipCodeValid &&
                                                IsRenderingProviderTINValid && IsRenderingProviderNpiValid);

        public bool IsRenderingProviderNotValid => !IsRenderingProviderValid;

        /// <summary>
        /// string.Equals on two nulls is true, so a claim with no pay-to provider and a rendering
        /// provider without an id counts as the same provider and is exempted.
        /// </summary>
        public bool RenderingAndPayToProvidersAreSame => string.Equals(PayToPelneroProvId, RenderingPelneroProvId);

        /// <summary>
        /// Ordinal comparison of the two provider ids. A match exempts the rendering name, address
        /// and NPI checks.
        /// </summary>
        public bool RenderingAndBillingProvidersAreSame => string.Equals(BillingPelneroProvId, RenderingPelneroProvId);

        public ValidationState RenderingProviderValidationState
        {
            get
            {
                if (!IsRenderingProviderValid)
                {
                    return ValidationState.Rejected;
                }
                return ValidationState.Valid;
            }
        }

        /// <summary>
        /// Hidden when the whole claim is Valid or when the rendering and billing ids match. It
        /// reads TheValidationState first, so it always pays for a full validation.
        /// </summary>
        public bool ShowRenderingProviderExpander
        {
            get
            {
                if (TheValidationState == ValidationState.Valid ||
                    pelneroClaimDto.RenderingProvider.PelneroProvId == pelneroClaimDto.BillingProvider.PelneroProvId)
                {
                    return false;
                }
                return true;
            }
        }

        public string RenderingPelneroProvId => pelneroClaimDto.RenderingProvider?.PelneroProvId;

        /// <summary>
        /// An exempted rendering provider passes. Otherwise the NPI must be non-empty and accepted
        /// by NPI_Helper.IsValidNpi, and the empty check comes first so the helper is not called
        /// with an empty value.
        /// </summary>
        public bool IsRenderingProviderNpiValid => RenderingAndBillingProvidersAreSame ||
                                                RenderingAndPayToProvidersAreSame ||
                                                (!string.IsNullOrEmpty(RenderingProviderNPI) &&
                                                NPI_Helper.IsValidNpi(RenderingProviderNPI));

        /// <summary>
        /// The getter follows RenderingProvider without a null check. The comparison ignores case,
        /// and a real change sets both the NPI flag and the general rendering flag.
        /// </summary>
        public string RenderingProviderNPI
        {
            get => pelneroClaimDto.RenderingProvider.NPI;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.NPI, StringComparison.CurrentCultureIgnoreCase))
                {
                    RenderingProviderNpiHasChanged = true;
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.NPI = value;
                }
            }
        }

        /// <summary>
        /// Set only by the RenderingProviderNpi setter and never cleared by this class.
        /// </summary>
        public bool RenderingProviderNpiHasChanged { get; private set; }


        /// <summary>
        /// A first name is required only when the provider entity's IsPerson is true. A non-person,
        /// or a provider or entity that is missing altogether, passes, as does a rendering provider
        /// exempted by a matching id.
        /// </summary>
        public bool IsRenderingProvFirstNameValid => RenderingAndBillingProvidersAreSame ||
                                                     RenderingAndPayToProvidersAreSame ||
                                                    (!IsRenderingProviderAPerson() ||
                                                    !string.IsNullOrEmpty(RenderingProvFirstName));

        /// <summary>
        /// Comparing true with the nullable IsPerson makes a missing provider, a missing entity or
        /// a null flag count as not a person. For example, IsPerson null gives false, so no first
        /// name is demanded.
        /// </summary>
        private bool IsRenderingProviderAPerson()
        {
            bool isPerson = true;
            return isPerson == (pelneroClaimDto.RenderingProvider?.ProviderEntity?.IsPerson);
        }

        public string RenderingProvFirstName
        {
            get => pelneroClaimDto.RenderingProvider?.ProviderEntity?.FirstName;
            set
            {
                // Ordinal comparison, so a case-only change is written and flags the rendering
                // provider as changed.
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderEntity.FirstName))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderEntity.FirstName = value;
                }
            }
        }

        /// <summary>
        /// Last or organisation name is required for people and non-people alike, unless the
        /// rendering provider is exempted by a matching id.
        /// </summary>
        public bool IsRenderingProvLastNameValid => RenderingAndBillingProvidersAreSame ||
                                                    RenderingAndPayToProvidersAreSame ||
                                                    !string.IsNullOrEmpty(RenderingProvLastOrgName);

        public string RenderingProvLastOrgName
        {
            get => pelneroClaimDto.RenderingProvider?.ProviderEntity.LastOrgName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderEntity.LastOrgName))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderEntity.LastOrgName = value;
                }
            }
        }

        /// <summary>
        /// Only street line one is checked. The same two id exemptions apply as for the name.
        /// </summary>
        public bool IsRenderingProviderStreetValid => RenderingAndBillingProvidersAreSame ||
                                                        RenderingAndPayToProvidersAreSame ||
                                                        !string.IsNullOrEmpty(RenderingProviderStreet1);
        /// <summary>
        /// The getter and setter follow RenderingProvider.ProviderAddress directly. A change is
        /// compared ordinally and flags the rendering provider as changed.
        /// </summary>
        public string RenderingProviderStreet1
        {
            get => pelneroClaimDto.RenderingProvider.ProviderAddress.Address1;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderAddress.Address1))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderAddress.Address1 = value;
                }
            }
        }

        public string RenderingProviderStreet2
        {
            get => pelneroClaimDto.RenderingProvider.ProviderAddress.Address2;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderAddress.Address2))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderAddress.Address2 = value;
                }
            }
        }
        /// <summary>
        /// City, state and ZIP follow the same pattern: exempt on a matching billing or pay-to id,
        /// otherwise required non-empty.
        /// </summary>
        public bool IsRenderingProviderCityValid => RenderingAndBillingProvidersAreSame ||
                                                    RenderingAndPayToProvidersAreSame ||
                                                    !string.IsNullOrEmpty(RenderingProviderCity);

        public string RenderingProviderCity
        {
            get => pelneroClaimDto.RenderingProvider.ProviderAddress.CityName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderAddress.CityName))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderAddress.CityName = value;
                }
            }
        }

        public bool IsRenderingProviderStateValid => RenderingAndBillingProvidersAreSame ||
                                                    RenderingAndPayToProvidersAreSame ||
                                               !string.IsNullOrEmpty(RenderingProviderState);

        public string RenderingProviderState
        {
            get => pelneroClaimDto.RenderingProvider.ProviderAddress.StateCd;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderAddress.StateCd))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderAddress.StateCd = value;
                }
            }
        }

        public bool IsRenderingProviderZipCodeValid => RenderingAndBillingProvidersAreSame ||
                                                    RenderingAndPayToProvidersAreSame ||
                                                    !string.IsNullOrEmpty(RenderingProviderZipCode);

        public string RenderingProviderZipCode
        {
            get => pelneroClaimDto.RenderingProvider.ProviderAddress.PostalCd;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.ProviderAddress.PostalCd))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.ProviderAddress.PostalCd = value;
                }
            }
        }

        /// <summary>
        /// Unlike the rendering name and address checks, the TIN has no same-provider exemption, so
        /// even a rendering provider identical to the billing provider must carry its own TIN.
        /// </summary>
        public bool IsRenderingProviderTINValid => !string.IsNullOrEmpty(RenderingProviderTIN);

        /// <summary>
        /// The getter is null-safe; the setter ignores case and flags the rendering provider as
        /// changed.
        /// </summary>
        public string RenderingProviderTIN
        {
            get => pelneroClaimDto.RenderingProvider?.TIN;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.RenderingProvider.TIN, StringComparison.CurrentCultureIgnoreCase))
                {
                    renderingProviderDataHasChanged = true;
                    pelneroClaimDto.RenderingProvider.TIN = value;
                }
            }
        }

        /// <summary>
        /// No exemption either. GetProvidersState rejects the claim when this fails.
        /// </summary>
        public bool IsRenderingProviderSpecialtyCdValid => !string.IsNullOrEmpty(pelneroClaimDto.RenderingProvider?.SpecialtyCd);

        /// <summary>
        /// Missing service facility information counts as the same as billing, which skips every
        /// facility check and message.
        /// </summary>
        private bool IsMedicalFacilityAndBillingProviderTheSame => pelneroClaimDto.ServiceFacilityInformation?.ServiceProviderSameAsBilling ?? true;

        /// <summary>
        /// The NPI must be both present and accepted by NPI_Helper. Missing and invalid are split
        /// below so the message can name the case.
        /// </summary>
        private bool IsMedicalFacilityNpiValid => !string.IsNullOrEmpty(MedicalFacilityNpi) && NPI_Helper.IsValidNpi(MedicalFacilityNpi);

        private bool IsMedicalFacilityNpiMissing => string.IsNullOrEmpty(MedicalFacilityNpi);

        /// <summary>
        /// Consulted only after IsMedicalFacilityNpiMissing is false, so the helper sees a
        /// non-empty value here.
        /// </summary>
        private bool IsMedicalFacilityNpiInvalid => !NPI_Helper.IsValidNpi(MedicalFacilityNpi);

        /// <summary>
        /// Follows ServiceFacilityInformation without a null check. Each caller reaches it only
        /// after IsMedicalFacilityAndBillingProviderTheSame is false, which requires that
        /// information to exist.
        /// </summary>
        private string MedicalFacilityNpi => pelneroClaimDto.ServiceFacilityInformation.ServiceFacilityNPI;

        private bool IsMedicalFacilityNameValid => !string.IsNullOrEmpty(MedicalFacilityName);

        private bool IsMedicalFacilityStreetValid => !string.IsNullOrEmpty(MedicalFacilityStreet1);

        /// <summary>
        /// The address and entity hops are null-conditional, so a facility without an address or
        /// entity reads as empty and fails its check.
        /// </summary>
        private string MedicalFacilityStreet1 => pelneroClaimDto.ServiceFacilityInformation.ServiceFacilityAddress?.Address1;

        private string MedicalFacilityName => pelneroClaimDto.ServiceFacilityInformation.ServiceFacilityEntityInfo?.LastOrgName;

        private bool IsMedicalFacilityCityValid => !string.IsNullOrEmpty(MedicalFacilityCity);

        private string MedicalFacilityCity => pelneroClaimDto.ServiceFacilityInformation.ServiceFacilityAddress?.CityName;

        private bool IsMedicalFacilityStateValid => !string.IsNullOrEmpty(MedicalFacilityState);

        private string MedicalFacilityState => pelneroClaimDto.ServiceFacilityInformation.ServiceFacilityAddress?.StateCd;

        private bool IsMedicalFacilityZipCodeValid => !string.IsNullOrEmpty(MedicalFacilityZipCode);

        private string MedicalFacilityZipCode => pelneroClaimDto.ServiceFacilityInformation.ServiceFacilityAddress?.PostalCd;

        /// <summary>
        /// Two-state view of IsBillingProviderValid: Valid or Rejected.
        /// </summary>
        public ValidationState BillingProviderValidationState
        {
            get
            {
                if (IsBillingProviderValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        /// <summary>
        /// A claim with no pay-to provider counts as the same as billing, which makes every pay-to
        /// check pass. Otherwise the two provider ids are compared ordinally.
        /// </summary>
        public bool PayToAndBillingProvidersAreSame
        {
            get
            {
                if (pelneroClaimDto.PayToProvider == null)
                {
                    return true;
                }
                return string.Equals(pelneroClaimDto.PayToProvider?.PelneroProvId,
                                     pelneroClaimDto.BillingProvider?.PelneroProvId);
            }
        }

        /// <summary>
        /// Shown whenever the claim is not fully Valid. A Warning alone is enough, and each read
        /// runs the full validation.
        /// </summary>
        public bool ShowSubscriberExpander
        {
            get
            {
                if (TheValidationState == ValidationState.Valid)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Same rule as the subscriber expander: shown for Warning or Rejected, recomputed on each
        /// read.
        /// </summary>
        public bool ShowBillingProviderExpander
        {
            get
            {
                if (TheValidationState == ValidationState.Valid)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Each part check is exempt when the pay-to provider is missing or has the billing
        /// provider's id, so this is true for claims without a separate pay-to provider.
        /// </summary>
        public bool IsPayToProviderValid => IsPayToProvFirstNameValid && IsPayToProvLastNameValid &&
                            IsPayToProviderCityValid && IsPayToProviderStateValid &&
                            IsPayToProviderStreetValid && IsPayToProviderZipCodeValid &&
                            IsPayToProviderTINValid && IsPayToProviderNpiValid;

        public bool IsPayToProviderNotValid => !IsPayToProviderValid;

        public bool IsPayToProviderNotGiven => pelneroClaimDto.PayToProvider == null;

        /// <summary>
        /// The cheap tests come first, so TheValidationState is computed only for a separate pay-to
        /// provider that differs from billing.
        /// </summary>
        public bool ShowPayToProviderExpander
        {
            get
            {
                if (pelneroClaimDto.PayToProvider == null || PayToAndBillingProvidersAreSame ||
                    TheValidationState == ValidationState.Valid)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Two-state view of IsPayToProviderValid: Valid or Rejected.
        /// </summary>
        public ValidationState PayToProviderValidationState
        {
            get
            {
                if (IsPayToProviderValid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Rejected;
            }
        }

        public string PayToPelneroProvId => pelneroClaimDto.PayToProvider?.PelneroProvId;

        /// <summary>
        /// Exempt when pay-to and billing match or pay-to is missing. Otherwise the NPI must be
        /// non-empty and accepted by NPI_Helper.
        /// </summary>
        public bool IsPayToProviderNpiValid => PayToAndBillingProvidersAreSame ||
                                               (!string.IsNullOrEmpty(PayToProviderNPI) &&
                                                NPI_Helper.IsValidNpi(PayToProviderNPI));

        /// <summary>
        /// The getter is null-safe; the setter assumes a pay-to provider. A change is compared
        /// without regard to case and sets both pay-to flags.
        /// </summary>
        public string PayToProviderNPI
        {
            get => pelneroClaimDto.PayToProvider?.NPI;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.NPI, StringComparison.CurrentCultureIgnoreCase))
                {
                    payToProviderNpiHasChanged = true;
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.NPI = value;
                }
            }
        }

        /// <summary>
        /// Exempt when the pay-to provider matches billing or is not a person. Otherwise a first
        /// name is required.
        /// </summary>
        public bool IsPayToProvFirstNameValid => PayToAndBillingProvidersAreSame || 
                                                 !IsPayToProviderAPerson() ||
                                                 !string.IsNullOrEmpty(PayToProviderFirstName);

        /// <summary>
        /// Same nullable comparison as the other person checks: a missing provider, entity or flag
        /// counts as not a person.
        /// </summary>
        public bool IsPayToProviderAPerson()
        {
            bool isPerson = true;
            return isPerson == (pelneroClaimDto.PayToProvider?.ProviderEntity?.IsPerson);
        }

        public bool IsPayToProvLastNameValid => PayToAndBillingProvidersAreSame || !string.IsNullOrEmpty(PayToProviderLastName);

        /// <summary>
        /// Unlike the rendering TIN, the pay-to TIN shares the same-as-billing exemption.
        /// </summary>
        public bool IsPayToProviderTINValid => PayToAndBillingProvidersAreSame || !string.IsNullOrEmpty(PayToProviderTIN);

        /// <summary>
        /// The comparison ignores case; a real change flags pay-to data as changed.
        /// </summary>
        public string PayToProviderTIN
        {
            get => pelneroClaimDto.PayToProvider?.TIN;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.TIN, StringComparison.CurrentCultureIgnoreCase))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.TIN = value;
                }
            }
        }

        public bool IsPayToProviderStreetValid => PayToAndBillingProvidersAreSame || !string.IsNullOrEmpty(PayToProviderStreet1);

        /// <summary>
        /// Address setters compare ordinally and flag pay-to data as changed; none of them raises
        /// PropertyChanged.
        /// </summary>
        public string PayToProviderStreet1
        {
            get => pelneroClaimDto.PayToProvider?.ProviderAddress?.Address1;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderAddress.Address1))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderAddress.Address1 = value;
                }
            }
        }

        public string PayToProviderStreet2
        {
            get => pelneroClaimDto.PayToProvider?.ProviderAddress?.Address2;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderAddress.Address2))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderAddress.Address2 = value;
                }
            }
        }

        public bool IsPayToProviderCityValid => PayToAndBillingProvidersAreSame || !string.IsNullOrEmpty(PayToProviderCity);

        public string PayToProviderCity
        {
            get => pelneroClaimDto.PayToProvider?.ProviderAddress?.CityName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderAddress.CityName))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderAddress.CityName = value;
                }
            }
        }

        public bool IsPayToProviderStateValid => PayToAndBillingProvidersAreSame || !string.IsNullOrEmpty(PayToProviderState);

        public string PayToProviderState
        {
            get => pelneroClaimDto.PayToProvider?.ProviderAddress?.StateCd;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderAddress.StateCd))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderAddress.StateCd = value;
                }
            }
        }

        public bool IsPayToProviderZipCodeValid => PayToAndBillingProvidersAreSame || !string.IsNullOrEmpty(PayToProviderZipCode);

        public string PayToProviderZipCode
        {
            get => pelneroClaimDto.PayToProvider?.ProviderAddress?.PostalCd;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderAddress.PostalCd))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderAddress.PostalCd = value;
                }
            }
        }

        public string PayToProviderFirstName
        {
            get => pelneroClaimDto.PayToProvider?.ProviderEntity?.FirstName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderEntity.FirstName))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderEntity.FirstName = value;
                }
            }
        }

        public string PayToProviderLastName
        {
            get => pelneroClaimDto.PayToProvider?.ProviderEntity?.LastOrgName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.PayToProvider.ProviderEntity.LastOrgName))
                {
                    payToProviderDataHasChanged = true;
                    pelneroClaimDto.PayToProvider.ProviderEntity.LastOrgName = value;
                }
            }
        }

        /// <summary>
        /// Hidden when there is no other payer, before the full validation is computed; otherwise
        /// shown unless the claim is fully Valid.
        /// </summary>
        public bool ShowOtherSubscriberExpander
        {
            get
            {
                if (pelneroClaimDto.OtherSubscriberPayer == null || TheValidationState == ValidationState.Valid)
                {
                    return false;
                }
                return true;
            }
        }

        public bool ShowOtherSubscriberName => !string.IsNullOrEmpty(OtherSubscriberName);

        /// <summary>
        /// Rebuilt on every read; ShowErrorMessages and BuildTotalRejectionText each read it twice.
        /// </summary>
        public string RemainingRejectionText => BuildRemainingRejectionText();

        /// <summary>
        /// Gathers the provider contact, referring provider, claim, facility, insurance and
        /// other-insurance messages without stopping at the first. Each message is marked Error or
        /// Warning to match whether its check rejects or warns in the group methods. With nothing
        /// wrong the result is the empty string.
        /// </summary>
        private string BuildRemainingRejectionText()
        {
            string rejectionText = string.Empty;

            if (!IsBillingProviderFirstNameValid)
            {
                rejectionText += Messages.Error("First Name is missing for the Billing Provider.  " +
                                                    "Update the Default Insurance Claim Provider Information from Practice Defaults " +
                                                    "and/or Provider Information for the Billing Provider.  If the Billing Provider is a 'Non-Person' " +
                                                    "a First Name will not be required.");
            }

            // Reading this property can itself shorten the billing last name in the DTO and set
            // billingProviderDataHasChanged, so building this text is not free of side effects.
            if (IsBillingProviderLastNameTruncated)
            {
                rejectionText += Messages.Warning("Name to use for Billing Provider exceeds 60 characters and will be truncated.");
            }

            if (!IsRenderingProvFirstNameValid)
            {
                rejectionText += Messages.Error("First Name is missing for the Rendering Provider. " +
                                                    "Update the Default Insurance Claim Provider Information from Practice Defaults " +
                                                    "and/or Provider Information for the Rendering Provider.  If the Rendering Provider is a 'Non-Person' " +
                                                    "a First Name will not be required.");
            }

            if (!IsPayToProvFirstNameValid)
            {
                rejectionText += Messages.Error("First Name is missing for the Pay-To Provider. Update the Default Insurance Claim Provider Information " +
                                                    "from Practice Defaults and/or Provider Information for the Pay-To Provider.");
            }

            if (!IsAdministrativeContactNameValid)
            {
                rejectionText += Messages.Error("Administrative Contact Name is missing.  Update the Administrative Contact from Practice Information.  " +
                                                "The Administrative Contact must be a provider or staff member with a phone number which includes the " +
                                                "area code.");
            }
            if (!IsAdminstrativeNumberValid)
            {
                rejectionText += Messages.Warning("Administrative Contact Phone Number is missing.  Update the phone number for the Billing Provider " +
                                                "or the Administrative Contact from Practice Resource Setup information.");
            }

            if (!IsReferringProviderSpecialtyCodeValid)
            {
                rejectionText += Messages.Warning("The Referring Provider's Specialty Code is not valid.  A valid Specialty must be selected for the Referring Provider.  " +
                                                        "Verify that a Specialty is selected for the Referring Provider from Referral Information, and verify that the Specialty Codes are " +
                                                        "valid for the Referral Specialties from Practice Definitions.");
            }

            if (!IsReferringProviderFirstNameValid)
            {
                rejectionText += Messages.Warning("The First Name is missing for the Referring Provider. " +
                                                        "Update the Referred By for the Insurance Claim Information or update the Referral Information for the Referral " +
                                                        "that is selected from Insurance Claim Information.");
            }
            if (!IsReferringProviderLastNameValid)
            {
                rejectionText += Messages.Warning("Last Name is missing for the Referring Provider. " +
                                                  "Update the Referred By for the Insurance Claim Information or update the Referral Information for the Referral " +
                                                  "that is selected from Insurance Claim Information.");
            }
            if (!IsReferringProviderIdValid)
            {
                rejectionText += Messages.Warning("The Referring Provider's ID Number is missing. Update the Referring Physician ID Number from the Insurance Claim Information.");
            }

            if (!IsServiceDateValid)
            {
                rejectionText += Messages.Error("The Service Date is missing.");
            }

            if (!ClaimHasValidPlaceOfServiceCode)
            {
                rejectionText += Messages.Error("This claim has a Place of Service code that is not recognized as a valid Place of Service.  " +
                                                        "Make sure that a valid Place of Service is entered for the claim.");
            }

            // The validator's result decides the message. ClaimHasRejectedProcedureCodes excludes
            // ChargeAmount and ClaimHasWarningProcedureCodes requires it, so at most one of the
            // two procedure branches appends.
            if (ClaimHasRejectedProcedureCodes)
            {
                rejectionText += ProcedureCodeErrorMessage();
            }

            if (!ProcedureCodesHaveValidPlaceOfService)
            {
                rejectionText += Messages.Error("At lease one procedure for this claim has a Place of Service code that is not recognized as" +
                                                " a valid Place of Service code for Medical Billing.  Make sure that valid Place" +
                                                " of Service codes are setup, and update the Procedure information to select a valid Place of Service code.");
            }

            // Facility messages appear only for medical claims with a facility that differs from
            // billing. The NPI message names either the missing or the invalid case, and any
            // missing name or address part gives one shared address message.
            if (pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim || pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryMedicalClaim)
            {
                if (!IsMedicalFacilityAndBillingProviderTheSame)
                {
                    if (IsMedicalFacilityNpiMissing)
                    {
                        rejectionText += Messages.Error("The Medical Facility must have an NPI. Update the Facility Information in the Medical Insurance Claim Information dialog.");
                    }
                    else if (IsMedicalFacilityNpiInvalid)
                    {
                        rejectionText += Messages.Error("The Medical Facility must have a valid NPI. Update the Facility Information in the Medical Insurance Claim Information dialog.");
                    }
                }

                if (!IsMedicalFacilityAndBillingProviderTheSame)
                {
                    if (!IsMedicalFacilityNameValid ||
                        !IsMedicalFacilityStreetValid ||
                        !IsMedicalFacilityCityValid ||
                        !IsMedicalFacilityStateValid ||
                        !IsMedicalFacilityZipCodeValid)
                    {
                        rejectionText += Messages.Error("The Medical Facility's Address is invalid. Update the Facility Information in the Medical Insurance Claim Information dialog.");
                    }
                }
            }
            if (!IsPrimaryPaymentAmountValid)
            {
                rejectionText += Messages.Warning("The Total Primary Payment Amount is 0.00.");
            }

            if (!IsPayerIdValid)
            {
                rejectionText += Messages.Error("A Payer ID must be included for the insurance plan. Update the Insurance Plan Information to include a Payer ID.");
            }
            if (!IsInsGroupNumberValid)
            {
                rejectionText += Messages.Error("The Insurance Plan Group # is missing. Update the Insurance Plan Information to add a Group #.");
            }
            if (!IsInsGroupNameValid)
            {
                rejectionText += Messages.Warning("The Insurance Plan Group Plan Name is missing. " +
                                                        "Update the Insurance Plan Information to add a Group Plan Name and/or verify the Insurance Plan Information " +
                                                        "'Insurance Claim Options' setting for 'Do Not Include Group Plan Name'.");
            }
            if (!IsInsPlanCityValid)
            {
                rejectionText += Messages.Error("The Insurance Plan's City is missing from the address. Update the Insurance Plan Information to add a City for the address.");
            }
            if (!IsInsPlanStateValid)
            {
                rejectionText += Messages.Error("The Insurance Plan's State is missing from the address. Update the Insurance Plan Information to add a State for the address.");
            }
            if (!IsInsPlanZipCodeValid)
            {
                rejectionText += Messages.Error("The Insurance Plan's ZIP Code is missing from the address. Update the Insurance Plan Information to add a ZIP Code for the address.");
            }
            if (!IsInsPlanStreetValid)
            {
                rejectionText += Messages.Error("The Insurance Plan's Street Address is missing. Update Insurance Plan Information to add a Street Address.");
            }

            // The condition tests the payer's filing indicator code, as in GetInsuranceState.
            if (IsPlaceOfServiceSetToNone)
            {
                rejectionText += Messages.Error("The Source of Payment is set to [None]. Update the Insurance Plan Infomation to designate the Source of Payment.");
            }

            if (!IsTotalAmountValid)
            {
                rejectionText += Messages.Warning("The Total Amount for this claim is 0.00.");
            }

            if (ClaimHasWarningProcedureCodes)
            {
                rejectionText += ProcedureCodeErrorMessage();
            }

            // Lists every required attachment entry. The flag named first turns true after the
            // first entry, so "; " goes before every entry except the first. For example, entries
            // "A" and "B" give "Attachments needed for procedure A;  B".
            if (!IsAttachmentRequirementsMet)
            {
                var attachmentsRequired = new StringBuilder("Attachments needed for procedure ");
                var first = false;
                foreach (string procedure in pelneroClaimDto.RequiredAttachments)
                {
                    attachmentsRequired.Append(first ? ";  " : string.Empty);
                    attachmentsRequired.Append(procedure);
                    first = true;
                }

                rejectionText += Messages.Warning(attachmentsRequired.ToString());
            }

            // Other-insurance messages appear only when an other payer exists. The wording follows
            // the claim type: primary claims speak of the patient's secondary insurance, and any
            // other type speaks of the primary insurance.
            if (HasOtherSubscriber)
            {
                if (!IsOtherPayerIdValid)
                {
                    if (pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryDentalClaim || pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim)
                    {
                        rejectionText += Messages.Warning("A Payer ID must be included for the insurance plan of the patient's Secondary insurance for " +
                                                                "this Primary claim. Update the Insurance Plan Information for the patient's Secondary insurance to " +
                                                                "include a Payer ID.");
                    }
                    else
                    {
                        rejectionText += Messages.Warning("A Payer ID must be included for the insurance plan of the patient's Primary insurance for this " +
                                                                "Secondary claim. Update the Insurance Plan Information for the patient's Primary insurance to include " +
                                                                "a Payer ID.");
                    }
                }

                if (!IsOtherInsGroupNumberValid)
                {
                    if (pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryDentalClaim || pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim)
                    {
                        rejectionText += Messages.Warning("The Insurance Plan Group # is missing for the patient's Secondary insurance for this Primary Claim. " +
                                                                "Update the Insurance Plan Information for the patient's Secondary insurance to add a Group #.");
                    }
                    else
                    {
                        rejectionText += Messages.Warning("The Insurance Plan Group # is missing for the patient's Primary insurance for this Secondary Claim. " +
                                                                "Update the Insurance Plan Information for the patient's Primary insurance to add a Group #.");
                    }
                }
                if (!IsOtherInsGroupPlanNameValid)
                {
                    if (pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryDentalClaim || pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim)
                    {
                        rejectionText += Messages.Warning("The Insurance Plan Group Plan Name is missing for the patient's Secondary insurance " +
                                                                    "for this Primary Claim. Update the Insurance Plan Information for the patient's Secondary insurance to add a " +
                                                                    "Group Plan Name and/or verify the Insurance Plan Information " +
                                                                    "'Insurance Claim Options' setting for 'Do Not Include Group Plan Name'.");
                    }
                    else
                    {
                        rejectionText += Messages.Warning("The Insurance Plan Group Plan Name is missing for the patient's Primary insurance for this Secondary Claim. " +
                                                                    "Update the Insurance Plan Information for the patient's Primary insurance to add a " +
                                                                    "Group Plan Name and/or verify the Insurance Plan Information " +
                                                                    "'Insurance Claim Options' setting for 'Do Not Include Group Plan Name'.");
                    }
                }
            }
            // Passed through RemoveTrailingWhiteSpace, like the other section texts.
            return RemoveTrailingWhiteSpace(rejectionText);
        }

        /// <summary>
        /// Maps the validator's result to one message. ChargeAmount gives a Warning and every other
        /// listed value gives an Error. Any value not listed yields an empty string.
        /// </summary>
        private string ProcedureCodeErrorMessage()
        {
            var errorMessage = string.Empty;
            // Calls the validator again rather than reusing the result that
            // ClaimHasRejectedProcedureCodes or ClaimHasWarningProcedureCodes just computed.
            switch (ProcedureCodeErrorType())
            {
                case ProcedureErrorEnums.NoProcedures:
                    errorMessage = Messages.Error("No Procedures are attached to this claim.");
                    break;
                case ProcedureErrorEnums.PriorPlacementDate:
                    errorMessage = Messages.Error("A Prior Placement Date is missing for at least one procedure.");
                    break;
                case ProcedureErrorEnums.ProcedureCode:
                    errorMessage = Messages.Error("A Procedure Code is missing for at least one procedure.");
                    break;
                case ProcedureErrorEnums.RenderingProvFirstName:
                    errorMessage = Messages.Error("First Name is missing for the Rendering Provider of at least one procedure. " +
                                                    "Verify and update the Provider Information for the Rendering Provider for each procedure.");
                    break;
                case ProcedureErrorEnums.RenderingProvLastName:
                    errorMessage = Messages.Error("Last Name is missing for the Rendering Provider of at least one procedure. " +
                                                "Verify and update the Provider Information for the Rendering Provider for each procedure.");
                    break;
                case ProcedureErrorEnums.RenderingProvSpecialtyCode:
                    errorMessage = Messages.Error("The Rendering Provider for at least one procedure does not have a valid Specialty Code.  A valid Specialty must be selected " +
                                                "for the Rendering Provider from Provider Information for each procedure.  Verify that the Specialty Codes are valid for the Provider Specialties from " +
                                                "Practice Definitions");
                    break;
                case ProcedureErrorEnums.TypeOfService:
                    errorMessage = Messages.Error("At lease one procedure for this claim has an invalid Type of Service code for Medical Billing.  " +
                                                    "Make sure that valid Type of Service codes are setup, and update the Procedure information to select a valid Type of Service code.");
                    break;
                case ProcedureErrorEnums.PlaceOfService:
                    errorMessage = Messages.Error("This claim has a Place of Service code that is not recognized as a valid Place of Service.  " +
                                                        "Make sure that a valid Place of Service is entered for the claim.");
                    break;
                case ProcedureErrorEnums.ChargeAmount:
                    errorMessage = Messages.Warning("This claim has at least one procedure with a 0.00 amount.");
                    break;
                case ProcedureErrorEnums.RenderingProvNPI:
                    errorMessage = Messages.Error("The Rendering Provider for at least one procedure does not have an NPI #.  Verify and update the Provider Information for the Rendering Provider for " +
                                                        "each procedure to have an NPI #.");
                    break;
                default:
                    break;
            }
            return RemoveTrailingWhiteSpace(errorMessage);
        }

        /// <summary>
        /// Looks for the last run of 100 dashes, built from five 20-dash pieces, drops that run and
        /// everything after it, then trims trailing white space. Only a run found after position 0
        /// is cut, so text that begins with the run and has no later one is only trimmed. For
        /// example, "msg\n" followed by the run and "\n" becomes "msg", and text with no run is
        /// only trimmed.
        /// </summary>
        public string RemoveTrailingWhiteSpace(string theString)
        {
            var lastSeparator = theString.LastIndexOf("--------------------" +
                                                       "--------------------" +
                                                       "--------------------" +
                                                       "--------------------" +
                                                       "--------------------");

            string returnString;

            if (lastSeparator > 0)
            {
                returnString = theString.Substring(0, lastSeparator);
            }
            else
            {
                returnString = theString;
            }

            return returnString.TrimEnd();
        }

        /// <summary>
        /// Returns Valid at once when there is no other subscriber. Otherwise each check rejects,
        /// and none warns. The other-subscriber checks pass on their own when that subscriber
        /// shares a patient id or an address id with the patient or the primary subscriber.
        /// </summary>
        private ValidationState GetSubscriberSecondaryInsuranceState()
        {
            ValidationState returnValue = ValidationState.Valid;

            if (HasOtherSubscriber)
            {
                if (!IsOtherSubscriberBirthDateValid)
                {
                    return ValidationState.Rejected;
                }

                if (!IsOtherSubscriberCityValid)
                {
                    return ValidationState.Rejected;
                }

                if (!IsOtherSubscriberStateValid)
                {
                    return ValidationState.Rejected;
                }

                if (!IsOtherSubscriberAddress1Valid)
                {
                    return ValidationState.Rejected;
                }

                if (!IsOtherSubscriberZipCodeValid)
                {
                    return ValidationState.Rejected;
                }

                if (!IsOtherSubscriberIdValid)
                {
                    return ValidationState.Rejected;
                }

                if (!IsSubscriberBirthDateValid)
                {
                    return ValidationState.Rejected;
                }
            }
            return returnValue;
        }

        public bool ShowSubscriberRejectionText => !string.IsNullOrEmpty(SubscriberRejectionText);

        public string SubscriberRejectionText => BuildSubscriberRejectionText();

        /// <summary>
        /// Lists every primary-subscriber problem in a fixed order: id, name, birth date, then the
        /// address parts. These checks have no same-as-patient exemption except the name.
        /// </summary>
        private string BuildSubscriberRejectionText()
        {
            string subscriberRejectionText = string.Empty;

            if (!IsSubscriberIdValid)
            {
                subscriberRejectionText += Messages.Error("The Subscriber ID is missing.  Enter the Subscriber's ID number for this Claim " +
                                                            "and for the Patient's Insurance Information for future claims.");
            }

            if (!IsSubscriberNameValid)
            {
                subscriberRejectionText += Messages.Error("Part of the Subscriber's Name is missing. Update the Patient Information for the Subscriber.");
            }

            if (!IsSubscriberBirthDateValid)
            {
                subscriberRejectionText += Messages.Error("The Subscriber's Birth Date is missing.  Update the Patient Information for the Subscriber to " +
                                                            "add the Subscriber's Birth Date.");
            }

            if (!IsSubscriberAddress1Valid)
            {
                subscriberRejectionText += Messages.Error("The Subscriber's Street Address is missing. Update the Patient Information for the Subscriber " +
                                                            "to add a Street Address.");
            }

            if (!IsSubscriberCityValid)
            {
                subscriberRejectionText += Messages.Error("The Subscriber's City is missing from the address. Update the Patient Information for the " +
                                                            "Subscriber to add a City for the address.");
            }

            if (!IsSubscriberStateValid)
            {
                subscriberRejectionText += Messages.Error("The Subscriber's State is missing from the address. Update the Patient Information for the " +
                                                            "Subscriber to add a State for the address.");
            }

            if (!IsSubscriberZipCodeValid)
            {
                subscriberRejectionText += Messages.Error("The Subscriber's ZIP Code is missing from the address. Update the Patient Information for the " +
                                                            "Subscriber to add a ZIP Code for the address.");
            }
            return RemoveTrailingWhiteSpace(subscriberRejectionText);
        }

        public bool ShowOtherSubscriberRejectionText => !string.IsNullOrEmpty(OtherSubscriberRejectionText);

        /// <summary>
        /// Empty when there is no other payer. Secondary claim types use the wording that calls the
        /// other coverage the patient's primary insurance; every other type, including unlisted
        /// values, uses the primary-claim wording.
        /// </summary>
        public string OtherSubscriberRejectionText
        {
            get
            {
                if (HasOtherSubscriber)
                {
                    if (pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryDentalClaim ||
                        pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryMedicalClaim)
                    {
                        return BuildOtherSubscriberRejectionTextForSecondaryIns();
                    }

                    return BuildOtherSubscriberRejectionTextForPrimIns();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same seven checks and order as BuildOtherSubscriberRejectionTextForPrimIns; only the
        /// wording differs.
        /// </summary>
        private string BuildOtherSubscriberRejectionTextForSecondaryIns()
        {
            string otherSubscriberRejectionText = string.Empty;

            if (!IsOtherSubscriberIdValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber ID is missing for the patient's Primary insurance for this Secondary Claim.  " +
                                                               "Enter the Subscriber's ID number for the Primary Claim and for the Patient's Insurance Information for " +
                                                               "future claims.");
            }

            if (!IsOtherSubscriberNameValid)
            {
                otherSubscriberRejectionText += Messages.Error("Part of the Subscriber's Name is missing for the patient's Primary insurance for this Secondary Claim. " +
                                                                "Update the Patient Information for the Subscriber of the patient's Primary Insurance.");

            }
            if (!IsOtherSubscriberBirthDateValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's Birth Date is missing for the patient's Primary insurance for this Secondary Claim. " +
                                                                "Update the Patient Information to add a Birth Date for the Subscriber of the patient's Primary Insurance.");
            }

            if (!IsOtherSubscriberAddress1Valid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's Street Address is missing for the patient's Primary insurance for this Secondary claim. " +
                                                                "Update the Patient Information to add a Street Address for the Subscriber of the patient's Primary Insurance.");
            }

            if (!IsOtherSubscriberCityValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's City is missing from the address for the patient's Primary insurance " +
                                                                "for this Secondary claim. Update the Patient Information to add a City to the address for the " +
                                                                "Subscriber of the patient's Primary Insurance.");
            }

            if (!IsOtherSubscriberStateValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's State is missing from the address for the patient's Primary insurance " +
                                                                "for this Secondary claim. Update the Patient Information to add a State to the address for the Subscriber " +
                                                                "of the patient's Primary insurance.");
            }

            if (!IsOtherSubscriberZipCodeValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's ZIP Code is missing from the address for the patient's Primary insurance " +
                                                                "for this Secondary claim. Update the Patient Information to add a ZIP Code to the address for the " +
                                                                "Subscriber of the patient's Primary insurance.");
            }
            return RemoveTrailingWhiteSpace(otherSubscriberRejectionText);
        }

        /// <summary>
        /// Used for primary claim types and any type that is not secondary. The messages name the
        /// patient's secondary insurance.
        /// </summary>
        private string BuildOtherSubscriberRejectionTextForPrimIns()
        {
            string otherSubscriberRejectionText = string.Empty;

            if (!IsOtherSubscriberIdValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber ID is missing for the patient's Secondary insurance for this Primary Claim.  " +
                                                                "Enter the Subscriber's ID number for the Secondary Claim and/or for the Patient's Insurance Information for " +
                                                                "future claims.");
            }

            if (!IsOtherSubscriberNameValid)
            {
                otherSubscriberRejectionText += Messages.Error("Part of the Subscriber's Name is missing for the patient's Secondary insurance for this Primary Claim. " +
                                                                "Update the Patient Information for the Subscriber of the patient's Secondary Insurance.");
            }
            if (!IsOtherSubscriberBirthDateValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's Birth Date is missing for the patient's Secondary insurance for this Primary Claim. " +
                                                                "Update the Patient Information to add a Birth Date for the Subscriber of the patient's Secondary Insurance.");
            }

            if (!IsOtherSubscriberAddress1Valid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's Street Address is missing for the patient's Secondary insurance for this Primary claim. " +
                                                                "Update the Patient Information to add a Street Address for the Subscriber of the patient's Secondary Insurance.");
            }

            if (!IsOtherSubscriberCityValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's City is missing from the address for the patient's Secondary insurance for this " +
                                                                "Primary claim. Update the Patient Information to add a City to the address for the Subscriber of the patient's " +
                                                                "Secondary Insurance.");
            }

            if (!IsOtherSubscriberStateValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's State is missing from the address for the patient's Secondary insurance for this Primary claim. " +
                                                                " Update the Patient Information to add a State to the address for the Subscriber of the patient's Secondary insurance.");
            }

            if (!IsOtherSubscriberZipCodeValid)
            {
                otherSubscriberRejectionText += Messages.Error("The Subscriber's ZIP Code is missing from the address for the patient's Secondary insurance for this " +
                                                                "Primary claim. Update the Patient Information to add a ZIP Code to the address for the Subscriber of the patient's Secondary insurance.");
            }
            return RemoveTrailingWhiteSpace(otherSubscriberRejectionText);
        }

        public bool ShowRenderingRejectionText => !string.IsNullOrEmpty(RenderingRejectionText);

        public string RenderingRejectionText => BuildRenderingRejectionText();

        /// <summary>
        /// Each message appears when its check fails, so a rendering provider exempted by a
        /// matching billing or pay-to id produces only the TIN and specialty messages, which have
        /// no exemption. The specialty message is marked as a Warning.
        /// </summary>
        private string BuildRenderingRejectionText()
        {
            string renderingRejectionText = string.Empty;

            if (!IsRenderingProviderNpiValid)
            {
                renderingRejectionText += Messages.Error("The Rendering Provider must have an NPI #.  Update the Provider Information for the Rendering Provider.");
            }

            if (!IsRenderingProvFirstNameValid)
            {
                renderingRejectionText += Messages.Error("First Name is missing for the Rendering Provider. Update the Default Insurance Claim Provider Information " +
                                                         "from Practice Defaults and/or Provider Information for the Rendering Provider.  If the Rendering Provider is a 'Non-Person' a First Name will not be required.");
            }

            if (!IsRenderingProvLastNameValid)
            {
                renderingRejectionText += Messages.Error("Last Name is missing for the Rendering Provider. Update the Default Insurance Claim Provider Information from " +
                                                         "Practice Defaults and/or Provider Information for the Rendering Provider.");
            }

            if (!IsRenderingProviderTINValid)
            {
                renderingRejectionText += Messages.Error("The Rendering Provider must have a TIN #. Update the Provider Information for the Rendering Provider.");
            }

            if (!IsRenderingProviderStreetValid)
            {
                renderingRejectionText += Messages.Error("The Rendering Provider's Street Address is missing. Update the Patient Information for the Rendering Provider " +
                                                            "to add a Street Address.");
            }

            if (!IsRenderingProviderCityValid)
            {
                renderingRejectionText += Messages.Error("The Rendering Provider's City is missing from the address. Update the Patient Information for the Rendering Provider " +
                                                            "to add a City for the address.");
            }

            if (!IsRenderingProviderStateValid)
            {
                renderingRejectionText += Messages.Error("The Rendering Provider's State is missing from the address. Update the Patient Information for the Rendering Provider " +
                                                            "to add a State for the address.");
            }

            if (!IsRenderingProviderZipCodeValid)
            {
                renderingRejectionText += Messages.Error("The Rendering Provider's ZIP Code is missing from the address. Update the Patient Information for the Rendering Provider " +
                                                            "to add a ZIP Code for the address.");
            }

            if (!IsRenderingProviderSpecialtyCdValid)
            {
                renderingRejectionText += Messages.Warning("The Rendering Provider's Specialty Code is not valid.  A valid Specialty must be selected for the " +
                                                            "Rendering Provider from Provider Information.  Verify that the Specialty Codes are valid for the Provider Specialties " +
                                                            "from Practice Definitions");
            }
            return RemoveTrailingWhiteSpace(renderingRejectionText);
        }

        public bool ShowBillingRejectionText => !string.IsNullOrEmpty(BillingRejectionText);

        public string BillingRejectionText => BuildBillingRejectionText();

        /// <summary>
        /// Billing checks have no exemptions, so every missing billing field adds its own message,
        /// starting with the names.
        /// </summary>
        private string BuildBillingRejectionText()
        {
            string billingRejectionText = string.Empty;

            if (!IsBillingProviderFirstNameValid)
            {
                billingRejectionText += Messages.Error("First Name is missing for the Billing Provider.  Update the Default Insurance Claim Provider Information from " +
                                                        "Practice Defaults and/or Provider Information for the Billing Provider.  If the Billing Provider is a 'Non-Person' " +
                                                        "a First Name will not be required.");
            }

            if (!IsBillingProviderLastNameValid)
            {
                billingRejectionText += Messages.Error("Last Name or Organization Name is missing for the Billing Provider. Update the Default Insurance Claim " +
                                                        "Provider Information from Practice Defaults and/or Provider Information for the Billing Provider.");
            }

            if (!IsBillingProviderSpecialtyCdValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider's Specialty Code is not valid.  A valid Specialty must be selected for the " +
                                                        "Billing Provider from Provider Information.  Verify that the Specialty Codes are valid for the Provider Specialties " +
                                                        "from Practice Definitions");
            }

            if (!IsBillingProviderNpiValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider must have an NPI #. Update the Provider Information for the Billing Provider.");
            }

            if (!IsBillingProviderTINValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider must have a TIN #. Update the Provider Information for the Billing Provider.");
            }


            if (!IsBillingProviderStreetValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider's Street Address is missing. Update the Provider Information for the Billing Provider " +
                                                        "to add a Street Address.");
            }

            if (!IsBillingProviderCityValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider's City is missing from the address. Update the Provider Information for the Billing Provider " +
                                                        "to add a City for the address.");
            }

            if (!IsBillingProviderStateValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider's State is missing from the address. Update the Provider Information for the Billing Provider " +
                                                        "to add a State for the address.");
            }

            if (!IsBillingProviderZipCodeValid)
            {
                billingRejectionText += Messages.Error("The Billing Provider's ZIP Code is missing from the address. Update the Provider Information for the Billing Provider " +
                                                        "to add a ZIP Code for the address.");
            }
            return RemoveTrailingWhiteSpace(billingRejectionText);
        }

        public bool ShowPay2RejectionText => !string.IsNullOrEmpty(Pay2RejectionText);

        public string Pay2RejectionText => BuildPayToProvRejectionText();

        /// <summary>
        /// Every check here passes when the pay-to provider is missing or matches billing, so the
        /// text is empty for such claims.
        /// </summary>
        private string BuildPayToProvRejectionText()
        {
            string rejectionText = string.Empty;

            if (!IsPayToProvFirstNameValid)
            {
                rejectionText += Messages.Error("First Name is missing for the Pay-To Provider. Update the Default Insurance Claim Provider Information from Practice Defaults " +
                                                "and/or Provider Information for the Pay-To Provider.");
            }

            if (!IsPayToProvLastNameValid)
            {
                rejectionText += Messages.Error("Last Name or Organization Name is missing for the Pay-To Provider. Update the Default Insurance Claim Provider Information from " +
                                                    "Practice Defaults and/or Provider Information for the Pay-To Provider.");
            }

            if (!IsPayToProviderNpiValid)
            {
                rejectionText += Messages.Error("The Pay-To Provider must have an NPI #. Update the Provider Information for the Pay-To Provider.");
            }

            if (!IsPayToProviderTINValid)
            {
                rejectionText += Messages.Error("The Pay To Provider must have a TIN #. Update the Provider Information for the Pay to Provider.");
            }

            if (!IsPayToProviderStreetValid)
            {
                rejectionText += Messages.Error("The Pay-To Provider's Street Address is missing. Update the Provider Information for the Pay-To Provider to add a Street Address.");
            }

            if (!IsPayToProviderCityValid)
            {
                rejectionText += Messages.Error("The Pay-To Provider's City is missing from the address. Update the Provider Information for the Pay-To Provider to add a City for the address.");
            }

            if (!IsPayToProviderStateValid)
            {
                rejectionText += Messages.Error("The Pay-To Provider's State is missing from the address. Update the Provider Information for the Pay-To Provider to add a State for the address.");
            }

            if (!IsPayToProviderZipCodeValid)
            {
                rejectionText += Messages.Error("The Pay-To Provider's ZIP Code is missing from the address. Update the Provider Information for the Pay-To Provider to add a ZIP Code for the address.");
            }
            return RemoveTrailingWhiteSpace(rejectionText);
        }

        /// <summary>
        /// Every rejecting check comes before any warning check, so a warning is returned only when
        /// no provider check rejects. For example, a missing billing NPI together with a missing
        /// referring provider id gives Rejected. The warnings all return the same value, so their
        /// order only decides which one is found first.
        /// </summary>
        public ValidationState GetProvidersState()
        {
            ValidationState returnValue = ValidationState.Valid;

            if (!IsBillingProviderNpiValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderNpiValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProviderNpiValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsAdministrativeContactNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderFirstNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProvFirstNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProvFirstNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProvLastNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderStreetValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderCityValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderStateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderZipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProvLastNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderLastNameValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderTINValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderCityValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderStateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderStreetValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderZipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsBillingProviderSpecialtyCdValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProviderTINValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProviderCityValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProviderStateValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProviderStreetValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsPayToProviderZipCodeValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderTINValid)
            {
                return ValidationState.Rejected;
            }

            if (!IsRenderingProviderSpecialtyCdValid)
            {
                return ValidationState.Rejected;
            }

            // This read can cut the DTO's billing last name to 60 characters and set
            // billingProviderDataHasChanged. It runs only when every rejecting provider check
            // above has passed.
            if (IsBillingProviderLastNameTruncated)
            {
                return ValidationState.Warning;
            }

            if (!IsReferringProviderIdValid)
            {
                return ValidationState.Warning;
            }

            if (!IsReferringProviderSpecialtyCodeValid)
            {
                return ValidationState.Warning;
            }

            if (!IsReferringProviderFirstNameValid)
            {
                return ValidationState.Warning;
            }

            if (!IsReferringProviderLastNameValid)
            {
                return ValidationState.Warning;
            }

            if (!IsAdminstrativeNumberValid)
            {
                return ValidationState.Warning;
            }

            return returnValue;
        }

        /// <summary>
        /// The getter is null-safe. The setter compares ordinally, unlike the rendering and pay-to
        /// NPI setters, which ignore case. A real change sets both billing flags.
        /// </summary>
        public string BillingProviderNPI
        {
            get => pelneroClaimDto.BillingProvider?.NPI;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.NPI))
                {
                    BillingProviderNpiHasChanged = true;
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.NPI = value;
                }
            }
        }

        /// <summary>
        /// Public change flags a caller can use to decide what to save. The setters in this class
        /// only ever set them to true, so clearing them after a save is left to the caller.
        /// </summary>
        public bool patientDataHasChanged { get; set; }
        public bool subscriberDataHasChanged { get; set; }
        public bool otherSubscriberDataHasChanged { get; set; }
        public bool subscriberIdHasChanged { get; set; }
        public bool otherSubscriberIdHasChanged { get; set; }
        public bool renderingProviderDataHasChanged { get; set; }
        public bool medicalFacilityDataHasChanged { get; set; }
        public bool billingProviderDataHasChanged { get; set; }
        /// <summary>
        /// Set only by the PayToProviderNPI setter, which is why its setter is private.
        /// </summary>
        public bool payToProviderNpiHasChanged { get; private set; }
        public bool payToProviderDataHasChanged { get; set; }
        public bool BillingProviderNpiHasChanged { get; private set; }

        /// <summary>
        /// The billing NPI has no exemption. It must be non-empty and accepted by NPI_Helper, and
        /// GetProvidersState checks it first.
        /// </summary>
        public bool IsBillingProviderNpiValid => !string.IsNullOrEmpty(BillingProviderNPI) &&
                                                 NPI_Helper.IsValidNpi(BillingProviderNPI);

        public string BillingPelneroProvId => pelneroClaimDto.BillingProvider.PelneroProvId;

        /// <summary>
        /// Reads the billing provider's first contact record. A missing name rejects the claim in
        /// GetProvidersState, while a missing number only warns.
        /// </summary>
        public bool IsAdministrativeContactNameValid => !string.IsNullOrEmpty(pelneroClaimDto.BillingProvider?.ContactInformation1?.Name);

        public bool IsAdminstrativeNumberValid => !string.IsNullOrEmpty(pelneroClaimDto.BillingProvider?.ContactInformation1?.CommunicationNumber1);

        /// <summary>
        /// A first name is required only when the billing entity's IsPerson is true. A missing
        /// provider, entity or flag counts as not a person and passes.
        /// </summary>
        public bool IsBillingProviderFirstNameValid => !IsBillingProviderAPerson() || !string.IsNullOrEmpty(BillingProviderFirstName);

        /// <summary>
        /// Same nullable comparison as the rendering and pay-to person checks.
        /// </summary>
        private bool IsBillingProviderAPerson()
        {
            bool isPerson = true;
            return isPerson == (pelneroClaimDto.BillingProvider?.ProviderEntity?.IsPerson);
        }

        public string BillingProviderFirstName
        {
            get => pelneroClaimDto.BillingProvider?.ProviderEntity?.FirstName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderEntity.FirstName))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderEntity.FirstName = value;
                }
            }
        }

        public bool IsBillingProviderLastNameValid => !string.IsNullOrEmpty(BillingProviderLastName);

        /// <summary>
        /// Not a pure getter. The first time it sees a name longer than lastNameMaxLength, it
        /// writes the first 60 characters back through the BillingProviderLastName setter, latches
        /// the field and returns true. For example, a 75-character name is cut to 60 and every
        /// later read returns true at once. A name of exactly 60 characters, or a null name, gives
        /// false because a null Length does not compare as greater.
        /// </summary>
        public bool IsBillingProviderLastNameTruncated 
        {
            get
            {
                if (isBillingProviderLastNameTruncated)
                {
                    return true;
                }

                if (BillingProviderLastName?.Length > lastNameMaxLength)
                {
                    isBillingProviderLastNameTruncated = true;
                    BillingProviderLastName = BillingProviderLastName.Substring(0, lastNameMaxLength);
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// The getter is null-safe; the setter compares ordinally and flags billing data as
        /// changed.
        /// </summary>
        public string BillingProviderLastName
        {
            get => pelneroClaimDto.BillingProvider?.ProviderEntity?.LastOrgName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderEntity.LastOrgName))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderEntity.LastOrgName = value;
                }
            }
        }

        /// <summary>
        /// The TIN has no exemption. The setter below ignores case, unlike the billing name and
        /// address setters.
        /// </summary>
        public bool IsBillingProviderTINValid => !string.IsNullOrEmpty(BillingProviderTIN);

        public string BillingProviderTIN
        {
            get => pelneroClaimDto.BillingProvider?.TIN;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.TIN, StringComparison.CurrentCultureIgnoreCase))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.TIN = value;
                }
            }
        }

        public bool IsBillingProviderStreetValid => !string.IsNullOrEmpty(BillingProviderStreet1);

        /// <summary>
        /// The billing address setters compare ordinally and flag billing data as changed; none of
        /// them raises PropertyChanged.
        /// </summary>
        public string BillingProviderStreet1
        {
            get => pelneroClaimDto.BillingProvider?.ProviderAddress?.Address1;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderAddress.Address1))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderAddress.Address1 = value;
                }
            }
        }

        public string BillingProviderStreet2
        {
            get => pelneroClaimDto.BillingProvider?.ProviderAddress?.Address2;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderAddress.Address2))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderAddress.Address2 = value;
                }
            }
        }

        public bool IsBillingProviderCityValid => !string.IsNullOrEmpty(BillingProviderCity);

        public string BillingProviderCity
        {
            get => pelneroClaimDto.BillingProvider?.ProviderAddress?.CityName;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderAddress.CityName))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderAddress.CityName = value;
                }
            }
        }

        public bool IsBillingProviderStateValid => !string.IsNullOrEmpty(BillingProviderState);

        public string BillingProviderState
        {
            get => pelneroClaimDto.BillingProvider?.ProviderAddress?.StateCd;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderAddress.StateCd))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderAddress.StateCd = value;
                }
            }
        }

        public bool IsBillingProviderZipCodeValid => !string.IsNullOrEmpty(BillingProviderZipCode);

        public string BillingProviderZipCode
        {
            get => pelneroClaimDto.BillingProvider?.ProviderAddress?.PostalCd;
            set
            {
                if (!string.Equals(value, pelneroClaimDto.BillingProvider.ProviderAddress.PostalCd))
                {
                    billingProviderDataHasChanged = true;
                    pelneroClaimDto.BillingProvider.ProviderAddress.PostalCd = value;
                }
            }
        }

        /// <summary>
        /// A missing billing specialty code rejects the claim in GetProvidersState.
        /// </summary>
        public bool IsBillingProviderSpecialtyCdValid => !string.IsNullOrEmpty(pelneroClaimDto.BillingProvider?.SpecialtyCd);

        /// <summary>
        /// All four referring provider checks pass when the claim has no ReferringProvider1. When
        /// one exists, its fields are required, but a failure only adds a warning.
        /// </summary>
        public bool IsReferringProviderFirstNameValid
        {
            get
            {
                if (pelneroClaimDto.ReferringProvider1 == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.ReferringProvider1?.ProviderEntity?.FirstName);
            }
        }

        public bool IsReferringProviderLastNameValid
        {
            get
            {
                if (pelneroClaimDto.ReferringProvider1 == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.ReferringProvider1.ProviderEntity?.LastOrgName);
            }
        }

        public bool IsReferringProviderSpecialtyCodeValid
        {
            get
            {
                if (pelneroClaimDto.ReferringProvider1 == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.ReferringProvider1.SpecialtyCd);
            }
        }

        public bool IsReferringProviderIdValid
        {
            get
            {
                if (pelneroClaimDto.ReferringProvider1 == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.ReferringProvider1.ProviderEntity?.IdCode);
            }
        }

        /// <summary>
        /// Zero or negative totals fail. For example, 0.00 gives the zero-total warning, and any
        /// positive total passes.
        /// </summary>
        public bool IsTotalAmountValid => pelneroClaimDto.TotalCharges > 0.00m;

        /// <summary>
        /// Only secondary claim types need a primary payment. They need recorded other-claim data
        /// whose TotalReceived is above zero, and missing data counts as no payment. Every other
        /// type passes.
        /// </summary>
        public bool IsPrimaryPaymentAmountValid
        {
            get
            {
                if (pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryDentalClaim || pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryMedicalClaim)
                {
                    if (pelneroClaimDto.OtherClaimDataDto == null)
                    {
                        return false;
                    }
                    return pelneroClaimDto.OtherClaimDataDto.TotalReceived > 0.00m;
                }
                return true;
            }
        }

        /// <summary>
        /// The payer checks below follow Payer directly, so they require a payer on the DTO.
        /// </summary>
        public bool IsInsGroupNumberValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.GrpNumber);

        /// <summary>
        /// Passes when there is no other payer. Otherwise a missing group number only warns.
        /// </summary>
        public bool IsOtherInsGroupNumberValid
        {
            get
            {
                if (pelneroClaimDto.OtherSubscriberPayer == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.OtherSubscriberPayer.GrpNumber);
            }
        }

        /// <summary>
        /// Passes when there is no other payer; a missing other payer id only warns.
        /// </summary>
        public bool IsOtherPayerIdValid
        {
            get
            {
                if (pelneroClaimDto.OtherSubscriberPayer == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.OtherSubscriberPayer.PayerId);
            }
        }

        public bool IsPayerIdValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.PayerId);

        public bool IsInsGroupNameValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.GrpPlanName);

        public bool IsOtherInsGroupPlanNameValid
        {
            get
            {
                if (pelneroClaimDto.OtherSubscriberPayer == null)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(pelneroClaimDto.OtherSubscriberPayer.GrpPlanName);
            }
        }

        /// <summary>
        /// The plan address checks follow Payer.PayerAddress without null checks. A missing part
        /// rejects the claim.
        /// </summary>
        public bool IsInsPlanCityValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.PayerAddress.CityName);

        public bool IsInsPlanStateValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.PayerAddress.StateCd);

        public bool IsInsPlanZipCodeValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.PayerAddress.PostalCd);

        public bool IsInsPlanStreetValid => !string.IsNullOrEmpty(pelneroClaimDto.Payer.PayerAddress.Address1);

        public bool IsPlaceOfServiceSetToNone
        {
            get
            {
                return string.IsNullOrEmpty(pelneroClaimDto.Payer.FilingIndCd);
            }
        }

        /// <summary>
        /// Counts required attachment entries against attached files. A null attachment list fails
        /// even when nothing is required. For example, 2 required with 3 attached passes, 2
        /// required with 1 attached fails, and 0 required with an empty list passes.
        /// </summary>
        public bool IsAttachmentRequirementsMet
        {
            get
            {
                var required = pelneroClaimDto.RequiredAttachments.Count;
                var found = pelneroClaimDto.ClaimAttachments?.Count;
                if ( required <= found && found != null )
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Exposes the same DTO instance the class edits, so changes made through the caller and
        /// through this class are visible to both.
        /// </summary>
        public IPelneroClaimDto PelneroClaimDto => pelneroClaimDto;

        /// <summary>
        /// Same-person tests compare patient ids. With no other payer, OtherSubscriberPelneroPatId
        /// is 0, so IsOtherSubscriberSameAsPatient is true only if the patient id is also 0.
        /// </summary>
        public bool IsSubscriberSameAsPatient => PatientId == SubscriberPelneroPatId;

        public bool IsOtherSubscriberSameAsPatient => PatientId == OtherSubscriberPelneroPatId;

        public bool IsOtherSubscriberSameAsSubscriber => OtherSubscriberPelneroPatId == SubscriberPelneroPatId;

        /// <summary>
        /// Same-address tests compare address ids, not address text. Two separate records holding
        /// identical text count as different.
        /// </summary>
        public bool IsSubscriberAddressSameAsPatientAddress => AddressId == SubscriberAddressId;

        public bool IsOtherSubscriberAddressSameAsSubscriberAddress => OtherSubscriberAddressId == SubscriberAddressId;

        public bool IsOtherSubscriberAddressSameAsPatientAddress => OtherSubscriberAddressId == AddressId;

        public int AddressId => pelneroClaimDto.Patient.PatientAddress.AddressId;

        public int SubscriberAddressId => pelneroClaimDto.Payer.SubscriberAddress.AddressId;

        /// <summary>
        /// 0 when there is no other payer, so the other-subscriber address tests then match only an
        /// address id of 0.
        /// </summary>
        public int OtherSubscriberAddressId => pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.AddressId ?? 0;

        /// <summary>
        /// Name parts come through Get_LFM_NameString, so any one part is enough. For example, a
        /// first name alone gives ", Jan", which is non-empty and passes. All parts missing gives
        /// "", which fails unless the subscriber is the patient.
        /// </summary>
        public bool IsSubscriberNameValid => IsSubscriberSameAsPatient || !string.IsNullOrEmpty(SubscriberName);

        public bool IsSubscriberIdValid => !string.IsNullOrEmpty(SubscriberId);

        /// <summary>
        /// The subscriber birth date has no same-as-patient exemption, unlike the patient's.
        /// </summary>
        public bool IsSubscriberBirthDateValid => !string.IsNullOrEmpty(SubscriberBirthdate);

        public bool IsSubscriberBirthDateNotValid => !IsSubscriberBirthDateValid;

        public bool IsSubscriberCityValid => !string.IsNullOrEmpty(SubscriberCity);

        /// <summary>
        /// The getter is null-safe; the setter ignores case, flags subscriber data as changed and
        /// raises PropertyChanged.
        /// </summary>
        public string SubscriberCity
        {
            get => pelneroClaimDto.Payer?.SubscriberAddress?.CityName;
            set
            {
                if (!string.Equals(pelneroClaimDto.Payer?.SubscriberAddress.CityName, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    subscriberDataHasChanged = true;
                    pelneroClaimDto.Payer.SubscriberAddress.CityName = value;
                    NotifyPropertyChanged(nameof(SubscriberCity));
                }
            }
        }

        public bool IsSubscriberAddress1Valid => !string.IsNullOrEmpty(SubscriberStreetAddress1);

        /// <summary>
        /// These subscriber address getters follow Payer without a null check. Each setter compares
        /// without regard to case, flags subscriber data and raises PropertyChanged.
        /// </summary>
        public string SubscriberStreetAddress1
        {
            get => pelneroClaimDto.Payer.SubscriberAddress?.Address1;
            set
            {
                if (!string.Equals(pelneroClaimDto.Payer.SubscriberAddress?.Address1, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    subscriberDataHasChanged = true;
                    pelneroClaimDto.Payer.SubscriberAddress.Address1 = value;
                    NotifyPropertyChanged(nameof(SubscriberStreetAddress1));
                }
            }
        }

        public string SubscriberStreetAddress2
        {
            get => pelneroClaimDto.Payer.SubscriberAddress?.Address2;
            set
            {
                if (!string.Equals(pelneroClaimDto.Payer.SubscriberAddress?.Address2, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    subscriberDataHasChanged = true;
                    pelneroClaimDto.Payer.SubscriberAddress.Address2 = value;
                    NotifyPropertyChanged(nameof(SubscriberStreetAddress2));
                }
            }
        }

        public bool IsSubscriberStateValid => !string.IsNullOrEmpty(SubscriberState);

        public string SubscriberState
        {
            get => pelneroClaimDto.Payer.SubscriberAddress?.StateCd;
            set
            {
                if (!string.Equals(pelneroClaimDto.Payer.SubscriberAddress?.StateCd, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    subscriberDataHasChanged = true;
                    pelneroClaimDto.Payer.SubscriberAddress.StateCd = value;
                    NotifyPropertyChanged(nameof(SubscriberState));
                }
            }
        }

        public bool IsSubscriberZipCodeValid => !string.IsNullOrEmpty(SubscriberZipCode);

        public string SubscriberZipCode
        {
            get => pelneroClaimDto.Payer.SubscriberAddress?.PostalCd;
            set
            {
                if (!string.Equals(pelneroClaimDto.Payer.SubscriberAddress?.PostalCd, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    subscriberDataHasChanged = true;
                    pelneroClaimDto.Payer.SubscriberAddress.PostalCd = value;
                    NotifyPropertyChanged(nameof(SubscriberZipCode));
                }
            }
        }

        /// <summary>
        /// Required whenever IsOtherSubscriberValid or GetSubscriberSecondaryInsuranceState runs,
        /// both of which first require an other payer.
        /// </summary>
        public bool IsOtherSubscriberIdValid => !string.IsNullOrEmpty(OtherSubscriberId);

        /// <summary>
        /// The comparison ignores case; a real change sets otherSubscriberIdHasChanged and raises
        /// no event.
        /// </summary>
        public string OtherSubscriberId
        {
            get => pelneroClaimDto.OtherClaimSubscriberId;
            set
            {
                if (!string.Equals(pelneroClaimDto.OtherClaimSubscriberId, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSubscriberIdHasChanged = true;
                    pelneroClaimDto.OtherClaimSubscriberId = value;
                }
            }
        }

        /// <summary>
        /// Exempt when the other subscriber is the patient or the primary subscriber by patient id.
        /// Otherwise any non-empty formatted name passes.
        /// </summary>
        public bool IsOtherSubscriberNameValid => IsOtherSubscriberSameAsPatient || IsOtherSubscriberSameAsSubscriber || !string.IsNullOrEmpty(OtherSubscriberName);

        public string OtherSubscriberName => Get_LFM_NameString(pelneroClaimDto.OtherSubscriberPayer?.SubscriberEntityInfo?.LastOrgName,
                                                                pelneroClaimDto.OtherSubscriberPayer?.SubscriberEntityInfo?.FirstName,
                                                                pelneroClaimDto.OtherSubscriberPayer?.SubscriberEntityInfo?.MiddleName);

        /// <summary>
        /// The same two same-person exemptions as the name; otherwise the converted birth date must
        /// be non-empty.
        /// </summary>
        public bool IsOtherSubscriberBirthDateValid => IsOtherSubscriberSameAsPatient || IsOtherSubscriberSameAsSubscriber || !string.IsNullOrEmpty(OtherSubscriberBirthdate);

        public bool IsOtherSubscriberBirthDateNotValid => !IsOtherSubscriberBirthDateValid;

        /// <summary>
        /// The setter does nothing when there is no other payer. Otherwise it converts, compares
        /// ordinally and flags other-subscriber data as changed.
        /// </summary>
        public string OtherSubscriberBirthdate
        {
            get => dateHelper.ConvertDate(pelneroClaimDto.OtherSubscriberPayer?.SubscriberEntityInfo?.DateOfBirth);
            set
            {
                if (pelneroClaimDto.OtherSubscriberPayer != null)
                {
                    var newDate = dateHelper.ConvertDateBack(value);
                    if (!string.Equals(newDate, pelneroClaimDto.OtherSubscriberPayer.SubscriberEntityInfo.DateOfBirth))
                    {
                        otherSubscriberDataHasChanged = true;
                        pelneroClaimDto.OtherSubscriberPayer.SubscriberEntityInfo.DateOfBirth = newDate;
                    }
                }
            }
        }

        /// <summary>
        /// Exempt when the other subscriber's address id matches the patient's or the subscriber's.
        /// The city, state and ZIP checks below use the same exemption.
        /// </summary>
        public bool IsOtherSubscriberAddress1Valid => IsOtherSubscriberAddressSameAsPatientAddress || IsOtherSubscriberAddressSameAsSubscriberAddress || !string.IsNullOrEmpty(OtherSubscriberStreetAddress1);

        /// <summary>
        /// 0 stands in for a missing other payer. Every comparison against PatientId or
        /// SubscriberPelneroPatId relies on that.
        /// </summary>
        public int OtherSubscriberPelneroPatId
        {
            get
            {
                if (pelneroClaimDto.OtherSubscriberPayer == null)
                {
                    return 0;
                }
                return pelneroClaimDto.OtherSubscriberPayer.SubscriberEntityInfo.PatientId;
            }
        }

        public string OtherSubscriberStreetAddress1
        {
            get => pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.Address1;
            set
            {
                if (!string.Equals(pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.Address1, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSubscriberDataHasChanged = true;
                    pelneroClaimDto.OtherSubscriberPayer.SubscriberAddress.Address1 = value;
                }
            }
        }

        public string OtherSubscriberStreetAddress2
        {
            get => pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.Address2;
            set
            {
                if (!string.Equals(pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.Address2, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSubscriberDataHasChanged = true;
                    pelneroClaimDto.OtherSubscriberPayer.SubscriberAddress.Address2 = value;
                }
            }
        }

        public bool IsOtherSubscriberCityValid => IsOtherSubscriberAddressSameAsPatientAddress ||
                            IsOtherSubscriberAddressSameAsSubscriberAddress || !string.IsNullOrEmpty(OtherSubscriberCity);

        public string OtherSubscriberCity
        {
            get => pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.CityName;
            set
            {
                if (!string.Equals(pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.CityName, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSubscriberDataHasChanged = true;
                    pelneroClaimDto.OtherSubscriberPayer.SubscriberAddress.CityName = value;
                }
            }
        }

        public bool IsOtherSubscriberStateValid => IsOtherSubscriberAddressSameAsPatientAddress ||
                                IsOtherSubscriberAddressSameAsSubscriberAddress || !string.IsNullOrEmpty(OtherSubscriberState);

        public string OtherSubscriberState
        {
            get => pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.StateCd;
            set
            {
                if (!string.Equals(pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.StateCd, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSubscriberDataHasChanged = true;
                    pelneroClaimDto.OtherSubscriberPayer.SubscriberAddress.StateCd = value;
                }
            }
        }

        public bool IsOtherSubscriberZipCodeValid => IsOtherSubscriberAddressSameAsPatientAddress || IsOtherSubscriberAddressSameAsSubscriberAddress || !string.IsNullOrEmpty(OtherSubscriberZipCode);

        public string OtherSubscriberZipCode
        {
            get => pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.PostalCd;
            set
            {
                if (!string.Equals(pelneroClaimDto.OtherSubscriberPayer?.SubscriberAddress.PostalCd, value, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSubscriberDataHasChanged = true;
                    pelneroClaimDto.OtherSubscriberPayer.SubscriberAddress.PostalCd = value;
                }
            }
        }
        /// <summary>
        /// A missing code counts as valid. Otherwise the code must exactly equal one of the four
        /// listed strings, so a value with a stray space or extra characters fails.
        /// </summary>
        public bool ClaimHasValidPlaceOfServiceCode
        {
            get
            {
                if (pelneroClaimDto.FacilityCodeValue != null)
                {
                    if (pelneroClaimDto.FacilityCodeValue.Equals("11") || pelneroClaimDto.FacilityCodeValue.Equals("22") ||
                        pelneroClaimDto.FacilityCodeValue.Equals("12") || pelneroClaimDto.FacilityCodeValue.Equals("99"))
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Every validator result except ChargeAmount and the enum's zero value counts as a
        /// rejection. For example, a ProcedureCode result returns true, while ChargeAmount returns
        /// false and is reported through ClaimHasWarningProcedureCodes instead.
        /// </summary>
        public bool ClaimHasRejectedProcedureCodes
        {
            get
            {
                var hasRejectedProceduresBillingList = true;
                var result = procedureValidator.ValidateProcedures(PelneroClaimDto);
                if (result == ProcedureErrorEnums.ChargeAmount || result == 0)
                {
                    hasRejectedProceduresBillingList = false;
                }
                return hasRejectedProceduresBillingList;
            }
        }

        /// <summary>
        /// True only for ChargeAmount, so this and ClaimHasRejectedProcedureCodes are never both
        /// true for the same validator result.
        /// </summary>
        public bool ClaimHasWarningProcedureCodes
        {
            get
            {
                var hasWarningProceduresBillingList = false;
                var result = procedureValidator.ValidateProcedures(PelneroClaimDto);
                if (result == ProcedureErrorEnums.ChargeAmount)
                {
                    hasWarningProceduresBillingList = true;
                }
                return hasWarningProceduresBillingList;
            }
        }

        /// <summary>
        /// Only medical claims ask the validator about per-procedure place of service. Dental
        /// claims pass without a call, and a medical claim fails only when the result is exactly
        /// PlaceOfService.
        /// </summary>
        public bool ProcedureCodesHaveValidPlaceOfService
        {
            get
            {
                if (pelneroClaimDto.ClaimInsType == EClaimInsType.SecondaryMedicalClaim ||
                    pelneroClaimDto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim)
                {
                    var result = procedureValidator.ValidateProceduresPlaceOfService(PelneroClaimDto);
                    return result != ProcedureErrorEnums.PlaceOfService;
                }
                return true;
            }
        }

        /// <summary>
        /// Each call runs the validator again on the current DTO.
        /// </summary>
        public ProcedureErrorEnums ProcedureCodeErrorType()
        {
            return procedureValidator.ValidateProcedures(PelneroClaimDto);
        }

        /// <summary>
        /// Formats a name as "Last, First Middle", skipping empty parts. For example, ("Lee",
        /// "Jan", "Q") gives "Lee, Jan Q"; ("Lee", null, "Q") gives "Lee Q"; (null, "Jan", null)
        /// gives ", Jan"; and all nulls give "".
        /// </summary>
        private string Get_LFM_NameString(string last, string first, string middle)
        {
            var returnname = last ?? "";     //Handles the last name cannot be null.

            if (!string.IsNullOrEmpty(first))
                returnname += ", " + first;

            if (!string.IsNullOrEmpty(middle))
                returnname += " " + middle;

            return returnname;
        }

        /// <summary>
        /// IDataErrorInfo's object-level error. A null return reports no error for the object as a
        /// whole.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Per-field IDataErrorInfo errors: a null return means no error and a string is the
        /// message to show. The cases match on string literals rather than nameof, so renaming a
        /// property silently drops its field validation.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string result = validResult;
                switch (propertyName)
                {
                    case "RenderingProviderNPI":
                        result = (PayToProviderNPI == null || NPI_Helper.IsValidNpi(RenderingProviderNPI)) ? null : "Enter a valid NPI number";
                        break;

                    // No pay-to provider or no NPI means no error. A present NPI must be accepted
                    // by NPI_Helper.
                    case "PayToProviderNPI":
                        result = (PayToProviderNPI == null || NPI_Helper.IsValidNpi(PayToProviderNPI)) ? null : "Enter a valid NPI number";
                        break;

                    case "PayToProviderFirstName":
                        result = !string.IsNullOrEmpty(PayToProviderFirstName) ? null : "Enter a valid first name";
                        break;

                    case "PayToProviderLastName":
                        result = !string.IsNullOrEmpty(PayToProviderLastName) ? null : "Enter a valid last name";
                        break;

                    case "BillingProviderFirstName":
                        result = !string.IsNullOrEmpty(BillingProviderFirstName) ? null : "Enter a valid first name";
                        break;

                    case "BillingProviderLastName":
                        result = !string.IsNullOrEmpty(BillingProviderLastName) ? null : "Enter a valid last name";
                        break;

                    case "BillingProviderStreet1":
                        result = !string.IsNullOrEmpty(BillingProviderStreet1) ? null : "Enter a valid address";
                        break;

                    case "BillingProviderCity":
                        result = !string.IsNullOrEmpty(BillingProviderCity) ? null : "Enter a valid City";
                        break;

                    case "BillingProviderState":
                        result = !string.IsNullOrEmpty(BillingProviderState) ? null : "Enter a valid state";
                        break;

                    // Both the empty check and the IsValidZip extension must pass, so the ZIP rule
                    // here is stricter than IsBillingProviderZipCodeValid, which only needs a
                    // non-empty value.
                    case "BillingProviderZipCode":
                        result = (!string.IsNullOrEmpty(BillingProviderZipCode) && BillingProviderZipCode.IsValidZip()) ? null : "Enter a valid zipcode";
                        break;

                    case "BillingProviderNPI":
                        result = (PayToProviderNPI == null || NPI_Helper.IsValidNpi(BillingProviderNPI)) ? null : "Enter a valid NPI number";
                        break;

                    case "BillingProviderTIN":
                        result = (PayToProviderTIN == null || !string.IsNullOrWhiteSpace(BillingProviderTIN)) ? null : "Enter a valid TIN number";
                        break;

                    // Null means no error. An empty or spaces-only TIN gives the message, because
                    // IsNullOrWhiteSpace catches both.
                    case "PayToProviderTIN":
                        result = (PayToProviderTIN == null || !string.IsNullOrWhiteSpace(PayToProviderTIN)) ? null : "Enter a valid TIN number";
                        break;

                    case "PayToProviderStreet1":
                        result = !string.IsNullOrEmpty(PayToProviderStreet1) ? null : "Enter a valid address";
                        break;

                    case "PayToProviderCity":
                        result = !string.IsNullOrEmpty(PayToProviderCity) ? null : "Enter a valid City";
                        break;

                    case "PayToProviderState":
                        result = !string.IsNullOrEmpty(PayToProviderState) ? null : "Enter a valid state";
                        break;

                    case "PayToProviderZipCode":
                        result = (!string.IsNullOrEmpty(PayToProviderZipCode) && PayToProviderZipCode.IsValidZip()) ? null : "Enter a valid zipcode";
                        break;

                    case "RenderingProviderTIN":
                        result = (PayToProviderTIN == null || !string.IsNullOrWhiteSpace(RenderingProviderTIN)) ? null : "Enter a valid TIN number";
                        break;

                    case "RenderingProvFirstName":
                        result = !string.IsNullOrEmpty(RenderingProvFirstName) ? null : "Enter a valid first name";
                        break;

                    case "RenderingProvLastOrgName":
                        result = !string.IsNullOrEmpty(RenderingProvLastOrgName) ? null : "Enter a valid last nam or organization name";
                        break;

                    case "RenderingProviderStreet1":
                        result = !string.IsNullOrEmpty(RenderingProviderStreet1) ? null : "Enter a valid address";
                        break;

                    case "RenderingProviderCity":
                        result = !string.IsNullOrEmpty(RenderingProviderCity) ? null : "Enter a valid City";
                        break;

                    case "RenderingProviderState":
                        result = !string.IsNullOrEmpty(RenderingProviderState) ? null : "Enter a valid state";
                        break;

                    case "RenderingProviderZipCode":
                        result = (!string.IsNullOrEmpty(RenderingProviderZipCode) && RenderingProviderZipCode.IsValidZip()) ? null : "Enter a valid zipcode";
                        break;

                    // The birth-date cases test the converted display value, so a stored date that
                    // converts to an empty string also shows the message.
                    case "PatientBirthDate":
                        result = !string.IsNullOrEmpty(PatientBirthDate) ? null : "Enter a valid Birth Date";
                        break;

                    case "SubscriberBirthdate":
                        result = !string.IsNullOrEmpty(SubscriberBirthdate) ? null : "Enter a valid Birth Date";
                        break;

                    case "OtherSubscriberBirthdate":
                        result = !string.IsNullOrEmpty(OtherSubscriberBirthdate) ? null : "Enter a valid Birth Date";
                        break;

                    case "PatientStreetAddress1":
                        result = !string.IsNullOrEmpty(PatientStreetAddress1) ? null : "Enter a valid street address";
                        break;

                    case "PatientCity":
                        result = !string.IsNullOrEmpty(PatientCity) ? null : "Enter a valid city";
                        break;

                    case "PatientState":
                        result = !string.IsNullOrEmpty(PatientState) ? null : "Enter a valid state";
                        break;

                    // Patient and subscriber ZIP codes must also pass IsValidZip here, unlike
                    // their Is...Valid checks, which only need a non-empty value.
                    case "PatientZipCode":
                        result = (!string.IsNullOrEmpty(PatientZipCode) && PatientZipCode.IsValidZip()) ? null : "Enter a valid zip code";
                        break;

                    case "SubscriberStreetAddress1":
                        result = !string.IsNullOrEmpty(SubscriberStreetAddress1) ? null : "Enter a valid street address";
                        break;

                    case "SubscriberCity":
                        result = !string.IsNullOrEmpty(SubscriberCity) ? null : "Enter a valid city";
                        break;

                    case "SubscriberState":
                        result = !string.IsNullOrEmpty(SubscriberState) ? null : "Enter a valid state";
                        break;

                    case "SubscriberZipCode":
                        result = (!string.IsNullOrEmpty(SubscriberZipCode) && SubscriberZipCode.IsValidZip()) ? null : "Enter a valid zip code";
                        break;

                    case "SubscriberId":
                        result = !string.IsNullOrEmpty(SubscriberId) ? null : "Enter a valid Id";
                        break;

                    case "OtherSubscriberStreetAddress1":
                        result = !string.IsNullOrEmpty(OtherSubscriberStreetAddress1) ? null : "Enter a valid street address";
                        break;

                    case "OtherSubscriberCity":
                        result = !string.IsNullOrEmpty(OtherSubscriberCity) ? null : "Enter a valid city";
                        break;

                    case "OtherSubscriberState":
                        result = !string.IsNullOrEmpty(OtherSubscriberState) ? null : "Enter a valid state";
                        break;

                    case "OtherSubscriberZipCode":
                        result = (!string.IsNullOrEmpty(OtherSubscriberZipCode) && OtherSubscriberZipCode.IsValidZip()) ? null : "Enter a valid zip code";
                        break;

                    // The ternary is written the other way round from the other cases, but the
                    // outcome is the same: an empty id gives the message.
                    case "OtherSubscriberId":
                        result = string.IsNullOrEmpty(OtherSubscriberId) ? "Enter a valid Id" : null;
                        break;

                    // Names not listed keep validResult as the result.
                    default:
                        break;
                }
                return result;
            }
        }
    }
}
