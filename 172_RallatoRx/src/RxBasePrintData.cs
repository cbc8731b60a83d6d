/*
 * Turns one prescription record into the strings printed on a prescription form. Either
 * constructor or PullData copies the record into a shared RxData, and every property then reads
 * from that object on each call. Some properties return fixed labels, while others format record
 * values, such as names, addresses, dispense quantity and refills, or mark quantity and
 * substitution boxes with "X". GetDataStr looks up any of these by a short key, and because the
 * properties are virtual, a subclass override changes both direct reads and keyed lookups.
 */
using System;
using System.Drawing;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;
using System.Reflection;

namespace Rallato.Rx
{
	public class RxBasePrintData : IRxPrintData
	{

		/// <summary>
		/// Holds the record values that every value property reads. Both constructors fill it
		/// before any property is read.
		/// </summary>
		protected RxData _data = null;

		protected RxForm _form = null;

		public RxBasePrintData()
		{
			_data = new RxData();
			_form = null;
		}

		public RxBasePrintData(RxRecord rec, RxForm form)
		{
			// Field initializers have already run at this point, so _data is still null and a
			// fresh RxData is created before the record is copied in.
			if (_data == null)
				_data = new RxData();

			_form = form;
            _data.PullData(rec);// comes from PORep

		}

		/// <summary>
		/// Reloads the shared RxData from another record, so the same instance can print several
		/// prescriptions. Nothing is cached, so every property reflects the latest pull.
		/// </summary>
		public virtual void PullData(RxRecord rec)
		{
			_data.PullData(rec);
		}

		#region RxPrint Properties

		#region Group Heading
		public virtual string HeaderPracNameStr
		{
			get
			{
				return _data.Title;
			}
		}

		public virtual string HeaderPracStreet1
		{
			get
			{
				return _data.ClinicAdd1;
			}
		}

		public virtual string HeaderPracStreet2
		{
			get
			{
				return _data.ClinicAdd2;
			}
		}

		/// <summary>
		/// Joins clinic city, state and zip as "City, ST 12345"; empty parts still leave the comma
		/// and space.
		/// </summary>
		public virtual string HeaderPracCitySTZip
		{
			get
			{
				return _data.ClinicCity + ", " + _data.ClinicState + " " + _data.ClinicZip;
			}
		}

		public virtual string HeaderProvNameLbl
		{
			get
			{
				return "Prescriber:";
			}
		}

		public virtual string HeaderProvTelephoneLbl
		{
			get
			{
				return "Telephone:";
			}
		}

		public virtual string HeaderProvDEALbl
		{
			get
			{
				return "DEA No:";
			}
		}

		public virtual string HeaderProvStateIDLbl
		{
			get
			{
				return "License No:";
			}
		}

		/// <summary>
		/// Returns an empty label when CanadaRxId is empty, so a form that shows this label prints
		/// nothing beside a missing ID. PatAdditionalID2Lbl follows the same rule.
		/// </summary>
		public virtual string PatAdditionalIDLbl
		{
			get
			{
				string idnum = string.Empty;
				if (_data.CanadaRxId.Length > 0)
					idnum = "ID #:";
				return idnum;
			}
		}
		public virtual string PatAdditionalID2Lbl
		{
			get
			{
				string idnumbertype = string.Empty;
				if (_data.CanadaRxId.Length > 0)
					idnumbertype = "ID Type:";
				return idnumbertype;
			}
		}
		
		public virtual string PatAdditionalID
		{
			get
			{
				return _data.CanadaRxId;
			}
		}

		public virtual string PatAdditionalID2
		{
			get
			{
				string idnumbertype = string.Empty;
				// The type value is checked for null before ToString, so a record without an ID
				// type yields an empty string rather than throwing.
				if (_data != null && _data.CanadaRxIdType != null)
					idnumbertype = _data.CanadaRxIdType.ToString();
				return idnumbertype;
			}
		}

		public virtual string HeaderProvName
		{
			get
			{
				return GetProvName();
			}
		}

		/// <summary>
		/// Returns the practice telephone, so overriding HeaderPracticeTelephone also changes what
		/// is printed here.
		/// </summary>
		public virtual string HeaderProvTelephone
		{
			get
			{
				return HeaderPracticeTelephone;
			}
		}

