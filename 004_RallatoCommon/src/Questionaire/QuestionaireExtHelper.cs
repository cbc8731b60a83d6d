/*
 * Tests and updates bits of two questionnaire flag enums, and gives display labels for response
 * types. The flag helpers work on enum values, so SetFlag returns the new combination and the
 * caller must store it. Non-input layout items get labels prefixed "None-", while demographic,
 * history, employment, insurance and medication blocks are prefixed "PI-". A response type with no
 * label logs a console message and returns an empty string.
 */
using System;

namespace Rallato.Common.Questionaire
{
	public static class QuestionaireExtHelper
	{
		#region Helper Extension Methods

		/// <summary>
		/// True when any bit of the mask is set, not only when all of them are. A zero mask always
		/// gives false.
		/// </summary>
		public static bool IsFlagSet(this EQFormFlagsType myFlag, EQFormFlagsType flagMask )
		{
			if ((myFlag & flagMask) != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Same any-bit rule as the form-flag overload, applied to response-set flags.
		/// </summary>
		public static bool IsFlagSet(this EQResponseSetFlag myFlag, EQResponseSetFlag flagMask )
		{
			if ((myFlag & flagMask) != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// The enum parameter is a value copy. When setOn is true the mask is ORed in; otherwise
		/// exactly those bits are cleared, e.g. 0b0110 with mask 0b0010 and false gives 0b0100.
		/// </summary>
		public static EQResponseSetFlag SetFlag(this EQResponseSetFlag myFlag, EQResponseSetFlag flagMask, bool setOn )
		{
			if (setOn)
				myFlag |= flagMask;
			else
				myFlag &= ~flagMask;

			return myFlag;
		}
		/// <summary>
		/// Same set-or-clear rule as the response-set overload, applied to form flags and built up
		/// in a local variable.
		/// </summary>
		public static EQFormFlagsType SetFlag(this EQFormFlagsType myFlag, EQFormFlagsType flagMask, bool setOn )
		{
			EQFormFlagsType myReturn = myFlag;

			if (setOn)
				myReturn |= flagMask;
			else
				myReturn &= ~flagMask;

			return myReturn;
		}

		public static string StringValue(this EQResponseType eMyType)
		{
			switch (eMyType)
			{
				case EQResponseType.BlankLine:					return("None-Blank Line");
				case EQResponseType.Separator:					return("None-Separator");
				case EQResponseType.BodyText:					return("None-Body Text");
				case EQResponseType.HeaderText:					return("None-Header Text");
				case EQResponseType.SubHeaderText:				return("None-Sub Header Text");
				case EQResponseType.CondensedText:				return("None-Condensed Text");
				case EQResponseType.NoteText:					return("Note");
				case EQResponseType.ShortText:					return("Short Text");
				case EQResponseType.DateText:					return("Date");
				case EQResponseType.YesNo:						return("Yes/No");
				case EQResponseType.Number:						return("Number");
				case EQResponseType.Amount:						return("Amount");
				case EQResponseType.OneChoiceList:				return("One Choice List");
				case EQResponseType.CheckboxList:				return("Checkbox List");
				case EQResponseType.Confirmation:				return("Confirmation");
				case EQResponseType.SignatureAndDate:			return("Signature & Date");
				// This label ends in a space, so any exact string comparison against it must
				// include that space.
				case EQResponseType.PageBreak:					return("None-Page Break ");
				case EQResponseType.PatientAll:					return("PI-Patient Demographics, All");
				case EQResponseType.PatientAllOtherGender:		return("PI-Patient Demographics, All, M/F/O");
				case EQResponseType.PatientBrief:				return("PI-Patient Demographics, Brief");
				case EQResponseType.PatientBriefOtherGender:	return("PI-Patient Demographics, Brief, M/F/O");
				case EQResponseType.PatientName:				return("PI-Patient Name Info");
				case EQResponseType.PatientAddress:				return("PI-Patient Address Info");
				case EQResponseType.PatientPhone:				return("PI-Patient Phone Info");
				case EQResponseType.MedicalAlerts:				return("PI-Health History, Checkboxes");
				case EQResponseType.HealthHistoryYesNo:			return("PI-Health History, Yes/No");
				case EQResponseType.Referral:					return("PI-Referral Name");
				case EQResponseType.RespPartyAll:				return("PI-Spouse/Responsible Party, All");
				case EQResponseType.RespPartyAllOtherGender:	return("PI-Spouse/Responsible Party, All, M/F/O");
				case EQResponseType.RespPartyBrief:				return("PI-Spouse/Resp Party, Brief");
				case EQResponseType.RespPartyBriefOtherGender:	return("PI-Spouse/Resp Party, Brief, M/F/O");
				case EQResponseType.RespPartyName:				return("PI-Spouse/Resp Party, Name Info");
				case EQResponseType.Employer:					return("PI-Employment Info");
				case EQResponseType.PriDentInsAll:				return("PI-Primary Dental Insurance");
				case EQResponseType.PriDentInsBrief:			return("PI-Primary Dental Ins, Brief");
				case EQResponseType.SecDentInsAll:				return("PI-Secondary Dental Insurance");
				case EQResponseType.SecDentInsBrief:			return("PI-Secondary Dental Ins, Brief");
				case EQResponseType.PriMedInsAll:				return("PI-Primary Medical Insurance");
				case EQResponseType.PriMedInsBrief:				return("PI-Primary Medical Ins, Brief");
				case EQResponseType.SecMedInsAll:				return("PI-Secondary Medical Insurance");
				case EQResponseType.SecMedInsBrief:				return("PI-Secondary Medical Ins, Brief");
				case EQResponseType.Medications:				return("PI-Medications");
			}
			// Reached for any enum value without a case above.
			System.Console.WriteLine("Invalid EQResponseType string value requested:  Defaulting to empty string.");
			return(string.Empty);
		}

		#endregion

	}
}
