using System;
using System.Runtime.InteropServices;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// This class wraps the native locking calls in dtxdb32.dll. Each one acts on a session handle,
    /// and the return value from a call is the only failure signal it gives.
    /// </summary>
    internal static class RallatoDB
    {
        #region Constants

        /// <summary>
        /// The DLL must be found at run time, or the first call into it throws
        /// DllNotFoundException.
        /// </summary>
        private const String RallatoDbDll = "dtxdb32.dll";

        #endregion


        #region Methods

        /// <summary>
        /// Turns off the database locking mechanism, allowing the program to manually overwrite database entries during a delayed-lock
        /// database operation
        /// </summary>
        /// <param name="sessionHandle">The session handle of the database that we wish to turn off locking</param>
        /// <returns>True if locking is successfully turned off, otherwise false</returns>
        public static bool StopLocking(UInt16 sessionHandle)
        {
            return NativeMethods.DDB_StopLocking(sessionHandle);
        }

        /// <summary>
        /// Turns off the database locking mechanism for General/Global tables - Account, etc.
        /// </summary>
        /// <param name="sessionHandle">The session handle of the database that we wish to turn off locking</param>
        /// <returns>True if locking is successfully turned off, otherwise false</returns>
        public static bool PauseLocking(UInt16 sessionHandle)
        {
            return NativeMethods.DDB_PauseLocking(sessionHandle);
        }

        /// <summary>
        /// Turns on the RALLATO locking for general/global tables that was previously paused. This function does nothing if DDB_PauseLocking is
        /// not previously called. 
        /// </summary>
        /// <param name="sessionHandle">The session handle of the database in which we wish to resume locking on its General/Global tables</param>
        /// <returns>True if locking is successfully resumed, otherwise false</returns>
        public static bool ResumeLocking(UInt16 sessionHandle)
        {
            return NativeMethods.DDB_ResumeLocking(sessionHandle);
        }

        /// <summary>
        /// Gets the session handle of the database that has been most recently used for database locking
        /// </summary>
        /// <returns>The session handle of the database that has most recently been used to perform a database locking operation</returns>
        public static UInt16 GetLastActiveSession()
        {
            return NativeMethods.DDB_GetLastActiveSession();
        }

        /// <summary>
        /// Ensures that the locking is on. If the locking is already on, nothing is changed and it returns 1
        /// If the locking is off, it calls DTXDB_ResumeLocking().I nthe case that the locking was off, it will
        /// return the state of off or on that exists after DTXDB_ResumeLocking() has been performed.
        /// </summary>
        /// <param name="sessionHandle">The session handle of the database in which we wish to resume locking on its General/Global tables</param>
        /// <returns>The state of the locking </returns>
        public static LockingState EnsureLockingOn(UInt16 sessionHandle)
        {
            // Unlike the calls above, this returns the resulting state instead of a bool, so
            // callers can check it against LockingState.On.
            return NativeMethods.DDB_EnsureLockingOn(sessionHandle);
        }

        #endregion


        #region Protected Methods

        /// <summary>
        /// These signatures must match the native exports exactly. The session handle is a 16-bit
        /// unsigned value.
        /// </summary>
        protected static class NativeMethods
        {
            #region Methods

            #region Protected Methods

            [DllImport(RallatoDbDll, EntryPoint = "DDB_StopLocking")]
            public static extern Boolean DDB_StopLocking(UInt16 hSession);

            [DllImport(RallatoDbDll, EntryPoint = "DDB_PauseLocking")]
            public static extern Boolean DDB_PauseLocking(UInt16 hSession);

            [DllImport(RallatoDbDll, EntryPoint = "DDB_ResumeLocking")]
            public static extern Boolean DDB_ResumeLocking(UInt16 hSession);

            [DllImport(RallatoDbDll, EntryPoint = "DDB_GetLastActiveSession")]
            public static extern UInt16 DDB_GetLastActiveSession();

            [DllImport(RallatoDbDll, EntryPoint = "DDB_EnsureLockingOn")]
            public static extern LockingState DDB_EnsureLockingOn(UInt16 hSession);

            /// <summary>
            /// There is no public wrapper for this import in this class.
            /// </summary>
            [DllImport(RallatoDbDll, EntryPoint = "DDB_GetLockMode")]
            public static extern LockingState DDB_GetLockMode(UInt16 hSession);

            #endregion

            #endregion
        }

        /// <summary>
        /// These numeric values are what the native side returns, so they must not be renumbered.
        /// </summary>
        public enum LockingState
        {
            /// <summary>
            /// Locking is off.
            /// </summary>
            Off = 0,
            /// <summary>
            /// Locking is on.
            /// </summary>
            On = 1,
            /// <summary>
            /// Locking is paused. 
            /// </summary>
            Paused = 2
        }

        #endregion
    }
}
