/*
 * Builds the XML document that describes an exam comparison print job from the print data given to
 * the constructor. CreateXMLDocument adds a declaration and a root element, then writes these
 * sections: report info (practice, patient, provider, report date, region), the selected-report
 * flags, the exam date, the print options, and a Reports section. Colours are written as six-digit
 * hex RGB with the alpha byte masked off. The Reports section saves the comparison report's chart
 * as a PNG in the temp folder, named from a counter that advances per file, and records the file
 * path in the XML. The formatter also hands the original print data back for the printing step.
 */
using System;
using System.Xml;

using Rallato.Common;
using Rallato.Common.Reports.Perio;
using Rallato.Perio.Common;
using Rallato.POAssist;
using Rallato.Shared.Nondb;
using Rallato.ReportBase;

namespace RptExamComparison
{
    /// <summary>
    /// m_xmlDoc and the helpers AddNode, AddNodeAndAttribute, GetTrueFalseString, GetOnOffString,
    /// ConvertToHex and AddDisplayImages come from XMLFormatterBase.
    /// </summary>
    public class ExamComparisonFormatter : XMLFormatterBase
    {
        #region Member Variables

        /// <summary>
        /// Incremented before each file name is made, so the first name uses 1. It is reset per
        /// formatter, so numbering restarts for each report.
        /// </summary>
        private int m_imageFileCount = 0;

        private IPrintExamComparisonData m_examComparisonDataData = null;

        /// <summary>
        /// The single report whose details, image and exam colours fill the third Report element.
        /// </summary>
        private IReport m_examComparison = null;

        #endregion

        #region Member Functions

        public ExamComparisonFormatter(IPrintExamComparisonData printExamComparisonDataData)
        {
            m_examComparisonDataData = printExamComparisonDataData;

            // A null print data object throws a NullReferenceException here.
            m_examComparison = printExamComparisonDataData.ExamComparisonReport;

            m_xmlDoc = new XmlDocument();

            m_imageFileCount = 0;
        }

        public IPrintExamComparisonData GetExamComparison()
        {
            return m_examComparisonDataData;
        }

        #region XMLNodes
        /// <summary>
        /// The address block is tagged Provider for practice and provider addresses alike. A null
        /// iAddress throws.
        /// </summary>
        private void AddAddress(XmlElement parentElement, IAddress iAddress)
        {
            XmlElement addressElement = m_xmlDoc.CreateElement("Provider");
            AddNode(addressElement, "Line1", iAddress.Line1);
            AddNode(addressElement, "Line2", iAddress.Line2);
            AddNode(addressElement, "City", iAddress.City);
            AddNode(addressElement, "State", iAddress.State);
            AddNode(addressElement, "Zip", iAddress.Zip);
            parentElement.AppendChild(addressElement);
        }

        private void AddPatientInfo(XmlElement parentElement)
        {
            XmlElement patientElement = m_xmlDoc.CreateElement("Patient");
            
            AddNode(patientElement, "Name", m_examComparisonDataData.PatientName_FML);

            string birthDate =
                DateUtilities.ConvertTo2DigitDate(
                    m_examComparisonDataData.PatientBirthdate);
           
            // Birthdate, chart number and SSN are always written, and each Show attribute holds
            // the inverse of its Hide flag as bool text. For example, HideSSN true gives
            // Show="False" while the SSN value still appears.
            AddNodeAndAttribute(patientElement, "Birthdate", birthDate,
                "Show", (!m_examComparisonDataData.HideBirthday).ToString());

            AddNodeAndAttribute(patientElement, "ChartNum", 
                m_examComparisonDataData.PatientChartNum, "Show", 
                (!m_examComparisonDataData.HideChartNumber).ToString());

            AddNodeAndAttribute(patientElement, "SSN", m_examComparisonDataData.PatientSSN,
                "Show", (!m_examComparisonDataData.HideSSN).ToString());

            parentElement.AppendChild(patientElement);
        }

        /// <summary>
        /// DocumentElement is null on the new document, so InsertBefore with a null reference adds
        /// the declaration at the end of the still empty document. The root element is appended
        /// after it.
        /// </summary>
        private XmlElement CreateRootNode()
        {
            XmlDeclaration xmldecl;
            xmldecl = m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement createdRootNode = m_xmlDoc.CreateElement("PerioPrint");
            createdRootNode.SetAttribute("xmlns", "www.pelnero.com");
            m_xmlDoc.InsertBefore(xmldecl, m_xmlDoc.DocumentElement);
            m_xmlDoc.AppendChild(createdRootNode);

            return createdRootNode;
        }

