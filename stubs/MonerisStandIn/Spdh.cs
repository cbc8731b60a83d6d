// Part of the Moneris loopback stand-in: reads and writes the POS device messages (SPDH) that the
// PIN pad and the gateway exchange: an optional 75-character message layer header, a 48-character
// header, then fields (a field separator, a one-character id, the data).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MonerisStandIn
{
    public class Spdh
    {
        public const char FS = (char)0x1C;
        public string Ml;
        public string Header;
        public readonly List<KeyValuePair<char, string>> Fields = new List<KeyValuePair<char, string>>();

        public static Spdh Parse(string msg)
        {
            int fs = msg.IndexOf(FS);
            int end = fs < 0 ? msg.Length : fs;
            if (end != 48 && end != 123) return null;
            var m = new Spdh { Ml = end == 123 ? msg.Substring(0, 75) : null, Header = msg.Substring(end - 48, 48) };
            if (fs >= 0)
                foreach (var f in msg.Substring(fs + 1).Split(FS))
                    if (f.Length > 0) m.Fields.Add(new KeyValuePair<char, string>(f[0], f.Substring(1)));
            return m;
        }

        public string TerminalId => Header.Substring(4, 16).Trim();
        public string TransactionCode => Header.Substring(40, 2);
        public string ResponseCode => Header.Substring(45, 3);

        public string this[char id]
        {
            get { return Fields.Where(f => f.Key == id).Select(f => f.Value).FirstOrDefault(); }
            set { Fields.RemoveAll(f => f.Key == id); Fields.Add(new KeyValuePair<char, string>(id, value)); }
        }

        public static string MakeHeader(string terminalId, string seq, char type, char subtype, string tcode, string responseCode)
        {
            var now = System.DateTime.Now;
            return "22" + seq.PadLeft(2, '0').Substring(0, 2) + terminalId.PadRight(16).Substring(0, 16) + "      "
                + now.ToString("yyMMdd") + now.ToString("HHmmss") + type + subtype + tcode + "000" + responseCode;
        }

        public override string ToString()
        {
            var sb = new StringBuilder(Ml ?? "").Append(Header);
            foreach (var f in Fields) sb.Append(FS).Append(f.Key).Append(f.Value);
            return sb.ToString();
        }
    }
}
