/*
 * Turns one case-report XML string into an ordered list of HTML page strings: an optional cover
 * page, the treatment-case pages, then optional education, signed-consent and snapshot pages, each
 * gated by a flag under PrintOptions. Sections that need splitting are first rendered into the
 * hidden WebBrowser, whose script reaches the ScriptManager through ObjectForScripting.
 * GetDividedPages waits for it to report IsReady, and the per-page XDocuments it collects are then
 * transformed again with their XSL templates. The counter _pageNumberNode is shared by every
 * section and advances once per numbered page, so the sections must run in the order
 * PrepareReportPages calls them. Snapshot pages are split here instead, six images per step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;

namespace HtmlReportsViewer.ReportProcessors
{
    public class TxPlannerHtmlReportsProcessor : BaseHtmlReportProcessor, IHtmlReportProcessor, IDisposable
    {
        /// <summary>
        /// Each snapshot document after the first starts six SnapshotImage elements later; with
        /// RecCount 14 the three documents hold 14, 8 and 2 images.
        /// </summary>
        private const int SNAPSHOTS_PER_PAGE = 6;
        /// <summary>
        /// Serves two roles: the limit compared with elapsed seconds in GetDividedPages, and the
        /// bound below which page numbers get a leading zero (7 becomes "07", 12 stays "12").
        /// </summary>
        private const int REPORT_PREPERATION_TIME = 10; //10seconds 

        /// <summary>
        /// Hidden browser reused for every pre-rendering pass; it is created with the processor and
        /// released in Dispose.
        /// </summary>
        private readonly WebBrowser _processHtmlBrowser;
        /// <summary>
        /// Set by RemoveNodes and read by the SnapshotPagesGeneration loop; it becomes false once a
        /// document has at most one node of the requested name, which ends the loop.
        /// </summary>
        private bool _hasNode;
        /// <summary>
        /// Next page number to print, starting at 1 and shared across all sections;
        /// ProcessPageDividing and ProcessLastPageOnly advance it once per page they render.
        /// </summary>
        private int _pageNumberNode = 1;

        public TxPlannerHtmlReportsProcessor()
            : base("TxCaseReport.xml")
        {
            _processHtmlBrowser = new WebBrowser();
            // Keeps script errors in the off-screen pages from raising dialogs while the wait
            // loops run.
            _processHtmlBrowser.ScriptErrorsSuppressed = true;
        }

        public List<string> PrepareReportPages(string xmlData)
        {
            var pages = new List<string>();
            var xslTemplatePathTreatmentCase = GetPathToFile("TreatmentCase.xsl");
            // Turns each default namespace declaration into one with an xsl prefix, so elements
            // are parsed without a namespace and plain names such as PrintOptions match them in
            // the queries below.
            xmlData = xmlData.Replace("xmlns", "xmlns:xsl");
            // Element text starting with 0x gets # instead, e.g. >0x1A2B3C becomes >#1A2B3C.
            xmlData = xmlData.Replace(">0x", ">#");
            var xmlDoc = XDocument.Parse(xmlData);

            var basePath = Path.GetDirectoryName(xslTemplatePathTreatmentCase) + "\\";
            // The template folder with a trailing backslash is appended to the root as BasePath,
            // making it available to every later transform of xmlDoc.
            xmlDoc.Root.Add(new XElement("BasePath", basePath));


            // Captured before the flags below are added, so IsPageChecked reads the options as
            // supplied in the input.
            var reports = xmlDoc.Descendants().Elements("PrintOptions").ToList();

            // The cover page is rendered from xmlDoc before the display flags and PageNumber are
            // added.
            if (IsPageChecked(reports, "UseCoverPage"))
            {
                var xslTemplatePathCoverPage = GetPathToFile("CoverPage.xsl");
                //Generate coverpage
                pages.Add(GenerateReport(xslTemplatePathCoverPage, xmlDoc));
            }

            // These flags go into the first PrintOptions only; PageNumber starts at the current
            // counter value, 1 for a new processor, and unlike later values it is not zero-padded.
            xmlDoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("NeedJavaScriptLibraries", "True"));
            xmlDoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("ShowInsuranceProvider", "True"));
            xmlDoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("ShowSummary", "True"));
            xmlDoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("ShowAlternateCase", "True"));
            xmlDoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("PageNumber", _pageNumberNode));

            // Every ProcRec is marked for display before the treatment-case pass.
            xmlDoc.Descendants().Elements("ProcRec").ToList().ForEach(x => { x.Add(new XElement("ShowProc", "True")); });
            // The ScriptManager gets the rewritten XML string and is exposed to the hidden
            // browser's script; the same instance collects the divided pages for every later
            // section.
            var scriptManager = new ScriptManager(xmlData);
            _processHtmlBrowser.ObjectForScripting = scriptManager;

            // Blocks until the treatment-case page has loaded and scriptManager reports ready; its
            // XmlTxProcedurePages are read afterwards.
            GetDividedPages(xslTemplatePathTreatmentCase, xmlDoc, scriptManager);

            // Reset after the pre-rendering pass; the education and consent sections set it True
            // again before their own passes.
            xmlDoc.Descendants().Elements("PrintOptions").ToList().Elements("NeedJavaScriptLibraries").First().Value = "False";

            pages.AddRange(ProcessPageDividing(scriptManager.XmlTxProcedurePages, "TreatmentCase.xsl", "TreatmentCase{0}.html"));

            // Each optional section needs its flag, its report element, and a RecCount other than
            // "0"; an element without a RecCount attribute makes .Value throw.
            if (IsPageChecked(reports, "ShowPatEducation") && xmlDoc.Root.Element("PatientEducationReport") != null &&
                xmlDoc.Root.Element("PatientEducationReport").Attribute("RecCount").Value != "0")
            {
                EducationPageGeneration(pages, xmlDoc, scriptManager);
            }
            if (IsPageChecked(reports, "ShowSignedConsent") && xmlDoc.Root.Element("SignedConsentReport") != null &&
                xmlDoc.Root.Element("SignedConsentReport").Attribute("RecCount").Value != "0")
            {
                SignPageGeneration(pages, xmlDoc, scriptManager);
            }
            if (IsPageChecked(reports, "ShowSnapshots") && xmlDoc.Root.Element("SnapshotReport") != null &&
                xmlDoc.Root.Element("SnapshotReport").Attribute("RecCount").Value != "0")
            {
                // Only this section works from the xmlData string rather than xmlDoc, so its
                // documents lack BasePath and the flags added above; ProcessPageDividing adds
                // PageNumber to them.
                xmlData = SnapshotPagesGeneration(xmlData, pages, xmlDoc);
            }

            return pages;
        }

        /// <summary>
        /// Renders each SignedConsent separately: the document is reduced to that one consent and
        /// pre-rendered so scriptManager can split it, and the split pages that still lack a
        /// PageNumber are numbered and transformed.
        /// </summary>
        private void SignPageGeneration(List<string> pages, XDocument xmlDoc, ScriptManager scriptManager)
        {
            var xslTemplateSignedConsent = GetPathToFile("SignedConsent.xsl");
            // The list is taken before the loop removes these elements from the document, so every
            // consent is still visited.
            var signs = xmlDoc.Descendants().Elements("SignedConsent").ToList();
            var htmlPageName = "SignedConsentPrepare{0}.html";
            var i = 0;
            foreach (var sign in signs)
            {
                GetPathToFile(string.Format(htmlPageName, i));
                // Removing all consents and then adding a copy of the current one to the first
                // SignedConsentReport leaves only that consent in the document for this pass.
                xmlDoc.Descendants().Elements("SignedConsent").ToList().ForEach(x => { x.Remove(); });
                ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "NeedJavaScriptLibraries", "True");
                ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "NeedSignPicture", "True");
                xmlDoc.Descendants().Elements("SignedConsentReport").ToList().First().Add(new XElement(sign));

                // Tells scriptManager which consent is being rendered before the pre-rendering
                // pass.
                scriptManager.CurrentSignNote = sign;
                GetDividedPages(xslTemplateSignedConsent, xmlDoc, scriptManager);
                // Sets the shared document's PageNumber to the current counter, zero-padded below
                // 10.
                xmlDoc.Descendants().Elements("PrintOptions").ToList().Elements("PageNumber").First().Value = _pageNumberNode < REPORT_PREPERATION_TIME ? "0" + _pageNumberNode : _pageNumberNode.ToString();

                // Only the split pages that still have no PageNumber are numbered and rendered.
                pages.AddRange(ProcessLastPageOnly(scriptManager.XmlSignPages, xslTemplateSignedConsent, string.Format(htmlPageName, i + "{0}_")));
                xmlDoc.Descendants().Elements("PrintOptions").ToList().Elements("NeedJavaScriptLibraries").First().Value = "False";
                i++;
            }
        }

        /// <summary>
        /// Splits the snapshot report into successive documents: each pass parses the current
        /// string, then strips the first six SnapshotImage elements, or the remaining count. With
        /// RecCount 14 the counter goes 14, 8, 2, 0 and the documents hold 14, 8 and 2 images. The
        /// loop also stops early when RemoveNodes finds at most one image left.
        /// </summary>
        private string SnapshotPagesGeneration(string xmlData, List<string> pages, XDocument xmlDoc)
        {
            var xmlsDocs = new List<XDocument>();
            _hasNode = true;
            var totalSnapCount = int.Parse(xmlDoc.Root.Element("SnapshotReport").Attribute("RecCount").Value);
            while (_hasNode && totalSnapCount != 0)
            {
                xmlsDocs.Add(XDocument.Parse(xmlData));
                if (totalSnapCount > SNAPSHOTS_PER_PAGE)
                {
                    xmlData = RemoveNodes(xmlData, "SnapshotImage", SNAPSHOTS_PER_PAGE);
                    totalSnapCount -= SNAPSHOTS_PER_PAGE;
                }
                else
                {
                    xmlData = RemoveNodes(xmlData, "SnapshotImage", totalSnapCount);
                    totalSnapCount = 0;
                }
            }
            pages.AddRange(ProcessPageDividing(xmlsDocs, "PresenterSnapshots.xsl", "PresenterSnapshots{0}.html"));
            return xmlData;
        }

        /// <summary>
        /// Marks every PatEducationData for image display and turns on JavaScript libraries for one
        /// pre-rendering pass. The pages scriptManager collects are then numbered and transformed
        /// with the same template, and the flag is set back to False on both sides of that step.
        /// </summary>
        private void EducationPageGeneration(List<string> pages, XDocument xmlDoc, ScriptManager scriptManager)
        {
            var xslTemplatePatientEducation = GetPathToFile("PatientEducation.xsl");
            GetPathToFile("PatientEducation{0}.html");
            xmlDoc.Descendants().Elements("PatEducationData").ToList().ForEach(x => { x.Add(new XElement("DisplayImage", "True")); });
            ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "NeedJavaScriptLibraries", "True");
            GetDividedPages(xslTemplatePatientEducation, xmlDoc, scriptManager);
            xmlDoc.Descendants().Elements("PrintOptions").ToList().Elements("NeedJavaScriptLibraries").First().Value = "False";
            xmlDoc.Descendants().Elements("PrintOptions").ToList().Elements("PageNumber").First().Value = _pageNumberNode < REPORT_PREPERATION_TIME ? "0" + _pageNumberNode : _pageNumberNode.ToString();
            pages.AddRange(ProcessPageDividing(scriptManager.XmlEducationPages, "PatientEducation.xsl", "PatientEducation{0}.html"));
            ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "NeedJavaScriptLibraries", "False");
        }

        /// <summary>
        /// Renders the template into the hidden browser and pumps the message loop until the
        /// document is complete, then until scriptManager.IsReady. Only the second wait has a
        /// limit: it throws once the Seconds part of the elapsed time exceeds 10.
        /// </summary>
        private void GetDividedPages(string xslTemplatePathTreatmentCase, XDocument xmlData, ScriptManager scriptManager)
        {
            // Taken before the transform, so the limit also covers the XSL step and page loading.
            var start = DateTime.Now;
            var documentTextTreatmentCase = GenerateReport(xslTemplatePathTreatmentCase, xmlData);

            _processHtmlBrowser.DocumentText = documentTextTreatmentCase;
            while (_processHtmlBrowser.ReadyState != WebBrowserReadyState.Complete)
            {
                // DoEvents lets the browser process its messages on this thread while the loop
                // waits.
                Application.DoEvents();
            }
            while (!scriptManager.IsReady)
            {
                if ((DateTime.Now - start).Seconds > REPORT_PREPERATION_TIME)
                {
                    throw new Exception("Unable To Run Case Report");
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Numbers and transforms every document in order: PageNumber is overwritten or added with
        /// the zero-padded counter (7 becomes "07"), the counter advances, and the named template
        /// is applied. One HTML string is returned per input document.
        /// </summary>
        private IEnumerable<string> ProcessPageDividing(IEnumerable<XDocument> listOfXmls, string xslTemplateName, string htmlPageName)
        {
            var resulstPages = new List<string>();
            int i = 0;
            foreach (var xmldoc in listOfXmls)
            {
                if (xmldoc.Descendants().Elements("PrintOptions").ToList().Elements("PageNumber").Any())
                {
                    xmldoc.Descendants().Elements("PrintOptions").ToList().Elements("PageNumber").First().Value = _pageNumberNode < REPORT_PREPERATION_TIME ? "0" + _pageNumberNode : _pageNumberNode.ToString();
                }
                else
                {
                    xmldoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("PageNumber", _pageNumberNode < REPORT_PREPERATION_TIME ? "0" + _pageNumberNode : _pageNumberNode.ToString()));
                }
                _pageNumberNode++;
                var xslTemplateTreatmentCase = GetPathToFile(xslTemplateName);

                var documentTextSnap = GenerateReport(xslTemplateTreatmentCase, xmldoc);
                resulstPages.Add(documentTextSnap);

                i++;
            }
            return resulstPages;
        }

        /// <summary>
        /// Like ProcessPageDividing, except that documents already carrying a PageNumber are
        /// skipped entirely; they produce no page and do not advance the counter.
        /// </summary>
        private IEnumerable<string> ProcessLastPageOnly(IEnumerable<XDocument> listOfXmls, string xslTemplateName, string htmlPageName)
        {
            var resulstPages = new List<string>();
            int i = 0;
            foreach (var xmldoc in listOfXmls)
            {
                if (!xmldoc.Descendants().Elements("PrintOptions").ToList().Elements("PageNumber").Any())
                {
                    xmldoc.Descendants().Elements("PrintOptions").ToList().First().Add(new XElement("PageNumber", _pageNumberNode < REPORT_PREPERATION_TIME ? "0" + _pageNumberNode : _pageNumberNode.ToString()));
                    _pageNumberNode++;
                    var xslTemplateTreatmentCase = GetPathToFile(xslTemplateName);

                    var documentTextSnap = GenerateReport(xslTemplateTreatmentCase, xmldoc);
                    resulstPages.Add(documentTextSnap);

                    i++;
                }

            }
            return resulstPages;
        }

        /// <summary>
        /// Looks for an element of that name below the given PrintOptions elements and compares its
        /// text case-insensitively with "true". An absent element means unchecked, and more than
        /// one match makes SingleOrDefault throw.
        /// </summary>
        private bool IsPageChecked(IEnumerable<XElement> reports, string pageName)
        {
            var res = reports.Descendants().SingleOrDefault(x => x.Name == XName.Get(pageName));
            return res != null && res.Value.ToLower() == "True".ToLower();
        }

        /// <summary>
        /// Reparses the string, removes the first count elements named nodeName in document order,
        /// and returns the reserialized XML. When at most one such element is present, nothing is
        /// removed and _hasNode becomes false.
        /// </summary>
        private string RemoveNodes(string xmlData, string nodeName, int count)
        {
            var xmlDoc = XDocument.Parse(xmlData);
            if (xmlDoc.Descendants().Elements(nodeName).ToList().Count <= 1)
            {
                _hasNode = false;
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    xmlDoc.Descendants().Elements(nodeName).ToList().First().Remove();
                    _hasNode = true;
                }
            }
            return xmlDoc.ToString();
        }

        public void Dispose()
        {
            _processHtmlBrowser.Dispose();
        }
    }

    /// <summary>
    /// StringWriter that reports UTF-8 instead of its default UTF-16, so XML written through it
    /// declares utf-8 encoding.
    /// </summary>
    internal class Utf8StringWriter : StringWriter
    {
        public override System.Text.Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }
    }
}
