/*
 * Reads one patient's periodontal exam from an export file with one tag per line, then passes it
 * to the integration library and launches it. Main first gets a base directory from the native
 * profile reader and appends a fixed relative file name. It then parses the file line by line into
 * the private fields of a single program instance. Those fields are grouped into six Sextant
 * objects and, with the patient and provider details, passed to a PelneroExam, whose
 * LaunchPreviser call ends the run. The fields are the only state the loader and Main share, so
 * loading must finish before any Sextant is built.
 */
using System;
using Previser.Integration;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PreViserClient {
    /// <summary>
    /// Holds one exam's values as parsed from the export file. A field whose tag never appears
    /// keeps its type default, so a missing DateTime tag leaves DateTime.MinValue and a missing
    /// bleeding flag stays false.
    /// </summary>
    class PreViserClientPgm {
        private string previserDataPath;
        private string patID;
        private string LastName;
        private string FirstName;
        private string MI;
        private Gender gender;
        private DateTime Birthdate;
        private DateTime LastVisitDate;
        private DateTime LastExamDate;
        private string ProvName;
        /// <summary>
        /// Per-sextant values come in groups of four: bleeding flag, deepest probing depth, highest
        /// furcation and plaque. The two-letter prefix matches both the tag names in the file and
        /// the Sextant variable built from them in Main.
        /// </summary>
        private bool urBleedingInThisSextant;
        private int urDeepestProbingDepth;
        private int urHighestFurcationInvolvement;
        private Previser.Integration.Plaque urMostPlaque;
        private bool uaBleedingInThisSextant;
        private int uaDeepestProbingDepth;
        private int uaHighestFurcationInvolvement;
        private Previser.Integration.Plaque uaMostPlaque;
        private bool ulBleedingInThisSextant;
        private int ulDeepestProbingDepth;
        private int ulHighestFurcationInvolvement;
        private Previser.Integration.Plaque ulMostPlaque;

        private bool lrBleedingInThisSextant;
        private int lrDeepestProbingDepth;
        private int lrHighestFurcationInvolvement;
        private Previser.Integration.Plaque lrMostPlaque;

        private bool laBleedingInThisSextant;
        private int laDeepestProbingDepth;
        private int laHighestFurcationInvolvement;
        private Previser.Integration.Plaque laMostPlaque;

        private bool llBleedingInThisSextant;
        private int llDeepestProbingDepth;
        private int llHighestFurcationInvolvement;
        private Previser.Integration.Plaque llMostPlaque;

        /// <summary>
        /// Reads a named value from a section of a named profile group into the caller's
        /// StringBuilder, whose capacity is given as nSize. Strings are marshalled as ANSI with the
        /// stdcall convention to match the native export.
        /// </summary>
        [DllImport("Rallato32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "RALLATO_GetPrivateProfileString")]
        private static extern int RALLATO_GetPrivateProfileString(
    string lpSection,
    string lpValueName,
    string lpDefault,
    System.Text.StringBuilder lpReturnedString,
    int nSize,
    string lpGroupName);

        static void Main(string[] args)
        {
            PreViserClientPgm pgm;
            PelneroExam exam;
            Sextant UR;
            Sextant UA;
            Sextant UL;
            Sextant LL;
            Sextant LA;
            Sextant LR;

            // Any exception from the profile lookup, from opening the export file or from
            // launching reaches the single catch below. Parse errors on individual lines do not,
            // because the loader catches those itself.
            try
            {
                pgm = new PreViserClientPgm();
                // The path is written straight into the instance field by ref, so the next call
                // reads the value just set.
                pgm.GetPreViserDataFile(ref pgm.previserDataPath);
                pgm.LoadPreViserPerioData(pgm.previserDataPath);

                // The Sextant constructor takes furcation before probing depth, the reverse of the
                // field declaration order, and all six calls below follow that order.
                UR = new Sextant(pgm.urBleedingInThisSextant,
                pgm.urHighestFurcationInvolvement,
                pgm.urDeepestProbingDepth,
                pgm.urMostPlaque);

                UA = new Sextant(pgm.uaBleedingInThisSextant,
                pgm.uaHighestFurcationInvolvement,
                pgm.uaDeepestProbingDepth,
                pgm.uaMostPlaque);

                UL = new Sextant(pgm.ulBleedingInThisSextant,
                pgm.ulHighestFurcationInvolvement,
                pgm.ulDeepestProbingDepth,
                pgm.ulMostPlaque);

                LL = new Sextant(pgm.llBleedingInThisSextant,
                pgm.llHighestFurcationInvolvement,
                pgm.llDeepestProbingDepth,
                pgm.llMostPlaque);

                LR = new Sextant(pgm.lrBleedingInThisSextant,
                pgm.lrHighestFurcationInvolvement,
                pgm.lrDeepestProbingDepth,
                pgm.lrMostPlaque);

                LA = new Sextant(pgm.laBleedingInThisSextant,
                pgm.laHighestFurcationInvolvement,
                pgm.laDeepestProbingDepth,
                pgm.laMostPlaque);

                // The sextants are passed in the order UR, UA, UL, LL, LA, LR, which differs from
                // the field declaration order. Each argument's position, not its variable name,
                // decides which parameter it fills.
                exam = new PelneroExam(pgm.FirstName, pgm.LastName, pgm.patID,
                                       pgm.ProvName, pgm.gender, pgm.Birthdate,
                                       pgm.LastExamDate, UR, UA, UL, LL, LA, LR);

                exam.LaunchPreviser();
            }
            catch (Exception) {
                // After this error box, Main returns and the process exits without launching
                // anything.
                MessageBox.Show("Could not load PreViser. To create an account or to get the latest PreViser software visit: https://service.previser.com/myaccount/",
                                "pelneRolink - Previser", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the numeric plaque code from the file to the enum: 0 gives None, 1 Heavy, 2 Light
        /// and 3 Moderate. Any other number, including a negative one, falls back to None instead
        /// of throwing.
        /// </summary>
        Plaque GetPlaque(int plq)
        {
            Plaque p;
            switch (plq)
            {
                case 0: p = Plaque.None; break;
                case 1: p = Plaque.Heavy; break;
                case 2: p = Plaque.Light; break;
                case 3: p = Plaque.Moderate; break;
                default: p = Plaque.None; break;
            }
            return p;

        }

        /// <summary>
        /// Builds the path to the exported exam file from the PELNERO "General" group's "Path"
        /// value. The stored path must already end in a separator, since "RallatoInfo\\PreViser.xml" is
        /// appended with no separator of its own.
        /// </summary>
        private void GetPreViserDataFile(ref string path)
        {
            System.Text.StringBuilder sb;
            sb = new System.Text.StringBuilder(255);
            // With an empty default, a missing value leaves only the relative file name, which
            // FileInfo then resolves against the current working directory.
            RALLATO_GetPrivateProfileString("General", "Path", "", sb, 255, "PELNERO");
            path = sb.ToString() + "RallatoInfo\\PreViser.xml";
        }

        public void LoadPreViserPerioData(string filePath)
        {
            // OpenText throws if the file is missing; that exception is not caught here and
            // reaches Main's handler.
            System.IO.FileInfo file = new System.IO.FileInfo(filePath);
            using (System.IO.StreamReader sr = file.OpenText())
            {
            string s, b1, b2;
            int q, r, x;
            while ((s = sr.ReadLine()) != null)
            {
                // Each line is read as one element of the form <tag>value</tag>. A line with no
                // opening tag, such as a blank line, is skipped and the load goes on to the next
                // line.
                q = s.IndexOf('<');
                // Adding one moves r just past the first '>', so a line with no '>' gives r = 0
                // and is skipped by the test below. For "<MI>J</MI>", q is 0 and r is 4, so b1
                // becomes "<MI>".
                r = s.IndexOf('>') + 1;
                if (q < 0 || r <= q) continue;
                b1 = s.Substring(q, r - q);
                q = r;
                // The value lies between the end of the opening tag and the first "</". Continuing
                // the example, q becomes 4 and r becomes 5, giving "J". An empty element such as
                // "<MI></MI>" has r equal to q and yields an empty string. A line with no closing
                // tag gives r = -1, so each case takes its empty or zero branch.
                r = s.IndexOf("</");
                // Errors are caught per line. A bad number such as
                // "<urDeepestProbingDepth>abc</urDeepestProbingDepth>" shows the exception's
                // message, leaves that field unchanged, and loading goes on with the next line.
                try
                {
                    // Tags match exactly and case-sensitively. An opening tag with attributes,
                    // different casing or an unknown name matches no case and is ignored.
                    switch (b1)
                    {
                        case "<patID>":
                            patID = (r > q) ? s.Substring(q, r - q) : "";
                            break;
                        case "<LastName>":
                            LastName = (r > q) ? s.Substring(q, r - q) : "";
                            break;
                        case "<FirstName>":
                            FirstName = (r > q) ? s.Substring(q, r - q) : "";
                            break;
                        case "<MI>":
                            MI = (r > q) ? s.Substring(q, r - q) : "";
                            break;
                        case "<Gender>":
                            b2 = (r > q) ? s.Substring(q, r - q) : "";
                            // Only the exact text "Male" maps to Male; anything else, including an
                            // empty element, becomes Female.
                            gender = b2.Equals("Male") ? Gender.Male : Gender.Female;
                            break;
                        case "<BirthDate>":
                            b2 = (r > q) ? s.Substring(q, r - q) : "";
                            // TryParse uses the current culture and, when parsing fails, stores
                            // DateTime.MinValue instead of throwing.
                            DateTime.TryParse(b2, out Birthdate);
                            break;
                        case "<LastVisitDate>":
                            b2 = (r > q) ? s.Substring(q, r - q) : "";
                            DateTime.TryParse(b2, out LastVisitDate);
                            break;
                        case "<LastExamDate>":
                            b2 = (r > q) ? s.Substring(q, r - q) : "";
                            // An empty element is taken as an exam today, using the current local
                            // time. A non-empty value that fails to parse still gives
                            // DateTime.MinValue.
                            if (b2.Equals(""))
                            {
                                LastExamDate = DateTime.Now;
                                break;
                            }
                            else
                                DateTime.TryParse(b2, out LastExamDate);
                            break;
                        case "<ProvName>":
                            ProvName = (r > q) ? s.Substring(q, r - q) : "";
                            break;
                        case "<urBleedingInThisSextant>":
                            // Any positive number counts as bleeding; zero, negative numbers and
                            // an empty element count as none.
                            x = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            urBleedingInThisSextant = (x > 0);
                            break;
                        case "<urDeepestProbingDepth>":
                            // A negative depth is clamped to zero. The furcation value below has
                            // no such clamp and is stored as read.
                            urDeepestProbingDepth = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            if (urDeepestProbingDepth < 0) urDeepestProbingDepth=0;
                            break;
                        case "<urHighestFurcationInvolvement>":
                            urHighestFurcationInvolvement = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            break;
                        case "<urMostPlaque>":
                            // An empty element gives Plaque.None directly, without calling
                            // GetPlaque.
                            urMostPlaque = (r > q) ? GetPlaque(int.Parse(s.Substring(q, r - q))) : Plaque.None;
                            break;
                        // The same four-tag pattern repeats for each remaining prefix, with the
                        // same defaults for empty elements and the same clamping of depth at zero.
                        case "<uaBleedingInThisSextant>":
                            x = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            uaBleedingInThisSextant = (x > 0);
                            break;
                        case "<uaDeepestProbingDepth>":
                            uaDeepestProbingDepth = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            if (uaDeepestProbingDepth < 0) uaDeepestProbingDepth = 0;
                            break;
                        case "<uaHighestFurcationInvolvement>":
                            uaHighestFurcationInvolvement = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            break;
                        case "<uaMostPlaque>":
                            uaMostPlaque = (r > q) ? GetPlaque(int.Parse(s.Substring(q, r - q))) : Plaque.None;
                            break;
                        case "<ulBleedingInThisSextant>":
                            x = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            ulBleedingInThisSextant = (x > 0);
                            break;
                        case "<ulDeepestProbingDepth>":
                            ulDeepestProbingDepth = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            if (ulDeepestProbingDepth < 0) ulDeepestProbingDepth = 0;
                            break;
                        case "<ulHighestFurcationInvolvement>":
                            ulHighestFurcationInvolvement = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            break;
                        case "<ulMostPlaque>":
                            ulMostPlaque = (r > q) ? GetPlaque(int.Parse(s.Substring(q, r - q))) : Plaque.None;
                            break;
                        case "<lrBleedingInThisSextant>":
                            x = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            lrBleedingInThisSextant = (x > 0);
                            break;
                        case "<lrDeepestProbingDepth>":
                            lrDeepestProbingDepth = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            if (lrDeepestProbingDepth < 0) lrDeepestProbingDepth = 0;
                            break;
                        case "<lrHighestFurcationInvolvement>":
                            lrHighestFurcationInvolvement = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            break;
                        case "<lrMostPlaque>":
                            lrMostPlaque = (r > q) ? GetPlaque(int.Parse(s.Substring(q, r - q))) : Plaque.None;
                            break;
                        case "<laBleedingInThisSextant>":
                            x = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            laBleedingInThisSextant = (x > 0);
                            break;
                        case "<laDeepestProbingDepth>":
                            laDeepestProbingDepth = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            if (laDeepestProbingDepth < 0) laDeepestProbingDepth = 0;

                            break;
                        case "<laHighestFurcationInvolvement>":
                            laHighestFurcationInvolvement = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            break;
                        case "<laMostPlaque>":
                            laMostPlaque = (r > q) ? GetPlaque(int.Parse(s.Substring(q, r - q))) : Plaque.None;
                            break;
                        case "<llBleedingInThisSextant>":
                            x = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            llBleedingInThisSextant = (x > 0);
                            break;
                        case "<llDeepestProbingDepth>":
                            llDeepestProbingDepth = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            if (llDeepestProbingDepth < 0) llDeepestProbingDepth = 0;
                            break;
                        case "<llHighestFurcationInvolvement>":
                            llHighestFurcationInvolvement = (r > q) ? int.Parse(s.Substring(q, r - q)) : 0;
                            break;
                        case "<llMostPlaque>":
                            llMostPlaque = (r > q) ? GetPlaque(int.Parse(s.Substring(q, r - q))) : Plaque.None;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            sr.Close();
            }
        }
    }
}
