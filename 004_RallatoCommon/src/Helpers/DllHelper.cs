/*
 * Finds an assembly from a file name by searching the assemblies already loaded in the current
 * domain, and loads it by name only when none of them matches.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Rallato.Common.Helpers
{
    public static class DllHelper
    {
        /// <summary>
        /// Gets the Assembly based on its filename.
        /// </summary>
        /// <param name="assemblyFileName"></param>
        /// <returns></returns>
        public static Assembly GetAssembly(string assemblyFileName)
        {
            if (string.IsNullOrWhiteSpace(assemblyFileName))
                throw new ArgumentException("assemblyFileName can not be null or empty", "assemblyFileName");

            // Directory and extension are removed, so "Foo.Bar.dll" is searched for as "Foo.Bar".
            var assemblyName = System.IO.Path.GetFileNameWithoutExtension(assemblyFileName);

            var alreadyLoadedAssembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => a.FullName.ToLowerInvariant().Contains(assemblyName));
            if (alreadyLoadedAssembly == null)
                alreadyLoadedAssembly = Assembly.Load(assemblyName);

            return alreadyLoadedAssembly;
        }
    }
}
