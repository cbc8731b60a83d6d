/*
 * Loads an assembly from a file path and installs it into, or removes it from, the global assembly
 * cache through the Fusion assembly cache interface. AddtoGAC and the instance RemoveFromGAC first
 * load the assembly with GetAssembly and then use its Location or FullName. The static
 * RemoveFromGAC takes a full name directly and needs no file. Each native step returns an HRESULT,
 * and any nonzero value becomes an ApplicationException that shows it in hex.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    public class AssemblyInstaller
    {
        // The first method imports the CreateAssemblyCache function from the fusion.dll using .NET interop.
        [DllImport("Fusion.dll", CharSet = CharSet.Auto)]
        internal static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, uint dwReserved);

        string assemblyPath = "";

        public AssemblyInstaller(string assemblyPath)
        {
            this.assemblyPath = assemblyPath;
        }

        /// <summary>
        /// Virtual so a subclass can supply the assembly another way; a missing file throws
        /// FileNotFoundException before any load is tried.
        /// </summary>
        public virtual Assembly GetAssembly()
        {
            Assembly assembly = null;

            if (File.Exists(assemblyPath))
                assembly = Assembly.LoadFrom(assemblyPath);
            else
                throw new FileNotFoundException(string.Format("File not found: {0}", assemblyPath));

            if (null == assembly)
                throw new Exception(string.Format("Failed to load assembly {0}!", assemblyPath));

            return assembly;
        }

        public void AddtoGAC()
        {
            string assemblyLocation = GetAssembly().Location;

            IAssemblyCache ac = null;
            int hr = CreateAssemblyCache(out ac, 0);

            // {0:X} prints the HRESULT as unsigned hex, so -1 shows as FFFFFFFF.
            if (0 != hr)
                throw new ApplicationException(
                        string.Format("Failed to get AssemblyCache interface! ({0:X})",
                            hr)
                        );

            // Installs from the loaded assembly's Location, which for LoadFrom is the file it was
            // loaded from.
            hr = ac.InstallAssembly((uint)0, assemblyLocation, (IntPtr)0);

            if (0 != hr)
                throw new ApplicationException(
                            string.Format("Failed to add this assembly to the GAC! ({0:X})",
                            hr)
                            );
        }

        public void RemoveFromGAC()
        {
            string assemblyFullName = GetAssembly().FullName;

            IAssemblyCache ac = null;
            int hr = CreateAssemblyCache(out ac, 0);

            if (0 != hr)
                throw new ApplicationException(
                        string.Format("Failed to get AssemblyCache interface! ({0:X})", hr));

            uint h = 0;

            // Only hr decides success; the value written to h is not checked.
            hr = ac.UninstallAssembly(1, assemblyFullName, (IntPtr)0, out h);

            if (0 != hr)
                throw new ApplicationException(
                            string.Format("Failed to remove this assembly from the GAC! ({0:X})", hr));
        }

        /// <summary>
        /// Needs only the full display name, so it can remove an assembly whose file is no longer
        /// on disk.
        /// </summary>
        public static void RemoveFromGAC(string fullName)
        {
            IAssemblyCache ac = null;
            int hr = CreateAssemblyCache(out ac, 0);

            if (0 != hr)
                throw new ApplicationException(
                        string.Format("Failed to get AssemblyCache interface! ({0:X})", hr));

            uint h = 0;

            hr = ac.UninstallAssembly(2, fullName, (IntPtr)0, out h);

            if (0 != hr)
                throw new ApplicationException(
                            string.Format("Failed to remove this assembly from the GAC! ({0:X})", hr));
        }
    }
}