		public virtual string HeaderPracticeTelephone
		{
			get
			{
				return _data.ClinicPhone;
			}
		}

		public virtual string HeaderProvDEA
		{
			get
			{
				return _data.DEA;
			}
		}

		public virtual string HeaderProvStateID
		{
			get
			{
				return _data.StateID;
			}
		}

		public virtual string HeaderProvNPILbl
		{
			get
			{
				return "NPI:";
			}
		}

		public virtual string HeaderProvNPI
		{
			get
			{
				return _data.NPI;
			}
		}
		#endregion

		#region Patient Info
		public virtual string PatInfoPatLbl
		{
			get
			{
				return "Patient:";
			}
		}

		public virtual string PatInfoAddrLbl
		{
			get
			{
				return "Address:";
			}
		}

		public virtual string PatInfoTelephoneLbl
		{
			get
			{
				return "Telephone:";
			}
		}

		public virtual string PatInfoDOBLbl
		{
			get
			{
				return "DOB:";
			}
		}

		public virtual string PatInfoPatInfoDateLbl
		{
			get
			{
				return "Date:";
			}
		}

		public virtual string PatInfoPatName
		{
			get
			{
				return GetPatName();
			}
		}

		public virtual string PatInfoPatAddr
		{
			get
			{
				return _data.Address1;
			}
		}

		public virtual string PatInfoPatAddr2
		{
			get
			{
				return _data.Address2;
			}
		}

		public virtual string PatInfoPatCitySTZip
		{
			get
			{
				// Uses the same "City, ST Zip" layout as the practice address line.
				return _data.City.ToString() + ", " + _data.State.ToString() + " " + _data.Zip.ToString();
			}
		}

		public virtual string PatInfoTelephone
		{
			get
			{
				return _data.Phone;
			}
		}

		public virtual string PatInfoDOB
		{
			get
			{
				return _data.DOB;
			}
		}

		public virtual string PatInfoPatInfoDate
		{
			get
			{
				return _data.FullRxPatDate;
			}
		}
		#endregion

		#region Rx Info
		public virtual string RxInfoRxR
		{
			get
			{
				return "R";
			}
		}

		public virtual string RxInfoRxX
		{
			get
			{
				return "X";
			}
		}

		public virtual string RxInfoDrugName
		{
			get
			{
				return _data.Drugname;
			}
		}

		public virtual string RxInfoDisp
		{
			get
			{
				// When PrintNum is set, the quantity is also spelled out from DispInt; for
				// example, Disp "20" with DispInt 20 gives "Disp: 20 (twenty)".
				string disp = "Disp: " + _data.Disp;

				if (_data.PrintNum)
					disp += " (" + NumberToWords(_data.DispInt) + ")";
				
				return disp;
			}
		}

		public virtual string RxInfoSig
		{
			get
			{
				// Multi-line directions are flattened onto one printed line; only CRLF pairs are
				// replaced, so a lone "\n" is kept.
				return _data.Sig.Replace("\r\n", " ");
			}
		}

		public virtual string RxInfoRefills
		{
			get
			{
				// TryParse leaves refills at 0 when Refills is empty or not a number. That case
				// prints "Refills: zero", and any nonzero count prints RefillText instead, so "3"
				// shows RefillText rather than the digit.
				int refills = 0;
				int.TryParse(_data.Refills, out refills);

				return string.Format("Refills: {0}", (refills == 0 ? NumberToWords(refills) : _data.RefillText));
			}
		}

		public virtual string RxInfoDAWChkBoxRect
		{
			get
			{
				// The comparison ignores case, so "true" and "TRUE" both tick Dispense As Written;
				// a null or any other value does not.
				if (string.Equals(_data.AsWritten, "True", StringComparison.OrdinalIgnoreCase))
					return "X";
				return string.Empty;
			}
		}

		public virtual string RxInfoDAWChkBoxStr
		{
			get
			{
				return "Dispense As Written";
			}
		}

