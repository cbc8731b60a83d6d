/*
 * Builds an XML document that describes a perio exam print job and writes the chart images it
 * refers to as PNG files in the temporary folder. CreateXMLDocument is the entry point. It calls
 * the Add methods in a fixed order, and every one of them creates its elements on the shared
 * m_xmlDoc and appends them under the node it is given. Patient, practice and option values come
 * from the IPerioExams object passed to the constructor, and per-site measurements come from its
 * graphical exam data. Chart images are fetched from the graphic and data chart reports, saved
 * under names numbered by m_imageFileCount, and referenced from Title elements by full path.
 */
using Rallato.Common;
using Rallato.Common.Mouth;
using Rallato.Common.Reports.Perio;
using Rallato.Perio.Common;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

namespace RptPerioExamReports
{
    public class PerioExamFormatter : XMLFormatterBase
    {
        /// <summary>
        /// Running number used to build unique PNG file names. It starts at 0 and is never reset,
        /// so images from both chart reports share one sequence across the formatter's life.
        /// </summary>
        private int m_imageFileCount;

        /// <summary>
        /// Source of every patient, practice, exam and print-option value written to the document.
        /// </summary>
        private IPerioExams m_perioExamsData;
        /// <summary>
        /// Per-tooth, per-site measurement source read by AddSiteData.
        /// </summary>
        private IReportGraphicalPerioData m_graphicalPerioData;
        /// <summary>
        /// Graphic chart report. It may be null, and AddPrintableReports checks for that before
        /// reading its details.
        /// </summary>
        private IReport m_GraphicChart;
        private IReport m_DataChart;

        /// <summary>
        /// The three report sources are read from perioExamsData once here, and later methods use
        /// these references rather than reading the properties again.
        /// </summary>
        public PerioExamFormatter(IPerioExams perioExamsData)
        {
            // A null perioExamsData fails on the next line with a NullReferenceException, so the
            // constructor needs a real object.
            m_perioExamsData = perioExamsData;
            m_graphicalPerioData = m_perioExamsData.GraphicalPeroExamData;
            m_GraphicChart = perioExamsData.GraphicChartReport;
            m_DataChart = perioExamsData.DataChartReport;


            // Setup xml output structures.
            m_xmlDoc = new System.Xml.XmlDocument();

            // Starting at 0 means the first saved image is numbered 1, because AddSingleReportInfo
            // increments the count before it builds each name.
            m_imageFileCount = 0;
        }
        /// <summary>
        /// Returns the same object that was passed to the constructor.
        /// </summary>
        public IPerioExams GetPerioExamsData()
        {
            return m_perioExamsData;
        }



        #region XML report file methods

        /// <summary>
        /// Appends an Address element with Line1, Line2, City, State and Zip children. A null
        /// iAddress throws here, and CreateXMLDocument catches that and returns false.
        /// </summary>
        private void AddAddress(System.Xml.XmlElement parentElement, IAddress iAddress)
        {
            System.Xml.XmlElement ele = m_xmlDoc.CreateElement("Address");

            AddNode(ele, "Line1", iAddress.Line1);
            AddNode(ele, "Line2", iAddress.Line2);
            AddNode(ele, "City", iAddress.City);
            AddNode(ele, "State", iAddress.State);
            AddNode(ele, "Zip", iAddress.Zip);
            parentElement.AppendChild(ele);
        }

        /// <summary>
        /// Writes the patient name, birthdate, chart number and SSN. The values are always written,
        /// and the Show attribute carries the inverse of each Hide flag so the consumer decides
        /// what to display.
        /// </summary>
        private void AddPatientInfo(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement patientNode = m_xmlDoc.CreateElement("Patient");
            AddNode(patientNode, "Name", this.m_perioExamsData.PatientName_FML);

            // The birthdate is converted to a two-digit date form before it is written, the same
            // way as the report and exam dates.
            String tmpseDate = DateUtilities.ConvertTo2DigitDate(this.m_perioExamsData.PatientBirthdate);

            // bool.ToString gives "True" or "False", so a hidden birthday produces Show="False".
            AddNodeAndAttribute(patientNode, "Birthdate", tmpseDate, "Show", (!this.m_perioExamsData.HideBirthday).ToString());
            AddNodeAndAttribute(patientNode, "ChartNum", this.m_perioExamsData.PatientChartNum, "Show", (!this.m_perioExamsData.HideChartNumber).ToString());
            AddNodeAndAttribute(patientNode, "SSN", this.m_perioExamsData.PatientSSN, "Show", (!this.m_perioExamsData.HideSSN).ToString());
            parentElement.AppendChild(patientNode);
        }

        /// <summary>
        /// Creates the XML declaration and the PerioPrint root, attaches both to the empty document
        /// and returns the root for the other Add methods to fill.
        /// </summary>
        private System.Xml.XmlElement CreateRootNode()
        {
            XmlDeclaration xmlDeclaration = m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            System.Xml.XmlElement rootNode = m_xmlDoc.CreateElement("PerioPrint");
            rootNode.SetAttribute("xmlns", "www.pelnero.com");
            // DocumentElement is still null on an empty document, so InsertBefore adds the
            // declaration as the first node. Appending the root afterwards keeps the declaration
            // ahead of the element, as XML requires.
            m_xmlDoc.InsertBefore(xmlDeclaration, m_xmlDoc.DocumentElement);
            // XmlDocument allows only one document element, so a second CreateXMLDocument call on
            // the same instance throws here and returns false.
            m_xmlDoc.AppendChild(rootNode);
            return rootNode;
        }

