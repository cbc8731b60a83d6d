/*
 * Applies XSLT templates to XML report data, either from the XML data file to an HTML file or from
 * an in-memory XDocument to an HTML string. File paths resolve under a Print subfolder of the
 * folder that RegFuncs reports, computed on first use and then cached.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Rallato.Shared.Nondb;

namespace HtmlReportsViewer.ReportProcessors
{
    public class BaseHtmlReportProcessor 
    {
        private const string TEMP_REPORT_SUBFOLDER = "Print";
        private readonly string REPORTS_TEMP_XML_FILE_NAME;
        private string xmlDataFile;
        private string exePath;

        public string XMLDataFile
        {
            // Cached after the first read; the file name comes from the constructor.
            get { return xmlDataFile ?? (xmlDataFile = this.GetPathToFile(REPORTS_TEMP_XML_FILE_NAME)); }
        }

        protected string ExePath
        {
            get { return exePath ?? (exePath = RegFuncs.GetPelneroExePath()); }
        }

        public BaseHtmlReportProcessor(string reportsTempXmlFile) 
        {
            REPORTS_TEMP_XML_FILE_NAME = reportsTempXmlFile;
        }

        protected string GenerateReport(string xslTemplatePath, string htmlOutputPath)
        {
            // The compiled transform reads XMLDataFile and writes directly to htmlOutputPath,
            // which is returned unchanged.
            XmlReader xslReader = new XmlTextReader(xslTemplatePath);
            XslCompiledTransform xslT = new XslCompiledTransform();

            xslT.Load(xslReader);

            xslT.Transform(XMLDataFile, htmlOutputPath);

            return htmlOutputPath;
        }

        protected string GenerateReport(string xslTemplatePath, XDocument xmlData)
        {
            // check if root path is set for images in your html template.
            if (xmlData.Element("BasePath") == null)
            {
                // For example, a template at Templates\Visit.xsl adds a BasePath element holding
                // Templates\ under the root.
                var currentDirectory = Path.GetDirectoryName(xslTemplatePath) + "\\";
                xmlData.Root.Add(new XElement("BasePath", currentDirectory));
            }
            using (Utf8StringWriter output = new Utf8StringWriter())
            {
                using (XmlReader xslReader = new XmlTextReader(xslTemplatePath))
                {
                    XslCompiledTransform xslT = new XslCompiledTransform();
                    xslT.Load(xslReader);
                    // No XSLT arguments are passed; the result is collected in the writer and
                    // returned as text.
                    xslT.Transform(xmlData.CreateReader(), null, output);
                    return output.ToString();
                }
            }
        }   

        protected string GetPathToFile(string fileName)
        {
            // For example, the file name data.xml gives the executable folder followed by
            // Print\data.xml.
            return Path.Combine(ExePath, TEMP_REPORT_SUBFOLDER, fileName);
        }
    }
}