		public virtual string RxInfoSubstitutionChkBoxRect
		{
			get
			{
				// Exact opposite of the DAW test, so exactly one of the two boxes gets an "X" for
				// any AsWritten value.
				if (!string.Equals(_data.AsWritten, "True", StringComparison.OrdinalIgnoreCase))
					return "X";
				return string.Empty;
			}
		}

		public virtual string RxInfoSubstitutionChkBoxStr
		{
			get
			{
				return "Generic Substitution Permitted";
			}
		}

		public virtual string RxInfoBrandNecessary
		{
			get
			{
				return string.Empty;
			}
		}

		public virtual string RxInfoSignatureLineRect
		{
			get
			{
				return "Signature Of Prescriber";
			}
		}

		public virtual string RxInfoSubstitutionPermittedLineRect
		{
			get
			{
				return "Substitution Permitted";
			}
		}

		public virtual string RxInfoCopyright
		{
			get
			{
				int year = 2020;
				try
				{
					object[] attrib = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
					if (attrib.Length > 0)
					{
						AssemblyCopyrightAttribute copyrightattrib = attrib[0] as AssemblyCopyrightAttribute;
						year = int.Parse(copyrightattrib.Copyright.Substring(copyrightattrib.Copyright.Length - 5));
					}
				}
				catch (Exception)
				{
					Console.WriteLine("Unable to parse copy right attribulte defaulting to " + year.ToString());
				}
				// Appends the form's Name after the company text when a form was supplied.
				return "©1997-" + year.ToString() + " Contoso Dental, Inc. " + (_form != null ? _form.Name : string.Empty);
			}
		}

		public virtual string RxInfoVoluntaryFormulaStr
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// The refill labels and box captions from here to the end of the region are fixed text for
		/// preprinted boxes; nothing in this class marks which refill box applies.
		/// </summary>
		public virtual string RxInfoRefillRefillLbl
		{
			get
			{
				return "Refill";
			}
		}

		public virtual string RxInfoRefillNRRect
		{
			get
			{
				return "NR";
			}
		}

		public virtual string RxInfoRefillOneRect
		{
			get
			{
				return "1";
			}
		}

		public virtual string RxInfoRefillTwoRect
		{
			get
			{
				return "2";
			}
		}

		public virtual string RxInfoRefillThreeRect
		{
			get
			{
				return "3";
			}
		}

		public virtual string RxInfoRefillFourRect
		{
			get
			{
				return "4";
			}
		}

		public virtual string RxInfoRefillFiveRect
		{
			get
			{
				return "5";
			}
		}

		public virtual string RxInfoRefillVoidAfterLbl
		{
			get
			{
				return "Void after:";
			}
		}
	
		public virtual string RxInfoRefillVoidDateRect
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion

		#region Footer
		public virtual string FooterCutLine
		{
			get
			{
				return "cut here";
			}
		}

		public virtual string FooterPatientLbl
		{
			get
			{
				return "Patient:";
			}
		}

		public virtual string FooterPrescriptionLbl
		{
			get
			{
				return "Prescription:";
			}
		}

		public virtual string FooterPrescribedByLbl
		{
			get
			{
				return "Prescribed By:";
			}
		}

		public virtual string FooterFooterDateLbl
		{
			get
			{
				return "Date:";
			}
		}

		public virtual string FooterPatient
		{
			get
			{
				return GetPatName();
			}
		}

		public virtual string FooterPrescription
		{
			get
			{
				return _data.Drugname;
			}
		}

		public virtual string FooterPrescribedBy
		{
			get
			{
				return GetProvName();
			}
		}

		public virtual string FooterFooterDate
		{
			get
			{
				return _data.RxDate;
			}
		}

		public virtual string FooterNote
		{
			get
			{
				return _data.Note;
			}
		}

		#region Quant
		/// <summary>
		/// The quantity boxes split DispInt into inclusive ranges 1-24, 25-49, 50-74, 75-100,
		/// 101-150 and 151 and over. A quantity of 30 ticks only the 25-49 box, and zero or a
		/// negative quantity ticks none.
		/// </summary>
		public virtual string RxQuant1_24Rect
		{
			get
			{
				if (_data != null)
				{
					if (_data.DispInt < 1 || _data.DispInt > 24)
						return string.Empty;
					return "X";
				}
				return string.Empty;
			}
		}

