using System;
using System.Runtime.InteropServices;


namespace eServicesRegistrationWizard
{
    /// <summary>
    /// This is a minimal wrapper to the unmanaged DLL
    /// </summary>
    class DUNWrapper
    {
        /// <summary>
        /// The enumeration representing the RAS connection state
        /// </summary>
        public enum RASCONNSTATE
        {
            /// <summary>
            /// Opening port
            /// </summary>
            OpenPort = 0,
            /// <summary>
            /// Port has been opened successfully
            /// </summary>
            PortOpened = 1,
            /// <summary>
            /// Connecting the device
            /// </summary>
            ConnectDevice = 2,
            /// <summary>
            /// Device has been successfully connected
            /// </summary>
            DeviceConnected = 3,
            /// <summary>
            /// All devices in the device chain successfully connected
            /// </summary>
            AllDevicesConnected = 4,
            /// <summary>
            /// An authentication message was sent to the server
            /// </summary>
            Authenticate = 5,
            /// <summary>
            /// An authentication message was received from the server
            /// </summary>
            AuthNotify = 6,
            /// <summary>
            /// Retrying an authentication message
            /// </summary>
            AuthRetry = 7,
            /// <summary>
            /// The server requested a set of credentials using a callback number
            /// </summary>
            AuthCallback = 8,
            /// <summary>
            /// The client has been requested to change the password
            /// </summary>
            AuthChangePassword = 9,
            /// <summary>
            /// The projection phase started
            /// </summary>
            AuthProject = 10,
            /// <summary>
            /// Negotiating speed with the server
            /// </summary>
            AuthLinkSpeed = 11,
            /// <summary>
            /// Acknowledging an authentication request
            /// </summary>
            AuthAck = 12,
            /// <summary>
            /// Reauthenticating after the callback
            /// </summary>
            ReAuthenticate = 13,
            /// <summary>
            /// Client has successfully authenticated on the server
            /// </summary>
            Authenticated = 14,
            /// <summary>
            /// Preparing for callback
            /// </summary>
            PrepareForCallback = 15,
            /// <summary>
            /// Modem is hanging up
            /// </summary>
            WaitForModemReset = 16,
            /// <summary>
            /// Waiting for the callback
            /// </summary>
            WaitForCallback = 17,
            /// <summary>
            /// Projection phase completed
            /// </summary>
            Projected = 18,
            /// <summary>
            /// Had problems when starting the authentication
            /// </summary>
            StartAuthentication = 19,
            /// <summary>
            /// Callback complete
            /// </summary>
            CallbackComplete = 20,
            /// <summary>
            /// Logging onto the network
            /// </summary>
            LogonNetwork = 21,
            /// <summary>
            /// The subentry associated with a multilink connection was connected
            /// </summary>
            SubEntryConnected = 22,
            /// <summary>
            /// The subentry associated with a multilink connection was disconnected
            /// </summary>
            SubEntryDisconnected = 23,
            /// <summary>
            /// An interactive state
            /// </summary>
            Interactive = 4096,
            /// <summary>
            /// Retry original authentication
            /// </summary>
            RetryAuthentication = 4097,
            /// <summary>
            /// Caller has already provided the callback number
            /// </summary>
            CallbackSetByCaller,
            /// <summary>
            /// The user's login information has expired
            /// </summary>
            PasswordExpired,
            /// <summary>
            /// The client should start using the Extensible Authentication Protocol
            /// user interface
            /// </summary>
            InvokeEapUI,
            /// <summary>
            /// Connected state
            /// </summary>
            Connected = 8192,
            /// <summary>
            /// Disconnected state
            /// </summary>
            Disconnected,
            /// <summary>
            /// Nothing
            /// </summary>
            Nothing = 99,
        };

