/*
 * Splits one report XML document into printable page documents from page layouts passed in through
 * COM as JSON text. Each public Get…FromJS call deserializes a list of page models and hands it to
 * the matching DivideXmlData overload. That overload rebuilds the shared _xmlDoc once per page: it
 * strips the repeating elements, adds back trimmed copies of the ones that belong on the page and
 * sets PrintOptions flags. It then stores a deep copy of the result in XmlTxProcedurePages,
 * XmlEducationPages or XmlSignPages. Text is cut by From/Till character offsets, and IsReady
 * signals once that a run has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Linq;

namespace HtmlReportsViewer.ReportProcessors
{
    [ComVisible(true)]
    public class ScriptManager
    {
        public IList<XDocument> XmlTxProcedurePages { get; set; }
        public IList<XDocument> XmlEducationPages { get; private set; }

        public IList<XDocument> XmlSignPages { get; private set; }


        /// <summary>
        /// Must be set before GetPageInfoFromSignJS, because the sign overload inserts a copy of
        /// this element into the first SignedConsentReport.
        /// </summary>
        public XElement CurrentSignNote { get; set; }

        private readonly XDocument _xmlDoc;
        
        private bool _isReady;

        /// <summary>
        /// A read that finds the flag true returns true and clears it, so only the first poll after
        /// a DivideXmlData run sees true.
        /// </summary>
        public bool IsReady
        {
            get
            {
                if (_isReady)
                {
                    _isReady = false;
                    return true;
                }

                return _isReady;
            }
            set { _isReady = value; }
        }

        /// <summary>
        /// XDocument.Parse throws on malformed XML. The page lists start empty, and nothing here
        /// clears them, so each later call appends after the earlier pages.
        /// </summary>
        public ScriptManager(string xmlData)
        {
            _xmlDoc = XDocument.Parse(xmlData);
            IsReady = false;
            XmlTxProcedurePages = new List<XDocument>();
            XmlEducationPages=new List<XDocument>();
            XmlSignPages = new List<XDocument>();
        }

        public void GetEducationPageInfoFromJS(dynamic obj)
        {
            DivideXmlData(ParseJson<EducationPageInfoModel>(obj));
        }

        public void GetPageInfoFromJS(dynamic obj)
        {
            DivideXmlData(ParseJson<PageInfoModel>(obj));
        }
        
        public void GetPageInfoFromSignJS(dynamic obj)
        {
            DivideXmlData(ParseJson<SignPageModel>(obj));
        }

        /// <summary>
        /// obj must be a JSON array string. Encoding.ASCII turns any non-ASCII character into '?'
        /// before deserialization.
        /// </summary>
        private static List<T> ParseJson<T>(dynamic obj)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<T>));
            MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(obj));
            return (List<T>)serializer.ReadObject(stream);
        }

        private void DivideXmlData(List<EducationPageInfoModel> educationPageinfoModels)
        {
            // The nodes are captured before the loop removes them from the document. The detached
            // elements still hold their content, so every page copies from the originals.
            var proceduresNodes = _xmlDoc.Descendants().Elements("PatEducationData").ToList();
            foreach (var model in educationPageinfoModels)
            {
                int proceduresCounter = 0;
                // This clears the copies added for the previous page. That page's snapshot has
                // already been stored, so the removal does not affect it.
                _xmlDoc.Descendants().Elements("PatEducationData").ToList().ForEach(x => x.Remove());
                foreach (var xElement in proceduresNodes)
                {
                    if (model.PreviousEducationTopic != null && 
                        model.PreviousEducationTopic.EducationPageId == proceduresCounter)
                    {
                        // DisplayImage is added here so that ProcessEducationTopic can set it from
                        // NeedEducationImage.
                        var tempNoteXElement = new XElement(xElement);
                        tempNoteXElement.Add(new XElement("DisplayImage", "True"));
                        ProcessEducationTopic(xElement, model.PreviousEducationTopic, tempNoteXElement);

                        _xmlDoc.Descendants().Elements("PatientEducationReport").First().Add(tempNoteXElement);
                    }
                    if (model.EducationPageId == proceduresCounter)
                    {
                        var tempNoteXElement = new XElement(xElement);
                        tempNoteXElement.Add(new XElement("DisplayImage", "True"));
                        ProcessEducationTopic(xElement, model, tempNoteXElement);

                        _xmlDoc.Descendants().Elements("PatientEducationReport").First().Add(tempNoteXElement);
                    }
                    proceduresCounter++;
                }
                // The flag is true for every page except the first, and only when there is more
                // than one page.
                bool showContinued = educationPageinfoModels.Count > 1 && educationPageinfoModels.IndexOf(model) != 0;

                AddPageToList(_xmlDoc, model, showContinued);
            }

            IsReady = true;
        }

        private void AddPageToList(XDocument xmlDoc, EducationPageInfoModel educationPageModel, bool showContinued)
        {
            ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "ShowContinued", showContinued.ToString());

            // new XDocument makes a deep copy, so later edits to _xmlDoc for the next page do not
            // change pages already stored.
            XmlEducationPages.Add(new XDocument(xmlDoc));
        }

        /// <summary>
        /// Offsets are applied to text in which literal "&amp;lt;" and "&amp;gt;" count as one
        /// character each. For example, "a &amp;lt; b c" decodes to "a &lt; b c"; with From 2 and
        /// Till 5 the slice is "&lt; b", which is stored back as "&amp;lt; b". A null From means 0
        /// and a null Till means the full length, and Substring throws unless 0 ≤ From ≤ Till ≤
        /// length.
        /// </summary>
        private void ProcessEducationTopic(XElement xElement, EducationPageInfoModel educationTopic, XElement tempNoteXElement)
        {
            string noteNode = xElement.Element("PatEdText").Element("Paragraph").Value;
            noteNode = ReplaceGreaterThanAndLessThanChars(noteNode);

            tempNoteXElement.Element("DisplayImage").Value = educationTopic.NeedEducationImage
                ? "True"
                : "False";
            
            var newNote = noteNode.Substring(educationTopic.From.GetValueOrDefault(),
                (educationTopic.Till ?? noteNode.Count()) - educationTopic.From.GetValueOrDefault());
            newNote = BackReplacement(newNote);


            tempNoteXElement.Element("PatEdText").Element("Paragraph").Value = newNote;
        }

        private void DivideXmlData(List<PageInfoModel> pageinfoModels)
        {
            var proceduresNodes = _xmlDoc.Descendants().Elements("ProcRec").ToList();
            // The first CaseNote is captured before any removal, so every alternate-case page
            // slices the original text.
            var noteNode = _xmlDoc.Descendants().Elements("CaseNote").FirstOrDefault();

            foreach (var model in pageinfoModels)
            {
                int proceduresCounter = 0;
                _xmlDoc.Descendants().Elements("ProcRec").ToList().ForEach(x => x.Remove());
                foreach (var xElement in proceduresNodes.ToList())
                {
                    // ProcedureNumber is one-based and is compared with counter + 1. From and Till
                    // are zero-based, inclusive indexes into the ProcRec list, so From 2 and Till
                    // 4 select the third through fifth records.
                    if (model.NoteFromPreviousProcedure != null && model.NoteFromPreviousProcedure.ProcedureNumber == proceduresCounter + 1)
                    {
                        var tempNoteXElement = new XElement(xElement);
                        tempNoteXElement.Add(new XElement("ShowProc", "False"));
                        ProcessNote(xElement, model.NoteFromPreviousProcedure, tempNoteXElement);

                        _xmlDoc.Descendants().Elements("Procedures").First().Add(tempNoteXElement);
                    }
                    if (model.Till != null && model.From != null && proceduresCounter >= model.From && proceduresCounter <= model.Till)
                    {
                        var tempNoteXElement = new XElement(xElement);

                        tempNoteXElement.Add(new XElement("ShowProc", "True"));
                        // The original node's Note is copied back when this page's Notes does not
                        // refer to this record.
                        if (model.Notes != null && model.Notes.ProcedureNumber == proceduresCounter + 1)
                        {
                            ProcessNote(xElement, model.Notes, tempNoteXElement);
                        }
                        else
                        {
                            var noteElement = tempNoteXElement.Element("Note");
                            if (noteElement != null) noteElement.Value = xElement.Element("Note").Value;
                        }

                        _xmlDoc.Descendants().Elements("Procedures").First().Add(tempNoteXElement);
                    }
                    proceduresCounter++;
                }
                bool showContinued = pageinfoModels.Count > 1 && pageinfoModels.IndexOf(model) != 0;

                ReportHelper.AddNodeToXml(_xmlDoc, "PrintOptions", "ShowAlternateCase", model.AlternateCase != null ? "True" : "False");
                if (model.AlternateCase != null)
                {
                    _xmlDoc.Descendants().Elements("CaseNote").Remove();
                    // This is true only when the page has no carried-over note, no Notes, and an
                    // alternate case with neither From nor Till.
                    bool addingAltCaseIfAllElementsAreNull =
                        model.NoteFromPreviousProcedure == null && model.Notes == null
                            ? model.AlternateCase?.From == null && model.AlternateCase?.Till == null
                            : false;
                    // Inside this branch AlternateCase is non-null, so the second operand is
                    // always true. The flag therefore depends only on the procedure range being
                    // absent (both null or both 0).
                    bool onlyAlternateCaseOnPage =
                        ((model.From == null && model.Till == null) || (model.From == 0 && model.Till == 0)) &&
                        (!model.Summary && !model.InsuranceProvider ? model.AlternateCase != null : true);
                    // For example, an alternate case starting at 120 on a page with no procedure
                    // range gives false. The same start with procedures 3 to 5 gives true.
                    showContinued = model.AlternateCase.From != 0 && !onlyAlternateCaseOnPage &&
                                    !addingAltCaseIfAllElementsAreNull;
                    if (noteNode != null)
                    {
                        var note = ReplaceGreaterThanAndLessThanChars(noteNode.Value);
                        // Both ends of the slice are moved back to word boundaries so that no word
                        // is split between pages.
                        var altFrom = GetCorrectFromValue(note, model.AlternateCase.From.GetValueOrDefault());
                        var altTill = GetCorrectTillValue(note, model.AlternateCase.Till ?? note.Length);
                        var newNote = note.Substring(altFrom, altTill - altFrom);
                        _xmlDoc.Descendants().Elements("TxCaseReport").First().Add(new XElement("CaseNote",
                            new XElement("Paragraph", BackReplacement(newNote))));
                    }
                }
                AddPageToList(_xmlDoc, model, showContinued);
            }

            IsReady = true;
        }


        /// <summary>
        /// Example: for "alpha beta gamma" and a start of 8, the nearest separator at or before 8
        /// is the space at 5, so the function returns 5. If that separator is '\n', the start moves
        /// past it to 6. If no separator is found, the index -1 makes note[-1] throw, and the catch
        /// returns the clamped start. A separator at index 0 also keeps the clamped start.
        /// </summary>
        private int GetCorrectFromValue(string note, int initialFrom)
        {
            try
            {
                initialFrom = initialFrom >= 0 ? initialFrom : 0;

                int tmpFrom = note.LastIndexOfAny(new char[] { ' ', '\u00A0', '\n' }, initialFrom);
                if (note[tmpFrom] == '\n')
                {
                    tmpFrom++;
                }
                return tmpFrom > 0 ? tmpFrom : initialFrom;
            }
            catch (Exception)
            {
                return initialFrom;
            }
        }

        /// <summary>
        /// The end is adjusted only when it lies strictly inside the text. For example, 13 in
        /// "alpha beta gamma" becomes 10, so the slice ends before " gamma". If no separator is
        /// found, or the end is negative, the result is note.Length. If LastIndexOfAny throws, the
        /// catch returns the end unchanged.
        /// </summary>
        private int GetCorrectTillValue(string note, int initialTill)
        {
            try
            {
                int tmpTill = initialTill;
                if (tmpTill > 0 && tmpTill < note.Length)
                {
                    tmpTill = note.LastIndexOfAny(new char[] { ' ', '\u00A0', '\n' }, initialTill);
                }

                return tmpTill >= 0 ? tmpTill : note.Length;
            }
            catch (Exception)
            {
                return initialTill;
            }
        }

        private void DivideXmlData(List<SignPageModel> pageInfoModels)
        {
            _xmlDoc.Descendants().Elements("SignedConsent").ToList().ForEach(x => x.Remove());
            _xmlDoc.Descendants().Elements("SignedConsentReport").ToList().First().Add(new XElement(CurrentSignNote));
            // FirstOrDefault returning null makes .Value throw, so the inserted CurrentSignNote
            // must contain a Paragraph.
            var noteNode = ReplaceGreaterThanAndLessThanChars(_xmlDoc.Descendants()
                .Elements("SignedConsent")
                .Descendants()
                .Elements("Paragraph").FirstOrDefault().Value);

            foreach(var model in pageInfoModels)
            {
                _xmlDoc.Descendants().Elements("SignedConsent").Descendants().Elements("Paragraph").Remove();
                // A null From also counts as a continuation, because null != 0 is true.
                bool showContinued = model.From != 0;
                if (noteNode != null)
                {
                    // A nonzero From is reduced by one, so From 10 starts at index 9, while 0 and
                    // 1 both start at index 0. The model itself is changed.
                    if (model.From != 0)
                    {
                        model.From = model.From - 1;
                    }
                    string newNote = noteNode.Substring(model.From.GetValueOrDefault(),
                        (model.Till ?? noteNode.Count()) - model.From.GetValueOrDefault());
                    newNote = BackReplacement(newNote);

                    _xmlDoc.Descendants().Elements("SignedConsentReport").Descendants().Elements("consentText").First().Add(
                        new XElement("Paragraph", newNote));

                    ReportHelper.AddNodeToXml(_xmlDoc, "PrintOptions", "NeedSignPicture",
                        model.ShowSignature ? "True" : "False");

                    ReportHelper.AddNodeToXml(_xmlDoc, "PrintOptions", "ShowContinued", showContinued.ToString());

                    XmlSignPages.Add(new XDocument(_xmlDoc));
                }

            }

            IsReady = true;
        }

        private static string ReplaceGreaterThanAndLessThanChars(string noteNode)
        {
            return noteNode.Replace("&gt;", ">").Replace("&lt;", "<");
        }

        private static string BackReplacement(string noteNode)
        {
            return noteNode.Replace(">", "&gt;").Replace("<", "&lt;");
        }

        /// <summary>
        /// VisitTotal stays visible only if it already was and the note slice runs to the end of
        /// the note. The copy must already have VisitTotal with a visible attribute, and ShowProc,
        /// which both callers add before calling.
        /// </summary>
        private static void ProcessNote(XElement xElement, NotesModel model, XElement tempNoteXElement)
        {
            var noteNode = ReplaceGreaterThanAndLessThanChars(xElement.Element("Note").Value);
            bool procedureNoteTillIncludesWholeNote = model.Till == null || model.Till == noteNode.Count();
            bool setProceduresSummary = tempNoteXElement.Element("VisitTotal").Attribute("visible").Value == "True";
            tempNoteXElement.Element("VisitTotal").Attribute("visible").Value = procedureNoteTillIncludesWholeNote && setProceduresSummary
                ? "True"
                : "False";
            // A note that resumes partway through hides its procedure row, and From is shifted to
            // a zero-based index as in the sign overload.
            if (model.From != 0)
            {
                model.From = model.From - 1;
                tempNoteXElement.Element("ShowProc").Value = "False";
            }
            var newNote = noteNode.Substring(model.From.GetValueOrDefault(),
                (model.Till ?? noteNode.Count()) - model.From.GetValueOrDefault());
            tempNoteXElement.Element("Note").Value = BackReplacement(newNote);
        }

        /// <summary>
        /// These flags are written into _xmlDoc before the deep copy, so each stored page keeps its
        /// own options.
        /// </summary>
        private void AddPageToList(XDocument xmlDoc, PageInfoModel model, bool showContinued)
        {
            ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "ShowInsuranceProvider", model.InsuranceProvider ? "True" : "False");
            ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "ShowSummary", model.Summary ? "True" : "False");
            ReportHelper.AddNodeToXml(xmlDoc, "PrintOptions", "ShowContinued", showContinued.ToString());

            XmlTxProcedurePages.Add(new XDocument(xmlDoc));
        }
    }
}
