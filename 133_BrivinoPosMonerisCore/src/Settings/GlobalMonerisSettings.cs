/*
 * Holds the Moneris store id, API token and terminal ids; the constructor sets empty strings and a
 * new TerminalIds so nothing starts null, and Copy builds a new instance whose TerminalIds comes
 * from TerminalIds.Copy.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class GlobalMonerisSettings
    {
        public GlobalMonerisSettings()
        {
            StoreId = string.Empty;
            ApiToken = string.Empty;
            TerminalIds = new TerminalIds();
        }

        public string StoreId { get; set; }
        public string ApiToken { get; set; }
        public TerminalIds TerminalIds { get; set; }

        public static GlobalMonerisSettings Copy(GlobalMonerisSettings original)
        {
            return new GlobalMonerisSettings{StoreId = original.StoreId, ApiToken = original.ApiToken,
                                             TerminalIds = TerminalIds.Copy(original.TerminalIds)};
        }
    }
}