		public virtual string RxQuant1_24Str
		{
			get
			{
				return "1-24";
			}
		}

		public virtual string RxQuant25_49Rect
		{
			get
			{
				if (_data != null)
				{
					if (_data.DispInt < 25 || _data.DispInt > 49)
						return string.Empty;
					return "X";
				}
				return string.Empty;
			}
		}

		public virtual string RxQuant25_49Str
		{
			get
			{
				return "25-49";
			}
		}

		public virtual string RxQuant50_74Rect
		{
			get
			{
				if (_data != null)
				{
					if (_data.DispInt < 50 || _data.DispInt > 74)
						return string.Empty;
					return "X";
				}
				return string.Empty;
			}
		}

		public virtual string RxQuant50_74Str
		{
			get
			{
				return "50-74";
			}
		}

		public virtual string RxQuant75_100Rect
		{
			get
			{
				if (_data != null)
				{
					if (_data.DispInt < 75 || _data.DispInt > 100)
						return string.Empty;
					return "X";
				}
				return string.Empty;
			}
		}

		public virtual string RxQuant75_100Str
		{
			get
			{
				return "75-100";
			}
		}

		public virtual string RxQuant101_150Rect
		{
			get
			{
				if (_data != null)
				{
					if (_data.DispInt < 101 || _data.DispInt > 150)
						return string.Empty;
					return "X";
				}
				return string.Empty;
			}
		}

		public virtual string RxQuant101_150Str
		{
			get
			{
				return "101-150";
			}
		}

		public virtual string RxQuant151PlusRect
		{
			get
			{
				if (_data != null)
				{
					// The last range has no upper limit, so any quantity of 151 or more is marked
					// here.
					if ( _data.DispInt < 151)
						return string.Empty;
					return "X";
				}
				return string.Empty;
			}
		}

		public virtual string RxQuant151PlusStr
		{
			get
			{
				return "151 and over";
			}
		}
		#endregion

		#endregion

		#endregion

