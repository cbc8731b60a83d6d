/*
 * Holds the merchant-wide Worldpay account settings, with defaults for Name and TerminalId, and
 * provides a way to clone them.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class GlobalWorldpaySettings
    {
        public string Name { get; set; } = "DorroRix";
        public string AccountId { get; set; }
        public string AcceptorId { get; set; }
        public string AccountToken { get; set; }
        public string TerminalId { get; set; } = BrivinoProductFactory.TerminalId;
        public int LaneIdCurrentValue { get; set; }

        /// <summary>
        /// Builds a new object with all six properties taken from original. The service encrypts
        /// this clone, so the caller's instance keeps its plain token.
        /// </summary>
        public static GlobalWorldpaySettings Copy(GlobalWorldpaySettings original)
        {
            return new GlobalWorldpaySettings
            {
                Name = original.Name,
                AccountId = original.AccountId,
                AcceptorId = original.AcceptorId,
                AccountToken = original.AccountToken,
                TerminalId = original.TerminalId,
                LaneIdCurrentValue = original.LaneIdCurrentValue
            };
        }
    }
}