        private void AddReportInfo(System.Xml.XmlElement rootNode)
        {
            System.Xml.XmlElement reportInfoNode = m_xmlDoc.CreateElement("ReportInfo");
            AddPracticeInfo(reportInfoNode);
            AddPatientInfo(reportInfoNode);
            AddProviderInfo(reportInfoNode);

            String seDate = DateUtilities.ConvertTo2DigitDate(this.m_perioExamsData.ReportDate);
            AddNode(reportInfoNode, "ReportDate", seDate);

            AddNode(reportInfoNode, "Copyright", @"©1987-2020 Henry Cyterio, Inc.");

            // Starts at "USA" so any business region the switch does not list also reports "USA".
            String seRegionalSettings = "USA";

            // The region comes from the global system cache, not from m_perioExamsData.
            switch (Rallato.POAssist.RallatoSysCache.Practice.BusinessRegion)
            {
                case EBusinessRuleRegion.Australia:
                    seRegionalSettings = "Australia";
                    break;

                case EBusinessRuleRegion.Canada:
                    seRegionalSettings = "Canada";
                    break;

                case EBusinessRuleRegion.USA:
                    seRegionalSettings = "USA";
                    break;
            }
            AddNode(reportInfoNode, "RegionalSettings", seRegionalSettings);

            rootNode.AppendChild(reportInfoNode);
        }

        /// <summary>
        /// Appends a Practice element with the practice name, phone and address.
        /// </summary>
        private void AddPracticeInfo(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement practiceNode = m_xmlDoc.CreateElement("Practice");
            AddNode(practiceNode, "Name", this.m_perioExamsData.PracticeName);
            AddNode(practiceNode, "Phone", this.m_perioExamsData.PracticePhone);
            AddAddress(practiceNode, m_perioExamsData.PracticeAddress);
            parentElement.AppendChild(practiceNode);
        }

        /// <summary>
        /// Name, Phone and Address here come from the same practice fields that AddPracticeInfo
        /// uses. Only EMail and WebAddress come from provider properties.
        /// </summary>
        private void AddProviderInfo(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement providerNode = m_xmlDoc.CreateElement("Provider");
            AddNode(providerNode, "Name", m_perioExamsData.PracticeName);
            AddNode(providerNode, "Phone", m_perioExamsData.PracticePhone);
            AddAddress(providerNode, m_perioExamsData.PracticeAddress);
            AddNode(providerNode, "EMail", m_perioExamsData.ProviderEMail);
            AddNode(providerNode, "WebAddress", m_perioExamsData.ProviderWebAddress);
            parentElement.AppendChild(providerNode);
        }

        /// <summary>
        /// Writes one flag per printable report, based on IsReportSelected with each report's key.
        /// It also writes CombinedDataType, which tells the consumer which part of the mouth the
        /// combined data-and-graphic chart shows.
        /// </summary>
        private void AddPrintableReports(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement printableReportsNode = m_xmlDoc.CreateElement("PrintableReports");
            AddNode(printableReportsNode, "DataChart", GetTrueFalseString(m_perioExamsData.IsReportSelected("DataChartReport")));
            AddNode(printableReportsNode, "PocketDepthsOnly", GetTrueFalseString(m_perioExamsData.IsReportSelected("PocketDepthsOnlyReport")));
            AddNode(printableReportsNode, "GraphicChart", GetTrueFalseString(m_perioExamsData.IsReportSelected("GraphicChartReport")));
            AddNode(printableReportsNode, "CombinedDataAndGraphicChart", GetTrueFalseString(m_perioExamsData.IsReportSelected("GraphicAndDataChartReport")));
            AddNode(printableReportsNode, "ExamComparison", GetTrueFalseString(m_perioExamsData.IsReportSelected("ExamComparisonReport")));
            // ExamCompType is always written as "none".
            AddNode(printableReportsNode, "ExamCompType", "none");
            AddNode(printableReportsNode, "ExamInformation", GetTrueFalseString(m_perioExamsData.IsReportSelected("ExamInformationReport")));

            // Stays "none" when the combined report is not selected, when there is no graphic
            // chart report, or when the view flavor is none of the five handled below.
            String combinedDataType = "none";
            if (m_perioExamsData.IsReportSelected("GraphicAndDataChartReport") && m_GraphicChart != null)
            {
                int toothReportIndex = 0; // 0 = Teeth open, 1 = Teeth closed
                // When the plain graphic chart is also selected, the combined chart reads its view
                // from detail index 1 instead of 0. For example, with both reports selected and
                // index 1 reporting Maxillary, the result is "UpperArch".
                if (m_perioExamsData.IsReportSelected("GraphicChartReport"))
                {
                    toothReportIndex = 1; // 0 = Teeth open, 1 = Teeth closed
                }
                IReportDetails reportDetails = m_GraphicChart.GetReportDetails(toothReportIndex);
                if (reportDetails.ViewFlavor == EPerioViewFlavor.FullMouth)
                {
                    combinedDataType = "FullMouth";
                }
                else if (reportDetails.ViewFlavor == EPerioViewFlavor.Maxillary)
                {
                    combinedDataType = "UpperArch";
                }
                else if (reportDetails.ViewFlavor == EPerioViewFlavor.Mandibular)
                {
                    combinedDataType = "LowerArch";
                }
                else if (reportDetails.ViewFlavor == EPerioViewFlavor.RightMouth)
                {
                    combinedDataType = "RightMouth";
                }
                else if (reportDetails.ViewFlavor == EPerioViewFlavor.LeftMouth)
                {
                    combinedDataType = "LeftMouth";
                }
            }
            AddNode(printableReportsNode, "CombinedDataType", combinedDataType);
            parentElement.AppendChild(printableReportsNode);
        }

        /// <summary>
        /// Writes the exam date, the Info node, and one element per tooth, Tooth1 through Tooth32.
        /// </summary>
        private void AddExamInfo(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement examNode = m_xmlDoc.CreateElement("Exam");
            String seDate = DateUtilities.ConvertTo2DigitDate(m_perioExamsData.ExamDate);
            AddNode(examNode, "Date", seDate);
            examNode.AppendChild(BuildInfoNode());


            String seTemp;

            // Tooth numbers 1 to 32 are cast through short to EToothPosition, so each number has
            // to match an enum value of the same numeric value.
            for (int toothNum = 1; toothNum <= 32; toothNum++)
            {
                seTemp = "Tooth" + toothNum.ToString();
                // Uses the most recent state recorded for the tooth in the exam's mouth state.
                // That state becomes the ToothCode child.
                EPerioToothState mostRecentToothState = m_perioExamsData.Exam.MouthState.MostRecentToothState((EToothPosition)(short)toothNum);
                AddToothData(examNode, seTemp, toothNum, GetToothCodeNumber(mostRecentToothState));
            }

            parentElement.AppendChild(examNode);
        }