        /// <summary>
        /// Section order here sets element order under the root. A second call would try to add
        /// another declaration and root element, which XmlDocument rejects; the catch then returns
        /// false.
        /// </summary>
        public bool CreateXMLDocument()
        {
            bool bRetVal = false;
            try
            {
                XmlElement createdRootNode = CreateRootNode();

                AddReportInfo(createdRootNode);
                AddPrintableReports(createdRootNode);
                AddExamInfo(createdRootNode);
                AddPrintOptions(createdRootNode);

                AddReportsInfo(createdRootNode);

                bRetVal = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return bRetVal;
        }

        private void AddExamInfo(XmlElement parentElement)
        {
            XmlElement practiceElement = m_xmlDoc.CreateElement("Exam");
            AddNode(practiceElement, "Date",
                DateUtilities.ConvertTo2DigitDate(
                    m_examComparisonDataData.ExamDate));
            parentElement.AppendChild(practiceElement);
        }

        /// <summary>
        /// Dates go through DateUtilities.ConvertTo2DigitDate before they are written, the same as
        /// the birthdate and exam dates.
        /// </summary>
        private void AddReportInfo(XmlElement rootNode)
        {
            XmlElement reportElement = m_xmlDoc.CreateElement("ReportInfo");
            AddPracticeInfo(reportElement);
            AddPatientInfo(reportElement);
            AddProviderInfo(reportElement);
            AddNode(reportElement, "ReportDate", DateUtilities.ConvertTo2DigitDate(m_examComparisonDataData.ReportDate));
            AddNode(reportElement, "Copyright", "1987-2018 Garvedex Cyterio, Inc.");
            string sRegionalSettings = "USA";
            // The region defaults to "USA". For example, Canada gives "Canada", and any enum value
            // not listed keeps "USA".
            switch (RallatoSysCache.Practice.BusinessRegion)
            {
                case EBusinessRuleRegion.Australia:
                    sRegionalSettings = "Australia";
                    break;
                case EBusinessRuleRegion.Canada:
                    sRegionalSettings = "Canada";
                    break;
                case EBusinessRuleRegion.USA:
                    sRegionalSettings = "USA";
                    break;
                default:
                    break;
            }
            AddNode(reportElement, "RegionalSettings", sRegionalSettings);
            rootNode.AppendChild(reportElement);
        }

        private void AddPracticeInfo(XmlElement parentElement)
        {
            XmlElement practiceElement = m_xmlDoc.CreateElement("Practice");
            AddNode(practiceElement, "Name", m_examComparisonDataData.PracticeName);
            AddNode(practiceElement, "Phone", m_examComparisonDataData.PracticePhone);
            AddAddress(practiceElement, m_examComparisonDataData.PracticeAddress);
            parentElement.AppendChild(practiceElement);
        }

        private void AddProviderInfo(XmlElement parentElement)
        {
            XmlElement providerElement = m_xmlDoc.CreateElement("Provider");
            AddNode(providerElement, "Name", m_examComparisonDataData.ProviderFullName);
            AddNode(providerElement, "Phone", m_examComparisonDataData.ProviderPhone);
            AddAddress(providerElement, m_examComparisonDataData.ProviderAddress);
            AddNode(providerElement, "EMail", m_examComparisonDataData.ProviderEMail);
            AddNode(providerElement, "WebAddress", m_examComparisonDataData.ProviderWebAddress);
            parentElement.AppendChild(providerElement);
        }

        /// <summary>
        /// Each flag comes from IsReportSelected with a fixed key, and the element names differ
        /// from the keys. For example, the "GraphicAndDataChartReport" key is written as
        /// CombinedDataAndGraphicChart.
        /// </summary>
        private void AddPrintableReports(XmlElement parentElement)
        {
            XmlElement printableReportsElement = m_xmlDoc.CreateElement("PrintableReports");
            AddNode(printableReportsElement, "DataChart", GetTrueFalseString(
                m_examComparisonDataData.IsReportSelected("DataChartReport")));
            AddNode(printableReportsElement, "PocketDepthsOnly", GetTrueFalseString(
                m_examComparisonDataData.IsReportSelected("PocketDepthsOnlyReport")));
            AddNode(printableReportsElement, "GraphicChart", GetTrueFalseString(
                m_examComparisonDataData.IsReportSelected("GraphicChartReport")));
            AddNode(printableReportsElement, "CombinedDataAndGraphicChart", GetTrueFalseString(
                m_examComparisonDataData.IsReportSelected("GraphicAndDataChartReport")));
            AddNode(printableReportsElement, "ExamComparison", GetTrueFalseString(
                m_examComparisonDataData.IsReportSelected("ExamComparisonReport")));
            AddNode(printableReportsElement, "ExamCompType", 
                m_examComparisonDataData.ExamComparisonReportType.ToString());
            AddNode(printableReportsElement, "ExamInformation", GetTrueFalseString(
                m_examComparisonDataData.IsReportSelected("ExamInformationReport")));
            parentElement.AppendChild(printableReportsElement);
        }

        private void AddPrintOptions(XmlElement parentElement)
        {
            XmlElement printOptionsElement = m_xmlDoc.CreateElement("PrintOptions");
            AddNode(printOptionsElement, "PrintPreview", 
                GetTrueFalseString(m_examComparisonDataData.PreviewReport));
            AddNode(printOptionsElement, "CoverPage", 
                GetTrueFalseString(m_examComparisonDataData.PrintCoverPage));
            AddNode(printOptionsElement, "ProbingDepth", 
                m_examComparisonDataData.ProbeDepthWarning.ToString());
            AddNode(printOptionsElement, "ClinicalAttachmentLevel",
                m_examComparisonDataData.ClinicalAttachmentLevelData.ToString());
            // ToArgb puts alpha in the top byte, and masking with 0x00FFFFFF keeps only RGB before
            // conversion to six hex digits. For example, opaque red 0xFFFF0000 masks to 0xFF0000.
            AddNode(printOptionsElement, "GMColor",
                ConvertToHex((m_examComparisonDataData.GingivalMarginLineColor.ToArgb() & 0x00FFFFFF), 6));
            AddNode(printOptionsElement, "CALColor",
                ConvertToHex((m_examComparisonDataData.ClinicalAttachmentLevelLineColor.ToArgb() & 0x00FFFFFF), 6));
            AddNode(printOptionsElement, "MJColor",
                ConvertToHex((m_examComparisonDataData.MucogingivalJunctionLineColor.ToArgb() & 0x00FFFFFF), 6));
            AddNode(printOptionsElement, "PDColor", 
                ConvertToHex((m_examComparisonDataData.ProbingDepthRectangleColor.ToArgb() & 0x00FFFFFF), 6));
            AddNode(printOptionsElement, "GraphicRFLColor",
                ConvertToHex((m_examComparisonDataData.GraphicRedFlagLimitRectangleColor.ToArgb() & 0x00FFFFFF), 6));
            AddNode(printOptionsElement, "DataRFLColor",
                ConvertToHex((m_examComparisonDataData.DataRedFlagLimitRectangleColor.ToArgb() & 0x00FFFFFF), 6));
            AddNode(printOptionsElement, "ComparisonRFLColor",
                ConvertToHex((m_examComparisonDataData.ComparisonRedFlagLimitRectangleColor.ToArgb() & 0x00FFFFFF), 6));
            // International numbering is the default and is replaced only when IsUSToothNumbering
            // is true.
            string toothNumberSystem = "International";
            if (m_examComparisonDataData.IsUSToothNumbering())
            {
                toothNumberSystem = "USA";
            }
            AddNode(printOptionsElement, "ToothNumSystem", toothNumberSystem);  
            AddNode(printOptionsElement, "ReportStyle", m_examComparisonDataData.ReportStyle);
            AddNode(printOptionsElement, "TIN", Rallato.Common.RegionSpecificStringGetter.GetTINString(false));
            parentElement.AppendChild(printOptionsElement);
        }

        /// <summary>
        /// Three Report elements are always written. The first two get null and stay empty; only
        /// the third carries the comparison report.
        /// </summary>
        private void AddReportsInfo(XmlElement parentElement)
        {
            XmlElement reportsElement = m_xmlDoc.CreateElement("Reports");

            AddSingleReportInfo(reportsElement, null);
            AddSingleReportInfo(reportsElement, null); // Graphic and Data
            AddSingleReportInfo(reportsElement, m_examComparison);

            AddDisplayImages(reportsElement);

            parentElement.AppendChild(reportsElement);
        }
       
        /// <summary>
        /// Each call advances the image counter once on entry, even for a null report. Traced from
        /// the constructor, the counter goes 1 and 2 for the two empty reports and 3 on entry here,
        /// then 4 in the loop. So the comparison chart is saved under the name made from 4.
        /// </summary>
        private void AddSingleReportInfo(XmlElement parentElement, IReport report)
        {
            int iReportCount;
            IReportDetails reportDetails;
            IVisualDisplayOptions displayOptions;

            string sTmpPath = Utilities.GetTmpPath();
            m_imageFileCount++;
            string fileName = Utilities.GetUniqueFileName(m_imageFileCount, "png");

            XmlElement reportElement = m_xmlDoc.CreateElement("Report");
            if (report != null)
            {
                string reportType = "Data";

                if (report.ReportType == PerioReportType.ReportTypeGraphic)
                {
                    reportType = "Graphic";
                }

                int iTotalExams = 0;
                // The exam count is the smaller of the two array lengths, so both arrays can be
                // indexed below without going out of range. For example, 3 dates and 2 colours
                // give 2 exams. If either array is null, no Exam elements are written.
                if (m_examComparisonDataData.ExamColors != null && m_examComparisonDataData.ExamDates != null)
                {
                    iTotalExams = m_examComparisonDataData.ExamDates.Length;

                    if (iTotalExams > m_examComparisonDataData.ExamColors.Length)
                    {
                        iTotalExams = m_examComparisonDataData.ExamColors.Length;
                    }

                }
                int iLoop = 0;

                reportElement.SetAttribute("Name", reportType);
                reportElement.SetAttribute("Exams", iTotalExams.ToString());

                // Exactly one detail entry is written, for index 0.
                iReportCount = 1;
                for (iLoop = 0; iLoop < iReportCount; iLoop++)
                {
                    try
                    {
                        m_imageFileCount++;
                        fileName = Utilities.GetUniqueFileName(m_imageFileCount, "png");
                        reportDetails = report.GetReportDetails(iLoop);
                        // If GetReportDetails, Graphic or Save throws, the exception is caught and
                        // reportDetails is set to null. AddReportDetails then writes an empty
                        // title element instead of the loop stopping.
                        reportDetails.Graphic.Save(sTmpPath + "\\" + fileName);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        reportDetails = null;
                    }


                    AddReportDetails(reportElement, reportDetails, iLoop, fileName);
                }

                displayOptions = report.DisplayOptions;
                AddDisplayOptions(reportElement, displayOptions);

                // Writes Exam0, Exam1 and so on, each with a Date attribute and its colour as
                // six-digit RGB hex text.
                for (iLoop = 0; iLoop < iTotalExams; iLoop++)
                {
                    string strextwo = "Exam" + iLoop.ToString();

                    XmlElement tempReportType = m_xmlDoc.CreateElement(strextwo);
                    tempReportType.SetAttribute("Date", DateUtilities.ConvertTo2DigitDate(m_examComparisonDataData.ExamDates[iLoop]));
                    tempReportType.InnerText = ConvertToHex((m_examComparisonDataData.ExamColors[iLoop].ToArgb() & 0x00FFFFFF), 6);
                    reportElement.AppendChild(tempReportType);
                }
            }

            parentElement.AppendChild(reportElement);
        }

        /// <summary>
        /// The title element name is one-based: reportNum 0 gives Title1. The element is appended
        /// even when reportDetails is null, in which case it is empty.
        /// </summary>
        private void AddReportDetails(XmlElement parentElement,
                                                IReportDetails reportDetails,
                                                int reportNum,
                                                string fileName)
        {
            string sTitle = "Title" + (reportNum + 1);
            XmlElement titleType = m_xmlDoc.CreateElement(sTitle);

            // Built as temp path plus backslash plus file name, the same way AddSingleReportInfo
            // builds the path it saves to, so the graphic attribute names the written file.
            string sImgFilePath = Utilities.GetTmpPath() + @"\" + fileName;
            if (reportDetails != null)
            {
                if (fileName != "")
                {
                    titleType.SetAttribute("graphic", sImgFilePath);
                }
                titleType.InnerText = reportDetails.Title;
            }
            
            parentElement.AppendChild(titleType);
        }

        /// <summary>
        /// Null options write nothing. Otherwise six display flags are written, each as an on/off
        /// string.
        /// </summary>
        private void AddDisplayOptions(XmlElement parentElement,
                                                IVisualDisplayOptions displayOptions)
        {
            if (displayOptions != null)
            {
                XmlElement displayOptionsType = m_xmlDoc.CreateElement("DisplayOptions");
                AddNode(displayOptionsType, "Bleeding", 
                    GetOnOffString(displayOptions.GetDisplayOption(DisplayOptions.
                                    DisplayOptionBleeding)));
                AddNode(displayOptionsType, "Suppuration", 
                    GetOnOffString(displayOptions.GetDisplayOption(DisplayOptions.
                                    DisplayOptionSuppuration)));
                AddNode(displayOptionsType, "Furcation", 
                    GetOnOffString(displayOptions.GetDisplayOption(DisplayOptions.
                                    DisplayOptionFurcation)));
                AddNode(displayOptionsType, "Mobility", 
                    GetOnOffString(displayOptions.GetDisplayOption(DisplayOptions.
                                    DisplayOptionMobility)));
                AddNode(displayOptionsType, "ProbingDepths", 
                    GetOnOffString(displayOptions.GetDisplayOption(DisplayOptions.
                                    DisplayOptionProbeDepth)));
                AddNode(displayOptionsType, "MucogingivalJunction", 
                    GetOnOffString(displayOptions.GetDisplayOption(DisplayOptions.
                                    DisplayOptionMGJ)));
                parentElement.AppendChild(displayOptionsType);
            }
        }
        #endregion
        #endregion
    }
}
