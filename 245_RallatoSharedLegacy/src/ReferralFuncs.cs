using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Common.Referral;
using System.Text;

namespace Rallato.Shared.Legacy
{
	public sealed class ReferralFuncs
	{
		// win32 DLL
		internal const string REFERRAL_DLL = "Referral.dll";

		#region ReferralFinders options

		/// <summary>
		/// This class creates an enumerated type that is used for locating 
		/// referrals.
		/// </summary>
		public enum ReferralFindOption
		{
			RFIND_MNT_EVERY = -1,
			RFIND_MNT_2MORE = -2,
			RFIND_MNT_VERIFY = -3,
			RFIND_MNT_NEW_NOFUNC = -4,
			RFIND_EVERY = 0,
			RFIND_2MORE = 1,
			RFIND_VERIFY = 2,
		}
		#endregion

		#region Win32 DLL calls
		[DllImport(REFERRAL_DLL, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int SetRelatedReferralDialog(int PatientId, ref byte ReferralType, ref int ReferralId,
			ref byte RefIdType, StringBuilder RefIdNumber, StringBuilder RefProvText);
		[DllImport(REFERRAL_DLL, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static void PatNameReferrals( int hInst, int PatID, byte RefTo_RefBy );
		[DllImport(REFERRAL_DLL, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int REFERRAL_RefFind( IntPtr hWnd, StringBuilder szName, byte byRefType, short sFType, short sMinFLen);
		// this function is called from the PatientReferrals form as form is exiting to check to see if the patient
		// has any referrals. If it's finds that indeed the patient has referrals it marks that patient record for referrals.
		// If the patient deletes all referrals, this function clears the referrals bit on the patient record.
		[DllImport(REFERRAL_DLL, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int UpdatePatientReferralRec(int PatID);
		[DllImport(REFERRAL_DLL, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static void CreateReferralActs(int PatID, byte RefTo_RefBy, int RefById, int ResponseDate);
		[DllImport(REFERRAL_DLL, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int CreatSimpleReferralRec(StringBuilder LastNameDrOther);

		#endregion

		private ReferralFuncs()
		{
			// programatic constructor declaration marked 'private' to disallow
			// direct object creation for a "static-only" class.
		}

		#region Public Methods
		/// <summary>
		/// This method launches the name referrals dialog.
		/// </summary>
		public static void LaunchPatientNameReferralDlg( int patientId )
		{
			try
            {
                PatNameReferrals(0, patientId, 0);
            }
            catch (Exception ex)
            {
                Console.WriteLine("LaunchPatientNameReferralDlg Error:" + ex.Message);
            }
		}

		/// <summary>
		/// This method launches the related referral dialog. This is a different
		/// dialog box then the name referrals dialog.
		/// </summary>
		/// <returns>A boolean value of whether a change was done in the
		/// launched dialog box</returns>
		internal static bool  LaunchSetRelatedDlg(int patientId, ref byte referralType, 
			ref int referralId, ref byte refIdType, ref string refIdNumber, ref string refProvText)
		{
			// create rallato_string templates for passing string values in the w32 dll
			StringBuilder refIdNum = new StringBuilder(refIdNumber, 16);
			// The capacities, 16 for the id number and 100 for the provider text, are the buffer
			// sizes the DLL may fill; longer input strings make the constructor throw.
			StringBuilder refProv = new StringBuilder(refProvText, 100);

			int retVal = SetRelatedReferralDialog(patientId, ref referralType, ref referralId, 
													ref refIdType, refIdNum, refProv);

			// copy memory back to real strings
			refIdNumber = refIdNum.ToString();
			refProvText = refProv.ToString();
			
			//  retrieved referral data is in the passed in ref variables
			// and need to be copied overtop the Referral members
			return retVal == 0 ? false : true;

		}

		/// <summary>
		/// This method launches the referral finder by sending a referral 
		/// type as a parameter. Values for referral type can be found in 
		/// the EProviderReferralType enumerated data type inside of the Rallato.Common.Referral 
		/// namespace.
		/// </summary>
		public static int  LaunchRefFind(EProviderReferralType byRefType)
		{
			int retVal = 0;
            try
            {
                string searchString = string.Empty;
				retVal = LaunchRefFind(byRefType, searchString);
            }
            catch (Exception ex)
            {
                Console.WriteLine("LaunchRefFind Error:" + ex.Message);
            }

			return retVal;
		}

		/// <summary>
		/// This method launches the referral finder by sending a referral 
		/// type as a parameter and a string to search with. Values for 
		/// referral type can be found in the EProviderReferralType enumerated data type 
		/// inside of the Rallato.Common.Referral namespace. String arguments is 
		/// typically characters that are being typed by a user.
		/// </summary>
		public static int LaunchRefFind(EProviderReferralType byRefType, string searchString)
		{
			return LaunchRefFind(byRefType, searchString, ReferralFindOption.RFIND_EVERY);
		}

		/// <summary>
		/// This method launches the referral finder by sending a referral 
		/// type as a parameter, a string to search with, and flags that 
		/// determine certain characteristics about how the search is run.
		/// </summary>
		public static int LaunchRefFind(EProviderReferralType byRefType, string searchString, ReferralFindOption option)
		{
			int retVal = 0;
            try
            {
				// pass null to dll here if we don't have a valid searchString
                IntPtr ptr = Form.ActiveForm != null ? Form.ActiveForm.Handle : IntPtr.Zero;
                // An empty search string is sent to the DLL as null; a null searchString is not
                // equal to empty and goes to the StringBuilder branch.
                if(searchString != string.Empty)
				{
					// Search text longer than 100 characters makes this constructor throw, which
					// is caught and gives a result of 0.
					StringBuilder rallatoString = new StringBuilder(searchString, 100);
					retVal = REFERRAL_RefFind(ptr, rallatoString, (byte)byRefType, (short)option,0);
				}
				else
					retVal = REFERRAL_RefFind(ptr, null, (byte)byRefType, (short)option,0);
            }
            catch (Exception ex)
            {
                Console.WriteLine("LaunchRefFind Error:" + ex.Message);
            }

			return retVal;
		}

		/// <summary>
		/// This is called from the PatientReferrals form as form is exiting to check to see if the patient
		/// has any referrals. If it finds that indeed the patient has referrals it marks that patient record 
		/// for referrals. If the patient deletes all referrals, this function clears the referrals bit on the
		/// patient record. This method launches the update patient referral record
		/// </summary>
		public static int  LaunchUpdatePatientReferralRec(int patientId)
		{
			int retVal = 0;
            try
            {
                retVal = UpdatePatientReferralRec(patientId);
            }
            catch (Exception ex)
            {
                Console.WriteLine("LaunchUpdatePatientReferralRec Error:" + ex.Message);
            }

			return retVal;
		}

		/// <summary>
		/// This method launches create referral activities.
		/// </summary>
		public static void LaunchCreateReferralActs(int PatID, byte RefTo_RefBy, int RefById, int ResponseDate)
		{
            try
            {
                CreateReferralActs(PatID, RefTo_RefBy, RefById, ResponseDate);
            }
            catch (Exception ex)
            {
                Console.WriteLine("LaunchCreateReferralActs Error:" + ex.Message);
            }
		}

		/// <summary>
		/// This method creates a simple referral record.
		/// </summary>
		public static int LaunchCreatSimpleReferralRec(string lastNameDrOther)
		{
		    int retVal = 0;
            try
            {
                // A last name longer than 32 characters makes the constructor throw, which is
                // caught and returns 0.
                retVal = CreatSimpleReferralRec(new StringBuilder(lastNameDrOther, 32));
            }
            catch (Exception ex)
            {
                Console.WriteLine("LaunchCreateReferralActs Error:" + ex.Message);
            }
            return retVal;
        }
		#endregion

	}
}