        /// <summary>
        /// The Info element holds, as plain text, the string that MakeStringCopy returns for the
        /// exam and the patient details.
        /// </summary>
        private XmlElement BuildInfoNode()
        {
            System.Xml.XmlElement infoElement = m_xmlDoc.CreateElement("Info");
            string compressedExamInfo = m_perioExamsData.Exam.MakeStringCopy(m_perioExamsData.PatientDetails);
            infoElement.InnerText = compressedExamInfo;

            return infoElement;
        }


        /// <summary>
        /// Maps a tooth state to the numeric code written as ToothCode. Healthy maps to 1, while
        /// any state not listed falls to 0, so the two cases stay distinct in the output.
        /// </summary>
        private int GetToothCodeNumber(EPerioToothState toothState)
        {
            int toothCode = 0; // Defaults to Normal/Healthy (no diagnosed codes)
            switch (toothState)
            {
                case EPerioToothState.TreatmentRequired:
                    toothCode = 3; // Gingivitis Under Treatment
                    break;

                case EPerioToothState.UserRequestedExtraction:
                    toothCode = 11; // Mobility-User Requested Extraction
                    break;

                case EPerioToothState.RiskOfLoss:
                    toothCode = 4; // Moderate and Advanced Adult Periodontitis
                    break;

                case EPerioToothState.PathologicalMobility:
                    toothCode = 6; // Mobility Requiring Sugestion
                    break;

                case EPerioToothState.ToothProgressing:
                    toothCode = 9; // Mobility Associated w/ Occlusal Trauma
                    break;

                case EPerioToothState.UnaccetableGingival:
                    toothCode = 10; // Mobility Under Treatment
                    break;

                case EPerioToothState.Healthy:
                    toothCode = 1; // Normal/Healthy
                    break;

                case EPerioToothState.Missing:
                    toothCode = 13; // Tooth Absent
                    break;

                case EPerioToothState.Implant:
                    toothCode = 14; // Prosthesis/Implant
                    break;

                default:
                    toothCode = 0; // Normal/Healthy (no diagnosed codes)
                    break;
            }
            return toothCode;
        }


        /// <summary>
        /// Creates the tooth element with its ToothCode, then one child per measuring site.
        /// </summary>
        private void AddToothData(System.Xml.XmlElement parentElement, string toothName, int toothNum, int toothCode)
        {
            // The position in this array is the site index passed to AddSiteData and cast to
            // SiteLocationDentistPOV, so the order is what pairs each name with an enum value.
            String[] siteNames = new String[6] { "SiteFL", "SiteFC", "SiteFR", "SiteLL", "SiteLC", "SiteLR" };

            System.Xml.XmlElement toothElement = m_xmlDoc.CreateElement(toothName);
            AddNode(toothElement, "ToothCode", toothCode.ToString());
            // The bound of 5 matches the six entries of siteNames, giving indexes 0 to 5.
            for (int siteLocation = 0; siteLocation <= 5; siteLocation++)
            {
                AddSiteData(toothElement, siteNames[siteLocation], toothNum, siteLocation);
            }
            parentElement.AppendChild(toothElement);
        }



        /// <summary>
        /// Turns a measurement into its display text. -100 becomes "-", values above 9 become
        /// "&amp;gt;", negatives depend on the value type, and 0 to 9 are written as digits.
        /// </summary>
        private String GetInputValueString(int inputValue, EPerioValueType valueType)
        {
            String outputString;
            // The -100 check comes first, so that value shows "-" instead of being caught by the
            // negative branches below.
            if (inputValue == -100)
            {
                outputString = "-";
            }
            else if (inputValue > 9)
            {
                outputString = "&gt;";
            }
            else if (inputValue < 0)
            {
                // Only gingival margin turns a negative into its absolute value, and the sign is
                // carried separately by AddSiteData's num attribute. For example, -3 gives "3" and
                // -12 gives "&gt;".
                if (valueType == EPerioValueType.GingivalMargin)
                {
                    if (inputValue < -9)
                    {
                        outputString = "&gt;";
                    }
                    else
                    {
                        int tmpVal = Math.Abs(inputValue);
                        outputString = tmpVal.ToString();
                    }
                }
                else
                {
                    // For every other value type, any negative other than -100 shows as "&lt;".
                    outputString = "&lt;";
                }
            }
            else
            {
                outputString = inputValue.ToString();
            }
            return outputString;
        }