        /// <summary>
        /// Strings are marshalled as ANSI char pointers in the system code page, so characters
        /// outside that code page do not reach the dialer unchanged.
        /// </summary>
        [DllImport("DUNDialer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DUNDIALER_Dial(string szPhone, string strDialEntry, string strUserName, string strPassword);

        /// <summary>
        /// A bool return is marshalled by default as a 4-byte Win32 BOOL, where any nonzero value
        /// reads as true.
        /// </summary>
        [DllImport("DUNDialer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DUNDIALER_HangUp();

        [DllImport("DUNDialer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DUNDIALER_IsConnected();

        [DllImport("DUNDialer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DUNDIALER_ConnectionState();
        
        /// <summary>
        /// With no options given, this import uses the default ANSI charset and the platform
        /// default calling convention, and Overwrite is passed as a 4-byte BOOL.
        /// </summary>
        [DllImport("Dntrxdun")]
        private static extern int DUNENTRY_Create(string EntryName, string CountryCode, string AreaCode, string PhoneNumber, string DeviceName, bool Overwrite);

        /// <summary>
        /// The constructor is private because every member is static, so no instance is ever
        /// needed.
        /// </summary>
        private DUNWrapper()
        {

        }
        /// <summary>
        /// Asynchronous call. Will return right away if no errors.
        /// </summary>
        /// <param name="phoneNumber">the phone number</param>
        /// <param name="entryName"></param>
        /// <param name="strUserName"></param>
        /// <param name="strPassword"></param>
        /// <returns></returns>
        public static int DialNumber(string phoneNumber, string entryName, string strUserName, string strPassword)
        {
            int ErrorCode;
            
            try
            {
                 // The native return code is passed back to the caller unchanged.
                 ErrorCode = DUNDIALER_Dial(phoneNumber, entryName, strUserName, strPassword);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error calling dial :" + ex.Message);
                // -1 is returned when the native call itself cannot be made, for example when the
                // DLL fails to load.
                ErrorCode = -1;
            }
            return ErrorCode;
        }


        /// <summary>
        /// Asynchronous call. Will return right away
        /// </summary>
        /// <returns>true if successful. Use IsConnected to know if call has been hung up</returns>
        public static bool HangUp()
        {
            // This call has no catch, so a failure to load the DLL reaches the caller as an
            // exception instead of as false.
            return DUNDIALER_HangUp();
        }
        /// <summary>
        /// Creates a RAS Dial entry
        /// </summary>
        /// <param name="EntryName"></param>
        /// <param name="CountryCode"></param>
        /// <param name="AreaCode"></param>
        /// <param name="PhoneNumber"></param>
        /// <param name="DeviceName"></param>
        /// <param name="Overwrite"></param>
        /// <returns></returns>
        public static int Create(string EntryName, string CountryCode, string AreaCode,
                             string PhoneNumber, string DeviceName, bool Overwrite)
        {
            // The -1 stays only when the call throws; otherwise the native result replaces it.
            int result=-1;
            try
            {
                result = DUNENTRY_Create(EntryName, CountryCode, AreaCode, PhoneNumber,
                                          DeviceName, Overwrite);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error calling dial :" + ex.Message);
            }
            return result;
        }/// <summary>
        /// Asynchronous call
        /// </summary>
        /// <returns></returns>
        public static bool IsConnected()
        {
            // It starts as false, so a failed native call is reported the same way as having no
            // connection.
            bool bResult = false;
            try
            {
                bResult = DUNDIALER_IsConnected();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error calling dial :" + ex.Message);
            }
            return bResult;
        }
        /// <summary>
        /// Queries the state of the connection
        /// </summary>
        /// <returns>the state</returns>
        public static RASCONNSTATE ConnectionState()
        {
            try
            {
                int ratResult = DUNDIALER_ConnectionState();
                // The cast does not check the value, so a state number missing from RASCONNSTATE
                // comes back as that raw number rather than as Nothing.
                return (RASCONNSTATE)ratResult;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error calling dial :" + ex.Message);
            }
            // This is reached only when the native call throws, for example when the DLL or its
            // entry point cannot be loaded. Nothing (99) then stands for "state unknown" rather
            // than for any RAS state.
            return RASCONNSTATE.Nothing;
            
        }
    }
}
