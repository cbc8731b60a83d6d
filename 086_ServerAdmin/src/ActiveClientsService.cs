using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace ServerAdmin
{
    /// <summary>
    /// Service class that handles retrieving AppInfo information.
    /// </summary>
    public class ActiveClientsService
    {
        /// <summary>
        /// Struct that formats AppInfo that is retreived from Rallato32GetOpenConnectionsList.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct AppInfo
        {
            /// <summary>
            /// Task ID of the app session.
            /// </summary>
            public int TaskId;

            /// <summary>
            /// IP address of the connected computer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string ConnectedComputerIpAddress;

            /// <summary>
            /// Computer name of the connected computer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
            public string ConnectedComputerName;

            /// <summary>
            /// Name of the app this session is connected to.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string ConnectedApplication;

            public AppInfo(int taskId, string ipAddr, string compName, string appName)
            {
                TaskId = taskId;
                ConnectedComputerIpAddress = ipAddr;
                ConnectedComputerName = compName;
                ConnectedApplication = appName;
            }
        }

        /// <summary>
        /// This will call the rallato function to create a list of AppInfo.  We will then translate that
        /// into a useable list of AppsInfo.
        /// </summary>
        public List<AppInfo> GetActiveClients()
        {
            AppInfo[] arrayPointer;
            // A nonzero result is treated as an HRESULT and thrown as the matching exception.
            int hr = this.GetOpenConnectionsList(out arrayPointer);
            if (hr != 0)
                Marshal.ThrowExceptionForHR(hr);

            // If the native call returns success but leaves the array null, ToList throws
            // ArgumentNullException.
            return Enumerable.ToList(arrayPointer);
        }

        [DllImport("rallato32.dll", EntryPoint = "Rallato32GetOpenConnectionsList", CallingConvention = CallingConvention.StdCall)]
        static internal extern int Rallato32GetOpenConnectionsList([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] out AppInfo[] theArrayPtr, ref int arraySizePtr);

        /// <summary>
        /// Calls rallato32 function to create the list of AppInfo structs.  We make this virtual so
        /// it can be mocked up in a test.
        /// </summary>
        /// <param name="appConnectionArray">Receives the open connections.</param>
        /// <returns>The result code of the rallato32 call.</returns>
        protected virtual int GetOpenConnectionsList(out AppInfo[] appConnectionArray)
        {
            // Passed in as 0; the native call writes back the number of entries it returned.
            int arraySizePtr = 0;
            return ActiveClientsService.Rallato32GetOpenConnectionsList(out appConnectionArray, ref arraySizePtr);
        }
    }
}