        /// <summary>
        /// Writes one site element with probing depth, gingival margin, attachment level,
        /// mucogingival junction, bleeding, suppuration, furcation, plaque, mobility and bone loss.
        /// Blank measurements become empty or single-space text instead of numbers.
        /// </summary>
        private void AddSiteData(System.Xml.XmlElement parentElement, string siteName, int toothNum, int siteLocation)
        {
            System.Xml.XmlElement siteNode = m_xmlDoc.CreateElement(siteName);
            string sGMPosInd = string.Empty;
            string sTempStr = string.Empty;
            int iValue = 0;

            // A blank probing depth leaves an empty string, while the blank cases below use a
            // single space.
            sTempStr = string.Empty;
            if (m_graphicalPerioData.IsPocketDepthBlank(toothNum, (SiteLocationDentistPOV)siteLocation) == false)
            {
                iValue = m_graphicalPerioData.GetPocketDepth(toothNum, (SiteLocationDentistPOV)siteLocation);
                sTempStr = GetInputValueString(iValue, EPerioValueType.PocketDepth);
            }

            AddNode(siteNode, "ProbingDepth", sTempStr);

            if (m_graphicalPerioData.IsGingivalMarginBlank(toothNum, (SiteLocationDentistPOV)siteLocation))
            {
                sGMPosInd = " ";
                sTempStr = " ";
            }
            else
            {
                iValue = m_graphicalPerioData.GetGingivalMargin(toothNum, (SiteLocationDentistPOV)siteLocation);
                sTempStr = GetInputValueString(iValue, EPerioValueType.GingivalMargin);

                // The attribute follows the raw value before formatting. For example, -2 gives
                // text "2" with num="neg", and the -100 marker gives "-" with num="neg". A blank
                // margin gets a space in both text and attribute.
                if (iValue < 0)
                {
                    sGMPosInd = "neg";
                }
                else
                {
                    sGMPosInd = "pos";
                }
            }
            AddNodeAndAttribute(siteNode, "GingivalMargin", sTempStr, "num", sGMPosInd);

            if (m_graphicalPerioData.IsClinicalAttachmentLevelBlank(toothNum, (SiteLocationDentistPOV)siteLocation))
            {
                sTempStr = " ";
            }
            else
            {
                iValue = m_graphicalPerioData.GetClinicalAttachmentLevel(toothNum, (SiteLocationDentistPOV)siteLocation);
                sTempStr = GetInputValueString(iValue, EPerioValueType.ClinicalAttachmentLevel);
            }
            AddNode(siteNode, "ClinicalAttachmentLevel", sTempStr);

            if (m_graphicalPerioData.IsMucogingivalJunctionBlank(toothNum, (SiteLocationDentistPOV)siteLocation))
            {
                sTempStr = " ";
            }
            else
            {
                iValue = m_graphicalPerioData.GetMucogingivalJunction(toothNum, (SiteLocationDentistPOV)siteLocation);
                sTempStr = GetInputValueString(iValue, EPerioValueType.MucogingivalJunction);
            }
            AddNode(siteNode, "MucogingivalJunction", sTempStr);

            // Bleeding and suppuration are written with ToString of whatever the data source
            // returns, with no blank substitution.
            sTempStr = (m_graphicalPerioData.GetBleeding(toothNum, (SiteLocationDentistPOV)siteLocation)).ToString();
            AddNode(siteNode, "Bleeding", sTempStr);

            sTempStr = (m_graphicalPerioData.GetSuppuration(toothNum, (SiteLocationDentistPOV)siteLocation)).ToString();
            AddNode(siteNode, "Suppuration", sTempStr);

            // Sites without a furcation get an empty Fucation element, and a furcation value of
            // "0" becomes a single space.
            if (m_graphicalPerioData.HasFurcation(toothNum, (SiteLocationDentistPOV)siteLocation))
            {
                sTempStr = (m_graphicalPerioData.GetFurcation(toothNum, (SiteLocationDentistPOV)siteLocation)).ToString();
                if (sTempStr.CompareTo("0") == 0)
                {
                    sTempStr = " ";
                }
                AddNode(siteNode, "Fucation", sTempStr);
            }
            else
            {
                AddNode(siteNode, "Fucation", "");
            }

            // Plaque, mobility and bone loss are read per tooth, not per site, so the same value
            // repeats in all six site elements of a tooth. For each of them, "0" becomes a single
            // space.
            sTempStr = GetInputValueString((int)m_graphicalPerioData.GetPlaque(toothNum), EPerioValueType.Other);
            if (sTempStr.CompareTo("0") == 0)
            {
                sTempStr = " ";
            }
            AddNode(siteNode, "Plaque", sTempStr);

            sTempStr = (m_graphicalPerioData.GetMobility(toothNum)).ToString();
            if (sTempStr.CompareTo("0") == 0)
            {
                sTempStr = " ";
            }
            AddNode(siteNode, "Mobility", sTempStr);

            // Bone loss goes through the same range rules as plaque. For example, 12 shows "&gt;"
            // and a negative other than -100 shows "&lt;".
            sTempStr = GetInputValueString((int)m_graphicalPerioData.GetBoneLoss(toothNum), EPerioValueType.Other);
            if (sTempStr.CompareTo("0") == 0)
            {
                sTempStr = " ";
            }
            AddNode(siteNode, "BoneLoss", sTempStr);
            parentElement.AppendChild(siteNode);
        }

        /// <summary>
        /// Writes the print flags, warning values, line and rectangle colors, the tooth numbering
        /// system, the report style and the TIN label.
        /// </summary>
        private void AddPrintOptions(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement printOptionsNode = m_xmlDoc.CreateElement("PrintOptions");

            AddNode(printOptionsNode, "PrintPreview", GetTrueFalseString(m_perioExamsData.PreviewReport));
            AddNode(printOptionsNode, "CoverPage", GetTrueFalseString(m_perioExamsData.PrintCoverPage));
            AddNode(printOptionsNode, "ProbingDepth", m_perioExamsData.ProbeDepthWarning.ToString());
            AddNode(printOptionsNode, "ClinicalAttachmentLevel", m_perioExamsData.ClinicalAttachmentLevelData.ToString());

            // Masking with 0xffffff drops the alpha byte and keeps RGB. For example, Color.Red's
            // ARGB value FFFF0000 becomes FF0000 before it goes to ConvertToHex with width 6.
            AddNode(printOptionsNode, "GMColor", ConvertToHex((m_perioExamsData.GingivalMarginLineColor.ToArgb()) & 0xffffff, 6));
            AddNode(printOptionsNode, "CALColor", ConvertToHex((m_perioExamsData.ClinicalAttachmentLevelLineColor.ToArgb()) & 0xffffff, 6));
            AddNode(printOptionsNode, "MJColor", ConvertToHex((m_perioExamsData.MucogingivalJunctionLineColor.ToArgb()) & 0xffffff, 6));
            AddNode(printOptionsNode, "PDColor", ConvertToHex((m_perioExamsData.ProbingDepthRectangleColor.ToArgb()) & 0xffffff, 6));
            AddNode(printOptionsNode, "GraphicRFLColor", ConvertToHex((m_perioExamsData.GraphicRedFlagLimitRectangleColor.ToArgb()) & 0xffffff, 6));
            AddNode(printOptionsNode, "DataRFLColor", ConvertToHex((m_perioExamsData.DataRedFlagLimitRectangleColor.ToArgb()) & 0xffffff, 6));
            AddNode(printOptionsNode, "ComparisonRFLColor", ConvertToHex((m_perioExamsData.ComparisonRedFlagLimitRectangleColor.ToArgb()) & 0xffffff, 6));

            // Any numbering other than US is written as "International".
            String seNumberSystem = "International";
            if (m_perioExamsData.IsUSToothNumbering() == true)
            {
                seNumberSystem = "USA";
            }
            AddNode(printOptionsNode, "ToothNumSystem", seNumberSystem);

            AddNode(printOptionsNode, "ReportStyle", this.m_perioExamsData.ReportStyle);
            // The TIN label comes from RegionSpecificStringGetter, called with false.
            AddNode(printOptionsNode, "TIN", RegionSpecificStringGetter.GetTINString(false));

            parentElement.AppendChild(printOptionsNode);
        }



