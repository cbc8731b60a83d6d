/*
 * Formats, validates and parses patient values: postal codes, phone numbers, SSNs, dates, patient
 * status and sex codes, plus integer-to-radix text. Postal code and SSN handling branches on a
 * region that is read once into a static field, so every call in a process uses the same region.
 * All the stripping helpers go through StripChars, and ContactInfo.ToString combines StripPhone
 * with FormatPhone to render phone-type contacts. Each label that the EPatientStatus StringValue
 * returns parses back to the same value through ParsePatientStatus.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Rallato.Common.Patient
{
	/// <summary>
	/// Groups two short-backed enums; EligibilityCurrentStatus uses 0 for None, while
	/// EligibilityStatus uses 0 for Other.
	/// </summary>
	public class EligibilityEnums
	{
		public enum EligibilityCurrentStatus : short
		{
			None		= 0,
			Other		= 1,
			Yes			= 2,
			YesExpired	= 3
		};

		public enum EligibilityStatus : short
		{
			Other	= 0,
			Yes		= 1,
		};

	}

	/// <summary>
	/// One contact entry. Whether it is rendered as a phone number depends only on ContactType, and
	/// Ext is shown only for those phone types.
	/// </summary>
	public class ContactInfo
	{
		public string 		ContactText { get; set; }
		public string 		Ext { get; set; }
		public EContactType ContactType { get; set; }
		public string		BestTime { get; set; }
		public bool			Preferred { get; set; }

		/// <summary>
		/// True for Phone, Mobile, Other, Work and Fax. Any other type is returned by ToString as
		/// its raw ContactText.
		/// </summary>
		public bool			IsPhone
		{
			get
			{
				if (ContactType == EContactType.Phone || ContactType == EContactType.Mobile ||
					ContactType == EContactType.Other || ContactType == EContactType.Work ||
					ContactType == EContactType.Fax)
					return true;

				return false;
			}
		}

		public ContactInfo()
		{

		}

		public ContactInfo(EContactType type, string text, string ext = "")
		{
			ContactType = type;
			ContactText = text;
			Ext = ext;
		}

		/// <summary>
		/// For phone types, spaces, tabs, parentheses and hyphens are stripped before formatting,
		/// e.g. "555 123-4567" with Ext "12" becomes "(555)123-4567 x12". On this path a null
		/// ContactText yields an empty string.
		/// </summary>
		public override string ToString()
		{
			string tmpReturn = ContactText;

			if (IsPhone)
			{
				tmpReturn = PatientEnumExtensionHelper.FormatPhone(ContactText.StripPhone());
				if (string.IsNullOrWhiteSpace(Ext) == false)
					tmpReturn += " x" + Ext;
			}

			return (tmpReturn);
		}

		/// <summary>
		/// Follows the ShouldSerialize{Property} naming pattern that serializers such as
		/// XmlSerializer check, so Ext is omitted when it is null or whitespace.
		/// </summary>
		public bool ShouldSerializeExt()
		{
			return string.IsNullOrWhiteSpace(Ext) == false;
		}
	}

	public static class PatientEnumExtensionHelper
	{
		#region Helper Extension Methods

		/// <summary>
		/// Assigned once during static initialization. Every region-dependent method below reads
		/// this captured value, not the current value of the source.
		/// </summary>
		private static EBusinessRuleRegion _nation = BussinessRegionGetter.BusinessRuleRegion;

		public static string StripSSN(this string SSN)
		{
			return (SSN.StripChars(new[] {'-'}));
		}

		/// <summary>
		/// Trims the input first, and null becomes empty. USA inserts a hyphen after the fifth
		/// character ("123456789" gives "12345-6789"). Canada inserts it after the third ("K1A0B1"
		/// gives "K1A-0B1"). Other regions return the trimmed text unchanged.
		/// </summary>
		public static string	FormatZip( this string zipCode )
		{
			string	tmpZip = (zipCode == null ? string.Empty : zipCode.Trim());

			switch (_nation)
			{
				case EBusinessRuleRegion.USA:
					{
						// Stripping happens only when the text is longer than bare digits. An
						// already hyphenated "12345-6789" (10 chars) drops to 9 and is then
						// re-hyphenated in the same place.
						if (tmpZip.Length > 9)
							tmpZip = tmpZip.StripZip();

						if (tmpZip.Length > 5)
							tmpZip = tmpZip.Substring(0, 5) + '-' + tmpZip.Substring(5);

						break;
					}
				case EBusinessRuleRegion.Canada:
					{
						if (tmpZip.Length > 6)				//Leave one (1) space for a hyphen
							tmpZip = tmpZip.StripZip();

						if (tmpZip.Length > 3)				//First 3 characters come before hyphen, rest after
							tmpZip = string.Format("{0}-{1}", tmpZip.Substring(0, 3), tmpZip.Substring(3));

						break;
					}
			}

			return (tmpZip);
		}

		public static string	StripZip( this string zipCode )
		{
			return (zipCode.StripChars(new[] {'-'}));
		}

		/// <summary>
		/// Hyphens are removed first, so "12345-6789" passes for the USA as 9 digits. Canada needs
		/// letter-digit alternation in the first six characters and ignores anything after them.
		/// Every other region returns true.
		/// </summary>
		public static bool		IsValidZip( this string myZip )
		{
			string tmpMyZip = myZip.StripZip();

			switch (_nation)
			{
				case EBusinessRuleRegion.USA:
				{
					if (tmpMyZip.Length != 5 && tmpMyZip.Length != 9)
						return (false);

					for (int i = 0; i < tmpMyZip.Length; i++)
						if (char.IsDigit(tmpMyZip[i]) == false)
							return (false);

					break;
				}
				case EBusinessRuleRegion.Canada:
				{
					if (tmpMyZip.Length < 6)
						return false;

					if (char.IsLetter(tmpMyZip[0]) == false || char.IsDigit(tmpMyZip[1]) == false ||
						char.IsLetter(tmpMyZip[2]) == false || char.IsDigit(tmpMyZip[3]) == false ||
						char.IsLetter(tmpMyZip[4]) == false || char.IsDigit(tmpMyZip[5]) == false)
						return false;

					break;
				}
			}

			return (true);
		}

		/// <summary>
		/// General parsing in the current culture is tried first. The compact two-digit month,
		/// two-digit day, four-digit year form with no separators is the fallback. When both fail,
		/// the failed TryParseExact leaves DateTime.MinValue.
		/// </summary>
		public static DateTime FormatDate(this string dateToFormat)
		{
			DateTime result = DateTime.MinValue;

			string[] validDateFormats = {"MMddyyyy"};

			if (DateTime.TryParse(dateToFormat, out result) == false)
				DateTime.TryParseExact(dateToFormat, validDateFormats, CultureInfo.CurrentCulture, DateTimeStyles.None, out result);

			return (result);
		}

		/// <summary>
		/// Expects digits that are already stripped. 10 chars gives "(555)123-4567" and 7 gives
		/// "123-4567". Any other length is returned as is, and null becomes empty.
		/// </summary>
		public static string	FormatPhone(this string myPhone)
		{
			string	tmpReturn;
			if (myPhone == null)
				tmpReturn = string.Empty;
			else if (myPhone.Length == 10)
				tmpReturn = string.Format("({0}){1}-{2}", myPhone.Substring(0, 3), myPhone.Substring(3, 3), myPhone.Substring(6));
			else if (myPhone.Length == 7)
				tmpReturn = string.Format("{0}-{1}", myPhone.Substring(0, 3),  myPhone.Substring(3)); 
			else
				tmpReturn = myPhone;
			
			return (tmpReturn);
		}

		/// <summary>
		/// Only 9-character input is grouped: USA as 3-2-4 ("123-45-6789"), Canada as 3-3-3
		/// ("123-456-789"). This also applies to '#' masks built by MaskSSN.
		/// </summary>
		public static string	FormatSSN(this string ssn)
		{
			string	tmpReturn = (ssn == null ? string.Empty : ssn);

			if (tmpReturn.Length == 9)
			{
				switch (_nation)
				{
					case EBusinessRuleRegion.USA:
						{
							tmpReturn = tmpReturn.Substring(0, 3) + '-' + tmpReturn.Substring(3, 2) + '-' + tmpReturn.Substring(5);

							break;
						}
					case EBusinessRuleRegion.Canada:
						{
							tmpReturn = tmpReturn.Substring(0, 3) + '-' + tmpReturn.Substring(3, 3) + '-' + tmpReturn.Substring(6);

							break;
						}
				}
			}

			return (tmpReturn);
		}

		/// <summary>
		/// Repeatedly finds the first remaining match and cuts it out until none is left. Null
		/// input yields empty, so the stripping helpers built on this never return null.
		/// </summary>
		public static string	StripChars(this string stripMe, char [] removeChars)
		{
			string tmpReturn = (stripMe == null ? string.Empty : stripMe);

			int		indexOfChar;
			while ((indexOfChar = tmpReturn.IndexOfAny(removeChars)) != -1)
	        {
	            if (indexOfChar == 0)
		            tmpReturn = tmpReturn.Substring(1);
				else if (indexOfChar == tmpReturn.Length - 1)
						tmpReturn = tmpReturn.Substring(0, indexOfChar);
					else
						tmpReturn = tmpReturn.Substring(0, indexOfChar) + tmpReturn.Substring(indexOfChar + 1);
	        }

	        return (tmpReturn);
		}

		/// <summary>
		/// Only spaces, tabs, parentheses and hyphens are removed; any other punctuation stays in
		/// the result.
		/// </summary>
		public static string	StripPhone(this string myPhone)
		{
			return (((myPhone == null) ? string.Empty : myPhone.Trim()).StripChars(new[] { ' ', '(', ')', '-', '\t' }));
		}

		public static string StringValue(this EPatientStatus eMyStatus)
		{
			switch (eMyStatus)
			{
				case EPatientStatus.Inactive:	return ("Inactive");
				case EPatientStatus.NonPatient:	return ("Non-Patient");
				case EPatientStatus.Patient:	return ("Patient");
				case EPatientStatus.Archived:	return ("(Archived)");
			}

			return (string.Empty);
		}

		public static EPatientStatus ParsePatientStatus(this string parseMe)
		{
			switch (parseMe)
			{
				case "Inactive":	return (EPatientStatus.Inactive);
				case "Non-Patient":	return (EPatientStatus.NonPatient);
				case "Patient":		return (EPatientStatus.Patient);
				case "(Archived)":	return (EPatientStatus.Archived);
			}

			return (EPatientStatus.Undefined);
		}

		/// <summary>
		/// Strips hyphens, then by mode formats, blanks or replaces characters with '#' before
		/// formatting, so masks keep the region's grouping. MaskAllButLastFour on "123-45-6789" in
		/// the USA gives "###-##-6789". Unlisted modes and any exception yield empty.
		/// </summary>
		public static string MaskSSN(this EShowSSN eshowStatus, string socialSN)
		{
			try
			{
				string tmpMaskSSN = socialSN.StripSSN();
				switch (eshowStatus)
				{
					case EShowSSN.ShowCompletely:		return (tmpMaskSSN.FormatSSN());	//Format it since sometimes pull from DB unformatted
					case EShowSSN.HideCompletely:		return(string.Empty);
					case EShowSSN.MaskCompletely:		tmpMaskSSN = new string('#', tmpMaskSSN.Length);
																return (tmpMaskSSN.FormatSSN());

					case EShowSSN.MaskAllButLastFour:
					{
						// Four or fewer characters are masked entirely; in Canada every character
						// is masked even when longer.
						if (tmpMaskSSN.Length > 4)
						{
							if (_nation == EBusinessRuleRegion.Canada) 
								tmpMaskSSN = new string('#', tmpMaskSSN.Length);

							else
								tmpMaskSSN = new string('#', tmpMaskSSN.Length - 4) + tmpMaskSSN.Substring(tmpMaskSSN.Length - 4);
						}
			            else
							tmpMaskSSN = new string('#', tmpMaskSSN.Length);

						return (tmpMaskSSN.FormatSSN());
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Error formating SSN defaulting to blank " + e.Message);
			}

			return(string.Empty); //Show Nothing, however we should never get here but to be safe...
		}

		/// <summary>
		/// Accepts either a letter code or a numeric code. Matching is case-sensitive, so "m" gives
		/// Undefined.
		/// </summary>
		public static ESex ParseString(this string eMySex)
		{
			switch (eMySex)
			{
				case "M":
				case "1":	return (ESex.Male);
				case "F":
				case "2":	return (ESex.Female);
				case "U":
				case "X":
				case "3":	return (ESex.Unknown);
			}

			return (ESex.Undefined);
		}

		public static string StringValue(this ESex eMySex)
		{
			switch (eMySex)
			{
				case ESex.Male:		return ("Male");
				case ESex.Female:	return ("Female");
				case ESex.Unknown:	return ("Unknown");
			}

			return (string.Empty);
		}

		/// <summary>
		/// Produces digits least significant first by repeated division, prepending each one: 255
		/// in radix 16 gives 15 ("F"), then 15 ("F"), so "FF". A negative input is cast to its
		/// unsigned 32-bit pattern, so -1 in radix 16 gives "FFFFFFFF".
		/// </summary>
		public static string ConvertToRadixString(this int sourceValue, int radix)
		{
			string result = string.Empty;
			if (radix < 2 || radix > 36)
				throw (new NotSupportedException("Invalid Radix"));

			if (sourceValue == 0)
			{
				result = "0";
			}
			else
			{
				const string radix36_values = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				for (uint number = (uint)sourceValue; number != 0; number /= (uint)radix)
					result = Convert.ToString(radix36_values[(int)(number % radix)]) + result;
			}

			return result;
		}

		//This is a trash method because convert doesn't handle negative values, but we need it too.
		public static string ConvertToRadixStringNegKlugde(this int sourceValue, short radix)
		{
			string result = string.Empty;
			if (radix < 2 || radix > 36)
				throw (new NotSupportedException("Invalid Radix"));

			if (sourceValue == 0)
			{
				result = "0";
			}
			else
			{
				const string radix36_values = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				while (sourceValue != 0)
				{
					// C# remainder keeps the dividend's sign, so Math.Abs makes the index
					// non-negative. No sign character is added, so -26 and 26 in radix 36 both
					// give "Q".
					result = Convert.ToString(radix36_values[Math.Abs(sourceValue % radix)]) + result;
					sourceValue /= radix;
				}

			}

			return result;
		}
		#endregion




	}


}
