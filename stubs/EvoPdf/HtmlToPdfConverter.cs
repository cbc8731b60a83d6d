// Stand-in for EvoPdf's HtmlToPdfConverter. The HTML renderer is not rebuilt: ConvertUrl fetches the page, ConvertHtml
// takes the HTML text, ConvertHtmlFileToFile reads an HTML file; each writes the text (tags stripped) as lines on PDF
// pages of the chosen size, orientation and margins, with the footer text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace EvoPdf
{
    public enum TriggeringMode { Auto, Delayed, Manual }

    public enum PdfPageOrientation { Portrait, Landscape }

    /// <summary>A page size in points (1/72 inch).</summary>
    public class PdfPageSize
    {
        public static readonly PdfPageSize Letter = new PdfPageSize(612, 792);
        public static readonly PdfPageSize Legal = new PdfPageSize(612, 1008);

        public PdfPageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
        public float Height { get; }
    }

    public enum HorizontalTextAlign { Left, Center, Right }

    public class PdfDocumentOptions
    {
        public PdfPageSize PdfPageSize { get; set; } = PdfPageSize.Letter;
        public PdfPageOrientation PdfPageOrientation { get; set; }
        public bool FitHeight { get; set; }
        public float RightMargin { get; set; }
        public float LeftMargin { get; set; }
        public float TopMargin { get; set; }
        public float BottomMargin { get; set; }
        public bool EmbedFonts { get; set; }
        public bool FitWidth { get; set; }
        public bool ShowFooter { get; set; }
        public float BottomSpacing { get; set; }
    }

    public class TextElement
    {
        public TextElement(float x, float y, string text, Font font)
        {
            Text = text;
            Font = font;
        }

        public string Text { get; }
        public Font Font { get; }
        public HorizontalTextAlign TextAlign { get; set; }
    }

    public class PdfFooterOptions
    {
        internal readonly List<TextElement> Elements = new List<TextElement>();
        public float FooterHeight { get; set; }
        public void AddElement(TextElement element) { Elements.Add(element); }
    }

    public class HtmlToPdfConverter
    {
        public string LicenseKey { get; set; }
        public int HtmlViewerWidth { get; set; }
        public TriggeringMode TriggeringMode { get; set; }
        public string MediaType { get; set; }
        public int ConversionDelay { get; set; }
        public PdfDocumentOptions PdfDocumentOptions { get; } = new PdfDocumentOptions();
        public PdfFooterOptions PdfFooterOptions { get; } = new PdfFooterOptions();

        public byte[] ConvertUrl(string url)
        {
            string html;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                html = client.DownloadString(url);
            }
            return ConvertHtml(html, url);
        }

        /// <summary>The base URL is what relative links would resolve against; text needs none.</summary>
        public byte[] ConvertHtml(string html, string baseUrl)
        {
            string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<(br|/p|/div|/tr|/h[1-6]|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " "));
            List<string> lines = new List<string>();
            foreach (string raw in text.Split('\n'))
            {
                string line = Regex.Replace(raw, "\\s+", " ").Trim();
                if (line.Length > 0) lines.Add(line);
            }
            return WritePdf(lines);
        }

        public void ConvertHtmlToFile(string html, string baseUrl, string outFile)
        {
            File.WriteAllBytes(outFile, ConvertHtml(html, baseUrl));
        }

        public void ConvertHtmlFileToFile(string htmlFile, string outFile)
        {
            File.WriteAllBytes(outFile, ConvertHtml(File.ReadAllText(htmlFile), new Uri(Path.GetFullPath(htmlFile)).AbsoluteUri));
        }

        private byte[] WritePdf(List<string> lines)
        {
            PdfDocumentOptions o = PdfDocumentOptions;
            PdfPageSize size = o.PdfPageSize ?? PdfPageSize.Letter;
            bool landscape = o.PdfPageOrientation == PdfPageOrientation.Landscape;
            float width = landscape ? size.Height : size.Width, height = landscape ? size.Width : size.Height;
            lines = Wrap(lines, Math.Max(10, (int)((width - o.LeftMargin - o.RightMargin - 20) / 5.5f)));
            const float lineHeight = 14;
            int perPage = Math.Max(1, (int)((height - o.TopMargin - o.BottomMargin - 30) / lineHeight));
            int pages = Math.Max(1, (lines.Count + perPage - 1) / perPage);
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            for (int p = 0; p < pages; p++) kids.Append((4 + p * 2) + " 0 R ");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            for (int p = 0; p < pages; p++)
            {
                StringBuilder s = new StringBuilder("BT /F1 10 Tf\n");
                float y = height - o.TopMargin - 20;
                for (int i = p * perPage; i < Math.Min(lines.Count, (p + 1) * perPage); i++, y -= lineHeight)
                {
                    s.Append(Line(o.LeftMargin + 10, y, lines[i]));
                }
                if (o.ShowFooter)
                {
                    foreach (TextElement e in PdfFooterOptions.Elements)
                    {
                        string footer = e.Text.Replace("&p;", (p + 1).ToString()).Replace("&P;", pages.ToString());
                        float x = e.TextAlign == HorizontalTextAlign.Left ? o.LeftMargin + 10
                            : e.TextAlign == HorizontalTextAlign.Center ? width / 2 - footer.Length * 2.5f : width - o.RightMargin - 10 - footer.Length * 5;
                        s.Append(Line(x, o.BottomMargin + 10, footer));
                    }
                }
                s.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + F(width) + " " + F(height) + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + p * 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(s.ToString()) + " >>\nstream\n" + s + "\nendstream");
            }
            MemoryStream ms = new MemoryStream();
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int off in offsets) pdf.Append(off.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        // Breaks lines longer than the page takes (about 5.5 points a character at 10 points) at spaces.
        private static List<string> Wrap(List<string> lines, int perLine)
        {
            List<string> wrapped = new List<string>();
            foreach (string line in lines)
            {
                string rest = line;
                while (rest.Length > perLine)
                {
                    int cut = rest.LastIndexOf(' ', perLine);
                    if (cut <= 0) cut = perLine;
                    wrapped.Add(rest.Substring(0, cut).TrimEnd());
                    rest = rest.Substring(cut).TrimStart();
                }
                wrapped.Add(rest);
            }
            return wrapped;
        }

        private static string Line(float x, float y, string text)
        {
            StringBuilder t = new StringBuilder();
            foreach (char c in text)
            {
                if (c > 126 || c < 32) t.Append('?');
                else if (c == '(' || c == ')' || c == '\\') t.Append('\\').Append(c);
                else t.Append(c);
            }
            return "1 0 0 1 " + F(x) + " " + F(y) + " Tm (" + t + ") Tj\n";
        }

        private static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
    }
}