        /// <summary>
        /// Adds three Report elements in a fixed order: graphic chart, data chart, and an empty
        /// third one. It then adds the display images under the same Reports node.
        /// </summary>
        private void AddReportsInfo(System.Xml.XmlElement parentElement)
        {
            System.Xml.XmlElement reportsNode = m_xmlDoc.CreateElement("Reports");

            // Images are saved to the temporary path, and AddReportDetails rebuilds the same path
            // to write each graphic attribute.
            string seFilePath = Utilities.GetTmpPath();
            AddSingleReportInfo(reportsNode, m_GraphicChart, seFilePath);
            AddSingleReportInfo(reportsNode, m_DataChart, seFilePath);
            // Passing null appends a Report element with no Name, no titles and no display
            // options, which keeps the element count at three.
            AddSingleReportInfo(reportsNode, null, seFilePath);

            AddDisplayImages(reportsNode);

            parentElement.AppendChild(reportsNode);
        }



        /// <summary>
        /// For a non-null report, tries detail indexes 0 and 1. For each one it saves the image as
        /// a numbered PNG, writes a Title element according to the detail's title, and finishes
        /// with the report's display options.
        /// </summary>
        private void AddSingleReportInfo(System.Xml.XmlElement parentElement, IReport report, string filePath)
        {
            int loop;
            IReportDetails reportDetails; IVisualDisplayOptions dispOptions;
            string seFile = Utilities.GetUniqueFileName(m_imageFileCount, "png");
            System.Xml.XmlElement reportNode = m_xmlDoc.CreateElement("Report");


            if (report != null)
            {
                string seName = "Data";
                if (report.ReportType == PerioReportType.Graphical)
                {
                    seName = "Graphic";
                }
                reportNode.SetAttribute("Name", seName);


                // Each pass increments m_imageFileCount before building the name, even if the
                // fetch or save then fails. Starting from 0, the graphic chart uses numbers 1 and
                // 2 and the data chart uses 3 and 4.
                for (loop = 0; loop < 2; loop++)
                {
                    try
                    {
                        m_imageFileCount++;
                        seFile = Utilities.GetUniqueFileName(m_imageFileCount, "png");

                        reportDetails = report.GetReportDetails(loop);

                        if (reportDetails != null)
                        {
                            String filePathName = filePath + @"\" + seFile;
                            reportDetails.Graphic.Save(filePathName);
                            // The graphic is disposed right after saving. The code after this
                            // point reads only Title from the details.
                            reportDetails.Graphic.Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        reportDetails = null;
                    }

                    if (reportDetails != null)
                    {
                        // Details whose title matches neither string produce no Title element at
                        // all for that pass.
                        if (string.Compare(reportDetails.Title, "Perio Graphic Chart") == 0)
                        {
                            AddReportDetails(reportNode, reportDetails, loop, seFile);
                        }
                        else if (string.Compare(reportDetails.Title, "Perio Data and Graphic Chart") == 0)
                        {
                            // At index 0 the combined chart writes an empty Title1, then advances
                            // loop and writes Title2 with the index-0 image. Loop then reaches 2,
                            // so index 1 is never fetched.
                            if (loop == 0)
                            {
                                AddReportDetails(reportNode, null, loop, seFile);
                                loop++;
                                AddReportDetails(reportNode, reportDetails, loop, seFile);
                            }
                            else
                            {
                                AddReportDetails(reportNode, reportDetails, loop, seFile);
                            }
                        }
                    }
                    else
                    {
                        AddReportDetails(reportNode, reportDetails, loop, seFile);
                    }
                }

                dispOptions = report.DisplayOptions;
                AddDisplayOptions(reportNode, dispOptions);
            }
            parentElement.AppendChild(reportNode);
        }

        /// <summary>
        /// Pastes white patches over the image at two fixed points, shrinks it, then rebuilds it on
        /// a white canvas from fixed horizontal bands. This version adds the glass and line pieces
        /// on the right side.
        /// </summary>
        private Bitmap CutUpChartLeft(Bitmap a_oldPerioBmp)
        {
            // A small white buffer is needed between the tooth cluster images in chart
            // to prevent dotted lines from connecting adjacent image at paste time.
            Bitmap whiteBuffer = new Bitmap(50, 20);
            Graphics whiteBufferGraphics = Graphics.FromImage(whiteBuffer);
            whiteBufferGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                whiteBuffer.Width,
                whiteBuffer.Height);
            whiteBufferGraphics.Dispose();

            PasteBitmap(ref a_oldPerioBmp, whiteBuffer, 1435, 875);
            PasteBitmap(ref a_oldPerioBmp, whiteBuffer, 1435, 439);
            whiteBuffer.Dispose();

            Bitmap tmpBmp = ShrinkBitmap(a_oldPerioBmp);


            int newWidth = tmpBmp.Width;
            int newHeight = tmpBmp.Height;
            Bitmap newBmp = new Bitmap(newWidth, newHeight);
            Graphics theNewGraphics = Graphics.FromImage(newBmp);
            theNewGraphics.FillRectangle(new SolidBrush(Color.White), 0, 0, newBmp.Width, newBmp.Height);
            theNewGraphics.Dispose();

            Bitmap rightGlassBmp = GetCropedBitmap(tmpBmp, 1730, 637, 30, 38);
            Bitmap rightLineBmp = GetCropedBitmap(tmpBmp, 0, 654, tmpBmp.Width, 2);

            Bitmap topTwoToothRowBmp = GetCropedBitmap(tmpBmp, 0, 18, tmpBmp.Width, 38);
            Bitmap topToothRowBmp = GetCropedBitmap(tmpBmp, 0, 82, tmpBmp.Width, 208);
            Bitmap botToothRowBmp = GetCropedBitmap(tmpBmp, 0, 447, tmpBmp.Width, 192);

            Bitmap bottomSplitRowBmp = GetCropedBitmap(tmpBmp, 0, 676, tmpBmp.Width, 196);
            Bitmap legGlassesBmp = GetCropedBitmap(tmpBmp, 0, 1027, tmpBmp.Width, 191);
            Bitmap bottomTwoToothRowBmp = GetCropedBitmap(tmpBmp, 0, 1251, tmpBmp.Width, 38);

            PasteBitmap(ref newBmp, topTwoToothRowBmp, 0, 35);
            PasteBitmap(ref newBmp, topToothRowBmp, 0, 75);
            PasteBitmap(ref newBmp, botToothRowBmp, 0, 487);
            PasteBitmap(ref newBmp, bottomSplitRowBmp, 0, 666);
            PasteBitmap(ref newBmp, legGlassesBmp, 0, 1064);
            PasteBitmap(ref newBmp, bottomTwoToothRowBmp, 0, 1260);
            PasteBitmap(ref newBmp, rightLineBmp, 0, 669);
            PasteBitmap(ref newBmp, rightGlassBmp, 1730, 652);

            topTwoToothRowBmp.Dispose();
            topToothRowBmp.Dispose();
            botToothRowBmp.Dispose();
            bottomSplitRowBmp.Dispose();
            legGlassesBmp.Dispose();
            bottomTwoToothRowBmp.Dispose();

            rightGlassBmp.Dispose();
            rightLineBmp.Dispose();

            tmpBmp.Dispose();

            return newBmp;
        }

