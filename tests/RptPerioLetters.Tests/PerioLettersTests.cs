using System.Linq;
using System.Windows.Forms;
using PerioReports.Tests;
using Rallato.Common.Reports;
using Rallato.ReportEngine;
using Xunit;

namespace RptPerioLetters.Tests
{
    public class PerioLettersTests
    {
        [Fact]
        public void SelectedLetterIsFilledFromItsTemplateAndLeftOpenInWord()
        {
            var data = new PerioData { Selected = new[] { "Patient Initial" } };

            Assert.Equal(EPrintStatus.Printed, new ReportGenerator().RunReport("PerioLetters", "", data));

            // Not printed automatically, so Word (its stand-in) keeps the filled letter open.
            Form word = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Document - Word");
            string letter = word.Controls[0].Text;
            word.Close();
            Assert.Contains("Dear Anna Smith,", letter);
            Assert.Contains("your visit on December 1, 2026.", letter);
            Assert.Contains("Our examination found: moderate chronic periodontitis.", letter);
            Assert.DoesNotContain("COMMENTS", letter);
        }
    }
}
