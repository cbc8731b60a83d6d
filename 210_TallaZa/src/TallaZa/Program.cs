/*
 * Runs the updater service through ServiceBase.Run after hooking assembly resolution. The resolver
 * first looks for a referenced assembly whose name equals the requested full name and loads it
 * from its CodeBase. Otherwise it tries a signed DLL with the simple name in the parent folder of
 * the executable's directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;

namespace TallaZa
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Hooked before the service object is created, so the handler can already resolve the
            // service's own dependencies.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new PelneroUpdaterWindowsService()
            };
            ServiceBase.Run(ServicesToRun);
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                Assembly assembly = null;
                var assemblyPath = string.Empty;
                var executingAssembly = Assembly.GetExecutingAssembly();
                // workingDir is one level above the folder that holds the executable.
                var workingDir = Directory.GetParent(Path.GetDirectoryName(executingAssembly.Location)).FullName;
                var referenceAssembly = Array.Find(executingAssembly.GetReferencedAssemblies(), a => a.Name == args.Name);
                if (referenceAssembly != null)
                {
                    assembly = Assembly.LoadFrom(referenceAssembly.CodeBase);
                }
                else
                {
                    assemblyPath = Path.Combine(workingDir, args.Name.Substring(0, args.Name.IndexOf(",", StringComparison.InvariantCultureIgnoreCase)) + ".dll");

                    // Check is file to load exists, and has valid certificate
                    if (!string.IsNullOrEmpty(assemblyPath)
                        && File.Exists(assemblyPath) && CertValidator.CertificateChecker.EnsureFileIsProperlySigned(assemblyPath, false))
                    {
                        Trace.TraceInformation("Assembly to load: " + args.Name + " - File was found in: " + assemblyPath);
                        assembly = Assembly.LoadFrom(assemblyPath);
                    }
                }
                // null tells the runtime that resolution failed, which happens when the DLL is
                // missing or fails the signature check.
                return assembly;
            
                }
            catch (Exception exc)
            {
                Trace.TraceError(exc.Message);
                return null;
            }
        }

    }
}