        /// <summary>
        /// Same band rebuild as CutUpChartLeft, but the glass piece is taken from and pasted to the
        /// left edge.
        /// </summary>
        private Bitmap CutUpChartRight(Bitmap a_oldPerioBmp)
        {
            // A small white buffer is needed between the tooth cluster images in chart
            // to prevent dotted lines from connecting adjacent image at paste time.
            Bitmap whiteBuffer = new Bitmap(50, 20);
            Graphics whiteBufferGraphics = Graphics.FromImage(whiteBuffer);
            whiteBufferGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                whiteBuffer.Width,
                whiteBuffer.Height);
            whiteBufferGraphics.Dispose();
            PasteBitmap(ref a_oldPerioBmp, whiteBuffer, 1435, 875);
            PasteBitmap(ref a_oldPerioBmp, whiteBuffer, 1435, 439);
            whiteBuffer.Dispose();

            Bitmap tmpBmp = ShrinkBitmap(a_oldPerioBmp);

            int newWidth = tmpBmp.Width;
            int newHeight = tmpBmp.Height;
            Bitmap newBmp = new Bitmap(newWidth, newHeight);
            Graphics theNewGraphics = Graphics.FromImage(newBmp);
            theNewGraphics.FillRectangle(new SolidBrush(Color.White), 0, 0, newBmp.Width, newBmp.Height);
            theNewGraphics.Dispose();

            Bitmap leftGlassBmp = GetCropedBitmap(tmpBmp, 0, 639, 145, 38);
            Bitmap leftLineBmp = GetCropedBitmap(tmpBmp, 0, 654, tmpBmp.Width, 2);

            Bitmap topTwoToothRowBmp = GetCropedBitmap(tmpBmp, 0, 18, tmpBmp.Width, 38);
            Bitmap topToothRowBmp = GetCropedBitmap(tmpBmp, 0, 82, tmpBmp.Width, 208);
            Bitmap botToothRowBmp = GetCropedBitmap(tmpBmp, 0, 447, tmpBmp.Width, 192);

            Bitmap bottomSplitRowBmp = GetCropedBitmap(tmpBmp, 0, 676, tmpBmp.Width, 196);
            Bitmap legGlassesBmp = GetCropedBitmap(tmpBmp, 0, 1027, tmpBmp.Width, 191);
            Bitmap bottomTwoToothRowBmp = GetCropedBitmap(tmpBmp, 0, 1251, tmpBmp.Width, 38);

            PasteBitmap(ref newBmp, topTwoToothRowBmp, 0, 35);
            PasteBitmap(ref newBmp, topToothRowBmp, 0, 75);
            PasteBitmap(ref newBmp, botToothRowBmp, 0, 487);
            PasteBitmap(ref newBmp, bottomSplitRowBmp, 0, 666);
            PasteBitmap(ref newBmp, legGlassesBmp, 0, 1064);
            PasteBitmap(ref newBmp, bottomTwoToothRowBmp, 0, 1260);
            PasteBitmap(ref newBmp, leftLineBmp, 0, 669);
            PasteBitmap(ref newBmp, leftGlassBmp, 0, 652);

            topTwoToothRowBmp.Dispose();
            topToothRowBmp.Dispose();
            botToothRowBmp.Dispose();
            bottomSplitRowBmp.Dispose();
            legGlassesBmp.Dispose();
            bottomTwoToothRowBmp.Dispose();

