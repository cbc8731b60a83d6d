/*
 * Wraps legacy routines for audit logging and for a native referral upload dialog. Audit forwards
 * audit writes and encryption to LegacyFuncs. For patient edits it compares six fields of a before
 * snapshot and an after snapshot, and writes one fixed-layout patient-change entry only when some
 * field differs. PatientAuditInfo is the plain field holder for those snapshots. BridaToFuncs
 * calls UploadRefChart in BridaTo.dll through P/Invoke and turns its result into a bool.
 */
using System;
using System.Runtime.InteropServices;

using Rallato.Common;
namespace Rallato.Shared.Legacy
{
    public class Audit
    {
        public Audit()
        {
        }
        public static void WriteAudit(EAuditType type, string before, string after)
        {
            // The enum is passed to the legacy writer as its integer value.
            LegacyFuncs.AuditWrite((int) type, before, after);
            return;
        }
        public static sbyte[] UserEncrypt(string userId)
        {
            return LegacyFuncs.UserEncrypt(userId);
        }
        public static sbyte[] AuditEncrypt(string data)
        {
            return LegacyFuncs.AuditEncrypt(data);
        }
        public static void WritePatientChange(PatientAuditInfo patientBefore, PatientAuditInfo patientAfter)
        {
            // Unchanged records produce no audit entry.
            if (PatientInfoSame(patientBefore, patientAfter) == false)
            {
                string before = BuildPatientChangeString(patientBefore);
                string after = BuildPatientChangeString(patientAfter);
                WriteAudit(EAuditType.AuditTypePatientChange, before, after);
            }
           
            return;

        }
        private static bool PatientInfoSame(PatientAuditInfo patientBefore, PatientAuditInfo patientAfter)
        {
            bool patInfoSame = false;

            // string.Compare is culture-sensitive and case-sensitive, so a change in letter case
            // alone still counts as a difference; two null fields compare as equal.
            if ((string.Compare(patientBefore.LastName, patientAfter.LastName) == 0) &&
                (string.Compare(patientBefore.FirstName, patientAfter.FirstName) == 0) &&
                (string.Compare(patientBefore.MI, patientAfter.MI) == 0) &&
                (string.Compare(patientBefore.SSN, patientAfter.SSN) == 0) &&
                (string.Compare(patientBefore.Provider, patientAfter.Provider) == 0) &&
                (string.Compare(patientBefore.ChartNum, patientAfter.ChartNum) == 0))
            {
                patInfoSame = true;
            }
            
            return patInfoSame;
        }
        private static string BuildPatientChangeString(PatientAuditInfo patientInfo)
        {
            string patString = patientInfo.LastName + ", ";
            patString += patientInfo.FirstName + " ";
            patString += patientInfo.MI + "  ";
            // Pads the name part to at least 22 characters so the SSN starts in a fixed column;
            // for example "Li, Al B  " (10 characters) gains 12 spaces, while a longer name part
            // is left as it is.
            while (patString.Length < 22)
            {
                patString += " ";
            }
            patString += patientInfo.SSN + "  ";
            patString += patientInfo.Provider + "        ";
            patString += patientInfo.ChartNum + "  ";
            
            return patString;
        }

    }
    public class PatientAuditInfo
    {
        public PatientAuditInfo(string aLastName, string aFirstName, string aMI, string aSSN, string aProvider, string aChartNum)
        {
            LastName = aLastName;
            FirstName = aFirstName;
            MI = aMI;
            SSN = aSSN;
            Provider = aProvider;
            ChartNum = aChartNum;
        }
        public string LastName;
        public string FirstName;
        public string MI;
        public string SSN;
        public string Provider;
        public string ChartNum;

    }
    public sealed class BridaToFuncs
    {
        internal const string BRIDATO_DLL = "BridaTo.dll";

        [DllImport(BRIDATO_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private extern static Int32 UploadRefChart(IntPtr hParent, IntPtr hInstance, Int32 PatientId);

        /// <summary>
        /// The private constructor keeps this static-only wrapper from being instantiated.
        /// </summary>
        private BridaToFuncs() { }

        public static bool LaunchSendReferralViaBridaToDlg(IntPtr parentWindowHandle, Int32 patientId)
        {
            Boolean retVal = false;
            try
            {
                // A zero instance handle is passed, and any nonzero return from the native call
                // counts as success.
                if (UploadRefChart(parentWindowHandle, System.IntPtr.Zero, patientId) != 0)
                {
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the native call, such as a missing DLL, are logged here and
                // leave the result false.
                System.Console.WriteLine("ReferralViaWebProblem :" + e.Message);
            }
           return retVal;
        }
    }
}
