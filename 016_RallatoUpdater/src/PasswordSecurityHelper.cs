/*
 * Answers rights and tutor-mode questions by calling exports of a native library through kernel32
 * LoadLibrary and GetProcAddress. The constructor checks the library folder once and records the
 * result in IsInitialized. Each public query then loads the library, binds the export it needs to
 * a delegate, calls it and frees the library in a finally block. The module handle and function
 * pointer are instance state that lives for one query only and is reset to zero afterwards.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// Asks the native Rallato32.dll for rights and tutor mode. The library is loaded only from
    /// EXEPath, and only after it and its companion DLLs pass the signature check.
    /// </summary>
    public class PasswordSecurityHelper : IPasswordSecurityHelper
    {
        private const string RALLATO32_DLL_NAME = "Rallato32.dll";
        /// <summary>
        /// Value passed as the security option by CheckUpdaterRights.
        /// </summary>
        private const short PERMISSION_ADMIN_UTILITIES = 195;
        /// <summary>
        /// Set only in the constructor; while false, every query returns false without touching the
        /// native library.
        /// </summary>
        private readonly bool IsInitialized;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(string dllName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// These delegates mirror the native exports' stdcall signatures. Bool parameters and
        /// returns marshal as a four-byte Win32 BOOL by default.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short PasswordCheck(IntPtr hWnd, short SecurityOption, short StartUp);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool InitializeDBEx(bool UI_Startup);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool InTutorMode();

        private IntPtr Rallato32DllPtr { get; set; }

        private IntPtr FunctionPtr { get; set; }

        private bool IsRallato32DllLoaded => Rallato32DllPtr != IntPtr.Zero;

        private bool IsFunctionPtrValid => FunctionPtr != IntPtr.Zero;

        private ILogger Logger { get; set; }

        private string LibraryPath { get; set; }

        public PasswordSecurityHelper(IIocContainer container)
        {
            Logger = container.ResolveDefaultLogger();

            ISettingsProvider settingsProvider = container.ResolveSettingsProvider();
            // EXEPath is filled on demand so the signature check below does not run against an
            // empty folder.
            if (string.IsNullOrWhiteSpace(settingsProvider.EXEPath)) { settingsProvider.InitializePathValues(); }

            string dllLocation = settingsProvider.EXEPath;
            if (Rallato32PathValidAndSigned(dllLocation))
            {
                LibraryPath = dllLocation;
                IsInitialized = true;
            }
            else
            {
                // This fallback path is never loaded, because both queries return early while
                // IsInitialized is false.
                LibraryPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "<|>";
                IsInitialized = false;
                Logger.LogThis("Unable to get valid Rallato32.dll", false);
            }
        }

        public bool CheckUpdaterRights()
        {
            return this.CheckUpdatePermission(PERMISSION_ADMIN_UTILITIES);
        }

        /// <summary>
        /// Loads the library, initializes its database, then asks the password check about the
        /// given permission. A result of 1 or 2 grants it. Any other value, a missing export (which
        /// gives 0), a load failure or an exception denies it.
        /// </summary>
        public bool CheckUpdatePermission(short permission)
        {
            bool permissionGranted = false;

            if (!IsInitialized)
            {
                return permissionGranted;
            }

            try
            {
                Rallato32DllPtr = LoadLibrary(Path.Combine(LibraryPath, RALLATO32_DLL_NAME));
                if (IsRallato32DllLoaded)
                {
                    InitDatabase();
                    short checkRightsResult = CheckRights(permission);
                    permissionGranted = checkRightsResult == 1 || checkRightsResult == 2;
                }
                else
                {
                    Logger.LogThis("CheckUpdateRights: Unable to load Rallato32.dll from " + LibraryPath + ".", false);
                }
            }

            catch (Exception e)
            {
                Logger.LogThis("CheckUpdateRights function error: " + e.Message, false);
            }

            finally
            {
                // Frees the module only if it was loaded, then zeroes both pointers so a later
                // query never reuses a stale handle or export address.
                if (IsRallato32DllLoaded)
                {
                    FreeLibrary(Rallato32DllPtr);
                }

                Rallato32DllPtr = IntPtr.Zero;
                FunctionPtr = IntPtr.Zero;
            }

            return permissionGranted;
        }

        /// <summary>
        /// Follows the same load, call and free pattern as CheckUpdatePermission, but without
        /// database initialization. Returns false when the export is missing, loading fails or a
        /// call throws.
        /// </summary>
        public bool IsTutorMode()
        {
            bool tutorMode = false;

            if (!IsInitialized)
            {
                return tutorMode;
            }

            try
            {
                Rallato32DllPtr = LoadLibrary(Path.Combine(LibraryPath, RALLATO32_DLL_NAME));
                if (IsRallato32DllLoaded)
                {
                    tutorMode = IsInTutorMode();
                }
                else
                {
                    Logger.LogThis("IsTutorMode: Unable to load Rallato32.dll from " + LibraryPath + ".", false);
                }
            }

            catch (Exception e)
            {
                Logger.LogThis("IsTutorMode function error: " + e.Message, false);
            }

            finally
            {
                if (IsRallato32DllLoaded)
                {
                    FreeLibrary(Rallato32DllPtr);
                }

                Rallato32DllPtr = IntPtr.Zero;
                FunctionPtr = IntPtr.Zero;
            }

            return tutorMode;
        }

        /// <summary>
        /// All four DLLs must exist in the folder and pass the certificate check, and the first
        /// failure stops the loop. Any exception, such as one from Path.Combine on a null path,
        /// also yields false.
        /// </summary>
        private static bool Rallato32PathValidAndSigned(string path)
        {
            var requiredDllFileNames = new[] { RALLATO32_DLL_NAME, "RallatoDb32.dll", "RallatoHelp.dll", "SrvrFinder.dll" };
            var allDllFilesValidAndSigned = true;

            try
            {
                foreach (string requiredDllFileName in requiredDllFileNames)
                {
                    var fullPath = Path.Combine(path, requiredDllFileName);
                    if (!File.Exists(fullPath) || !CertValidator.CertificateChecker.EnsureFileIsProperlySigned(fullPath, false))
                    {
                        allDllFilesValidAndSigned = false;
                        break;
                    }
                }
            }
            catch
            {
                allDllFilesValidAndSigned = false;
            }

            return allDllFilesValidAndSigned;
        }

        private void InitDatabase()
        {
            // Decorated stdcall export name, where "@4" is the byte size of its one BOOL argument.
            // If this export is absent, initialization is skipped silently and the rights check
            // still runs.
            FunctionPtr = GetProcAddress(Rallato32DllPtr, "_RALLATO_InitializeDBEx@4");
            if (IsFunctionPtrValid)
            {
                InitializeDBEx initializeDBEx = (InitializeDBEx)Marshal.GetDelegateForFunctionPointer(FunctionPtr, typeof(InitializeDBEx));
                initializeDBEx.Invoke(false);
            }
        }

        private short CheckRights(short permission)
        {
            short result = 0;
            FunctionPtr = GetProcAddress(Rallato32DllPtr, "RALLATO_PasswordCheck");
            if (IsFunctionPtrValid)
            {
                PasswordCheck passwordCheck = (PasswordCheck)Marshal.GetDelegateForFunctionPointer(FunctionPtr, typeof(PasswordCheck));
                // Passes no window handle and a StartUp value of 0. The caller also sees 0 when
                // the export cannot be found.
                result = passwordCheck.Invoke(IntPtr.Zero, permission, 0);
            }

            return result;
        }

        private bool IsInTutorMode()
        {
            bool result = false;
            // "@0" marks an export with no arguments; if it is missing, the result stays false.
            FunctionPtr = GetProcAddress(Rallato32DllPtr, "_RALLATO_InTutorMode@0");
            if (IsFunctionPtrValid)
            {
                InTutorMode inTutorMode = (InTutorMode)Marshal.GetDelegateForFunctionPointer(FunctionPtr, typeof(InTutorMode));
                result = inTutorMode.Invoke();
            }

            return result;
        }
    }
}