            leftGlassBmp.Dispose();
            leftLineBmp.Dispose();

            tmpBmp.Dispose();

            return newBmp;
        }
        /// <summary>
        /// Shrinks the given bitmap to fit printer.
        /// </summary>
        private Bitmap ShrinkBitmap(Bitmap oldPerioBmp)
        {
            int oldWidth = oldPerioBmp.Width;
            int oldHeight = oldPerioBmp.Height;

            // These sizes are determined by a series of calculations, from the printer window,
            // to the printer itself.  If changes are ever made to any of these, these numbers
            // will need to be recalculated.

            int newHeight = 1293;
            int newWidth = 1661;


            Bitmap newBmp1 = new Bitmap(newWidth, newHeight);
            Graphics Image2Graph = Graphics.FromImage(newBmp1);
            Image2Graph.DrawImage(
                oldPerioBmp,
                0,
                0,
                newWidth,
                newHeight);
            Image2Graph.Dispose();

            Bitmap newBmp = new Bitmap(oldWidth, oldHeight);
            Graphics theNewGraphics = Graphics.FromImage(newBmp);
            theNewGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                newBmp.Width,
                newBmp.Height);
            Rectangle rc = new Rectangle(104, 8, newBmp1.Width, newBmp1.Height);
            Rectangle rctmp = new Rectangle(0, 0, newBmp1.Width, newBmp1.Height);
            theNewGraphics.DrawImage(newBmp1, rc, rctmp, GraphicsUnit.Pixel);
            theNewGraphics.FillRectangle(new SolidBrush(Color.White), 0, 0, 300, 70);
            theNewGraphics.FillRectangle(new SolidBrush(Color.White), 0, 1262, 336, 40);

            theNewGraphics.Dispose();
            newBmp1.Dispose();

