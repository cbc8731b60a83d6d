/*
 * Initializes the native database library and opens a multi-user session; a non-zero session
 * handle marks the object viable, and Dispose ends that session. Errors, including a missing
 * library, are written to the console instead of thrown, which leaves the handle at 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Rallato.Splash
{
    public class OpenDummySession : IDisposable
    {
        /// <summary>
        /// Session handle; 0 means no session was started, and IsViable tests exactly that.
        /// </summary>
        private UInt16 m_dummySession;
        private const int DDB_MULTI_USER = 1;

        internal const string DTXDB32 = "RallatoDb32.dll";
        internal const string RALLATO32 = "Rallato32.dll";

        [DllImport(DTXDB32, SetLastError = false,
        CallingConvention = CallingConvention.StdCall, EntryPoint = "DDB_StartSession", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.U2)]
        private static extern UInt16 DDB_StartSession(int flag);

        [DllImport(DTXDB32, SetLastError = false,
        CallingConvention = CallingConvention.StdCall, EntryPoint = "DDB_EndSession", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int DDB_EndSession(UInt16 hSession);


        [DllImport(RALLATO32, SetLastError = false,
            CallingConvention = CallingConvention.StdCall, EntryPoint = "RALLATO_StartupCS", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern Int32 RALLATO_StartupCS(IntPtr hWnd, IntPtr hWnd2);

        [DllImport(RALLATO32, SetLastError = false,
      CallingConvention = CallingConvention.StdCall, EntryPoint = "RALLATO_InitializeDB", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern Int32 RALLATO_InitializeDB();

        public OpenDummySession()
        {
            try
            {
                // The session starts only when both native startup calls succeed; otherwise the
                // handle keeps its default of 0.
                if (InitRallato32())
                    this.m_dummySession = DDB_StartSession(DDB_MULTI_USER);
            }
            catch (Exception ex1)
            {
                Console.WriteLine("OpenDummySession Error:"+ ex1.Message);
            }
        }

        static private bool InitRallato32()
        {
            bool succeded = false;
            try
            {
                // Both calls must return 1, and && skips StartupCS when InitializeDB fails.
                if ((RALLATO_InitializeDB() == 1) && (RALLATO_StartupCS(IntPtr.Zero, IntPtr.Zero) == 1))
                {
                    succeded = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("InitRallato32 Error:" + ex.Message);
            }
            return succeded;
        }

        public bool IsViable
        {
            get
            {
                // A failed startup leaves 0 here, and a DDB_StartSession result of 0 is also
                // treated as no session.
                return (this.m_dummySession != 0);
            }
        }

        public void Dispose()
        {
            try
            {
                // Only a viable session is ended, so Dispose does nothing when startup failed.
                if (this.IsViable)
                    DDB_EndSession(this.m_dummySession);
            }
            catch (Exception ex1)
            {
                Console.WriteLine("OpenDummySession Dispose Error:" + ex1.Message);
            }
        }
    }
}
