/*
 * Pairs a target file path with the text it should contain, writes that text during validation,
 * and locates the Print folder beside the entry assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace Report.Common.ReportBase
{
    public abstract class PrintDependency
    {
        public PrintDependency(string path, string data)
        {
            FilePath = path;
            Data = data;
        }

        public string FilePath { get; set; }
        public string Data { get; }

        protected bool Override { get; set; }

        public virtual void Validate()
        {
            // The path is normalized through Uri.LocalPath. An existing file is kept unless
            // Override is set.
            var filePath = new Uri(FilePath).LocalPath;
            if (!File.Exists(filePath) || Override)
            {
                File.WriteAllText(filePath, Data);
            }
        }

        public static string GetPrintBasePath()
        {
            var assemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
            // Returns an empty string when the entry assembly has no location, which leaves
            // dependency paths relative.
            return assemblyPath != null ? Path.Combine(assemblyPath, "Print") : string.Empty;
        }
    }
}
