/*
 * Immutable record of one update package, built from twenty strings. Flag fields count as true
 * only when they equal "T" exactly, and any other value, including null, means false. InstallOrder
 * is parsed as an integer, and a purely numeric patch size in bytes is turned into a readable size
 * string.
 */
using System.Text.RegularExpressions;
using System.Globalization;

namespace Rallato.Updater.MiscClasses
{
    public class ServiceUpdateItems
    {
        public ServiceUpdateItems(string pkg, string off, string sel, string mxv, string rqv, string url, string dspn, string ui, string iord, string nurl,
            string miurl, string psz, string rpch, string srq, string ncspa, string pcu, string ai, string sev, string snap, string it)
        {
            PKGCODE = pkg;
            PATCHOFF = off == "T";
            PATCHSELECT = sel;
            MAXVER = mxv;
            REQPMVER = rqv;
            URL = url;
            DisplayName = dspn;
            UINeeded = ui == "T";
            // int.Parse throws on an empty or non-numeric value, so a bad install order makes the
            // whole construction fail.
            InstallOrder = int.Parse(iord);
            NOTEURL = nurl;
            LEARNMOREURL = miurl;
            RestartPatcher = rpch == "T";
            ServerReq = srq == "T";
            NonCspAvailable = ncspa == "T";
            ProcCodeUpdate = pcu == "T";
            AutoInstall = ai == "T";
            Severity = sev;
            SnapshotRequired = snap;
            InstallType = it;

            // Any letter means the size is already formatted, so it is kept as given. Otherwise it
            // is parsed as a byte count using invariant culture with group separators allowed, and
            // a failed parse leaves 0.
            if (!Regex.IsMatch(psz, "[a-zA-Z]"))
            {
                long pszlong;
                long.TryParse(psz, NumberStyles.Number, CultureInfo.InvariantCulture, out pszlong);

                var sizeGB = (double)pszlong / 1024 / 1024 / 1024;
                var sizeMB = (double)pszlong / 1024 / 1024;

                // Sizes of 1,073,741,824 bytes or more use the GB figure, and smaller ones use MB.
                // Example: 1,572,864 bytes is below the limit, so 1.5 is formatted with the
                // literal ' MB' suffix, and the separators follow the current culture.
                PatchSize = pszlong >= 1024 * 1024 * 1024 ? sizeGB.ToString("#,#.#0' GB'") : sizeMB.ToString("#,#.#0' MB'");
            }
            else
                PatchSize = psz;
        }

        public string PKGCODE { get; }
        public bool PATCHOFF { get; }
        public string PATCHSELECT { get; }
        public string MAXVER { get; }
        public string REQPMVER { get; }
        public string URL { get; }
        public string DisplayName { get; }
        public bool UINeeded { get; }
        public int InstallOrder { get; }
        public string NOTEURL { get; }
        internal string LEARNMOREURL { get; }
        public string PatchSize { get; }
        public bool RestartPatcher { get; }
        internal bool ServerReq { get; }
        public bool NonCspAvailable { get; }
        public bool ProcCodeUpdate { get; }
        public bool AutoInstall { get; }
        public string Severity { get; }
        public string InstallType { get; }
        public string SnapshotRequired { get; }
    }
}
