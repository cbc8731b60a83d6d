/*
 * A print dependency whose file lives in the ui\css folder under the print base path, with an
 * optional flag that forces a rewrite during validation.
 */
using System.IO;

namespace Report.Common.ReportBase
{
    public class PrintCssDependency : PrintDependency
    {
        #region Consts

        protected const string CssFolder = @"ui\css\";

        #endregion

        #region ~

        public PrintCssDependency(string name, string data, bool @override)
            : this(name, data)
        {
            Override = @override;
        }

        public PrintCssDependency(string name, string data)
            : base(Path.Combine(GetPrintBasePath(), CssFolder, name), data)
        {
        }

        #endregion
    }
}
