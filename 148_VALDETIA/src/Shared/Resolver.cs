/*
 * Finds two installations once, on first use, by reading the 32-bit view of the local machine
 * registry. It then supplies assemblies the runtime fails to find from those folders. Load hooks
 * the handler onto the current AppDomain. The handler serves OpenDental's own assemblies and the
 * dependencies of assemblies loaded from OpenDental's folder from that folder. Any other request
 * falls back to the bin folder of the VALDETIA Desktop install.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;

namespace VALDETIA.Shared
{
    public static class Resolver
    {
        #region Variables

        private static readonly string VALDETIAPath;
        public static readonly bool IsVALDETIADesktopInstalled;
        private static readonly string OpenDentalPath;

        #endregion

        #region Constructors

        static Resolver()
        {
            try
            {
                // Registry32 selects the 32-bit view, so on 64-bit Windows the keys under
                // WOW6432Node are read.
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    using (RegistryKey key = hklm.OpenSubKey("SOFTWARE\\VALDETIA Desktop", false))
                    {
                        // A missing key or value throws and is swallowed, leaving
                        // IsVALDETIADesktopInstalled false.
                        VALDETIAPath = (string)key.GetValue("InstallLocation");
                        IsVALDETIADesktopInstalled = File.Exists(Path.Combine(VALDETIAPath, "VALDETIA.exe"));
                    }
                }
            }
            catch (Exception)
            {
                // VALDETIA is not Installed
            }
            try
            {
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    using (RegistryKey key = hklm.OpenSubKey("Software\\MakeMSI\\PersistingProperties\\OpenDental", false))
                    {
                        // The folder is normalized and its trailing separators are trimmed so it
                        // can be compared with a requesting assembly's directory. A missing key or
                        // value leaves it null, which disables both OpenDental branches.
                        OpenDentalPath = Path.GetFullPath((string)key.GetValue("INSTALLDIR"))
                                             .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    }
                }
            }
            catch (Exception)
            {
                // OpenDental is not Installed
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Load the Application on VALDETIA/OpenDental Assembly Resolve
        /// </summary>
        public static void Load()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string name = args.Name;
            // args.Name is a full display name such as "CDT, Version=..., Culture=neutral". Only
            // the simple name before the first comma is kept, so version and culture are ignored.
            if (name.IndexOf(',') >= 0)
                name = name.Substring(0, name.IndexOf(','));

            if (!string.IsNullOrEmpty(OpenDentalPath))
            {
                // Reference OpenDental's Assemblies
                if ((name.Equals("OpenDental", StringComparison.InvariantCultureIgnoreCase) ||
                    name.Equals("OpenDentBusiness", StringComparison.InvariantCultureIgnoreCase)) ||
                    name.Equals("CDT", StringComparison.InvariantCultureIgnoreCase))
                {
                    // .dll is tried before .exe. If neither exists, null is returned with no
                    // fallback to the VALDETIA folder.
                    foreach (var ext in new string[] { ".dll", ".exe" })
                    {
                        string path = Path.Combine(OpenDentalPath, name + ext);
                        if (File.Exists(path))
                            return Assembly.LoadFrom(path);
                    }

                    return null;
                }

                // Sharing OpenDental's Assemblies
                if (args.RequestingAssembly != null)
                {
                    // For a requester at C:\OpenDental\OpenDentBusiness.dll this gives
                    // C:\OpenDental, the same form in which OpenDentalPath is stored.
                    string dir = Path.GetDirectoryName(Path.GetFullPath(args.RequestingAssembly.Location))
                                     .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    if (string.Equals(dir, OpenDentalPath, StringComparison.InvariantCultureIgnoreCase) ||
                        name.Equals("CDT", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only the .dll form is looked for here, and a miss returns null without
                        // trying the VALDETIA folder.
                        string path = Path.Combine(OpenDentalPath, name + ".dll");
                        if (File.Exists(path))
                            return Assembly.LoadFrom(path);

                        return null;
                    }
                }
            }

            // Globally Sharing Assemblies
            if (IsVALDETIADesktopInstalled)
            {
                // Reached when OpenDental isn't installed or the request came from elsewhere.
                string path = Path.Combine(VALDETIAPath, "bin", name + ".dll");
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }

            // Null tells the runtime the assembly could not be supplied, so the original load
            // fails.
            return null;
        }

        #endregion
    }
}
