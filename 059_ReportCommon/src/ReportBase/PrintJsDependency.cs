/*
 * Print dependency for a script file, located by joining the print base path, the Scripts folder
 * and the given name, so a name such as a.js resolves to a path ending in Scripts\a.js.
 */
using System.IO;

namespace Report.Common.ReportBase
{
    /// <summary>
    /// Dependency: JS
    /// </summary>
    public class PrintJsDependency : PrintDependency
    {
        protected const string JsFolder = @"Scripts\";

        public PrintJsDependency(
            string name,
            string data,
            bool @override
        ) : this(name, data)
        {
            // The path is already built by the two-argument constructor, so only the override flag
            // is added here.
            Override = @override;
        }

        public PrintJsDependency(
            string name,
            string data
        ) : base(
                Path.Combine(GetPrintBasePath(), JsFolder, name),
                data
            )
        {
        }
    }
}