		#region Convenience accessor
		/// <summary>
		/// Maps a short field key to the matching property, so a form layout can fetch values by
		/// name. Keys match case-sensitively, and an unknown key writes a console message and
		/// returns an empty string rather than throwing.
		/// </summary>
		public virtual string GetDataStr(string name)
		{
			string namestring = string.Empty;
			switch (name)
			{
				case "PracName":
					namestring = HeaderPracNameStr;
					break;
				case "PracStreet1":
					namestring = HeaderPracStreet1;
					break;
				case "PracStreet2":
					namestring = HeaderPracStreet2;
					break;
				case "PracCitySTZip":
					namestring = HeaderPracCitySTZip;
					break;
				case "ProvNameLbl":
					namestring = HeaderProvNameLbl;
					break;
				case "ProvTelephoneLbl":
					namestring = HeaderProvTelephoneLbl;
					break;
				case "ProvDEALbl":
					namestring = HeaderProvDEALbl;
					break;
				case "ProvStateIDLbl":
					namestring = HeaderProvStateIDLbl;
					break;
				case "ProvName":
					namestring = HeaderProvName;
					break;
				case "ProvTelephone":
					namestring = HeaderProvTelephone;
					break;
				case "ProvDEA":
					namestring = HeaderProvDEA;
					break;
				case "ProvStateID":
					namestring = HeaderProvStateID;
					break;
				case "ProvNPILbl":
					namestring = HeaderProvNPILbl;
					break;
				case "ProvNPI":
					namestring = HeaderProvNPI;
					break;

				case "PatLbl":
					namestring = PatInfoPatLbl;
					break;
				case "AddrLbl":
					namestring = PatInfoAddrLbl;
					break;
				case "TelephoneLbl":
					namestring = PatInfoTelephoneLbl;
					break;
				case "DOBLbl":
					namestring = PatInfoDOBLbl;
					break;
				case "PatInfoDateLbl":
					namestring = PatInfoPatInfoDateLbl;
					break;

				case "PatName":
					namestring = PatInfoPatName;
					break;
				case "PatAddr":
					namestring = PatInfoPatAddr;
					break;
				case "PatAddr2":
					namestring = PatInfoPatAddr2;
					break;
				case "PatCitySTZip":
					namestring = PatInfoPatCitySTZip;
					break;
				case "PatAdditionalID":
					namestring = PatAdditionalID;
					break;
				case "PatAdditionalID2":
					namestring = PatAdditionalID2;
					break;
				case "Telephone":
					namestring = PatInfoTelephone;
					break;
				case "DOB":
					namestring = PatInfoDOB;
					break;
				case "PatInfoDate":
					namestring = PatInfoPatInfoDate;
					break;

				case "RxR":
					namestring = RxInfoRxR;
					break;
				case "RxX":
					namestring = RxInfoRxX;
					break;
				case "DrugName":
					namestring = RxInfoDrugName;
					break;
				case "Disp":
					namestring = RxInfoDisp;
					break;
				case "Sig":
					namestring = RxInfoSig;
					break;
				case "Refills":
					namestring = RxInfoRefills;
					break;
				case "DAWChkBoxRect":
					namestring = RxInfoDAWChkBoxRect;
					break;
				case "DAWChkBoxStr":
					namestring = RxInfoDAWChkBoxStr;
					break;
				case "SubstitutionChkBoxRect":
					namestring = RxInfoSubstitutionChkBoxRect;
					break;
				case "SubstitutionChkBoxStr":
					namestring = RxInfoSubstitutionChkBoxStr;
					break;
				case "BrandNecessary":
					namestring = RxInfoBrandNecessary;
					break;
				case "SignatureLineRect":
					namestring = RxInfoSignatureLineRect;
					break;
				case "SubstitutionPermittedLineRect":
					namestring = RxInfoSubstitutionPermittedLineRect;
					break;
				case "Copyright":
					namestring = RxInfoCopyright;
					break;
				case "VoluntaryFormulaStr":
					namestring = RxInfoVoluntaryFormulaStr;
					break;

				case "CutLineRect":
					namestring = FooterCutLine;
					break;
				case "PatientLbl":
					namestring = FooterPatientLbl;
					break;
				case "PrescriptionLbl":
					namestring = FooterPrescriptionLbl;
					break;
				case "PrescribedByLbl":
					namestring = FooterPrescribedByLbl;
					break;
				case "FooterDateLbl":
					namestring = FooterFooterDateLbl;
					break;
				case "Patient":
					namestring = FooterPatient;
					break;
				case "Prescription":
					namestring = FooterPrescription;
					break;
				case "PrescribedBy":
					namestring = FooterPrescribedBy;
					break;
				case "FooterDate":
					namestring = FooterFooterDate;
					break;
				case "Note":
					namestring = FooterNote;
					break;

				case "RxQuant1_24Rect":
					namestring = RxQuant1_24Rect;
					break;

				case "RxQuant1_24Str":
					namestring = RxQuant1_24Str;
					break;

				case "RxQuant25_49Rect":
					namestring = RxQuant25_49Rect;
					break;

				case "RxQuant25_49Str":
					namestring = RxQuant25_49Str;
					break;

				case "RxQuant50_74Rect":
					namestring = RxQuant50_74Rect;
					break;

				case "RxQuant50_74Str":
					namestring = RxQuant50_74Str;
					break;

				case "RxQuant75_100Rect":
					namestring = RxQuant75_100Rect;
					break;

				case "RxQuant75_100Str":
					namestring = RxQuant75_100Str;
					break;

				case "RxQuant101_150Rect":
					namestring = RxQuant101_150Rect;
					break;

				case "RxQuant101_150Str":
					namestring = RxQuant101_150Str;
					break;

				case "RxQuant151PlusRect":
					namestring = RxQuant151PlusRect;
					break;

				case "RxQuant151PlusStr":
					namestring = RxQuant151PlusStr;
					break;

				case "RefillLbl":
					namestring = RxInfoRefillRefillLbl;
					break;
				case "NRRect":
					namestring = RxInfoRefillNRRect;
					break;
				case "OneRect":
					namestring = RxInfoRefillOneRect;
					break;
				case "TwoRect":
					namestring = RxInfoRefillTwoRect;
					break;
				case "ThreeRect":
					namestring = RxInfoRefillThreeRect;
					break;
				case "FourRect":
					namestring = RxInfoRefillFourRect;
					break;
				case "FiveRect":
					namestring = RxInfoRefillFiveRect;
					break;
				case "VoidAfterLbl":
					namestring = RxInfoRefillVoidAfterLbl;
					break;
				case "VoidDateRect":
					namestring = RxInfoRefillVoidDateRect;
					break;					
				
				// The value stays string.Empty here, so callers cannot tell a misspelled key from
				// a field that is legitimately empty.
				default:
					Console.WriteLine("unexpected name encountered in GetDataStr, defaulting to an empty string");
					break;
			}
			return namestring;
		}
		#endregion

