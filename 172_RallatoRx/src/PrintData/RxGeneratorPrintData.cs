/*
 * Fills every printed field with fixed sample values instead of a record, so a form layout can be
 * drawn and checked without patient data. The parameterless constructor never calls PullData, and
 * each override returns a constant, so every call gives the same output.
 */
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	/// <summary>
	/// Print Data class for Rx generation
	/// </summary>
	public class RxGeneratorPrintData : RxBasePrintData
	{
        public RxGeneratorPrintData()
        {
        }
		
		public override string HeaderPracNameStr
		{
			get
			{
				return "Pelnero Dental Practice";
			}
		}

		public override string HeaderPracStreet1
		{
			get
			{
				return "100 Sample Way #200";
			}
		}
		public override string HeaderPracStreet2
		{
			get
			{
				return "Sampleton, ST 00001";
			}
		}

		/// <summary>
		/// Empty because the second street line already carries the city, state and zip.
		/// </summary>
		public override string HeaderPracCitySTZip
		{
			get
			{
				return string.Empty;
			}
		}

		public override string HeaderProvName
		{
			get
			{
				return "Alex J. Sample, D.D.S.";
			}
		}

		public override string HeaderProvTelephone
		{
			get
			{
				return "(555)555-0100";
			}
		}

		public override string HeaderProvDEA
		{
			get
			{
				return "123456789123456";
			}
		}

		public override string HeaderProvStateID
		{
			get
			{
				return "StateID";
			}
		}
		public override string PatInfoPatName
		{
			get
			{
				return "Pat Example";
			}
		}
        public override string PatInfoPatAddr
        {
            get
            {
                return "123 Sample St";
            }

        }

        /// <summary>
        /// Non-empty so the sample fills the second patient address row.
        /// </summary>
        public override string PatInfoPatAddr2
        {
            get
            {
                return "Suite# 301";
            }
        }
         
		public override string PatInfoPatCitySTZip
		{
			get
			{
				return "Sampleton, ST 00002";
			}
		}
		public override string PatInfoTelephone
		{
			get
			{
				return "555-0123";
			}
		}
		public override string PatInfoDOB
		{
			get
			{
				return "03/11/1954";
			}
		}
		public override string PatInfoPatInfoDate
		{
			get
			{
				return "01/16/2004";
			}
		}

		public override string RxInfoDrugName
		{
			get
			{
				return "Doxycycline 100 mg";
			}
		}
		/// <summary>
		/// Fixed text that includes the label, rather than text built from record fields.
		/// </summary>
		public override string RxInfoDisp
		{
			get
			{
				return "Disp: 18 tabs";
			}
		}
		public override string RxInfoSig
		{
			get
			{
				return "1 tab morning & evening";
			}
		}
		public override string RxInfoRefills
		{
			get
			{
				return "Refills:  zero";
			}
		}

		public override string RxInfoBrandNecessary
		{
			get
			{
				return "IN ORDER FOR A BRAND NAME PRODUCT TO BE DISPENSED, THE PRESCRIBER MUST HANDWRITE \"BRAND NECESSARY\" OR \"BRAND MEDICALLY NECESSARY\" IN THE SPACE BELOW";
			}
		}

		/// <summary>
		/// Both checkbox marks return "X", so the sample shows the DAW and substitution boxes
		/// checked together.
		/// </summary>
		public override string RxInfoDAWChkBoxRect
		{
			get
			{
				return "X";
			}
		}

		public override string RxInfoSubstitutionChkBoxRect
		{
			get
			{
				return "X";
			}
		}

		/// <summary>
		/// The footer repeats the patient, drug, prescriber and date values used above, so the
		/// sample stays consistent.
		/// </summary>
		public override string FooterPatient
		{
			get
			{
				return "Pat Example";
			}
		}
		public override string FooterPrescription
		{
			get
			{
				return "Doxycycline 100 mg";
			}
		}
		public override string FooterPrescribedBy
		{
			get
			{
				return "Alex J. Sample, D.D.S.";
			}
		}
		public override string FooterFooterDate
		{
			get
			{
				return "01/16/2004";
			}
		}
		public override string FooterNote
		{
			get
			{
				return "Please call our office immediately if you have an adverse reaction.  Our emergency phone number is 555/555-0101";
			}
		}

        public override string RxInfoCopyright
        {
            get
            {
                return "©1997-2020 WelveNex, Inc. Generator";
            }
        }
	}
}
