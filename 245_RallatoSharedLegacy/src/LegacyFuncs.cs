using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.WinInvoke;
using Rallato.Shared.Nondb;
using Rallato.Common.Security;

namespace Rallato.Shared.Legacy
{
    /// <summary>
    /// Functions that interact with legacy pelnero components.
    /// </summary>
    /// <comment>
    /// This supports procedurecode.pas, gridfuncs.pas, frmcslaunch.pas, and classlib.pas
    /// </comment>
    /// <all_state_tables_read>None</all_state_tables_read>
    /// <all_state_tables_updated>None</all_state_tables_updated>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "larger number, but for this entire class is ok")]
    public class LegacyFuncs : MarshalByRefObject
    {
        /// <summary>
        /// Expected version of database
        /// </summary>
        public static readonly string EXPECTED_DATABASE_VERSION = "14.1";
        /// <summary>
        /// This is set once the native startup succeeds, and it is never reset in this class.
        /// </summary>
        private static bool m_Rallato32Inited = false;
        private static RallatoPatientInfoDdeServer m_PatInfoDdeServer = null;

        #region <Enums>

        /// <summary>
        /// Startup Options for InitRallato32()
        /// </summary>
        /// <comment>
        /// The correlation between these options and the defines used in the WordPro rallato32.h is strange.
        /// This is layed out according to classlib.pas is the guide.  Be carefull when changing these lines.
        /// </comment>
        internal enum ERallato32StartupOptions : int
        {
            /// <summary>
            /// The client is not user interactive, e.g. This is just a service or something.
            /// </summary>
            CS_Calling = 1,
            /// <summary>
            /// Dont make sure the database update wizard is open.
            /// </summary>
            NoWizardCheck = 2,
            /// <summary>
            /// Call DTXUTIL_OpenDatabaseForWindowsModules with DO_NOT_PROMPT_USER_IF_DATABASE_NEEDS_UPGRADE
            /// (DTXUTIL_OpenDatabaseForWindowsModules is *not* called if this flag is *not* specified!!!)
            /// </summary>
            No_UI_Startup = 4,
            /// <summary>
            /// Do not set or client to do dtxutils override.
            /// </summary>
            No_Whats_New = 8,
            /// <summary>
            /// First flushes (recycles) the database connection pool then opens the database connection.
            /// </summary>
            FlushSessionPoolingAfter = 16
        }
        #endregion
        #region <DLLImports>
        internal const string DTXUTILS = "RallatoUtils_Dll.dll";
        internal const string PATALERTS = "PatAlert.Dll";
        internal const string RALLATO32 = "Rallato32.dll";
        internal const string DTXDB32 = "RallatoDb32.dll";
        internal const string LEDGERAPI = "LedgerAPI.DLL";
        internal const string LCDMDLL = "lcdmdll.dll";
        internal const string INSEMP = "insEmp.dll";

        // GUI functions
        /// <summary>
        /// GetActiveWindow
        /// </summary>
        /// <returns>Window Handle</returns>
        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        //Define functions in the RALLATOUtils dll
        [DllImport(DTXUTILS, SetLastError = true)]
        private static extern int DTXUTIL_PrintQuickLabels(IntPtr hWnd, int hInst, int lId, int eModuleType);

