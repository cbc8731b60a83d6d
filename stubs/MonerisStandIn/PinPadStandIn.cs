// Stand-in for the Ingenico PIN pad on its serial line: a pseudo-terminal pair whose slave end
// (/dev/pts/N, shown as ComPort) is what the code opens as its COM port. It answers the framed
// requests (STX, request, ETX, LRC; ACK/NAK) from the card it holds (Pan, Expiry, keyed entry for
// "M"): it builds the device message (SPDH) for the host, takes the host's answer back and reports
// the outcome; it decrypts track 2 sent under its public key. No card reader, PIN entry or screen.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace MonerisStandIn
{
    public sealed class PinPadStandIn : IDisposable
    {
        private const char STX = (char)2, ETX = (char)3, ACK = (char)6, NAK = (char)0x15, FS = (char)0x1C;
        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);

        private readonly int master;
        private readonly int slaveHold;
        private readonly Thread server;
        private volatile bool disposed;
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
        private readonly List<string> log = new List<string>();
        private int seq;
        private string pendingTcode, pendingAmount, pendingTrack2, pendingEntry;
        private string hostResponseCode, hostAuth, hostIso;

        public string ComPort { get; }
        public string SerialNumber { get; set; } = "12345678";
        public string EcrId { get; set; }
        public string Pan { get; set; } = "4242424242424242";
        public string Expiry { get; set; } = "2812";
        /// <summary>How many of the program's "97" requests still find the card inserted (answered 097, not 098).</summary>
        public int CardHeldPolls { get; set; }
        /// <summary>Requests the pad was sent, in order (for a reader of the run).</summary>
        public IList<string> Requests { get { lock (log) return log.ToArray(); } }

        public PinPadStandIn(string ecrId)
        {
            EcrId = ecrId;
            master = posix_openpt(2 | 0x100 | 0x800);   // O_RDWR | O_NOCTTY | O_NONBLOCK
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0) throw new InvalidOperationException("no pseudo-terminal");
            ComPort = Marshal.PtrToStringAnsi(ptsname(master));
            // Raw line discipline on the slave, held open so the pair stays up between the
            // program's opens and closes.
            slaveHold = open(ComPort, 2 | 0x100);
            var termios = new byte[256];
            tcgetattr(slaveHold, termios);
            cfmakeraw(termios);
            tcsetattr(slaveHold, 0, termios);
            server = new Thread(Serve) { IsBackground = true, Name = "PinPadStandIn" };
            server.Start();
        }

        // The server thread stops before the descriptors close: a read on a closed number would
        // take the bytes of the next pad that is given the same number.
        public void Dispose()
        {
            disposed = true;
            server.Join();
            close(slaveHold);
            close(master);
        }

        private int ReadByte()
        {
            var b = new byte[1];
            while (!disposed)
            {
                long n = (long)read(master, b, (IntPtr)1);
                if (n == 1) return b[0];
                if (n < 0 && Marshal.GetLastWin32Error() != 4 && Marshal.GetLastWin32Error() != 11) return -1;
                if (n <= 0) Thread.Sleep(10);
            }
            return -1;
        }

        private void Send(string s)
        {
            var bytes = Encoding.GetEncoding(28591).GetBytes(s);
            write(master, bytes, (IntPtr)bytes.Length);
        }

        private void SendFrame(string data)
        {
            char lrc = (char)0;
            foreach (char c in data + ETX) lrc ^= c;
            Send(STX + data + ETX + lrc);
            Thread.Sleep(5);
        }

        private void Serve()
        {
            while (true)
            {
                int b = ReadByte();
                if (b < 0) return;
                if (b != STX) continue;
                var sb = new StringBuilder();
                while ((b = ReadByte()) != ETX) { if (b < 0) return; sb.Append((char)b); }
                int lrc = ReadByte();
                char expect = (char)0;
                foreach (char c in sb.ToString() + ETX) expect ^= c;
                if (lrc != expect) { Send(NAK.ToString()); continue; }
                Send(ACK.ToString());
                string request = sb.ToString();
                lock (log) log.Add(request);
                foreach (var answer in Answer(request)) SendFrame(answer);
            }
        }

        private IEnumerable<string> Answer(string request)
        {
            var spdh = Spdh.Parse(request);
            if (spdh != null && request.Length >= 48 && pendingTcode != null)
            {
                // The host's answer, handed on by the program.
                hostResponseCode = spdh.ResponseCode;
                hostAuth = spdh['F'] ?? "";
                hostIso = spdh['I'] ?? "";
                yield return "000";
                yield break;
            }
            string[] f = request.Split(FS);
            switch (f[0])
            {
                case "43": case "87": case "86": case "42": yield return "099"; break;
                case "97": if (CardHeldPolls > 0) { CardHeldPolls--; yield return "097"; break; } pendingTcode = null; yield return "098"; break;
                case "08": yield return "099" + FS + SerialNumber; break;
                case "61":
                    var key = rsa.ExportParameters(false);
                    yield return "099" + FS + "K1" + FS + Hex(key.Modulus) + FS + Hex(key.Exponent);
                    break;
                case "79": yield return "099" + FS + "MC1" + FS + "MC2" + FS + "MC3"; break;
                case "41": yield return "DS" + FS + "SWIPE CARD"; yield return "099" + FS + "000" + FS + Track2(); break;
                case "73": yield return "099" + FS + "T" + FS + "1" + FS + "0,0;10,10;20,5"; break;
                case "90":
                    if (f.Length > 1 && f[1] != "") EcrId = f[1];
                    pendingTcode = "90"; pendingAmount = "0"; pendingEntry = ""; pendingTrack2 = "";
                    yield return Message("90", "A", new Dictionary<char, string> { ['d'] = f.Length > 2 ? f[2] : "" });
                    break;
                case "65":
                    pendingTcode = "65"; pendingAmount = "0"; pendingEntry = ""; pendingTrack2 = "";
                    yield return Message("65", "A", new Dictionary<char, string>());
                    break;
                case "00": case "01": case "02": case "03": case "04": case "11":
                    pendingTcode = f[0];
                    pendingAmount = f.Length > 1 ? f[1] : "0";
                    string given = f.Length > 2 ? f[2] : "";
                    if (given.StartsWith("E")) given = Decrypt(given);
                    pendingEntry = given.StartsWith("M") ? "M" : "C";
                    yield return "DS" + FS + (pendingEntry == "M" ? "KEY CARD NUMBER" : "INSERT CARD");
                    pendingTrack2 = given.StartsWith(";") ? given : given.Length > 1 && given.StartsWith("M") ? given : (pendingEntry == "M" ? "M" : ";") + Pan + "=" + Expiry + "201?";
                    var fields = new Dictionary<char, string> { ['B'] = pendingAmount, ['q'] = pendingTrack2, ['D'] = "4", ['U'] = "0", ['e'] = "0" };
                    if (pendingEntry == "C") fields['6'] = (char)0x1E + "E05" + "9F2608" + Hex(Guid.NewGuid().ToByteArray()).Substring(0, 16);
                    yield return Message(f[0], "O", fields);
                    break;
                case "99": case "98":
                    yield return Outcome();
                    break;
                default: yield return "050"; break;
            }
        }

        private string Track2() => ";" + Pan + "=" + Expiry + "201?";

        private string Message(string tcode, string subtype, Dictionary<char, string> fids)
        {
            seq++;
            var m = new Spdh { Header = Spdh.MakeHeader(EcrId ?? "", seq.ToString("D2"), 'F', subtype[0], tcode, "000") };
            m['h'] = seq.ToString("D6");
            foreach (var kv in fids) m[kv.Key] = kv.Value;
            return m.ToString();
        }

        private string Outcome()
        {
            if (pendingTcode == null || hostResponseCode == null) return "051";
            bool approved = int.TryParse(hostResponseCode, out var rc) && rc < 50;
            string status = approved ? "099" : "051";
            string pan = pendingTrack2.TrimStart(';', 'M').Split('=')[0];
            string masked = pan.Length >= 4 ? new string('*', pan.Length - 4) + pan.Substring(pan.Length - 4) : "";
            var f = new List<string>
            {
                status, ReceiptTransType(pendingTcode), DateTime.Now.ToString("yyMMddHHmmss"), pendingAmount, masked, Expiry + "201",
                hostIso, hostResponseCode, hostAuth, seq.ToString("D6"), "0", EcrId, pendingEntry, "4",
            };
            if (pendingEntry == "C")
                f.AddRange(new[] { "A0000000031010", "VISA CREDIT", "VISA", "V", "1A2B3C4D5E6F7081", "0000008000", "8192A3B4C5D6E7F8", "0000008000", "P", "E800", "", pan.StartsWith("4") ? "V" : "M" });
            pendingTcode = null;
            hostResponseCode = null;
            return string.Join(FS.ToString(), f);
        }

        /// <summary>The outcome names the transaction as receipts do (107's ReceiptConverter): a refund (request 04) is 01,
        /// a pre-authorisation (request 01) is 04; the others as requested.</summary>
        private static string ReceiptTransType(string tcode) => tcode == "04" ? "01" : tcode == "01" ? "04" : tcode;

        private string Decrypt(string encrypted)
        {
            int colon = encrypted.IndexOf(':');
            return Encoding.ASCII.GetString(rsa.Decrypt(Convert.FromBase64String(encrypted.Substring(colon + 1)), false));
        }

        private static string Hex(byte[] bytes)
        {
            var sb = new StringBuilder();
            foreach (var b in bytes) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
    }
}
