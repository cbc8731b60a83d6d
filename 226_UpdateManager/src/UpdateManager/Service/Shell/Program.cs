/*
 * Runs the updater as a Windows service after hooking assembly resolution, so that dependencies
 * outside the executable's folder can be loaded.
 */
using System;
using System.ServiceProcess;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using CertValidator;
namespace UpdateManager.Service.Shell
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // The handler is attached before the service runs, so that later load failures in the
            // service reach it.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            ServiceBase.Run(new ServiceBase[]
            {
            new UpdaterMainServices()
            });
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                Assembly ret = null;
                var currentFull = string.Empty;

                var exeAssembly = Assembly.GetExecutingAssembly();
                var mainProductRoot = Directory.GetParent(Path.GetDirectoryName(exeAssembly.Location)).FullName;
                // If args.Name equals the simple name of a referenced assembly, that assembly is
                // loaded from the reference's CodeBase.
                var reference = Array.Find(exeAssembly.GetReferencedAssemblies(), a => a.Name == args.Name);

                if (reference != null)
                {
                    ret = Assembly.LoadFrom(reference.CodeBase);
                }
                else
                {
                    currentFull = Path.Combine(mainProductRoot, args.Name.Substring(0, args.Name.IndexOf(",", StringComparison.InvariantCultureIgnoreCase)) + @".dll");
                    if (!string.IsNullOrWhiteSpace(currentFull) && File.Exists(currentFull) && CertificateChecker.EnsureFileIsProperlySigned(currentFull, false))
                    {
                        Trace.TraceInformation("Assembly to load: "+ args.Name + " - File was found in: " + currentFull);
                        ret = Assembly.LoadFrom(currentFull);
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as unresolved by returning null; a name with
                // no comma makes Substring throw and ends up here too.
                Trace.TraceError(ex.Message);
                return null;
            }
           
        }
    }
}
