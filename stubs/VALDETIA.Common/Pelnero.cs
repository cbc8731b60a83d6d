// Stand-in for VALDETIA.Common's Pelnero integration: the partner credentials (none are shipped here) and the Pelnero calls the bridge makes.
using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VALDETIA.Common
{
    public static class Pelnero
    {
        public static string Username => string.Empty;
        public static string Password => string.Empty;
        public static string Keyfile => string.Empty;
    }

    /// <summary>
    /// The Pelnero side of the bridge: practice data source, document files and the suite's settings.
    /// </summary>
    public static class API
    {
        /// <summary>
        /// Sign-in is not rebuilt: the credentials are not checked.
        /// </summary>
        public static void Initialize(string username, string password, string keyfile)
        {
        }

        /// <summary>
        /// The suite's practice data source.
        /// </summary>
        public static string GetConnectionString() => "DSN=c-treeACE ODBC Driver";

        /// <summary>
        /// The patient's files: those in the patient's folder (named by GUID) under the document path.
        /// </summary>
        public static List<string> ExtSelectFiles(string patientGuid)
        {
            string folder = Path.Combine(RegFuncs.GetDocPath(), patientGuid);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).ToList() : new List<string>();
        }

        /// <summary>
        /// The suite's More Info window is not rebuilt; the request is written to standard error.
        /// </summary>
        public static void MoreInfo(string patientGuid)
        {
            Console.Error.WriteLine("More Info: " + patientGuid);
        }

        public static void VALDETIASetFilenamePath(string exePath)
        {
            RegFuncs.WriteAppSettings("VALDETIA", "ExePath", exePath);
        }

        /// <summary>
        /// Registers a component that the suite loads: its file, its type and its kind (1: chart panel).
        /// </summary>
        public static void RegisterIntegrationComponent(string componentGuid, string path, string typeName, int kind)
        {
            string section = "Integration\\" + componentGuid;
            RegFuncs.WriteAppSettings(section, "Path", path);
            RegFuncs.WriteAppSettings(section, "Type", typeName);
            RegFuncs.WriteAppSettings(section, "Kind", kind);
        }
    }
}