        //Define functions in the Pelnero Pat Alerts dll
        [DllImport(PATALERTS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int PATALERT_PopUpPatientAlerts(IntPtr hWnd, int lPatId, long CallingDisplayArea);

        [DllImport(PATALERTS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int PATALERT_CreatePatAlert_NoSession(int guarantorId, int patientId, short sAlertType,
            long i64DisplayAreas, string description, string note);

        [DllImport(PATALERTS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int PATALERT_RunPatAlertsSetup(IntPtr hWnd, int lPatId);

        [DllImport(PATALERTS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern bool PATALERT_RunPatAlertsSetupWithDescNote(IntPtr hWnd, int patientId, string szDesc, string szNote, bool bAllFamily);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void DTXUTIL_CreateRecallDisplay(IntPtr hParent, int GuarID, IntPtr callbackFunction);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void DTXUTIL_DisplayMedicalAlerts(IntPtr hParentWnd, int lPatId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_RefSlipDialog(IntPtr hParentWindow, int PatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_RefRecapDialog(IntPtr hParentWindow, int PatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DTXUTIL_IsPatientFileLocked(int patientId);

        // Continue using the old function, there is no need to convert.....
        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 RALLATO_StartupEx(IntPtr hWnd, IntPtr hWnd2, int StartupOptions);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 RALLATO_GetSerialNumber(IntPtr hWnd, System.Text.StringBuilder serial);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 RALLATO_WriteSerialNumber(string serial);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_IsLearnEditionSn(IntPtr hWnd);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_IsLearnEditionKey(IntPtr hWnd);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_WriteLearnEdition();

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_ShouldOfficeJournalBeLaunched();

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_DateIn(short year, short month, short day);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_InitializeDBEx(int uiStartup);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern byte RALLATO_GetStationID(EStationIDType stationIDType);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void RALLATO_ShowOpenConnections(IntPtr hWnd, int bInfoMode);

        // Windows API to bring windows to the foreground
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        /// <summary>
        /// This is the ShowWindow code used to restore a minimized window.
        /// </summary>
        private const int SW_RESTORE = 9; // Restores a window to its original size/position

        //Autodial stuff  
        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_DialPhoneDialog2(IntPtr hWnd, int lPatID, string UserID, byte byUserType, byte byJEType, string fcpTitle, string fcpText, byte PatFileOpen);

        //Added 9/12/07 to handle the case when there is no logon ID available
        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_DialItWithRegistrySettings(IntPtr hWnd, string pchNumber, string ExtraWinTitle);

        //audit stuff 
        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_AuditWrite(int session, int iType, string szBefore, string szAfter);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void RALLATO_UserEncrypt([Out] byte[] s);

        [DllImport(RALLATO32, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_AuditEncrypt([Out] byte[] szInfoLine, uint lInfoSize);

        //Lab case  stuff...  right now this only used in the eclaims module but it may have to have other uses later.
        [DllImport(LCDMDLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetApptLabCaseStatus(int ApptId, string szStatusText);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_ProcedureLogEditor(IntPtr hWnd, int ProcedureId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_UpdateProcedureFinancials(int ProcedureId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_SendProcedureCodeNoteToProperNote(int ProcedureId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_AutoAttachDiagnosticCodes(int ProcedureId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_DeleteProcedure(IntPtr hWnd, int ProcedureId, int bQuery);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_SetProcsComplete(int ProcedureId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasPrescription(int lPatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasAgreement(int lPatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_EditGuarNotes(IntPtr hWnd, IntPtr hInst, int lGuarId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasReferral(int lPatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasTreatmentPlan(int lPatientId);
        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasQuestionaire(int lPatientId);
        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasPerio(int lPatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_HasDocCenterAttachment(int lPatientId);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_GetPatientStatus(int lPatientId);//Throws an exception too!!

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_ChangeProcedureProvider(int ProcedureId, string ProviderId);

        // This is used for FCPS
        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void DTXUTIL_LastMonthEndCloseDate(ref int Year, ref int Month);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTILS_DiagEditDialogHandler(int lPatientId, int lGuarId, string ProviderId, System.IntPtr pProcedureIds, int ProcedureCount);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_CreateRefRecapReport(IntPtr hParentWnd, int patientId, int startDate, int endDate); 

        //Some stuff needed from insemp, server side
        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int INSEMP_SelectEmployer(IntPtr hParentWnd, int hSession);
        
        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int INSEMP_SelectEmployerWithNew(IntPtr hParentWnd, int hSession);

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int INSEMP_FindEmployerEx(IntPtr hParentWnd, string searchString, 
            int buffLen, int hSession);

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int INSEMP_FindEmployerExWithNew(IntPtr hParentWnd, string searchString,
            int buffLen, int hSession, int bFromQuestionnaire);

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int INSEMP_FindEmployerWithNew(IntPtr hParentWnd, string searchString, int hSession, int bFromQuestionnaire);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_SelectGuarantor(IntPtr hParentWnd);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_SelectPatient(IntPtr hParentWnd);

        [DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void DTXUTIL_UpdateLastVisitDate(int lPatientId);

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 INSEMP_SelectInsurancePlan(
            IntPtr hParentWnd,
            EInsuranceFindFlavor eFlavor, // FIND_DENTAL_CARRIER1, FIND_MEDICAL_CARRIER2
            int hUseSession);
        
        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern bool INSEMP_FindBatchInsurancePlanReturnArrayEx(
            IntPtr hParentWnd,
            StringBuilder szName,
            EInsuranceFindFlavor eFlavor,
            out Int32 piSize,
            out IntPtr pReturnInsPlans);

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void INSEMP_FindBatchInsurancePlanComplete();

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 INSEMP_FindInsurancePlan(
            IntPtr hParentWnd,
            StringBuilder searchString,
            EInsuranceFindFlavor eFlavor, // FIND_DENTAL_CARRIER1, FIND_MEDICAL_CARRIER2
            int hUseSession);

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 INSEMP_InsurancePlanInfo(
            IntPtr hParentWnd,
            Int32 carrierId,
            Int32 defaultEmployerId,
            EInsuranceFindFlavor eFlavor // FIND_DENTAL_CARRIER1, FIND_MEDICAL_CARRIER2
            );

        [DllImport(INSEMP, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 INSEMP_FindInsurancePlanBy(IntPtr hParentWnd,
            StringBuilder searchString,
            EInsuranceFindFlavor eFlavor, // FIND_DENTAL_CARRIER1, FIND_MEDICAL_CARRIER2
            EInsuranceSearchByFlavor eSearchByFlavor,
            int hUseSession);
        #endregion

        #region <Public>

        #region <RALLATOLib>

        /// <summary>
        /// Wrapper for AuditWrite in RALLATOLib
        /// </summary>
        /// <param name="auditType">Audit Type ID</param>
        /// <param name="before">The text for the before column
        /// If greater than 150 characters, will be truncated to 150.
        /// </param>
        /// <param name="after">The text for the after column
        /// If greater than 150 characters, will be truncated to 150.
        /// </param>
        /// <returns>0 if successful</returns>
        public static int AuditWrite(int auditType, string before, string after)
        {
            // Both texts are cut to their first 150 characters before the native write. For
            // example, a 200-character value keeps characters 0 to 149. Null text throws here
            // because there is no try block.
            if (before.Length > 150)
            {
                before = before.Remove(150);
            }
            if (after.Length > 150)
            {
                after = after.Remove(150);
            }
            // Session 0 is passed for every audit write from this wrapper.
            return RALLATO_AuditWrite(0, auditType, before, after);
        }

        /// <summary>
        /// Wrapper for AuditEncrypt in RALLATOLib
        /// </summary>
        /// <param name="data">Data string to be encrypted</param>
        /// <returns>Encrypted data as a byte array.</returns>
        public static sbyte[] AuditEncrypt(string data)
        {
            // The string becomes UTF-8 bytes, and the array is encrypted in place by the native
            // call.
            var dataArray = Encoding.UTF8.GetBytes(data);
            // The length passed is the number of bytes, not the number of characters. For
            // example, "abc" gives 3 bytes, while a two-byte UTF-8 character adds one more byte
            // than its character count, and every byte is encrypted.
            RALLATO_AuditEncrypt(dataArray, (uint)dataArray.Length);
            // Each byte is reinterpreted as signed, so values above 127 become negative. For
            // example, 200 becomes -56.
            return Array.ConvertAll<byte, sbyte>(dataArray, (b) => { return (sbyte)b; });
        }

        /// <summary>
        /// Wrapper for AuditEncrypt in RALLATOLib
        /// </summary>
        /// <param name="userId">string requiring encryption</param>
        /// <returns>Encrypted data as a byte array.</returns>
        public static sbyte[] UserEncrypt(string userId)
        {
            // The user id is padded with spaces to exactly 4 characters before encryption. For
            // example, "AB" becomes "AB  ".
            var paddedUserId = new StringBuilder(userId,4);
            paddedUserId.EnsureCapacity(4);
            // An id longer than 4 characters makes the append count negative, so this throws
            // ArgumentOutOfRangeException. There is no catch in this method.
            paddedUserId.Append(' ', 4 - paddedUserId.Length);
            // The native routine encrypts the padded bytes in place, so the array it returns holds
            // the encrypted id.
            byte[] id = Encoding.UTF8.GetBytes(paddedUserId.ToString());
            RALLATO_UserEncrypt(id);
            // Each byte is converted to sbyte in the same way as in AuditEncrypt.
            return Array.ConvertAll<byte, sbyte>(id, (b) => { return (sbyte)b; });
        }
        #endregion

        #region <RALLATOUtils>

        /// <summary>
        /// Wrapper for the DTXUTILS_PrintQuickLabels function in RALLATOUtils
        /// </summary>
        /// <param name="hParentWindow">Parent window</param>
        /// <param name="patientId">Patient Id</param>
        /// <param name="etype">Element type of the module to print.</param>
        /// <returns>0 if successful</returns>
        public static int PrintQuickLabel(IntPtr hParentWindow, int patientId, EPelneroModule etype)
        {
            // The module instance argument is always 0.
            return DTXUTIL_PrintQuickLabels(hParentWindow, 0, patientId, (int)etype);
        }

        /// <summary>
        /// RallatoDate utility function
        /// </summary>
        /// <param name="date">Date to convert</param>
        /// <returns>DTXUTILS date value as an int.</returns>
        // Converts the Date to an Int for DTXUTILS functions. 
        public static int ConvertToRallatoDate(DateTime date)
        {
            // Year, month and day are narrowed to Int16. All valid DateTime parts fit in that
            // range.
            return RALLATO_DateIn((Int16)date.Year, (Int16)date.Month, (Int16)date.Day);
        }

        #endregion

        #region <RALLATO32>

        /// <summary>
        /// Get station id
        /// </summary>
        /// <param name="stationIDType">The station ID type to retrieve</param>
        /// <returns>Numeric value of requested ID type and instance</returns>
        public static byte GetStationID(EStationIDType stationIDType)
        {
            try
            {
                // The station id type is passed through unchanged, and the native code returns one
                // byte.
                return RALLATO_GetStationID(stationIDType);
            }
            catch (Exception e)
            {
                // If the native call throws, station id 1 is assumed so callers can continue.
                Console.WriteLine("Failed to obtain station id.  Assuming station id 1 to resolve immediate errors" +
                    Environment.NewLine + e.Message);
                // Callers cannot tell this fallback from a real station id of 1.
                return 1;
            }
        }
        #endregion

        #region <PatAlert>
        /// <summary>
        /// PopupPatientAlert
        /// </summary>
        /// <param name="parentWindowHandle">hwnd</param>
        /// <param name="patientId">patients id</param>
        /// <param name="eDisplayArea">enumerated popup area</param>
        /// <returns>true if valid popup, false if open failed</returns>
        public static bool PopupPatientAlert(IntPtr parentWindowHandle, int patientId, EPatientAlertDisplayAreas eDisplayArea)
       {
           bool bRetVal = false;
           try
           {
               // Any nonzero native result counts as a shown popup.
               bRetVal = (PATALERT_PopUpPatientAlerts(parentWindowHandle, patientId, (long)eDisplayArea) != 0);
           }
           catch (Exception e)
           {
               Console.WriteLine("PopupPaitientAlert Error:" + e.Message);
           }
           return (bRetVal);
       }


        /// <summary>
        /// The currently active window becomes the parent. Patient id defaults to 0 when omitted.
        /// </summary>
        public static bool PopupPatientAlert(EPatientAlertDisplayAreas eDisplayArea, int patientId = 0)
        {
            // The argument order is swapped to match the handle-first overload.
            return (PopupPatientAlert(GetActiveWindow(), patientId, eDisplayArea));
        }

        /// <summary>
        /// create a patient alert
        /// </summary>
        /// <param name="guarantorId">patients guarantor id</param>
        /// <param name="patientId">patients id</param>
        /// <param name="eAlertType">EPatientAlertType enumerated alert type</param>
        /// <param name="eDisplayAreas">enumerated display areas</param>
        /// <param name="description">alert description</param>
        /// <param name="text">alert comment</param>
        /// <returns>true if successful, false if error</returns>
        public static bool CreatePatientAlert(int guarantorId, int patientId, EPatientAlertType eAlertType, 
                EPatientAlertDisplayAreas eDisplayAreas, string description, string text)
        {
            bool bRetVal = false;
            try
            {
                // Only a native result of exactly 1 counts as a created alert. The alert type is
                // narrowed to short and the display areas are widened to long.
                if (PATALERT_CreatePatAlert_NoSession(guarantorId, patientId, (short)eAlertType,
                    (long)eDisplayAreas, description, text) == 1)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("PopupPaitientAlert Error:" + e.Message);
            }
            return (bRetVal);
        }

        /// <summary>
        /// SetupPatientAlert
        /// </summary>
        /// <param name="parentWindow">parent window</param>
        /// <param name="patientId">patient id</param>
        /// <returns>true if successful, false if problem creating setup dialog</returns>
        public static bool SetupPatientAlert(IntPtr parentWindow, int patientId)
        {
           bool bRetVal = false;
           try
           {
               // Any nonzero result counts as success.
               bRetVal = (PATALERT_RunPatAlertsSetup(parentWindow, patientId) != 0);
           }
           catch (Exception e)
           {
               Console.WriteLine("SetupPatientAlert Error:" + e.Message);
           }
           return (bRetVal);
       }

        /// <summary>
        /// IsPatientFileLocked
        /// </summary>
        /// <param name="patientId">patient id</param>
        /// <returns>true if locked, false if not</returns>
        public static bool IsPatientFileLocked(int patientId)
        {
            bool bRetVal = false;
            try
            {
                // Any exception reads as not locked.
                bRetVal = DTXUTIL_IsPatientFileLocked(patientId);
            }
            catch (Exception e)
            {
                Console.WriteLine("IsPatientFileLocked Error:" + e.Message);
            }
            return bRetVal;
        }
        #endregion

        #region <RALLATOUtils>
        /// <summary>
        /// SetupPatientAlertWithDescNote
        /// This is here so that we don't stray from calling 
        /// PATHALERTS.dll directly!!!!!
        /// </summary>
        /// <param name="parentWindow">parent window</param>
        /// <param name="patientId">patient id</param>
        /// <param name="szDesc">alert description</param>
        /// <param name="szNote">alert note</param>
        /// <param name="bAllFamily">whether or not to display family alerts</param>
        /// <returns>true if successful, false if problem creating setup dialog</returns>
        public static bool SetupPatientAlertWithDescNote(IntPtr parentWindow,
                    int patientId, string szDesc, string szNote, bool bAllFamily)
        {
            bool bRetVal = false;
            try
            {
                // The native boolean result is returned directly.
                bRetVal = PATALERT_RunPatAlertsSetupWithDescNote(parentWindow, 
                            patientId, szDesc, szNote, bAllFamily);
            }
            catch (Exception e)
            {
                Console.WriteLine("SetupPatientAlertWithDescNote Error:" + e.Message);
            }
            return (bRetVal);
        }

        /// <summary>
        /// CreateRecallDisplay
        /// </summary>
        /// <param name="parentWindowHandle">parent window</param>
        /// <param name="guarantorId">patient's guarantor id</param>
        /// <returns>true if successful, false if problem creating dialog</returns>
        public static bool CreateRecallDisplay(IntPtr parentWindowHandle, int guarantorId)
        {
            bool bRetVal = false;
            try
            {
                // The native call returns nothing, so success here only means no exception was
                // thrown. No callback is passed.
                DTXUTIL_CreateRecallDisplay(parentWindowHandle, guarantorId, (IntPtr)0);
                bRetVal = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("CreateRecallDisplay Error:" + e.Message);
            }
            return (bRetVal);
        }

       /// <summary>
       /// DisplayMedAlerts
       /// </summary>
       /// <param name="parentWindowHandle">parent window</param>
       /// <param name="patientId">patient id</param>
       /// <returns>true if successful, false if problem creating dialog</returns>
       public static bool DisplayMedAlerts(IntPtr parentWindowHandle, int patientId)
       {
           bool bRetVal = false;
           try
           {
               // The native call returns nothing, so true only means no exception was thrown.
               DTXUTIL_DisplayMedicalAlerts(parentWindowHandle, patientId);
               bRetVal = true;
           }
           catch (Exception e)
           {
               Console.WriteLine("DisplayMedAlerts Error:" + e.Message);
           }
           return (bRetVal);
       }

       /// <summary>
       /// ReferralRecapReport
       /// </summary>
       /// <param name="parentWindowHandle">parent window</param>
       /// <param name="patientId">patient id</param>
       /// <returns>true if successful, false if problem creating dialog</returns>
       public static bool ReferralRecapReport(IntPtr parentWindowHandle, int patientId)
       {
           bool bRetVal = false;
           try
           {
               // The native result is ignored, so true only means no exception was thrown.
               DTXUTIL_RefRecapDialog(parentWindowHandle, patientId);
               bRetVal = true;
           }
           catch (Exception e)
           {
               Console.WriteLine("ReferralRecapReport Error:" + e.Message);
           }
           return (bRetVal);
       }

       /// <summary>
       /// ReferralSlipReport
       /// </summary>
       /// <param name="parentWindowHandle">parent window</param>
       /// <param name="patientId">patient id</param>
       /// <returns>true if successful, false if problem creating dialog</returns>
       public static bool ReferralSlipReport(IntPtr parentWindowHandle, int patientId)
       {
           bool bRetVal = false;
           try
           {
               // The native result is ignored, so true only means no exception was thrown.
               DTXUTIL_RefSlipDialog(parentWindowHandle, patientId);
               bRetVal = true;
           }
           catch (Exception e)
           {
               Console.WriteLine("ReferralSlipReport Error:" + e.Message);
           }
           return (bRetVal);
       }
       #endregion //RALLATOUtils


       #region <Rallato32>
       /// <summary>
       /// GetSerialNumber
       /// </summary>
       /// <returns>serial number or string.empty</returns>
       // Copied from clientserver.cs...
       private static string staticSerialNumber = string.Empty;
       public static string GetSerialNumber()
       {
           // The serial number is read from native code only while the cache is empty. A failed or
           // empty read is not cached, so the read is tried again on the next call.
           if (string.IsNullOrEmpty(staticSerialNumber))
           {
               try
               {
                   // The native call writes the serial into a buffer with a capacity of 17
                   // characters.
                   StringBuilder sb = new StringBuilder(17);
                   // The buffer is kept only when the native result is nonzero. Otherwise the
                   // cache stays empty and an empty string is returned.
                   if (RALLATO_GetSerialNumber(IntPtr.Zero, sb) != 0)
                   {
                       staticSerialNumber = sb.ToString();
                   }
               }
               catch (Exception e)
               {
                   Console.WriteLine("GetSerialNumber Error:" + e.Message);
               }
           }

           return (staticSerialNumber);
       }

       public static bool WriteSerialNumber(string serialNumber)
       {
           try
           {
               if(RALLATO_WriteSerialNumber(serialNumber) != 0)
               {
                   // The cache changes only after the native write succeeds, so GetSerialNumber
                   // returns the new value at once without reading it back.
                   staticSerialNumber = serialNumber;
                   return(true);
               }
           }
           catch (Exception e)
           {
               Console.WriteLine("WriteSerialNumber Error:" + e.Message);
           }
           return(false);
       }

       /// <summary>
       /// IsLearnEditionSn
       /// </summary>
       /// <returns>bool</returns>
       // Copied from clientserver.cs...
       public static bool IsLearnEditionSn()
       {
           bool bRetVal;
           try
           {
               // Only a result of exactly 1 counts as a learn edition serial. Other nonzero values
               // read as false.
               bRetVal = RALLATO_IsLearnEditionSn(IntPtr.Zero) == 1;
           }
           catch (Exception ex)
           {
               bRetVal = false;
               Console.WriteLine("WriteLearnEdition Error: " + ex.Message);
           }
           return bRetVal;
       }

       /// <summary>
       /// Returns if the current registry key is enabled or not
       /// </summary>
       /// <returns>true if the key is enabled</returns>
       public static bool IsLearnEditionKey()
       {
           bool bRetVal;
           try
           {
               // Only a result of exactly 1 counts as enabled.
               bRetVal = RALLATO_IsLearnEditionKey(IntPtr.Zero) == 1;
           }
           catch (Exception ex)
           {
               bRetVal = false;
               Console.WriteLine("WriteLearnEdition Error: " + ex.Message);
           }
           return bRetVal;
       }

       /// <summary>
       /// This function will detect if my serial number is set to the
       /// learn edition, then it will write to the registry how many
       /// days are left for the learn edition.
       /// </summary>
       /// <returns>true if successfull</returns>
       public static bool WriteLearnEdition()
       {
           bool bRetVal;
           try
           {
               // Any nonzero result counts as success.
               bRetVal = RALLATO_WriteLearnEdition() != 0;
           }
           catch (Exception ex)
           {
               bRetVal = false;
               Console.WriteLine("WriteLearnEdition Error: " + ex.Message);
           }
           return bRetVal;
       }

       public static string GetCommonPath()
       {
           return RegFuncs.GetCommonPath();
       }

       public static Int32 WriteIniString(string section, string key, string value, string fileName)
       {
           return RegFuncs.WriteIniString(section, key, value, fileName);
       }
       #region <unmanaged functions>

       /// <summary>
       /// Useful to determine if office journal should be launched
       /// </summary>
       /// <returns></returns>
       public static bool ShouldOfficeJournalBeLaunched()
       {
           try
           {
               // Any nonzero native result means the journal should be launched. Errors read as
               // false.
               if (RALLATO_ShouldOfficeJournalBeLaunched() != 0)
               {
                   return (true);
               }
           }
           catch (Exception e)
           {
               Console.WriteLine("ShouldOfficeJournalBeLaunched Error:" + e.Message);
           }
           return (false);
       }

       /// <summary>
       /// InitRallato32WithoutUIStartupAndFlushConnectionPool
       /// </summary>
       /// <returns>true if success</returns>
       public static bool InitRallato32WithoutUIStartupAndFlushConnectionPool()
       {
           // This passes every option except No_Whats_New, so no UI startup runs and the
           // connection pool is flushed before the database is opened.
           return InitRallato32(
               ERallato32StartupOptions.CS_Calling |
               ERallato32StartupOptions.NoWizardCheck |
               ERallato32StartupOptions.No_UI_Startup |
               ERallato32StartupOptions.FlushSessionPoolingAfter);
       }

        /// <summary>
        /// InitRallato32WithoutUIStartup
        /// </summary>
        /// <returns>true if success</returns>
        public static bool InitRallato32WithoutUIStartup()
        {
            // This uses the same options as above but without flushing the connection pool.
            return InitRallato32(
                ERallato32StartupOptions.CS_Calling |
                ERallato32StartupOptions.NoWizardCheck |
                ERallato32StartupOptions.No_UI_Startup);
        }

        /// <summary>
        /// InitRallato32ForAutoLaunch
        /// </summary>
        /// <returns>true if success</returns>
        public static bool InitRallato32ForAutoLaunch()
        {
            // Without No_UI_Startup, the database initializer gets 1.
            return InitRallato32(
                ERallato32StartupOptions.CS_Calling |
                ERallato32StartupOptions.NoWizardCheck);
        }

        /// <summary>
        /// InitRallato32StandardCalling
        /// </summary>
        /// <returns>true if success</returns>
        public static bool InitRallato32StandardCalling()
        {
            return InitRallato32(ERallato32StartupOptions.CS_Calling);
        }
        #endregion //<unmanaged functions>

        #region <private and internal>
        /// <summary>
        /// Initialize Rallato32.
        /// </summary>
        /// <remarks>
        /// This function requires that the database already be openned for Pelnero modules by the caller.
        /// </remarks>
        /// <returns>true/false</returns>
        internal static bool InitRallato32()
        {
            // The parameterless form relies on the caller having already opened the database.
            return InitRallato32(ERallato32StartupOptions.CS_Calling);
        }

        /// <summary>
        /// RALLATO Startup for RALLATO.dll.
        /// </summary>
        /// <comment>
        /// This is a local copy to clientserver.cs.
        /// </comment>
        /// <param name="startupOptions">Options determine how rallato startup is called.</param>
        /// <returns>true/false on success/failure</returns>
        internal static bool InitRallato32(ERallato32StartupOptions startupOptions)
        {
            // Initialization succeeds at most once per process. After success, later calls return
            // true at once and ignore their startup options. After a failure, the next call tries
            // again.
            if (!m_Rallato32Inited)
            {
                try
                {
                    int uiStartup;
                    //create temporary variable
                    if ((ERallato32StartupOptions.No_UI_Startup & startupOptions) > 0)
                    {
                        uiStartup = 0;
                    }
                    else
                    {
                        uiStartup = 1;
                    }

                    // initialized the key manager.
                    // for rallato_startup
                    if (RALLATO_InitializeDBEx(uiStartup) == 1)
                    {
                        // CS_Calling is always added to the options, even when the caller leaves
                        // it out. Every startup path therefore runs as a non-interactive client.
                        int iiResult = RALLATO_StartupEx(IntPtr.Zero, IntPtr.Zero, (int)startupOptions | (int)ERallato32StartupOptions.CS_Calling);
                        if (iiResult == 1)
                        {
                            // The flag is set only when startup returns exactly 1, so a partly
                            // failed startup can be retried.
                            m_Rallato32Inited = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("InitRallato32 Error:" + ex.Message);
                }
            }
            // This returns the cached state, so a call that hit an exception still returns true if
            // an earlier call succeeded.
            return m_Rallato32Inited;
        }
        #endregion // <private and internal>
        #endregion //<Rallato32>

        #region <AUTODIAL>
        //launch the dial gui app
        //For non-pms singles we need to provide a parent window handle
        public static bool LaunchAutoDial(IntPtr hWnd, string pchNumber, string sExtraWinTitle)
        {
            try
            {
                // Only a native result of exactly 1 counts as a started dial.
                if (RALLATO_DialItWithRegistrySettings(hWnd,
                    pchNumber, "") == 1)
                {
                    return (true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("LaunchAutoDial Error:" + e.Message);
            }

            return (false);
        }

        public static bool LaunchAutoDial(IntPtr hWnd, int lPatID, String UserID, byte byUserType,
            byte byJEType, String fcpTitle, String fcpText, String pchNumber)
        {

            return LaunchAutoDial(hWnd, pchNumber, "");
        }


        /// <summary>
        /// Retrieves Lab Status for a given appointment
        /// </summary>
        /// <param name="ApptId">appointment ID of the appointment to check for</param>
        /// <param name="szStatusText">string buffer to receive the text stat</param>
        /// <returns>Lab Status as per LAB_CASE_STATUS, or 0 if no case or lab exists</returns>
        public static int GetLabCaseStatusForAppt(int ApptId, string szStatusText)
        {
            return GetApptLabCaseStatus(ApptId, szStatusText);
        }
        #endregion // <AUTODIAL>

        #region <PROCEDURE STUFF>
        /// <summary>
        /// Maintain compatibility with legacy code
        /// </summary>
        /// <param name="parentHandle"></param>
        /// <param name="procedureId"></param>
        /// <returns></returns>
        public static EProcedureEditDialogResult LaunchProcedureEditorDialog(IntPtr parentHandle, int procedureId)
        {

            try
            {
                // The native int is cast straight to the enum, so values outside the enum pass
                // through unchanged.
                return ((EProcedureEditDialogResult)DTXUTILS_ProcedureLogEditor(parentHandle, procedureId));
            }
            catch (Exception e)
            {
                Console.WriteLine("LaunchProcedureEditorDialog Error:" + e.Message);
            }
            // Failure is returned only when the native call throws.
            return (EProcedureEditDialogResult.Failure);
        }

        /// <summary>
        /// Maintain compatibility with legacy code
        /// </summary>
        /// <param name="procedureId"></param>
        /// <returns></returns>
        // Leaving this signature to allow older version to still function
        [Obsolete("should be deleted at the end of the iron man feature")]
        public static bool UpdateProcedureFinancials(int procedureId)
        {
            bool bRetVal = false;
            try
            {
                // The native result is ignored, so true only means no exception was thrown.
                DTXUTILS_UpdateProcedureFinancials(procedureId);
                bRetVal = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("UpdateProcedureFinancials Error:" + e.Message);
            }
            return bRetVal;
        }

        [Obsolete("should be deleted at the end of the iron man feature")]
        public static bool SendProcedureCodeNoteToProperNote(int procedureId)
        {
            bool bRetVal = false;
            try
            {
                // Any nonzero result counts as success.
                bRetVal = DTXUTILS_SendProcedureCodeNoteToProperNote(procedureId) != 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("SendProcedureCodeNoteToProperNote Error:" + e.Message);
            }
            return (bRetVal);
        }

        [Obsolete("should be deleted at the end of the iron man feature")]
        public static bool AutoAttachDiagnosticCodes(int procedureId)
        {
            bool bRetVal = false;
            try
            {
                // The native result is ignored, so true only means no exception was thrown.
                DTXUTILS_AutoAttachDiagnosticCodes(procedureId);
                bRetVal = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("AutoAttachDiagnosticCodes Error:" + e.Message);
            }
            return (bRetVal);
        }

        //need to set last visit date and update financials.
        public static bool DeleteProcedure(int procedureId, bool promptUser)
        {
            bool bRetVal = false;
            try
            {
                // The prompt flag goes to native code as 1 or 0, with no parent window. The native
                // result is ignored.
                if (promptUser){
                    DTXUTILS_DeleteProcedure(IntPtr.Zero, procedureId, 1);}
                else{
                    DTXUTILS_DeleteProcedure(IntPtr.Zero, procedureId, 0); }
                bRetVal = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("DeleteProcedure Error:" + e.Message);
            }
            return (bRetVal);
        }

        [Obsolete("should be deleted at the end of the iron man feature")]
        public static bool SetProcedureToComplete(int procedureId)
        {
            bool bRetVal = false;
            try
            {
                // Any nonzero result counts as success.
                if (DTXUTILS_SetProcsComplete(procedureId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("SetProcedureToComplete Error:" + e.Message);
            }
            return (bRetVal);
        }

        // Supports the "Change Provider" menu option in Routing Slip
        [Obsolete("should be deleted at the end of the iron man feature")]
        public static bool ChangeProcedureProvider(int procedureId, string ProviderId)
        {
            bool bRetVal = false;
            try
            {
                // The provider id is passed as an ANSI string. Any nonzero result counts as
                // success.
                if (DTXUTILS_ChangeProcedureProvider(procedureId, ProviderId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ChangeProcedureProvider Error:" + e.Message);
            }
            return (bRetVal);
        }
        #endregion<PROCEDURE STUFF>

        #region <DDE>
        public static void UpdateDdePatient(Form frm, int patientId, string PatientName)
        {
            // The DDE server is created once, with the first form passed in. Forms passed on later
            // calls are ignored.
            if (m_PatInfoDdeServer == null)
            {
                // This line is outside the try block, so an exception from the constructor reaches
                // the caller.
                m_PatInfoDdeServer = new RallatoPatientInfoDdeServer(frm);
            }
            try
            {
                // Publishing errors are only logged, so the previous patient may remain published.
                m_PatInfoDdeServer.SetDdePatient(patientId, PatientName);
            }
            catch (Exception e)
            {
                Console.WriteLine("UpdateDdePatient Error:" + e.Message);
            }

        }

        #endregion <DDE>

        #region <GridFuncs>
        public static bool DoesPatientHaveRx(int patientId)
        {
            bool bRetVal = false;
            try
            {
                // Any nonzero native result means the patient has a prescription, and errors read
                // as false. The other checks below follow the same rule.
                if (DTXUTIL_HasPrescription(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHaveRx" + e.Message);
            }
            return (bRetVal);
        }

        public static bool DoesPatientHaveReferral(int patientId)
        {
            bool bRetVal = false;
            try
            {
                if (DTXUTIL_HasReferral(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHaveReferral" + e.Message);
            }
            return (bRetVal);
        }

        public static bool DoesPatientHaveTreatmentPlan(int patientId)
        {
            bool bRetVal = false;
            try
            {
                if (DTXUTIL_HasTreatmentPlan(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHaveTreatmentPlan" + e.Message);
            }
            return (bRetVal);
        }

        public static bool DoesPatientHaveQuestionaire(int patientId)
        {
            bool bRetVal = false;
            try
            {
                if (DTXUTIL_HasQuestionaire(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHaveQuestionaire" + e.Message);
            }
            return (bRetVal);
        }

        public static bool DoesPatientHavePerio(int patientId)
        {
            bool bRetVal = false;
            try
            {
                if (DTXUTIL_HasPerio(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHavePerio" + e.Message);
            }
            return (bRetVal);
        }

        public static bool DoesPatientHaveDCAttachment(int patientId)
        {
            bool bRetVal = false;
            try
            {
                if (DTXUTIL_HasDocCenterAttachment(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHaveDCAttachment" + e.Message);
            }
            return (bRetVal);
        }



        public static bool DoesPatientHaveAgreement(int patientId)
        {
            bool bRetVal = false;
            try
            {
                if (DTXUTIL_HasAgreement(patientId) != 0)
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DoesPatientHaveAgreement" + e.Message);
            }
            return (bRetVal);
        }

        public static long GetPatientIconsStatus(int patientId)
        {
            long bRetVal = 0;
            try
            {
                // The native int status is widened to long. It stays 0 if the call throws.
                bRetVal = DTXUTIL_GetPatientStatus(patientId);
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:GetPatientIconsStatus" + e.Message);
            }      
            return (bRetVal);
        }

		/// <summary>
		/// EditGuarNotes
		/// </summary>
		/// <param name="hWnd">primary window handle</param>
		/// <param name="hInst">module instance</param>
		/// <param name="lGuarId">guarantor id</param>
		/// <returns>?</returns>
        // Return type is unknown and not previously used so don't want to force a change right now.
        // Therefore using the id parameter to stop the propagation to other hard coded parameters
        public static long EditGuarNotes(IntPtr hWnd, IntPtr hInst, int lGuarId)
        {
            long bRetVal = 0;
            try
            {
                // Without the EditGuarantorNotes right, no dialog opens and 0 is returned.
                if (Password.CheckRights(EPermission.EditGuarantorNotes))
                { 
                    // The native int result is widened to long.
                    bRetVal = DTXUTIL_EditGuarNotes(hWnd, hInst, lGuarId);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:DTXUTIL_EditGuarNotes" + e.Message);
            }
            return (bRetVal);
        }

     #endregion //<GridFuncs>
        /// <summary>
        /// Last Date the practice was closed for a given month.
        /// </summary>
        /// <returns>date requested, if there are multiple month end closings, it's the most recent
        /// If there are none, DateTime.MaxValue is returned</returns>
        public static DateTime LastMonthEndCloseDate()
        {
            // Initialize the return value to be a stop value
            // A close happened in the future!  Yikes!
            DateTime retVal = DateTime.MaxValue;
            try
            {
                int M = 0;
                int Y = 0;
                // The native call fills the year and the month through the references. Both start
                // at 0, so a native call that writes nothing reads as no close.
                DTXUTIL_LastMonthEndCloseDate(ref Y, ref M);

                // A year of 0 from native code means no month end close has been recorded, so
                // DateTime.MaxValue is returned.
                if(0 != Y)
                {
                    // The close date is the last day of the reported month. For example, month 2
                    // of a non-leap year gives day 28. A month outside 1 to 12 throws, and the
                    // catch leaves MaxValue in place.
                    retVal = new DateTime(Y, M, DateTime.DaysInMonth(Y,M));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" Error:LastMonthEndCloseDate " + e.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Allow's editing of diagnosis codes to procedures from the patient ledger  
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="guarantorId"></param>
        /// <param name="providerId"></param>
        /// <param name="procedureIds"></param>
        /// <returns>true for success and false otherwise</returns>
        /// Only one procedure may be editted at this time
        public static bool ProcedureDiagnosisCodeEditor(int patientId, int guarantorId,
            string providerId, Int32[] procedureIds)
        {
            bool bRetVal = false;
            try
            {
                // A null procedureIds array throws here. The catch below turns that into a false
                // result.
                int procedureCount = procedureIds.Length;
                // The legacy code requires an explicit array so that we may pass the address
                // Our convention of using          ref type          *is not* compatible over the boundry
                if ((procedureCount > 0) && (procedureCount <= 10))
                {
                    // The procedure id array is pinned so the garbage collector cannot move it
                    // while the native dialog reads from the raw address. The address is only
                    // valid until the handle is freed.
                    GCHandle handle = GCHandle.Alloc(procedureIds, GCHandleType.Pinned);
                    // Only a native result of exactly 1 counts as success. Any other value leaves
                    // the result false.
                    if (DTXUTILS_DiagEditDialogHandler(patientId, guarantorId, providerId,
                                                       handle.AddrOfPinnedObject(), procedureCount) == 1)
                    {
                        bRetVal = true;
                    }
                    // The handle is freed only after the native call returns, because the dialog
                    // reads the pinned array for the whole call. Freeing it earlier would let the
                    // array move under the native code.
                    handle.Free();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error:ProcedureDiagnosisCodeEditor " + e.Message);
            }

            return bRetVal;
        }

        #region Referral Recap Support Functions
        /// <summary>
        /// Handle the referral recap dialog call
        /// </summary>
        /// <param name="hParentWindow">parent window handle</param>
        /// <param name="patientId">patient id</param>
        /// <param name="startDate">beginning of the recap period</param>
        /// <param name="endDate">end of the recap period</param>
        public static void CreateAndPrintReferralRecapReport(IntPtr hParentWindow, int patientId, DateTime startDate, DateTime endDate)
        {
            try
            {
                // Both dates are converted with the same native date routine before the report
                // call.
                DTXUTIL_CreateRefRecapReport(hParentWindow, patientId, ConvertToRallatoDate(startDate), ConvertToRallatoDate(endDate));
            }
            catch (Exception e)
            {
                Console.WriteLine("Error:CreateAndPrintReferralRecapReport " + e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Only bring to front if it's already open
        /// </summary>
        /// <param name="PatientId">patient</param>
        public static void ShowOtherAppointmentsList(int PatientId)
        {
            // Only a window whose title is exactly "Family Appointment List" is reused. Its class
            // name is not checked.
            IntPtr hWndFamAppts = FindWindow(null, "Family Appointment List");
            if (hWndFamAppts != IntPtr.Zero)
            {
                // A minimized window is restored rather than focused, and a visible one is brought
                // to the front.
                if (IsIconic(hWndFamAppts))
                {
                    // The restore runs asynchronously, so this call does not wait for the other
                    // window's thread.
                    ShowWindowAsync(hWndFamAppts, SW_RESTORE);
                }
                else
                {
                    // Bring the window to the foreground
                    SetForegroundWindow(hWndFamAppts);
                }
            }
            else
            {
                // The patient id is appended directly to the switch with no separator. For
                // example, patient 42 gives "/OAID42".
                string sCommLine = "/OAID" + PatientId.ToString();
                // Since its a needs more work app that really needs a 32 bit
                // app compiled as an its really 64 bit we still need to disable
                // this for appts app by faling back to the 16 bit

                if (!RallatoLauncherFuncs.LaunchPelneroApp("apptbook.exe", sCommLine))
                {
                    // The second executable is tried only when the first one fails to launch, and
                    // it gets the same command line.
                    RallatoLauncherFuncs.LaunchPelneroApp("Appt.exe", sCommLine);
                }
            }
        }

        /// <summary>
        /// Refreash the battery of windows or focus the ones we care about.
        /// </summary>
        /// <param name="application">two module require focus and the other module requires a refresh</param>
        [Obsolete("Should use something with register windows message instead")]
        public static void RefreshLegacyWindow(EPelneroModule application)
        {
            // This stays zero for modules without a refresh case, so nothing is posted.
            IntPtr hWnd = IntPtr.Zero;
            uint uiMsg = 0;
            int iwParam = 0;

            // Could be anything
            switch (application)
            {
                case EPelneroModule.Chart:
                    // The chart module is found by its window class "Mledger", with any title.
                    hWnd = FindWindow("Mledger", null);
                    uiMsg = Win32.WM_COMMAND;
                    iwParam = (int)EChartMenu.eWndRefresh;
                    break;
                case EPelneroModule.PrintModule:
                    // The standard reporting module is found by its window class "Rpt".
                    hWnd = FindWindow("Rpt", null);
                    uiMsg = Win32.WM_COMMAND;
                    iwParam = (int)EStdReportsMenu.eWndRefresh;
                    break;
            }

            // Found the window and now prepare to do something with it.
            if (hWnd != IntPtr.Zero)
            {
                // The refresh command is posted, so this returns without waiting for the legacy
                // window to handle it. Modules not listed in the switch leave the handle at zero,
                // and nothing is sent.
                Win32.PostMessage(hWnd, uiMsg, iwParam, 0);
            }
        }

        /// <summary>
        /// Refreash the toolbar
        /// </summary>
        /// <param name="application">The module to refresh</param>
        public static void RefreshLegacyToolbar(EPelneroModule application)
        {
            IntPtr hWnd = IntPtr.Zero;

            switch (application)
            {
                case EPelneroModule.Office:
                    // Only the practice frame module has a toolbar refresh. Any other module does
                    // nothing.
                    hWnd = FindWindow("PFWindow", null);

                    if (hWnd != IntPtr.Zero)
                    {
                        // SendMessage blocks until the practice frame has handled the refresh,
                        // unlike the posted message used for the other windows.
                        Win32.SendMessage(hWnd, Win32.WM_COMMAND, (int)EPracticeFrameMenu.eWndRefresh, 0);
                    }
                    break;
            }
        }
        #endregion //<Public>

        #region <INSEMP>
        public static int SelectEmployer()
        {
            try
            {
                // The current process's main window is the parent of the dialog. This handle is
                // zero when the process has no main window.
                IntPtr h = Process.GetCurrentProcess().MainWindowHandle;
                // Session 0 is passed to the native dialog.
                return INSEMP_SelectEmployer(h, 0);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select employer dialog: " + e.Message);
            }

            return 0;
        } // SelectEmployer

        public static int SelectEmployer(string searchString)
        {
            try
            {
                // A buffer length of 0 and session 0 are passed along with the search string.
                return INSEMP_FindEmployerEx(Process.GetCurrentProcess().MainWindowHandle, searchString, 0, 0);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select employer dialog: " + e.Message);
            }

            return 0;
        } // SelectEmployer

        public static int SelectEmployerWithNew(string searchString, bool bFromQuestionnaire, ref bool bNewButtonPressed)
        {
            try
            {
                // The questionnaire flag is passed to native code as 1 or 0.
                int rv = INSEMP_FindEmployerExWithNew(Process.GetCurrentProcess().MainWindowHandle, searchString, 0, 0, (bFromQuestionnaire == true) ? 1 : 0);
                // A result of -2 means the New button was pressed only when called from the
                // questionnaire. The reference flag is never cleared, only set.
                if ((bFromQuestionnaire == true) && (rv == -2))
                    bNewButtonPressed = true;
                // The raw result is returned, including -2, so callers must not treat every
                // nonzero value as an employer id.
                return rv;

            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select employer dialog: " + e.Message);
            }

            // Zero is returned when the dialog cannot be opened, which matches the no-selection
            // result of the other lookups.
            return 0;
        } // SelectEmployer
        
        public static int SelectGuarantor()
        {
            try
            {
                return DTXUTIL_SelectGuarantor(Process.GetCurrentProcess().MainWindowHandle);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select guarantor dialog: " + e.Message);
            }
            
            return 0;
        } // SelectGuarantor
        
        public static int SelectInsuranceCarrier(EInsuranceFindFlavor flavor)
        {
            try
            {
                // No parent window and session 0 are passed.
                return (INSEMP_SelectInsurancePlan(System.IntPtr.Zero, flavor, 0));
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select employer dialog: " + e.Message);
            }

            return 0;
        }

        public static int SelectInsuranceCarrier(EInsuranceFindFlavor flavor, string searchString)
        {
            try
            {
                // The search buffer has a capacity of 90 characters. A null search string leaves
                // it empty.
                StringBuilder name = new StringBuilder(90);  // _RALLATO_INSURANCE_CARRIER_MAX_NAME_LENGTH + 1
                if (searchString != null) 
                   name.Append(searchString);

                // The StringBuilder is passed so the native code can write into the buffer.
                return (INSEMP_FindInsurancePlan(System.IntPtr.Zero, name, flavor, 0));
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select Insurance Carrier dialog: " + e.Message);
            }

            return 0;
        }

        public static int LaunchInsuranceCarrierData(IntPtr hWnd, EInsuranceFindFlavor flavor, int carrierId, int employerId)
        {
            try
            {
                // The argument order differs from this method's parameters, because the flavor
                // goes last in the native call.
                return (INSEMP_InsurancePlanInfo(hWnd, carrierId, employerId, flavor));
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy Insurance Carrier Data dialog: " + e.Message);
                // The stack trace is logged only for this dialog.
                Console.WriteLine("StackTrace: " + e.StackTrace);
            }

            return 0;
        }

        public static int SelectInsuranceCarrierSearchBy(EInsuranceFindFlavor flavor,
                EInsuranceSearchByFlavor eSearchByFlavor, string searchString)
        {
            int result = 0;
            try
            {
                // This uses the same 90-character buffer as SelectInsuranceCarrier, and a null
                // search string leaves it empty.
                StringBuilder name = new StringBuilder(90);  // _RALLATO_INSURANCE_CARRIER_MAX_NAME_LENGTH + 1
                if (searchString != null)
                    name.Append(searchString);

                 // The result stays 0 if the native call throws.
                 result = INSEMP_FindInsurancePlanBy(System.IntPtr.Zero, name,
                    flavor, eSearchByFlavor, 0);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy select Insurance Carrier dialog: " + e.Message);
            }

            return result;
        }

        public static int SelectDentalInsuranceCarrier()
        {
            // This is the dental case of the unfiltered carrier dialog.
            return SelectInsuranceCarrier(EInsuranceFindFlavor.DentalCarrier);
        }

        public static int SelectMedicalInsuranceCarrier()
        {
            return SelectInsuranceCarrier(EInsuranceFindFlavor.MedicalCarrier);
        }

        public static List<int> FindInsuranceCarrier(string name, EInsuranceFindFlavor flavor)
        {
            // This stays null unless the native search reports at least one carrier.
            List<int> li = null;
            try
            {
                // This is the same 90-character name buffer as in the other carrier searches.
                StringBuilder sb = new StringBuilder(90);  // _RALLATO_INSURANCE_CARRIER_MAX_NAME_LENGTH + 1;
                if (name != null)
                    sb.Append(name);

                IntPtr carrierArray = IntPtr.Zero;
                Int32 size;
                // The boolean result is not checked. Only the returned size decides whether any
                // ids are read.
                INSEMP_FindBatchInsurancePlanReturnArrayEx(System.IntPtr.Zero, sb, flavor, out size, out carrierArray);
                // When there are no matches, or the native call fails, the method returns null
                // rather than an empty list. Callers must check for null.
                if (size > 0)
                {
                    Int32[] intArray = new Int32[size];

                    // This copies exactly size ints from the native buffer into managed memory.
                    // For example, a size of 3 copies 12 bytes.
                    Marshal.Copy(carrierArray, intArray, 0, size);
                    li = new List<int>(intArray);

                    // The completion call runs only when at least one carrier was returned, and
                    // only after the ids have been copied out of the native array. The native
                    // buffer must not be read after this call.
                    INSEMP_FindBatchInsurancePlanComplete();
                }


            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to launch legacy FindInsuarnceCarrier: " + e.Message);
            }

            return li;
        }

        public static List<int> FindDentalInsuranceCarrier(string name)
        {
            // This returns null when nothing matches.
            return FindInsuranceCarrier(name, EInsuranceFindFlavor.DentalCarrier);
        }

        public static List<int> FindMedicalInsuranceCarrier(string name)
        {
            return FindInsuranceCarrier(name, EInsuranceFindFlavor.MedicalCarrier);
        }
        #endregion // <INSEMP>

        public static void UpdateLastVisitDate(int PatientId)
        {
            try
            {
                // Errors are only logged, so a failed update is invisible to the caller.
                DTXUTIL_UpdateLastVisitDate (PatientId);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to update last visit date: " + e.Message);
            }            
        }

        #region Open Connection List
        public static void DisplayOpenModules(IntPtr parentWindowHandle, bool bInfoMode)
        {
            try
            {
                // The info mode is passed to native code as 1 or 0.
                RALLATO_ShowOpenConnections(parentWindowHandle, bInfoMode == true ? 1 : 0);
            }
            catch (Exception e)
            {
                Console.WriteLine("DisplayOpenModules Error:" + e.Message);
            }
        }

        #endregion

    }
}
