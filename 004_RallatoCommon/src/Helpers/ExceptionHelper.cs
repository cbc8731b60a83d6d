/*
 * Turns exceptions and numeric error codes into readable text. GetInnerExceptionMessage walks the
 * InnerException chain recursively. GetFriendlyExceptionMessage maps an int code to fixed English
 * text through one switch over AccessErrors values. The WithCode overloads put the code and a |
 * before that text, so the code survives when only the message is passed on, and the string
 * overload parses its input and defers to the int overload.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

using Rallato.Common.Helpers;

namespace Rallato.Common.Helpers
{
    public static class ExceptionHelper
    {
        public static string GetInnerExceptionMessage(this Exception exception)
        {
            // Calling this on a null exception throws NullReferenceException here. Each level
            // appends a newline, a label and its inner exception's message, then recurses, so A
            // wrapping B wrapping C gives B's line followed by C's line.
            if (exception.InnerException != null)
            {
                //Message inner exception . Call it recursively because inner exception can have inner exception.
                string msg = Environment.NewLine + "Inner Exception: " + 
                    exception.InnerException.Message + exception.InnerException.GetInnerExceptionMessage();
                // Every level that has an inner exception writes its own partial string, so a
                // chain two inner exceptions deep writes twice: the innermost part first, then the
                // whole text.
                System.Console.WriteLine(msg);
                return msg;
            }
            else
                return string.Empty;
        }

		public static string GetFriendlyExceptionMessage(int errId)
		{
			// Stays empty when no case matches, so an unknown code yields an empty string rather
			// than an exception.
			string sOut = string.Empty;

			// Each case label casts an AccessErrors member to int, which must be a constant; two
			// members sharing a number would fail to compile, so every listed member has a
			// distinct code.
			switch (errId)
			{
                // Texts are returned verbatim, and their capitalisation and trailing periods vary
                // between entries, so any caller that compares against these strings must match
                // them exactly.
                case (int)AccessErrors.PatientNotFound: sOut = "Patient Not Found"; break;
				case (int)AccessErrors.PatientIsArchived: sOut = "Patient Is Archived"; break;
				case (int)AccessErrors.ReferringPatientIsArchived: sOut = "Referring Patient is Archived"; break;

				// Missing and inactive providers get separate codes and texts, so a caller can
				// report which of the two applies.
				case (int)AccessErrors.ProviderNotFound: sOut = "Provider Not Found"; break;
				case (int)AccessErrors.ProviderInactive: sOut = "Provider Inactive"; break;
                case (int)AccessErrors.OnlyPrimaryAllowed: sOut = "Only Primary Provider Allowed"; break;
                case (int)AccessErrors.OperatoryNotFound: sOut = "Operatory not found."; break;
                // Unlike its neighbours, this case returns an upper-case token rather than a
                // sentence, and callers receive exactly that token.
                case (int)AccessErrors.InvalidStaffID: sOut = "EXCEPTION_INVALID_STAFFID"; break;

				case (int)AccessErrors.NoteNotFound: sOut = "Note Not Found"; break;

				case (int)AccessErrors.RXDefinitionNotFound: sOut = "RX Definition Not Found"; break;
				case (int)AccessErrors.PatientRXNotFound: sOut = "Patient RX Not Found"; break;

				case (int)AccessErrors.InvalidReferalSource: sOut = "Referral Source Not Found"; break;
				case (int)AccessErrors.InvalidReferalSpecialityId: sOut = "Referral Speciality ID Not Found"; break;
				case (int)AccessErrors.ReferralRecordNotFound: sOut = "Referral Not Found"; break;
				case (int)AccessErrors.ReferralLastNameRequired: sOut = "Referral Last Name Required"; break;
				case (int)AccessErrors.InvalidNonPersonFlag: sOut = "Invalid Non-Person Flag"; break;

				case (int)AccessErrors.InvalidContactType: sOut = "Invalid Contact Type"; break;
				case (int)AccessErrors.JournalNotFound: sOut = "Journal Not Found"; break;

                case (int)AccessErrors.AppointmentNotFound: sOut = "Appointment cannot be found"; break;
                case (int)AccessErrors.InvalidApptStatus: sOut = "Invalid appointment status code."; break;
                case (int)AccessErrors.ApptNoteNotFound: sOut = "Appointment Note Not Found"; break;
                case (int)AccessErrors.ApptDayNoteNotFound: sOut = "Appointment Day Note Not Found"; break;
				
				case (int)AccessErrors.DatabaseLocked: sOut = "Database Locked"; break;

				case (int)AccessErrors.ClaimNotFound: sOut = "Claim not found"; break;

				case (int)AccessErrors.PaymentPlanExists: sOut = "Payment Plan still exist."; break;
				case (int)AccessErrors.FutureDuePaymentPlanExists: sOut = "Future Due Payment Plan still exist."; break;

				//Patient archive
                case (int)AccessErrors.PatientNotZeroBalance: sOut = "The patient/guarantor must have a zero balance to be archived."; break;
				case (int)AccessErrors.CannotArchiveGuarWithActiveMembers: sOut = "A guarantor cannot be archived without first archiving other family members."; break;
				// Same text as PatientNotFound; only the numeric code, which
				// GetFriendlyExceptionMessageWithCode keeps, tells the two apart.
				case (int)AccessErrors.FamilyMemberNotFound: sOut = "Patient Not Found"; break;
				// Same text as PatientIsArchived above, told apart only by its code.
				case (int)AccessErrors.PatientIsArchivedArchive: sOut = "Patient Is Archived"; break;
				// The text names the step the user must take, deleting future appointments, before
				// archiving can succeed.
				case (int)AccessErrors.PatientHasFutureApptAdjApply: sOut = "Patients with appointments in the future cannot be archived.  Delete the Future Appointments before attempting to archive."; break;
                case (int)AccessErrors.PatInsuredInvalid: sOut = "Patient does not hold insurance for the given insured record."; break;
                case (int)AccessErrors.InvalidBillingType: sOut = "Invalid Billing Type."; break;
                case (int)AccessErrors.InvalidPatAlertType: sOut = "Invalid Patient Alert Type."; break;
                case (int)AccessErrors.InvalidName: sOut = "Invalid Name."; break;
                // The limit of 18 appears only in this text and nothing here enforces it, so a
                // change to the real limit must also be made in this string.
                case (int)AccessErrors.MaxFamilySizeExceeded: sOut = "Max Family Size Exceeded (18)"; break;
                case (int)AccessErrors.InvalidGuarantor: sOut = "Patient is not a Guarantor"; break;
                case (int)AccessErrors.CrossFamilyLink: sOut = "Cannot link outside of family addresses"; break;
                case (int)AccessErrors.GuarantorNotFound: sOut = "Guarantor is not found"; break; 
                case (int)AccessErrors.GuarantorIsArchived: sOut = "Guarantor Is Archived"; break; 
                case (int)AccessErrors.InvalidTitleFlag: sOut = "Invalid Title Flag"; break;
                case (int)AccessErrors.InvalidStatus: sOut = "Invalid Patient Status"; break;
                case (int)AccessErrors.InvalidGender: sOut = "Invalid Patient Gender"; break;
                case (int)AccessErrors.InvalidFamilyPosition: sOut = "Invalid Patient Family Position"; break;
                case (int)AccessErrors.ProviderNotSpecified: sOut = "Provider not Specified"; break;
                case (int)AccessErrors.InvalidMissedApptCount: sOut = "Invalid Missed Appointment Count"; break;
                case (int)AccessErrors.InvalidPrivacyFlag: sOut = "Invalid Privacy Flag"; break;
                case (int)AccessErrors.InvalidMedicalAlertDef: sOut = "Invalid Medical Alert Definition"; break;
                case (int)AccessErrors.PaymentWriteFailed: sOut = "Payment Write Failed"; break;
                case (int)AccessErrors.NonZeroPaymentWrite: sOut = "NonZero Payment Write"; break;
                case (int)AccessErrors.PatAlertsRequired: sOut = "Patient must have at least 1 medical alert"; break;
                case (int)AccessErrors.PatientCannotChangeFamilyInFunc: sOut = "Patient family cannot be changed in this function"; break;

				//Employer
                case (int)AccessErrors.EmployerNotFound: sOut = "Unable to locate employer."; break;

				//Insurance
                case (int)AccessErrors.InsuranceNotFound: sOut = "Unable to locate insurance."; break;

				//Insurance Claim
                case (int)AccessErrors.OutStandingClaims: sOut = "Outstanding insurance claims."; break;
				case (int)AccessErrors.InsuredRecordNotFound: sOut = "Insured Record cannot be found."; break;
				case (int)AccessErrors.InvalidClaimStatus: sOut = "Invalid claim status."; break;
				case (int)AccessErrors.CannotApplySentOnClaimStatus: sOut = "Cannot apply sent status unless the claim is SENT."; break;
				case (int)AccessErrors.InvalidInsuranceTableName: sOut = "Invalid Insurance Table Name definition id."; break;
				case (int)AccessErrors.InvalidProcedureRange: sOut = "Invalid procedure range."; break;
				case (int)AccessErrors.OverlappingProcedureRange: sOut = "Procedure range cannot overlap existing entries"; break;
				case (int)AccessErrors.InvalidDedType: sOut = "Invalid Deductible Type ID."; break;
				// The 0 to 100,000 range exists here only as wording; this method checks no value.
				case (int)AccessErrors.InvalidCoPay: sOut = "Co-pay value must be greater or equal to 0 but less than 100,000."; break;
				case (int)AccessErrors.TableEntryNotFound: sOut = "Coverage Table Entry could not be found."; break;
				case (int)AccessErrors.InvalidDedCoverage: sOut = "Invalid Ded Coverage Identifier."; break;
				case (int)AccessErrors.InvalidDeadlineInterval: sOut = "Invalid Claim Deadline Interval Identifier."; break;
				case (int)AccessErrors.InvalidCopayOption: sOut = "Invalid Co-pay option."; break;
				case (int)AccessErrors.MedInsNotSupported: sOut = "Medical Insurance not supported."; break;
				case (int)AccessErrors.PatNotAssignedToThisIns: sOut = "Patient does not assigned to this insurance."; break;
                // One code covers both an invalid and a duplicate chart number, so the text names
                // both.
                case (int)AccessErrors.InvalidChartNum: sOut = "ChartNum is invalid/duplicate."; break;

				//Appointments
                case (int)AccessErrors.InvalidApptLength: sOut = "Appointment Length exceeds minute maximum."; break;
				case (int)AccessErrors.ResourceDoesNotMatchClass: sOut = "Resource does not match class."; break;
				case (int)AccessErrors.ResourceDoesNotMatchState: sOut = "Resource does not match active/inactive state."; break;
				case (int)AccessErrors.OperatoryUsed: sOut = "Operatory is already in use at requested time."; break;
				// The text says no further booking is allowed at that time; this method only
				// supplies the wording and makes no booking check.
				case (int)AccessErrors.ProviderOverBooked: sOut = "Provider is over booked at requested time.  Another scheduling is not permitted."; break;
				case (int)AccessErrors.InvalidApptID: sOut = "Appointment ID must be a valid scheduled appointment."; break;
                case (int)AccessErrors.InvalidApptFlag: sOut = "Invalid Appointment Flag"; break;
                case (int)AccessErrors.ApptInitialReasonInvalid: sOut = "Invalid Initial Reason"; break;
                case (int)AccessErrors.ApptTypeInvalid: sOut = "Invalid Appointment Type"; break;
                case (int)AccessErrors.ApptFollowupInvalid: sOut = "Invalid Appointment FollowUp"; break;
                case (int)AccessErrors.ApptProcNotAssociated: sOut = "Procedure not assocated with Appointment Patient."; break;
                // Problem1 and Problem2 are opposite cases: too many patient identifiers here and
                // too few at ApptPatientIdentifierProblem2.
                case (int)AccessErrors.ApptPatientIdentifierProblem1: sOut = "Too many patient identifiers provided."; break;
                case (int)AccessErrors.ApptPatientCannotChange: sOut = "Appointment Patient cannot be changed!"; break;
                case (int)AccessErrors.ApptPatientIdentifierProblem2: sOut = "Insufficient Patient identifiers provided."; break;
                case (int)AccessErrors.AllPolyInfoNotGiven: sOut = "Insufficient reason info provided."; break;
                case (int)AccessErrors.ReasonTypeCodeInvalid: sOut = "Invalid Appointment Reason Type Code"; break;
                case (int)AccessErrors.ReasonCodeInvalid: sOut = "Invalid Appointment Reason Code"; break;
                case (int)AccessErrors.ApptPatientNameMissing: sOut = "Appointment Patient Name Missing"; break;
                case (int)AccessErrors.ApptPhoneNumberInvalid: sOut = "Appointment Phone Number Invalid"; break;
                case (int)AccessErrors.ApptTimeHourInvalid: sOut = "Appointment Time Hour Invalid"; break;
                case (int)AccessErrors.ApptTimeMinInvalid: sOut = "Appointment Time Minute Invalid"; break;
                case (int)AccessErrors.AutoUpdateCCInvalid: sOut = "Auto UpdateCC Invalid"; break;
                case (int)AccessErrors.ApptPatternInvalidMatch: sOut = "Invalid Appointment Pattern"; break;
                case (int)AccessErrors.RefTypeInvalid: sOut = "Invalid Referral Type"; break;
                case (int)AccessErrors.AmountFormatInvalid: sOut = "Invalid Amount Format"; break;
                case (int)AccessErrors.AmountInvalid: sOut = "Invalid Amount"; break;
                case (int)AccessErrors.BrokenClassInvalid: sOut = "Invalid Appointment Broken Class"; break;
                case (int)AccessErrors.PinboardFlagInvalid: sOut = "Invalid Pinboard Flag"; break;
                case (int)AccessErrors.ApptProcAttachedMultiple: sOut = "Existing Procedures cannot be attached more than once to an appointment"; break;
                case (int)AccessErrors.NewApptInsertError: sOut = "Error inserting new appointment record"; break;
                case (int)AccessErrors.SetAmountInvalid: sOut = "Invalid Appointment Set Amount"; break;
                case (int)AccessErrors.ApptXMLParseFailed: sOut = "Error occurred attempting to parse Appointment XML"; break;
                // The text quotes the condition in code form, and callers show it as written.
                case (int)AccessErrors.OperatoryCantBeClearedWhenApptDateIsSet: sOut = "Operatory cannot be cleared when apptdate != null"; break;
                // The text names a routine by its exact identifier, so if that routine is renamed
                // this string must change with it.
                case (int)AccessErrors.UseBreakApptFunction: sOut = "Appointments must be broken using the sp_breakappointment function"; break;
                case (int)AccessErrors.CannotBreakCompletedAppt: sOut = "Completed Appointments cannot be broken"; break;
                // Same text as InvalidMissedApptCount in the patient group, told apart only by its
                // code.
                case (int)AccessErrors.ApptInvalidMissedApptCount: sOut = "Invalid Missed Appointment Count"; break;
				//LabCase
				case (int)AccessErrors.LabCaseNotFound: sOut = "LabCase not found"; break;
				case (int)AccessErrors.InvalidLinkType: sOut = "LabCase link type not valid for this operation"; break;
                // The text states the rule itself: the patient on an attached lab case must be the
                // appointment's patient.
                case (int)AccessErrors.PatLinkMismatch: sOut = "Attaching Lab Patient must match the Appointment Patient."; break;

				//Misc
				case (int)AccessErrors.InvalidPayType: sOut = "Invalid Payment Type definition specified."; break;
				case (int)AccessErrors.InvalidChartStatus: sOut = "Invalid ChartStatus definition specified."; break;
				case (int)AccessErrors.ProcAltCodeInvalid: sOut = "Invalid Procedure Alternate Code specified."; break;
				case (int)AccessErrors.InvalidAdjType: sOut = "Invalid Adjustment Type specified."; break;
				case (int)AccessErrors.InvalidProcCodeId: sOut = "Invalid Procedure Code ID specified."; break;
				case (int)AccessErrors.InvalidFcCdAdjTax: sOut = "Invalid Tax Adj/Discount Code specified."; break;
				case (int)AccessErrors.InvalidDiagCdCategory: sOut = "Invalid Diagnostic Code Category specified."; break;
                case (int)AccessErrors.InvalidProcCodeType: sOut = "Invalid Procedure Code Type"; break;

				//Provider
				case (int)AccessErrors.InvalidProviderSpecialityId: sOut = "Invalid Provider Specialty ID"; break;
				case (int)AccessErrors.ProviderTotalsNotRead: sOut = "Provider Totals could not be read"; break;
                case (int)AccessErrors.ProviderMustBePrimarySec: sOut = "Only Primary/Secondary Providers allowed"; break;

				//Validation
                case (int)AccessErrors.CityIsInvalid: sOut = "City Must be Specified/Valid"; break;
                case (int)AccessErrors.StateIsInvalid: sOut = "State Must be Specified/Valid"; break;
                case (int)AccessErrors.ZipCodeIsInvalid: sOut = "Zip Code Must be Specified/Valid"; break;
                case (int)AccessErrors.PhoneExtClassInvalid: sOut = "Phone Extension Invalid"; break;
                case (int)AccessErrors.StringFormatInvalid: sOut = "Unable to parse DateTime string"; break;
                case (int)AccessErrors.InvalidDefinition: sOut = "Invalid Definition"; break;
                case (int)AccessErrors.InvalidFeeScheduleNameId: sOut = "Invalid Fee Schedule Name ID"; break;
                case (int)AccessErrors.InvalidAddressId: sOut = "Invalid AddressID"; break;
                case (int)AccessErrors.InvalidString: sOut = "Malicious String"; break;
                case (int)AccessErrors.InvalidStateName: sOut = "Invalid State"; break;
                case (int)AccessErrors.EmailLengthWrong: sOut = "Invalid Email Address Length."; break;
                case (int)AccessErrors.BadChars: sOut = "Invalid EmailAddress Pattern."; break;
                case (int)AccessErrors.ZipCodePatternWrong: sOut = "Invalid Zip Code."; break;
                case (int)AccessErrors.FailedCreateAddress: sOut = "Could not create Address rec."; break;
                case (int)AccessErrors.FailedCreateNote: sOut = "Could not create Note rec."; break;
                case (int)AccessErrors.InvalidContCareType: sOut = "Invalid Continuing Care Type ID."; break;
                case (int)AccessErrors.RecordNotAdded: sOut = "Unable to insert rec"; break;
                case (int)AccessErrors.InvalidDateTime: sOut = "Invalid Date"; break;
                case (int)AccessErrors.EmptyString: sOut = "Empty String Provided"; break;
                // The 0-100 range is wording only; this method checks nothing.
                case (int)AccessErrors.NotValidPercentValue: sOut = "Not a valid percent value. Value must be between 0-100."; break;
                case (int)AccessErrors.InvalidFutureDate: sOut = "Invalid Future Date"; break;
                case (int)AccessErrors.InvalidSSN: sOut = "Invalid SSN"; break;
                case (int)AccessErrors.FutureDateError: sOut = "Future Date Error"; break;
                case (int)AccessErrors.SSNInUse: sOut = "Duplicate SSN"; break;

                case (int)AccessErrors.NoAccessRights: sOut = "User does not have rights for this function"; break;
                case (int)AccessErrors.UserCancelled: sOut = "User Cancelled"; break;

                //Operatory
                case (int)AccessErrors.InvalidOperatoryName: sOut = "Operatory name can only contain A-Z or 0-9 or dash or underscore"; break;
                case (int)AccessErrors.OperatoryNameNotUnique: sOut = "Operatory name already in use! Operatory names must be unique.  Please change the operatory name"; break;
                // The limit of 250 lives only in this text; as with the family size, changing the
                // real maximum means editing this string too.
                case (int)AccessErrors.MaxOperoriesReached: sOut = "The maxiumum number of 250 Operatories has been reached"; break;

                //Unexpected
                case (int)AccessErrors.UnexpectedException: sOut = "Unexpected exception"; break;

                //Health History
                case (int)AccessErrors.HealthHistoryItemIdInvalid: sOut = "Invalid Health History Item ID"; break;
                case (int)AccessErrors.HealthHistoryActiveInvalid: sOut = "Invalid IsActive value"; break;
                case (int)AccessErrors.HealthHistoryCriticalInvalid: sOut = "Invalid Critical value"; break;
                case (int)AccessErrors.HealthHistoryPopupInvalid: sOut = "Invalid Popup value"; break;
                case (int)AccessErrors.HealthHistoryReportDateInvalid: sOut = "Missing Report date"; break;
                case (int)AccessErrors.HealthHistoryStartDateInvalid: sOut = "Missing Start date"; break;
                case (int)AccessErrors.HealthHistoryEditProtected: sOut = "Attempt to edit protected field"; break;

				// Unlisted codes, including any AccessErrors member without a case here, return
				// the empty string set at the top.
				default:
					break;
			}

			return sOut;
		}

		public static string GetFriendlyExceptionMessageWithCode(string errId)
		{
            int errIdInt = (int)AccessErrors.UnexpectedException;
            // TryParse accepts a leading sign and surrounding whitespace, so " 42 " parses as 42.
            Int32.TryParse(errId, out errIdInt);
			// Delegates to the int overload, which looks up the text and adds the code prefix.
			return GetFriendlyExceptionMessageWithCode(errIdInt);
		}

		/// <summary>
		/// Returns the Error Message that is mapped to the ErrId (Ie: 51001 = PatientNotFound) and places
		/// the Error Id in front of the Message seperated by a |.  This is useful for servers that
		/// buble up exceptions to a very coarse exception message which hides the ErrId.  This 
		/// method retains the ErrId in the message.
		/// </summary>
		/// <param name="errId"></param>
		/// <returns></returns>
		public static string GetFriendlyExceptionMessageWithCode(int errId)
		{
			// An unknown code still produces output: 42 with no matching case gives "42|", the
			// code followed by an empty message.
			string sOut = GetFriendlyExceptionMessage(errId);
			// No message text contains a |, and an int's digits never do, so splitting on the
			// first | recovers the code and the message.
			sOut = errId.ToString() + "|" + sOut;	//Add the errId in front of the Friendly message
			return sOut;
		}
    }
}
