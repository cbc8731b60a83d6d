/*
 * Probes a remote computer's root share through WNetUseConnection and reads its return code. Each
 * method builds a fresh disk-type resource naming \\computer. The first two pass empty credentials
 * and no flags, so they show no UI, while the third lets Windows prompt the user. A computer name
 * is the only input.
 */
namespace Rallato.Updater.MiscClasses
{
    using System;
    using System.Runtime.InteropServices;

    class NetworkShareHelper
    {
        


        public NetworkShareHelper() { }

        public class NetworkShareAccesser
        {
            /// <summary>
            /// The resource is declared as a class with sequential layout, so the marshaller passes
            /// the native call a pointer to its fields in declared order.
            /// </summary>
            [DllImport("Mpr.dll")]
            private static extern int WNetUseConnection(
                IntPtr hwndOwner,
                NetworkShareHelper.NetworkShareAccesser.Netresource lpNetResource,
                string lpPassword,
                string lpUserID,
                int dwFlags,
                string lpAccessName,
                string lpBufferSize,
                string lpResult
                );

            /// <summary>
            /// Field order must match the native NETRESOURCE structure; reordering the fields would
            /// misalign the marshalled data.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
			private class Netresource
            {
                public int dwScope = 0;
                public int dwType = 0;
                public int dwDisplayType = 0;
                public int dwUsage = 0;
                public String lpLocalName = "";
                public String lpRemoteName = "";
                public String lpComment = "";
                public String lpProvider = "";
            }

            private const int RESOURCETYPE_DISK = 0x1;

            private const int CONNECT_INTERACTIVE = 0x00000008;
            private const int CONNECT_PROMPT = 0x00000010;

            private const int NO_ERROR = 0x0;
            private const int INVALID_CREDENTIALS = 1326;
            private const int INVALID_PASSWORD = 5;
            private const int CONNECTED_OTHER_CREDS = 1219;
            
            /// <summary>
            /// Returns true only for INVALID_CREDENTIALS, INVALID_PASSWORD or
            /// CONNECTED_OTHER_CREDS, taken as a reply from the machine; every other code, NO_ERROR
            /// included, gives false.
            /// </summary>
            public static bool RemoteMachineExists(String remoteComputerName)
            {
                bool returnvalue = false;

			    String share = @"\\" + remoteComputerName;						    
			    NetworkShareHelper.NetworkShareAccesser.Netresource nr = new NetworkShareHelper.NetworkShareAccesser.Netresource();
                nr.dwType = RESOURCETYPE_DISK;
                nr.lpRemoteName = share;

                int answer = WNetUseConnection(IntPtr.Zero, nr, string.Empty, string.Empty, 0, null, null, null);
                if (answer == INVALID_CREDENTIALS || answer == INVALID_PASSWORD || answer == CONNECTED_OTHER_CREDS)
                {
					returnvalue = true;
                }
                return returnvalue;
            }

            /// <summary>
            /// True only when the call reports CONNECTED_OTHER_CREDS; any other result, success
            /// included, gives false.
            /// </summary>
            public static bool RemoteMachineAlreadyConnected(String remoteComputerName)
            {
                bool returnvalue = false;

                String share = @"\\" + remoteComputerName;
                NetworkShareHelper.NetworkShareAccesser.Netresource nr = new NetworkShareHelper.NetworkShareAccesser.Netresource();
                nr.dwType = RESOURCETYPE_DISK;
                nr.lpRemoteName = share;

                int answer = WNetUseConnection(IntPtr.Zero, nr, string.Empty, string.Empty, 0, null, null, null);
                if (answer == CONNECTED_OTHER_CREDS)
                {
                    returnvalue = true;
                }
                return returnvalue;
            }

            
            /// <summary>
            /// CONNECT_INTERACTIVE | CONNECT_PROMPT lets Windows show a credential prompt; returns
            /// true only when the call ends with NO_ERROR.
            /// </summary>
            public static bool PromptUserForShareCredentials(String remoteComputerName)
            {

                String share = @"\\" + remoteComputerName;
                NetworkShareHelper.NetworkShareAccesser.Netresource nr = new NetworkShareHelper.NetworkShareAccesser.Netresource();
                nr.dwType = RESOURCETYPE_DISK;
                nr.lpRemoteName = share;

                int result;
                result = WNetUseConnection(IntPtr.Zero, nr, "", "", CONNECT_INTERACTIVE | CONNECT_PROMPT, null, null, null);
                return result == NO_ERROR;
            }

           
            
        }


        

        
    }

}
