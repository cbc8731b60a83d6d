// Console start of the Moneris stand-ins: MonerisStandIn.exe [gateway port=47826] [approve] [ECR id=66000001];
// prints the gateway address and the PIN pad's port (a /dev/pts/N to put in the COM port setting).
using System;
using System.Threading;

namespace MonerisStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 47826;
            using (var gateway = new GatewayStandIn(port) { Approve = args.Length > 1 && args[1] == "approve" })
            using (var pad = new PinPadStandIn(args.Length > 2 ? args[2] : "66000001"))
            {
                Console.WriteLine($"Moneris gateway stand-in on {gateway.Address} ({(gateway.Approve ? "approving" : "declining")} payments)");
                Console.WriteLine($"PIN pad stand-in on {pad.ComPort}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