            return newBmp;
        }

        /// <summary>
        /// Copies two fixed horizontal bands of the chart onto a white canvas of the same size,
        /// moving each band to a new vertical position.
        /// </summary>
        private Bitmap CutUpBitmapUpperFull(Bitmap oldPerioBmp)
        {

            int oldWidth = oldPerioBmp.Width;
            int oldHeight = oldPerioBmp.Height;

            Bitmap resultBmp = new Bitmap(oldWidth, oldHeight);
            Graphics theGraphics = Graphics.FromImage(resultBmp);
            theGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                resultBmp.Width,
                resultBmp.Height);
            theGraphics.Dispose();

            // Adjust y pos downward by 30 to get page tooth midlines to align
            // with chart midlines (SEPA-3808 fix).
            Bitmap tmpBmp1 = GetCropedBitmap(oldPerioBmp, 0, 370, oldPerioBmp.Width, 237); // Upper Graphic

            Bitmap tmpBmp2 = GetCropedBitmap(oldPerioBmp, 0, 755, oldPerioBmp.Width, 213); // Upper Graphic

            PasteBitmap(ref resultBmp, tmpBmp1, 0, 341);
            PasteBitmap(ref resultBmp, tmpBmp2, 0, 785);

            tmpBmp1.Dispose();
            tmpBmp2.Dispose();

            return resultBmp;
        }


        /// <summary>
        /// Blanks one fixed spot with a white patch, then moves two fixed bands onto a white canvas
        /// of the original size.
        /// </summary>
        private Bitmap CutUpBitmapLowerFull(Bitmap oldPerioBmp)
        {

            Bitmap whiteBuffer = new Bitmap(50, 20);
            Graphics whiteBufferGraphics = Graphics.FromImage(whiteBuffer);
            whiteBufferGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                whiteBuffer.Width,
                whiteBuffer.Height);
            whiteBufferGraphics.Dispose();

            PasteBitmap(ref oldPerioBmp, whiteBuffer, 1825, 549);
            whiteBuffer.Dispose();


            int oldWidth = oldPerioBmp.Width;
            int oldHeight = oldPerioBmp.Height;

            Bitmap resultBmp = new Bitmap(oldWidth, oldHeight);
            Graphics theGraphics = Graphics.FromImage(resultBmp);
            theGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                resultBmp.Width,
                resultBmp.Height);
            theGraphics.Dispose();

            Bitmap tmpBmp1 = GetCropedBitmap(oldPerioBmp, 0, 344, oldPerioBmp.Width, 207); // Lower Glass
            Bitmap tmpBmp2 = GetCropedBitmap(oldPerioBmp, 0, 713, oldPerioBmp.Width, 223); // Lower Graphic

            PasteBitmap(ref resultBmp, tmpBmp1, 0, 286);
            PasteBitmap(ref resultBmp, tmpBmp2, 0, 700);

            tmpBmp1.Dispose();
            tmpBmp2.Dispose();

            return resultBmp;
        }

        /// <summary>
        /// Blanks two fixed spots with white patches, then moves three fixed bands onto a white
        /// canvas of the original size.
        /// </summary>
        private Bitmap CutUpBitmapFullMouth(Bitmap oldPerioBmp)
        {

            Bitmap whiteBuffer = new Bitmap(50, 20);
            Graphics whiteBufferGraphics = Graphics.FromImage(whiteBuffer);
            whiteBufferGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                whiteBuffer.Width,
                whiteBuffer.Height);
            whiteBufferGraphics.Dispose();

            PasteBitmap(ref oldPerioBmp, whiteBuffer, 1828, 462);
            PasteBitmap(ref oldPerioBmp, whiteBuffer, 1828, 840);
            whiteBuffer.Dispose();


            int oldWidth = oldPerioBmp.Width;
            int oldHeight = oldPerioBmp.Height;

            Bitmap resultBmp = new Bitmap(oldWidth, oldHeight);
            Graphics theGraphics = Graphics.FromImage(resultBmp);
            theGraphics.FillRectangle(
                new SolidBrush(Color.White),
                0,
                0,
                resultBmp.Width,
                resultBmp.Height);
            theGraphics.Dispose();

            Bitmap tmpBmp1 = GetCropedBitmap(oldPerioBmp, 0, 79, oldPerioBmp.Width, 236); // Upper Graphic

            Bitmap tmpBmp2 = GetCropedBitmap(oldPerioBmp, 0, 472, oldPerioBmp.Width, 371); // Upper Graphic

            Bitmap tmpBmp3 = GetCropedBitmap(oldPerioBmp, 0, 1000, oldPerioBmp.Width, 228); // Upper Graphic

            PasteBitmap(ref resultBmp, tmpBmp1, 0, 35);
            PasteBitmap(ref resultBmp, tmpBmp2, 0, 472);
            PasteBitmap(ref resultBmp, tmpBmp3, 0, 1044);

            tmpBmp1.Dispose();
            tmpBmp2.Dispose();
            tmpBmp3.Dispose();

            return resultBmp;
        }


        /// <summary>
        /// Returns a new bitmap of the crop size, holding the pixels of the source rectangle at
        /// (cropXPos, cropYPos). Parts of that rectangle that lie outside the source stay
        /// transparent.
        /// </summary>
        private Bitmap GetCropedBitmap(
           Bitmap OldBitmap,
           int cropXPos,
           int cropYPos,
           int cropWidth,
           int cropHeight)
        {

            Bitmap resultBitmap = new Bitmap(cropWidth, cropHeight);
            Graphics theGraphics = Graphics.FromImage(resultBitmap);
            Rectangle destinationRectangle = new Rectangle(0, 0, resultBitmap.Width, resultBitmap.Height);
            Rectangle sourceRectangle = new Rectangle(cropXPos, cropYPos, resultBitmap.Width, resultBitmap.Height);
            theGraphics.DrawImage(OldBitmap, destinationRectangle, sourceRectangle, GraphicsUnit.Pixel);
            theGraphics.Dispose();
            return resultBitmap;
        }


        /// <summary>
        /// Draws bitmapToPaste onto origionalBitmap in place, with its top-left corner at (xPos,
        /// yPos). Source and destination rectangles are the same size, so the pixels are copied
        /// without scaling.
        /// </summary>
        private void PasteBitmap(ref Bitmap origionalBitmap, Bitmap bitmapToPaste, int xPos, int yPos)
        {
            Graphics theGraph = Graphics.FromImage(origionalBitmap);
            Rectangle destinationRect = new Rectangle(xPos, yPos, bitmapToPaste.Width, bitmapToPaste.Height);
            Rectangle sourceRect = new Rectangle(0, 0, bitmapToPaste.Width, bitmapToPaste.Height);
            theGraph.DrawImage(bitmapToPaste, destinationRect, sourceRect, GraphicsUnit.Pixel);
            theGraph.Dispose();
        }

        /// <summary>
        /// Appends Title1 or Title2, from reportNum + 1. When details are given, the element holds
        /// the title text, and when a file name is also given it gets a graphic attribute with the
        /// file's full temporary path. With null details the element is left empty.
        /// </summary>
        private void AddReportDetails(System.Xml.XmlElement parentElement, IReportDetails reportDetails, int reportNum, string fileName)
        {
            string titleText = "Title" + (reportNum + 1).ToString();
            System.Xml.XmlElement reportTitleEle = m_xmlDoc.CreateElement(titleText);
            string sFilePathToFile = Utilities.GetTmpPath() + @"\" + fileName;
            if (reportDetails != null)
            {
                if (fileName != "")
                {
                    reportTitleEle.SetAttribute("graphic", sFilePathToFile);
                }
                reportTitleEle.InnerText = reportDetails.Title;
            }
            parentElement.AppendChild(reportTitleEle);
        }

        /// <summary>
        /// Appends DisplayOptions with one on/off child per chart layer, or nothing when the report
        /// has no display options. The Pus option is written as Suppuration and ClinicalAttLevel as
        /// ClinicalAttachmentLevel.
        /// </summary>
        private void AddDisplayOptions(System.Xml.XmlElement parentElement, IVisualDisplayOptions displayOptions)
        {
            if (displayOptions != null)
            {
                System.Xml.XmlElement displayNode = m_xmlDoc.CreateElement("DisplayOptions");
                AddNode(displayNode, "Bleeding", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.Bleeding)));
                AddNode(displayNode, "Suppuration", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.Pus)));
                AddNode(displayNode, "Furcation", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.Furcations)));
                AddNode(displayNode, "Mobility", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.Mobility)));
                AddNode(displayNode, "ProbingDepths", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.ProbingDepths)));
                AddNode(displayNode, "GingivalMargin", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.GingivalMargin)));
                AddNode(displayNode, "ClinicalAttachmentLevel", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.ClinicalAttLevel)));
                AddNode(displayNode, "MucogingivalJunction", GetOnOffString(displayOptions.GetDisplayOption(Rallato.Perio.Common.DisplayOptions.MucogingivalJunction)));
                parentElement.AppendChild(displayNode);
            }
        }

        /// <summary>
        /// Creates the xml file
        /// </summary>
        /// <returns>True if evertying goes well, false otherwise</returns>
        public bool CreateXMLDocument()
        {
            // Stays false unless every step below finishes, so any exception makes the method
            // return false.
            bool successfulExecution = false;

            try
            {
                System.Xml.XmlElement rootNode = CreateRootNode();

                // The call order sets the child order under the root: ReportInfo,
                // PrintableReports, Exam, PrintOptions, Reports.
                AddReportInfo(rootNode);
                AddPrintableReports(rootNode);
                AddExamInfo(rootNode);
                AddPrintOptions(rootNode);

                // This step also writes the chart PNG files, so images can already be on disk when
                // a later failure makes the method return false.
                AddReportsInfo(rootNode);

                successfulExecution = true;
            }
            catch (Exception e)
            {
                // Only the message is written to the console. The partly built document stays in
                // m_xmlDoc.
                Console.WriteLine(e.Message);
            }
            return successfulExecution;
        }



        #endregion  // XML report file methods
    }
}
