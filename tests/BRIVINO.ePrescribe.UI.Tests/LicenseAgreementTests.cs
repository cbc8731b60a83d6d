using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// LicenseAgreementView (WPF) loads ePrescribeEULA.rtf from the program's folder as RTF; WinForms' RTF reader stands in for its TextRange.Load.
public class LicenseAgreementTests
{
    [Fact]
    public void TheAgreementBesideTheProgramsReadsAsRichText()
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ePrescribeEULA.rtf");
        using (var box = new RichTextBox { Rtf = File.ReadAllText(path) })
            Assert.StartsWith("ePrescribe End User License Agreement", box.Text);
    }
}
