using System.Text;

namespace Rallato.Shared.Nondb
{
    public partial class RallatoLauncherFuncs
    {
        /// <summary>The ePrescribe host program, started from the suite's folder (it is not in the tree).</summary>
        public const string EPRESCRIBE_EXE = "BRIVINO.ePrescribe.exe";

        /// <summary>
        /// Starts the ePrescribe host for this product (-DX) with the operation flags given (e.g.
        /// "-PR -C"), the patient (-P1) and, where given, the location (-L1) and user (-U1), as its
        /// CommandLineParameters read them. Answers as WinExec does: above 31 when it started, 2 when
        /// it could not be started.
        /// </summary>
        public static int CallEPrescribe(string operation, int patientId, int locationId, string userId)
        {
            StringBuilder args = new StringBuilder("-DX ").Append(operation);
            if (patientId > 0)
                args.Append(" -P1 ").Append(patientId);
            if (locationId >= 0)
                args.Append(" -L1 ").Append(locationId);
            if (!string.IsNullOrEmpty(userId))
                args.Append(" -U1 ").Append(userId);
            return LaunchPelneroApp(EPRESCRIBE_EXE, args.ToString()) ? 33 : 2;
        }
    }
}
