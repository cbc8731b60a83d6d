// Test helper, linked into the report test projects: does the reporting host's part (the host is
// not in the tree) by serializing a report's data to XML and running it through the report's XSLT.
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace ReportRendering
{
    internal static class ReportHtml
    {
        internal static string Render(object data, string template)
        {
            var xml = new StringWriter();
            new XmlSerializer(data.GetType()).Serialize(xml, data);
            var transform = new XslCompiledTransform();
            transform.Load(XmlReader.Create(new StringReader(template)));
            var html = new StringWriter();
            transform.Transform(XmlReader.Create(new StringReader(xml.ToString())), null, html);
            return html.ToString();
        }
    }
}
