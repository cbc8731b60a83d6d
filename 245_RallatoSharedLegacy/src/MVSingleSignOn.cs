using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rallato.Shared.Nondb;

namespace Rallato.Shared
{
    /// <summary>
    /// The MyVoice single sign-on address that the native modules open: the service's address (the
    /// setting [MyVoice] URL) with the sign-on values that the module sends as one JSON object, each
    /// member a query parameter of the same name.
    /// </summary>
    public static class MVSingleSignOn
    {
        /// <summary>The address; empty when no address is set or the text is no JSON object.</summary>
        public static string CreateURL(string jsonString)
        {
            string address = RegFuncs.GetAppSettingsString("MyVoice", "URL", string.Empty);
            if (string.IsNullOrEmpty(address))
            {
                Console.WriteLine("No MyVoice address is set ([MyVoice] URL)");
                return string.Empty;
            }
            JObject values;
            try
            {
                values = JObject.Parse(jsonString ?? string.Empty);
            }
            catch (JsonException ex)
            {
                Console.WriteLine("The MyVoice sign-on values could not be read: " + ex.Message);
                return string.Empty;
            }
            string query = string.Join("&", values.Properties().Select(p => Uri.EscapeDataString(p.Name) + "=" +
                Uri.EscapeDataString(p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.Type == JTokenType.Null ? string.Empty : p.Value.ToString(Formatting.None))));
            return query.Length == 0 ? address : address + (address.Contains("?") ? "&" : "?") + query;
        }
    }
}
