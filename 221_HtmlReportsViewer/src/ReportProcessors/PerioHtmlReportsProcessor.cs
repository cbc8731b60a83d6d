/*
 * Turns an XML string into a list of HTML report strings, one for each report flagged on in its
 * PrintableReports section. PrepareReportPages first rewrites the raw text and parses it once. For
 * each flag that IsReportChecked finds set, it takes an XSL template path from the base class and
 * passes the same parsed document to GenerateReport. UseInternationalToothNumbering is read during
 * that run, so it must be set before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;


namespace HtmlReportsViewer.ReportProcessors
{
    public class PerioHtmlReportsProcessor : BaseHtmlReportProcessor, IHtmlReportProcessor
    {
        #region Private Constant Fields

        private const string DATA_CHART_XSL_TEMPLATE_NAME = "txcdt1.xsl";
        private const string INTERNATIONAL_DATA_CHART_XSL_TEMPLATE_NAME = "txcdt6.xsl";
        private const string POCKET_DEPTH_XSL_TEMPLATE_NAME = "txcdt2.xsl";
        private const string INTERNATIONAL_POCKET_DEPTH_XSL_TEMPLATE_NAME = "txcdt7.xsl";
        private const string GRAPHIC_CHART_XSL_TEMPLATE_NAME = "txcdt3.xsl";
        private const string COMBINED_XSL_TEMPLATE_NAME = "txcdt4.xsl";
        private const string COMPARISON_XSL_TEMPLATE_NAME = "txcdt5.xsl";
        private const string EXAM_INFO_XSL_TEMPLATE_NAME = "txcdt8.xsl";
        private const string PERIO_REPORTS_TEMP_XML_FILE_NAME = "PerioReport.xml";
        private const string PRINTABLE_REPORTS_XML_SECTION_NAME = "PrintableReports";
        private const string DATA_CHART_XML_NODE_NAME = "DataChart";
        private const string POCKET_DEPTH_ONLY_XML_NODE_NAME = "PocketDepthsOnly";
        private const string GRAPHIC_CHART_XML_NODE_NAME = "GraphicChart";
        private const string COMBINED_XML_NODE_NAME = "CombinedDataAndGraphicChart";
        private const string COMPARISON_XML_NODE_NAME = "ExamComparison";
        private const string EXAM_INFO_XML_NODE_NAME = "ExamInformation";

        private const string TRUE_VALUE = "true";

        #endregion Private Constant Fields

        #region Public Properties

        /// <summary>
        /// Only the data chart and pocket depth reports read this: true selects txcdt6.xsl and
        /// txcdt7.xsl instead of txcdt1.xsl and txcdt2.xsl.
        /// </summary>
        public bool UseInternationalToothNumbering { get; set; }

        #endregion Public Properties

        #region Constructor

        public PerioHtmlReportsProcessor() : base(PERIO_REPORTS_TEMP_XML_FILE_NAME)
        {
        }

        #endregion Constructor

        #region Public Methods

        //prepare report pages
        public List<string> PrepareReportPages(string xmlData)
        {
            // Every occurrence of the text is replaced, so a default declaration xmlns="..."
            // becomes a prefixed xmlns:xsl="...". Unprefixed elements then sit in no namespace,
            // which lets the plain-name lookups below match.
            xmlData = xmlData.Replace("xmlns", "xmlns:xsl");
            // Text right after a tag that starts with 0x gets # instead, e.g. >0xFF00FF< becomes
            // >#FF00FF<.
            xmlData = xmlData.Replace(">0x", ">#");
            xmlData = CreateOneTeethNode(xmlData);

            var xml = XDocument.Parse(xmlData);

            // Pages are appended in a fixed order whatever the flag order in the XML: data chart,
            // pocket depth, graphic, combined, comparison, exam information.
            var reportHtmlList = new List<string>();

            // The root must have a PrintableReports child, or Element returns null and the
            // Elements call throws.
            List<XElement> printableNode =
                xml.Root.Element(XName.Get(PRINTABLE_REPORTS_XML_SECTION_NAME)).Elements().ToList();

            //prepare chart
            if (IsReportChecked(printableNode, DATA_CHART_XML_NODE_NAME))
            {
                string CurrentPath = UseInternationalToothNumbering
                    ? GetPathToFile(INTERNATIONAL_DATA_CHART_XSL_TEMPLATE_NAME)
                    : GetPathToFile(DATA_CHART_XSL_TEMPLATE_NAME);
                reportHtmlList.Add(GenerateReport(CurrentPath, xml));
            }

            if (IsReportChecked(printableNode, POCKET_DEPTH_ONLY_XML_NODE_NAME))
            {
                string CurrentPath = UseInternationalToothNumbering
                    ? GetPathToFile(INTERNATIONAL_POCKET_DEPTH_XSL_TEMPLATE_NAME)
                    : GetPathToFile(POCKET_DEPTH_XSL_TEMPLATE_NAME);
                reportHtmlList.Add(GenerateReport(CurrentPath, xml));
            }

            if (IsReportChecked(printableNode, GRAPHIC_CHART_XML_NODE_NAME))
            {
                string CurrentPath = GetPathToFile(GRAPHIC_CHART_XSL_TEMPLATE_NAME);
                reportHtmlList.Add(GenerateReport(CurrentPath, xml));
            }

            if (IsReportChecked(printableNode, COMBINED_XML_NODE_NAME))
            {
                string CurrentPath = GetPathToFile(COMBINED_XSL_TEMPLATE_NAME);
                reportHtmlList.Add(GenerateReport(CurrentPath, xml));
            }

            if (IsReportChecked(printableNode, COMPARISON_XML_NODE_NAME))
            {
                string CurrentPath = GetPathToFile(COMPARISON_XSL_TEMPLATE_NAME);
                reportHtmlList.Add(GenerateReport(CurrentPath, xml));
            }

            if (IsReportChecked(printableNode, EXAM_INFO_XML_NODE_NAME))
            {
                string CurrentPath = GetPathToFile(EXAM_INFO_XSL_TEMPLATE_NAME);
                reportHtmlList.Add(GenerateReport(CurrentPath, xml));
            }

            return reportHtmlList;
        }

        private string CreateOneTeethNode(string source)
        {
            // Counting down replaces longer numbers before their prefixes. Counting up, Tooth1
            // would turn Tooth12 into ToothMexilary2; counting down, Tooth12 is already renamed
            // when Tooth1 is reached.
            for (int i = 32; i > 0; i--)
            {
                // Numbers 1 to 16 become ToothMexilary and 17 to 32 become ToothMandibular.
                // Replace works on the whole text, including attribute values and element text.
                source = i < 17
                    ? source.Replace(string.Format("Tooth{0}", i), string.Format("ToothMexilary"))
                    : source.Replace(string.Format("Tooth{0}", i), string.Format("ToothMandibular"));
            }

            return source;
        }

        private bool IsReportChecked(List<XElement> reports, string reportName)
        {
            // SingleOrDefault returns null when the flag is absent and throws
            // InvalidOperationException when two flags share the name.
            XElement report = reports.SingleOrDefault(x => x.Name == XName.Get(reportName));

            // Only the value true in any letter case counts, e.g. True or TRUE. An empty or other
            // value gives false.
            return report != null && report.Value.ToLower() == TRUE_VALUE.ToLower();
        }

        #endregion Public Methods
    }
}
