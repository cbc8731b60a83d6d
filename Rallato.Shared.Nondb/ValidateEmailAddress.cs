using System.Text.RegularExpressions;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Checks an e-mail address that a user typed (278's interop asks it for the native modules): name,
    /// "@", domain and a top-level part of two to five letters, the pattern that the billing statements'
    /// address checks (026) use.
    /// </summary>
    public static class ValidateEmailAddress
    {
        private static readonly Regex ValidEmail = new Regex(@"^([a-zA-Z0-9_\-\.\+]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$");

        public static bool IsEmailValid(string address)
        {
            return !string.IsNullOrEmpty(address) && ValidEmail.IsMatch(address);
        }
    }
}