		#region Utilities
		/// <summary>
		/// Builds the patient display name from the middle name's length. For example, "John", "Q",
		/// "Public" gives "John Q. Public", an empty middle name gives "John Public", and a longer
		/// one is printed in full without a period.
		/// </summary>
		private string GetPatName()
		{
			string ret = String.Empty;
			// Reads Midname.Length directly, so the record must supply a non-null middle name,
			// even if empty.
			switch (_data.Midname.Length)
			{
				case 0:
					ret = string.Format("{0} {1}", _data.Firstname, _data.Lastname);
					break;
				case 1:
					ret = string.Format("{0} {1}. {2}", _data.Firstname, _data.Midname, _data.Lastname);
					break;
				default:
					ret = string.Format("{0} {1} {2}", _data.Firstname, _data.Midname, _data.Lastname);
					break;
			}
			return ret;
		}

		/// <summary>
		/// Builds "First M. Last, Title" for the prescriber; for example, "Ann", "B", "Lee", "DDS"
		/// gives "Ann B. Lee, DDS". An empty middle name or title drops that part along with its
		/// period or comma.
		/// </summary>
		protected string GetProvName()
		{
			string ret = _data.ProvFirstname + " ";
			if (_data.ProvMidName.Length > 0)
				ret += _data.ProvMidName + ". ";
			ret += _data.ProvLastname;
			if (_data.ProvTitle.Length > 0)
				ret += ", " + _data.ProvTitle;
			return ret;
		}
		#endregion

		#region Number to Words
		/// <summary>
		/// Spells out an integer in English by recursion. Each million, thousand and hundred group
		/// is rendered by a recursive call and then removed with %=, and "and" is added before the
		/// last two digits whenever a higher group was written.
		/// </summary>
		public string NumberToWords(int number)
		{
			if (number == 0)
				return "zero";

			if (number < 0)
				return "minus " + NumberToWords(Math.Abs(number));

			string words = string.Empty;

			// Trace for 1234: 1234/1000 = 1 gives "one thousand " and leaves 234; 234/100 = 2 adds
			// "two hundred " and leaves 34; 34 adds "and thirty-four".
			if ((number / 1000000) > 0)
			{
				words += NumberToWords(number / 1000000) + " million ";
				number %= 1000000;
			}
			if ((number / 1000) > 0)
			{
				words += NumberToWords(number / 1000) + " thousand ";
				number %= 1000;
			}
			if ((number / 100) > 0)
			{
				words += NumberToWords(number / 100) + " hundred ";
				number %= 100;
			}
			// Numbers with no remainder below one hundred keep the trailing space from their last
			// group; 2000, for example, returns "two thousand " with a space at the end.
			if (number > 0)
			{
				if (words != string.Empty)
					words += "and ";

				string[] unitsMap = new string[] { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
				string[] tensMap = new string[] { "zero", "ten", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

				// Values under twenty have their own words; from twenty up, the tens word is
				// joined to any units digit with a hyphen, so 45 becomes "forty-five".
				if (number < 20)
					words += unitsMap[number];
				else
				{
					words += tensMap[number / 10];
					if ((number % 10) > 0)
						words += "-" + unitsMap[number % 10];
				}
			}
			return words;
		}
		#endregion

		#region Other Help Functions
		/// <summary>
		/// Empty in this class, so calling it has no effect unless a subclass overrides it; none of
		/// its arguments are read here.
		/// </summary>
		public virtual void AdjustForm(Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
		}
		#endregion //Other Help Functions
	}
}
