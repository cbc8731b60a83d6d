using System.Linq;
using System.Xml.Linq;
using PerioReports.Tests;
using Xunit;

namespace RptExamComparison.Tests
{
    public class ExamComparisonTests
    {
        static readonly XNamespace Ns = "www.pelnero.com";

        [Fact]
        public void TwoExamsAreComparedInTheReportXml()
        {
            var data = new PerioData { Selected = new[] { "ExamComparisonReport" } };
            XElement root = XDocument.Parse(PerioData.FormatReportXml("ExamComparison", data)).Root;

            Assert.Equal("True", root.Element(Ns + "PrintableReports").Element(Ns + "ExamComparison").Value);
            XElement comparison = root.Element(Ns + "Reports").Elements(Ns + "Report").ElementAt(2);
            Assert.Equal("Graphic", (string)comparison.Attribute("Name"));
            Assert.Equal("2", (string)comparison.Attribute("Exams"));
            Assert.Equal("06/01/26", (string)comparison.Element(Ns + "Exam0").Attribute("Date"));
            Assert.Equal("0xFF0000", comparison.Element(Ns + "Exam1").Value);
            Assert.Equal("False", (string)root.Descendants(Ns + "SSN").Single().Attribute("Show"));
        }

        [Fact]
        public void DataOfAnotherKindIsRefused()
        {
            Assert.False(PerioData.LoadReport("ExamComparison").VerifyExeData("not perio data"));
        }
    }
}
