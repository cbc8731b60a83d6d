using System;
using System.Runtime.InteropServices;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// The Document Center password under which the native core (Rallato32) encrypts the page files (ZENI).
    /// It is kept by the native core; a restored backup can leave the database without one.
    /// </summary>
    public partial class DocumentManager
    {
        [DllImport("Rallato32.dll", EntryPoint = "RALLATO_NewDCPW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int RALLATO_NewDCPW(string userPassword);

        [DllImport("Rallato32.dll", EntryPoint = "RALLATO_IsDCPWValid", CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_IsDCPWValid();

        /// <summary>True when the native core holds a password that opens the practice's page files.</summary>
        public bool IsThereAValidPasswordForZENI()
        {
            try
            {
                return RALLATO_IsDCPWValid() == 1;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Console.WriteLine("Unable to check the Document Center password: " + ex.Message);
                return false;
            }
        }

        /// <summary>Has the native core make a new password (as the re-encryption utility starts it); true when made.</summary>
        public bool CreateZeniPassword()
        {
            try
            {
                return RALLATO_NewDCPW("") == 1;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Console.WriteLine("Unable to create the Document Center password: " + ex.Message);
                return false;
            }
        }
    }
}
