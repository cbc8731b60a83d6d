// Console start of the triPOS/Express loopback stand-in: TriPosStandIn.exe [port] [approve]; declines every payment unless "approve" is given.
using System;
using System.Threading;

namespace TriPosStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 47815;
            using (var standIn = new PaymentStandIn(port) { Approve = args.Length > 1 && args[1] == "approve" })
            {
                Console.WriteLine($"triPOS/Express stand-in on http://127.0.0.1:{port}/ ({(standIn.Approve ? "approving" : "declining")} payments)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
