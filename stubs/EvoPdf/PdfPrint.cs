// Stand-in for EvoPdf's PDF print component. It does not rasterise the PDF itself: Print hands the file to the
// machine's print system (CUPS's `lp`), on the printer, with the job name and the orientation that were set, fitted to the printable area.
using System;
using System.Diagnostics;
using System.Drawing.Printing;

namespace EvoPdf.PdfPrint
{
    public enum PrintColor { Color, Monochrome }

    public class PdfPrint
    {
        private PageSettings _pageSettings;

        public string LicenseKey { get; set; }
        public string DocumentName { get; set; }
        public PrintColor Color { get; set; }
        public PrinterSettings PrinterSettings { get; } = new PrinterSettings();

        public PageSettings DefaultPageSettings
        {
            get { return _pageSettings ?? (_pageSettings = new PageSettings(PrinterSettings)); }
        }

        public void Print(string pdfFile)
        {
            string args = "";
            if (!string.IsNullOrEmpty(PrinterSettings.PrinterName)) args += " -d " + Quote(PrinterSettings.PrinterName);
            if (!string.IsNullOrEmpty(DocumentName)) args += " -t " + Quote(DocumentName);
            // The page is fitted into the printer's printable area, as a print component does with its margins.
            args += " -o fit-to-page";
            if (_pageSettings != null && _pageSettings.Landscape) args += " -o landscape";
            if (Color == PrintColor.Monochrome) args += " -o ColorModel=Gray";
            ProcessStartInfo start = new ProcessStartInfo("lp", args + " " + Quote(pdfFile))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            using (Process lp = Process.Start(start))
            {
                string error = lp.StandardError.ReadToEnd();
                lp.StandardOutput.ReadToEnd();
                lp.WaitForExit();
                if (lp.ExitCode != 0) throw new InvalidOperationException("Printing failed: " + error.Trim());
            }
        }

        private static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }
    }
}
