/*
 * Passes the given text to the native FDD_ValidatePhrase and returns its result. Any exception
 * from the call, such as the DLL failing to load, is logged and treated as false.
 */
using System;
using System.Runtime.InteropServices;

namespace Rallato.Security
{
    public class PassPhrasePresenter : IPassPhrasePresenter
    {
        [DllImport("FddUtils.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern bool FDD_ValidatePhrase([MarshalAs(UnmanagedType.LPStr)] string contents);

        public bool ExecutePrompt(string contents)
        {
            try
            {
                return PassPhrasePresenter.FDD_ValidatePhrase(contents);
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to call into FDDUtils to validate passphrase: " + e.Message);
            }

            return false;
        }
    }
}
