using System.Linq;
using System.Xml.Linq;
using PerioReports.Tests;
using Xunit;

namespace RptPerioExamReports.Tests
{
    public class PerioExamReportsTests
    {
        static readonly XNamespace Ns = "www.pelnero.com";

        [Fact]
        public void ExamMeasurementsAreWrittenPerToothAndSite()
        {
            var data = new PerioData { Selected = new[] { "DataChartReport" } };
            XElement exam = XDocument.Parse(PerioData.FormatReportXml("PerioExamReports", data)).Root.Element(Ns + "Exam");

            XElement site = exam.Element(Ns + "Tooth3").Element(Ns + "SiteFC");
            Assert.Equal("5", site.Element(Ns + "ProbingDepth").Value);
            Assert.Equal("2", site.Element(Ns + "GingivalMargin").Value);
            Assert.Equal("neg", (string)site.Element(Ns + "GingivalMargin").Attribute("num"));
            Assert.Equal("7", site.Element(Ns + "ClinicalAttachmentLevel").Value);
            Assert.Equal("True", site.Element(Ns + "Bleeding").Value);
            Assert.Equal("1", site.Element(Ns + "Mobility").Value);
            Assert.Equal("1", exam.Element(Ns + "Tooth14").Element(Ns + "SiteFL").Element(Ns + "Fucation").Value);
            // A missing tooth: code 13 and blank measurements.
            XElement missing = exam.Element(Ns + "Tooth1");
            Assert.Equal("13", missing.Element(Ns + "ToothCode").Value);
            Assert.Equal("", missing.Element(Ns + "SiteFL").Element(Ns + "ProbingDepth").Value);
        }
    }
}
