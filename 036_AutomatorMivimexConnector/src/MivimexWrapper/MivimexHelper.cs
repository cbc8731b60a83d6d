/*
 * Builds XML request documents, sends them through the single native entry point in
 * MIVIMEX_Wrapper.dll, and parses the XML replies into result objects for items, metadata and
 * images. Each public request method follows the same path. It writes a DOCTYPE-tagged document
 * into a StringBuilder through UTF8StringWriter and calls mivimexEntryPoint with a request
 * constant. It then hands the return code to MivimexError.CheckMivimexWrapperReturn and passes the
 * reply text to one of the Get*Result parsers. The list, metadata and thumbnail requests resend
 * into a doubled output buffer while the call returns 18. Static helpers also map category strings
 * to and from AssetCategory, expand tooth area codes, and read the wrapper DLL's product version.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Automator.Connector;
using Assembly = System.Reflection.Assembly;

namespace Automator.MivimexConnector.MivimexWrapper
{
    /// <summary>
    /// Every member is static, and the only shared state is the read-only writer and reader
    /// settings and the tooth lookup table, so calls carry nothing over from one to the next apart
    /// from whatever the native library keeps.
    /// </summary>
    public class MivimexHelper
    {
        /// <summary>
        /// The default size used when creating input StringBuilders
        /// </summary>
        private const int SbInCapacity = 1024;

        /// <summary>
        /// The default size used when creating output StringBuilders
        /// </summary>
        private const int SbOutCapacity = 4096;

        // SUPPORTED REQUEST TYPES
        private const int MIVIMEX_Request_NOP = 1;
        /// <summary>
        /// Each request code is passed as the first argument to mivimexEntryPoint, and the same
        /// constant's name is written as the DOCTYPE of the XML body, so a code and its DOCTYPE
        /// name have to be changed together.
        /// </summary>
        private const int MIVIMEX_Request_PATIENT = 2;
        private const int MIVIMEX_Request_LISTITEMS = 3;
        private const int MIVIMEX_Request_METADATA = 4;
        private const int MIVIMEX_Request_THUMBNAIL = 5;
        private const int MIVIMEX_Request_ITEM = 6;
        private const int MIVIMEX_Request_OPENITEM = 7;
        private const int MIVIMEX_Request_ACQUISITION = 8;
        private const int MIVIMEX_Request_ALLACQUISITIONS = 9;
        private const int MIVIMEX_Request_CONFIGURATOR = 10;
        private const int MIVIMEX_Request_FINDPATIENTS = 11;
        private const int MIVIMEX_Request_CHANGEPATIENTID = 12;
        private const int MIVIMEX_Request_MULTIMETADATA = 13;
        private const int MIVIMEX_Request_MULTITHUMBNAILS = 14;

        /// <summary>
        /// Shared by every request writer. When XmlWriter writes to a TextWriter, the encoding in
        /// the XML declaration comes from that writer's Encoding property rather than from this
        /// setting, which is why UTF8StringWriter overrides it.
        /// </summary>
        private static readonly XmlWriterSettings XmlWriterSettings = new XmlWriterSettings
        { Indent = true, Encoding = Encoding.UTF8 };

        /// <summary>
        /// DTD processing is set to Parse so that a DOCTYPE in a reply does not raise an
        /// XmlException, as it would under the default Prohibit. Entity expansion is capped at 1024
        /// characters, and the null resolver means external DTDs and entities are not loaded.
        /// </summary>
        private static readonly XmlReaderSettings XmlReaderSettings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Parse,
            MaxCharactersFromEntities = 1024,
            XmlResolver = null
        };

        // ReSharper disable once InconsistentNaming

        /// <summary>
        /// Main entry point to Mivimex Wrapper external DLL for Mivimex integration
        /// </summary>
        /// <param name="request">The integer representation of the type of request being performed</param>
        /// <param name="data">The string value of the xml data in</param>
        /// <param name="resultData">The string builder to return out the xml data</param>
        /// <param name="sizeResultData">The size of the returned output string builder</param>
        /// <returns></returns>
        [DllImport("MIVIMEX_Wrapper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi,
             EntryPoint = "mivimexEntryPoint")]
        private static extern int mivimexEntryPoint(int request, string data, StringBuilder resultData, int sizeResultData);

        /// <summary>
        /// Sends the patient's guid, names, birth date and dentition as a PATIENT request, with
        /// open written as "1" or "0". The reply buffer is passed but never read, and this request
        /// is sent once with no resend on code 18.
        /// </summary>
        public static void CreateUpdatePatient(Patient patient, bool open)
        {
            Connector.Logger.LogInfo("Executing CreateUpdatePatient command.");
            // This default applies when Dentition is null. All() returns true on an empty
            // collection, so an empty Dentition also gives "definitive". For example, {Permanent,
            // Primary} fails both checks and gives "mixed".
            var dentitionString = "definitive";
            if (patient.Dentition != null)
            {
                if (patient.Dentition.All(dent => dent == DentitionState.Permanent))
                {
                    dentitionString = "definitive";
                }
                else if (patient.Dentition.All(dent => dent == DentitionState.Primary))
                {
                    dentitionString = "deciduous";
                }
                else
                {
                    dentitionString = "mixed";
                }

            }

            // The input builder grows as the XML writer fills it, so SbInCapacity is only a
            // starting size. The output builder's Capacity is the size the native call is told it
            // may fill.
            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            // Both writers are disposed at the end of this block, which flushes the closing tags
            // into resultDataIn before it is turned into a string.
            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                // The DOCTYPE name carries the request type. The root element PATIENT wraps a
                // second PATIENT element that holds the fields.
                writer.WriteDocType($"MIVIMEX_Request_PATIENT", null, null, null);
                writer.WriteStartElement("PATIENT");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", patient.Guid);
                writer.WriteElementString("first_name", patient.FirstName);
                writer.WriteElementString("last_name", patient.LastName);
                writer.WriteElementString("middle_initial", patient.MiddleInitial);
                // Mivimex wants the DOB as a date string so we need to not treat it as a date time
                writer.WriteElementString("date_of_birth", patient.DateOfBirth.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? "");
                writer.WriteElementString("dentition", dentitionString);
                writer.WriteElementString("open", open ? "1" : "0");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex software with request: MIVIMEX_Request_PATIENT");
            // Capacity is passed as sizeResultData to tell the native side how many characters of
            // resultDataOut it may write.
            var result = mivimexEntryPoint(MIVIMEX_Request_PATIENT, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            MivimexError.CheckMivimexWrapperReturn("RequestPatient", result);
        }

        /// <summary>
        /// Read the image list for a given patient.  A patient is identified by unique external guid.
        /// </summary>
        public static MivimexItemResult[] RequestListItems(string guid)
        {
            // Asks for every item of the patient, since the filter is fixed to "all", and turns
            // each ITEM in the reply into a type and guid pair.
            Connector.Logger.LogInfo("Executing RequestListItems command.");
            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_LISTITEMS", null, null, null);
                writer.WriteStartElement("LISTITEMS");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", guid);
                writer.WriteEndElement();
                writer.WriteStartElement("ITEMS");
                // Always get all items
                writer.WriteElementString("filter", "all");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex software with request: MIVIMEX_Request_LISTITEMS");
            var result = mivimexEntryPoint(MIVIMEX_Request_LISTITEMS, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            // While the wrapper returns 18, the same input XML is sent again into a new builder of
            // twice the capacity: 4096, then 8192, then 16384 and so on. There is no upper bound,
            // so the loop ends only when some other code comes back.
            while (result == 18)
            {
                resultDataOut = new StringBuilder(resultDataOut.Capacity * 2);
                result = mivimexEntryPoint(MIVIMEX_Request_LISTITEMS, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            }
            MivimexError.CheckMivimexWrapperReturn("RequestListItems", result);
            return GetListItemResults(resultDataOut.ToString());
        }

        /// <summary>
        /// Sends one patient and item guid pair and returns the first parsed entry. If the reply
        /// parses to no entries, the [0] index throws IndexOutOfRangeException.
        /// </summary>
        public static MivimexMetadataResult RequestMetadata(String patientGuid, string itemGuid)
        {
            Connector.Logger.LogInfo("Executing RequestMetadata command.");

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_METADATA", null, null, null);
                writer.WriteStartElement("METADATA");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", patientGuid);
                writer.WriteEndElement();
                writer.WriteStartElement("ITEM");
                writer.WriteElementString("guid", itemGuid);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex software with request: MIVIMEX_Request_METADATA");
            var result = mivimexEntryPoint(MIVIMEX_Request_METADATA, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            while (result == 18)
            {
                resultDataOut = new StringBuilder(resultDataOut.Capacity * 2);
                result = mivimexEntryPoint(MIVIMEX_Request_METADATA, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            }
            MivimexError.CheckMivimexWrapperReturn("RequestMetadata", result);
            return GetMetadataResult(resultDataOut.ToString())[0];
        }


        /// <summary>
        /// Works like RequestMetadata but writes one ITEM element per entry of itemGuids, using
        /// only each entry's Guid, and returns every parsed entry in reply order. A null array
        /// throws at Length before anything is sent, and an empty array sends an empty ITEMS
        /// element.
        /// </summary>
        public static MivimexMetadataResult[] RequestMultiMetadata(String patientGuid, MivimexItemResult[] itemGuids)
        {
            Connector.Logger.LogInfo("Executing RequestMultiMetadata command.");

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_MULTIMETADATA", null, null, null);
                writer.WriteStartElement("MULTIMETADATA");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", patientGuid);
                writer.WriteEndElement();
                writer.WriteStartElement("ITEMS");
                for (int i = 0; i < itemGuids.Length; i++)
                {
                    writer.WriteStartElement("ITEM");
                    writer.WriteElementString("guid", itemGuids[i].Guid);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex software with request: MIVIMEX_Request_MULTIMETADATA");
            var result = mivimexEntryPoint(MIVIMEX_Request_MULTIMETADATA, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            while (result == 18)
            {
                resultDataOut = new StringBuilder(resultDataOut.Capacity * 2);
                result = mivimexEntryPoint(MIVIMEX_Request_MULTIMETADATA, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            }
            MivimexError.CheckMivimexWrapperReturn("RequestMetadata", result);
            return GetMetadataResult(resultDataOut.ToString());
        }

        /// <summary>
        /// Sends one MULTITHUMBNAILS request for all the given item guids and parses each ITEM of
        /// the reply into a guid and path pair through GetImageResult.
        /// </summary>
        public static MivimexImageResult[] RequestThumbnails(String patientGuid, String[] itemGuids)
        {
            Connector.Logger.LogInfo("Executing RequestThumbnail command.");

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_MULTITHUMBNAILS", null, null, null);
                writer.WriteStartElement("MULTITHUMBNAILS");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", patientGuid);
                writer.WriteEndElement();
                writer.WriteStartElement("ITEMS");
                for (int i = 0; i < itemGuids.Length; i++)
                {
                    writer.WriteStartElement("ITEM");
                    writer.WriteElementString("guid", itemGuids[i]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex with request: MIVIMEX_Request_MULTITHUMBNAILS");
            var result = mivimexEntryPoint(MIVIMEX_Request_MULTITHUMBNAILS, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            while (result == 18)
            {
                resultDataOut = new StringBuilder(resultDataOut.Capacity * 2);
                result = mivimexEntryPoint(MIVIMEX_Request_MULTITHUMBNAILS, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            }
            MivimexError.CheckMivimexWrapperReturn("RequestThumbnail", result);
            return GetImageResult(resultDataOut.ToString());
        }


        /// <summary>
        /// Sends a single ITEM request into the 4096-character buffer, with no resend on 18. It
        /// returns the path of the first ITEM parsed from the reply, and [0] throws if none was
        /// parsed.
        /// </summary>
        public static String RequestImage(String patientGuid, String itemGuid)
        {
            Connector.Logger.LogInfo("Executing RequestItem command.");

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_ITEM", null, null, null);
                writer.WriteStartElement("ITEM");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", patientGuid);
                writer.WriteEndElement();
                writer.WriteStartElement("ITEM");
                writer.WriteElementString("guid", itemGuid);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex with request: MIVIMEX_Request_ITEMS");
            var result = mivimexEntryPoint(MIVIMEX_Request_ITEM, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            MivimexError.CheckMivimexWrapperReturn("RequestImage", result);

            return GetImageResult(resultDataOut.ToString())[0].Path;
        }


        /// <summary>
        /// Sends OPENITEM for one patient and item pair. Only the return code is used; the reply
        /// text is ignored.
        /// </summary>
        public static void RequestOpenItem(String patientGuid, String itemGuid)
        {
            Connector.Logger.LogInfo("Executing RequestOpenItem command.");

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_OPENITEM", null, null, null);
                writer.WriteStartElement("OPENITEM");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", patientGuid);
                writer.WriteEndElement();
                writer.WriteStartElement("ITEM");
                writer.WriteElementString("guid", itemGuid);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }


            Connector.Logger.LogInfo("Running Mivimex with request: MIVIMEX_Request_OPENITEM");
            var result = mivimexEntryPoint(MIVIMEX_Request_OPENITEM, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            MivimexError.CheckMivimexWrapperReturn("OpenItem", result);

        }

        public static void RequestAcquisition(String guid, String preset,
                    String description, AssetCategory category, int[] toothNumbers)
        {
            Connector.Logger.LogInfo("Executing RequestAcquisition command.");

            // anatomy stays empty when toothNumbers is null or empty, and then the anatomy element
            // is left out entirely. For example, {11, 21, 46} becomes "11,21,46", with no spaces
            // and invariant digit formatting.
            string anatomy = string.Empty;
            if (toothNumbers != null && toothNumbers.Length > 0)
            {
                var strArr = new string[toothNumbers.Length];
                for (var i = 0; i < toothNumbers.Length; i++)
                {
                    strArr[i] = toothNumbers[i].ToString(CultureInfo.InvariantCulture);
                }
                anatomy = string.Join(",", strArr);
            }

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_ACQUISITION", null, null, null);
                writer.WriteStartElement("ACQUISITION");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("PATIENT");
                writer.WriteElementString("guid", guid);
                writer.WriteEndElement();
                writer.WriteStartElement("OPERATION");

                writer.WriteElementString("code", preset);
                writer.WriteElementString("description", description);
                // AssetCategoryToCategory throws for an unmapped category while the document is
                // still being written, so in that case nothing is sent.
                writer.WriteElementString("modality", AssetCategoryToCategory(category));
                if (!string.IsNullOrEmpty(anatomy))
                {
                    writer.WriteElementString("anatomy", anatomy);
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex with request: MIVIMEX_Request_ACQUISITION");
            var result = mivimexEntryPoint(MIVIMEX_Request_ACQUISITION, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);

            // On code 13 the preset is registered through an ALLACQUISITIONS request, the
            // configurator is run, and the same ACQUISITION XML is sent once more. The codes from
            // both helper calls go through CheckMivimexWrapperReturn first. Whatever the second
            // send returns, including 13, is what gets checked below.
            if (result == 13) //No Preset
            {
                RequestAllAcquisitions(preset, description, category);
                RunConfigurator();
                result = mivimexEntryPoint(MIVIMEX_Request_ACQUISITION, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            }

            MivimexError.CheckMivimexWrapperReturn("requestAcquisition", result);
        }

        /// <summary>
        /// Sends an ALLACQUISITIONS list that holds exactly one ACQUISITION, with the same code,
        /// description and modality that RequestAcquisition wrote into its OPERATION element.
        /// </summary>
        private static void RequestAllAcquisitions(String preset,
                                                    String description,
                                                    AssetCategory category)
        {
            Connector.Logger.LogInfo("Executing RequestAllAcquisitions command.");

            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            using (var sw = new UTF8StringWriter(resultDataIn))
            using (var writer = XmlWriter.Create(sw, XmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType($"MIVIMEX_Request_ALLACQUISITIONS", null, null, null);
                writer.WriteStartElement("ALLACQUISITIONS");
                writer.WriteAttributeString("version", "1.0.0");
                writer.WriteStartElement("ACQUISITIONS");
                writer.WriteStartElement("ACQUISITION");
                writer.WriteElementString("code", preset);
                writer.WriteElementString("description", description);
                writer.WriteElementString("modality", AssetCategoryToCategory(category));
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            Connector.Logger.LogInfo("Running Mivimex with request: MIVIMEX_Request_ALLACQUISITIONS");
            var result = mivimexEntryPoint(MIVIMEX_Request_ALLACQUISITIONS, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            MivimexError.CheckMivimexWrapperReturn("requestAllAcquisitions", result);
        }

        /// <summary>
        /// resultDataIn is never written to, so the CONFIGURATOR request is sent with an empty data
        /// string.
        /// </summary>
        private static void RunConfigurator()
        {
            Connector.Logger.LogInfo("Executing RunConfigurator command.");
            var resultDataIn = new StringBuilder(SbInCapacity);
            var resultDataOut = new StringBuilder(SbOutCapacity);

            var result = mivimexEntryPoint(MIVIMEX_Request_CONFIGURATOR, resultDataIn.ToString(), resultDataOut, resultDataOut.Capacity);
            MivimexError.CheckMivimexWrapperReturn("runConfigurator", result);
        }

        #region Processing


        private static MivimexItemResult[] GetListItemResults(String data)
        {
            // An empty reply returns an empty array without creating a reader.
            if (data.Length == 0)
            {
                return new MivimexItemResult[0];
            }
            var listIn = new List<MivimexItemResult>();

            using (var reader = XmlReader.Create(new StringReader(data), XmlReaderSettings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // A fresh result object is made for every element and is discarded unless
                        // the element is named ITEM.
                        var actDataOut = new MivimexItemResult();
                        if (reader.Name != "ITEM") continue;
                        while (reader.Read())
                        {
                            // These checks run one after another in a single pass because
                            // ReadElementContentAsString leaves the reader on the node after the
                            // end tag. If guid directly follows type, the next check reads it in
                            // the same iteration. A type is kept only if it appears before the
                            // guid.
                            if (reader.NodeType == XmlNodeType.Element && (reader.Name == "type"))
                            {
                                actDataOut.Type = reader.ReadElementContentAsString();
                            }
                            if (reader.NodeType == XmlNodeType.Element && (reader.Name == "guid"))
                            {
                                actDataOut.Guid = reader.ReadElementContentAsString();
                            }
                            // An item is added as soon as it has a non-empty guid, and the break
                            // sends control back to the outer loop to find the next ITEM. An ITEM
                            // with no guid is not added; the inner loop keeps reading later nodes
                            // until some guid turns up.
                            if (!string.IsNullOrEmpty(actDataOut.Guid))
                            {
                                listIn.Add(actDataOut);
                                break;
                            }
                        }
                    }
                }
            }


            return listIn.ToArray();
        }

        /// <summary>
        /// Collects metadata entries from a flat read of the reply. A non-viewset entry is closed
        /// by its anatomy element. A viewset entry is closed after its BOXES list, and only if that
        /// list held at least one box.
        /// </summary>
        private static MivimexMetadataResult[] GetMetadataResult(String data)
        {
            List<MivimexMetadataResult> listIn = new List<MivimexMetadataResult>();
            using (StringReader sr = new StringReader(data))
            {
                using (var reader = XmlReader.Create(sr, XmlReaderSettings))
                {
                    // One accumulator is carried across loop iterations and replaced only when an
                    // entry is added, so fields read on successive iterations build up a single
                    // entry.
                    MivimexMetadataResult metaData = new MivimexMetadataResult();
                    while (reader.Read())
                    {
                        // boxList is recreated on every outer iteration. Boxes survive only
                        // because a whole VIEWSET, up to the end of BOXES, is consumed within one
                        // iteration.
                        List<ViewsetBox> boxList = new List<ViewsetBox>();
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "guid"))
                        {
                            metaData.Guid = reader.ReadElementContentAsString();
                        }
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "type"))
                        {
                            metaData.Type = reader.ReadElementContentAsString();
                        }
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "category"))
                        {
                            metaData.Category = reader.ReadElementContentAsString();
                        }
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "acquisition_date"))
                        {
                            metaData.AcquisitionDate = reader.ReadElementContentAsString();
                        }
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "modification_date"))
                        {
                            metaData.ModificationDate = reader.ReadElementContentAsString();
                        }
                        // anatomy closes a non-viewset entry, so it must come after guid, type,
                        // category and the dates, and category must already be set. When category
                        // is "viewset", the entry stays open for its VIEWSET element.
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "anatomy"))
                        {
                            metaData.Anatomy = reader.ReadElementContentAsString();
                            if (metaData.Category != "viewset")
                            {
                                listIn.Add(metaData);
                                metaData = new MivimexMetadataResult();
                            }
                        }
                        // Reads on to the end of BOXES. Any viewset width or height must come
                        // before the first BOX, because the box loop takes every later width and
                        // height element as box fields.
                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "VIEWSET"))
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "width"))
                                {
                                    metaData.ViewsetWidth = reader.ReadElementContentAsString();
                                }
                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "height"))
                                {
                                    metaData.ViewsetHeight = reader.ReadElementContentAsString();
                                }
                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "BOX"))
                                {
                                    ViewsetBox box = new ViewsetBox();
                                    while (reader.Read())
                                    {
                                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "x"))
                                        {
                                            // ReadElementContentAsInt throws if a box coordinate
                                            // or size is not an integer.
                                            box.X = reader.ReadElementContentAsInt();
                                        }
                                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "y"))
                                        {
                                            box.Y = reader.ReadElementContentAsInt();
                                        }
                                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "width"))
                                        {
                                            box.Width = reader.ReadElementContentAsInt();
                                        }
                                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "height"))
                                        {
                                            box.Height = reader.ReadElementContentAsInt();
                                        }
                                        if (reader.NodeType == XmlNodeType.Element && (reader.Name == "item_guid"))
                                        {
                                            box.ItemGuid = reader.ReadElementContentAsString();
                                        }
                                        // A box is closed as soon as item_guid is non-empty, so
                                        // item_guid must be the last field in each BOX. A width or
                                        // height that came after it would fall through to the
                                        // VIEWSET loop and overwrite ViewsetWidth or
                                        // ViewsetHeight.
                                        if (!string.IsNullOrEmpty(box.ItemGuid))
                                        {
                                            boxList.Add(box);
                                            box = new ViewsetBox();
                                            break;
                                        }

                                        // Reaching the end of BOXES breaks this loop. The
                                        // identical check at the VIEWSET level then sees the same
                                        // node and breaks that loop as well.
                                        if (reader.NodeType == XmlNodeType.EndElement && (reader.Name == "BOXES"))
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (reader.NodeType == XmlNodeType.EndElement && (reader.Name == "BOXES"))
                                {
                                    break;
                                }
                            }
                        }
                        // This is assigned on every iteration, so non-viewset entries end up with
                        // an empty array. For example, a VIEWSET with two BOX elements yields one
                        // entry holding two boxes.
                        metaData.ViewsetBoxes = boxList.ToArray();
                        if (boxList.Count > 0)
                        {
                            listIn.Add(metaData);
                            metaData = new MivimexMetadataResult();
                        }
                    }
                }
                return listIn.ToArray();
            }
        }

        /// <summary>
        /// Each ITEM element starts a new guid and path pair, and reading stops at the first
        /// non-empty path. A guid is captured only if it comes before the path, and a pair with no
        /// path is still added once the document ends.
        /// </summary>
        private static MivimexImageResult[] GetImageResult(String data)
        {
            List<MivimexImageResult> listIn = new List<MivimexImageResult>();
            using (StringReader sr = new StringReader(data))
            {
                using (var reader = XmlReader.Create(sr, XmlReaderSettings))
                {
                    while (reader.Read())
                    {
                        MivimexImageResult actDataOut = new MivimexImageResult();
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "ITEM")
                            {
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && (reader.Name == "guid"))
                                    {
                                        actDataOut.Guid = reader.ReadElementContentAsString();
                                    }

                                    if (reader.NodeType == XmlNodeType.Element && (reader.Name == "path"))
                                    {
                                        actDataOut.Path = reader.ReadElementContentAsString();
                                    }

                                    if (!string.IsNullOrEmpty(actDataOut.Path))
                                    {
                                        break;
                                    }
                                }
                                listIn.Add(actDataOut);
                            }
                        }
                    }
                }
                return listIn.ToArray();
            }
        }

        #endregion Processing


        /// <summary>
        /// Matches the reply's category text exactly and case-sensitively. "3D other" and "3D
        /// volume" both map to ThreeDeeVolume, so converting back gives "3D volume" for either. Any
        /// other string, null included, reaches the default case and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static AssetCategory CategoryToAssetCategory(String category)
        {
            switch (category)
            {
                case "extraoral color":
                    return AssetCategory.ExtraoralColor;

                case "extraoral x-ray":
                    return AssetCategory.ExtraoralXray;

                case "intraoral color":
                    return AssetCategory.IntraoralColor;

                case "intraoral x-ray":
                    return AssetCategory.IntraoralXray;

                case "3D model":
                    return AssetCategory.ThreeDeeModel;

                case "3D other":
                case "3D volume":
                    return AssetCategory.ThreeDeeVolume;

                case "2D other":
                    return AssetCategory.Other;

                default:
                    throw new ArgumentOutOfRangeException("Mivimex Image category not recognized: " + category);
            }
        }

        /// <summary>
        /// Inverse of CategoryToAssetCategory, used for the modality element. Other maps to "2D
        /// other", and any enum value not listed throws.
        /// </summary>
        private static string AssetCategoryToCategory(AssetCategory category)
        {

            switch (category)
            {
                case AssetCategory.IntraoralXray:
                    return "intraoral x-ray";

                case AssetCategory.ExtraoralXray:
                    return "extraoral x-ray";

                case AssetCategory.IntraoralColor:
                    return "intraoral color";

                case AssetCategory.ExtraoralColor:
                    return "extraoral color";

                case AssetCategory.ThreeDeeModel:
                    return "3D model";

                case AssetCategory.ThreeDeeVolume:
                    return "3D volume";

                case AssetCategory.Other:
                    return "2D other";

                default:
                    throw new ArgumentOutOfRangeException($"Unknown AssetCategory: {category}");
            }
        }

        /// <summary>
        /// StringWriter reports UTF-16 as its Encoding, so XmlWriter would declare
        /// encoding="utf-16". Overriding Encoding makes the declaration say utf-8, while the text
        /// itself stays in the StringBuilder as a .NET string.
        /// </summary>
        public class UTF8StringWriter : StringWriter
        {
            public UTF8StringWriter(StringBuilder sb) : base(sb)
            {
            }

            public override Encoding Encoding => Encoding.UTF8;
        }

        /// <summary>
        /// Expands tooth area codes into lists of FDI tooth numbers.
        /// Single FDI tooth numbers are passed through unchanged.
        /// </summary>
        public static string TranslateToothNumbers(string toothNumbers)
        {
            // Splits on commas, drops empty pieces, trims each piece and skips any that are not
            // integers. A null input throws here. Example: "3, 21,x,100" gives 3 expanded to "14,
            // 15, 16, 17, 18" and 21 kept because it is in the 11 to 85 range. x fails to parse
            // and 100 is neither a key nor in range. The joined result is "14, 15, 16, 17, 18,21".
            var toothNumbersSplit = toothNumbers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var convertedNumbers = new List<string>();
            foreach (var number in toothNumbersSplit)
            {
                int num;
                if (int.TryParse(number.Trim(), out num))
                {
                    // The table lookup comes first, so keys inside the 11 to 85 range, such as 20
                    // or 30, expand to their listed teeth instead of passing through as single
                    // numbers.
                    if (MivimexDictionary.ContainsKey(num)) convertedNumbers.Add(MivimexDictionary[num]);
                    else if (num >= 11 && num <= 85) convertedNumbers.Add($"{num}");
                    //else ignore it
                }
            }
            return string.Join(",", convertedNumbers);
        }

        // Dictionary used to expand tooth area codes into FDI tooth numbers
        public static readonly Dictionary<int, string> MivimexDictionary = new Dictionary<int, string>
            {
                { 1 , "11, 12, 13, 14, 15, 16, 17, 18, 21, 22, 23, 24, 25, 26, 27, 28" },
                { 2 , "31, 32, 33, 34, 35, 36, 37, 38, 41, 42, 43, 44, 45, 46, 47, 48" },
                { 3 , "14, 15, 16, 17, 18" },
                { 4 , "11, 12, 13, 21, 22, 23" },
                { 5 , "24, 25, 26, 27, 28" },
                { 6 , "34, 35, 36, 37, 38" },
                { 7 , "31, 32, 33, 41, 42, 43" },
                { 8 , "44, 45, 46, 47, 48" },
                { 9 , "11, 12, 13, 14, 15, 16, 17, 18, 21, 22, 23, 24, 25, 26, 27, 28, 31, 32, 33, 34, 35, 36, 37, 38, 41, 42, 43, 44, 45, 46, 47, 48" },
                { 10, "11, 12, 13, 14, 15, 16, 17, 18" },
                { 20, "21, 22, 23, 24, 25, 26, 27, 28" },
                { 30, "31, 32, 33, 34, 35, 36, 37, 38" },
                { 40, "41, 42, 43, 44, 45, 46, 47, 48" },
                { 50, "51, 52, 53, 54, 55" },
                { 60, "61, 62, 63, 64, 65" },
                { 70, "71, 72, 73, 74, 75" },
                { 80, "81, 82, 83, 84, 85" },
                { 91, "51, 52, 53, 54, 55, 61, 62, 63, 64, 65" },
                { 92, "71, 72, 73, 74, 75, 81, 82, 83, 84, 85" },
                { 93, "53, 54, 55" },
                { 94, "51, 52, 61, 62" },
                { 95, "63, 64, 65" },
                { 96, "73, 74, 75" },
                { 97, "71, 72, 81, 82" },
                { 98, "83, 84, 85" },
                { 99, "51, 52, 53, 54, 55, 61, 62, 63, 64, 65, 71, 72, 73, 74, 75, 81, 82, 83, 84, 85" },
                {210 , "16, 17, 18, 46, 47, 48" },
                {211 , "14, 15, 16, 44, 45, 46" },
                {212 , "24, 25, 26, 34, 35, 36" },
                {213 , "26, 27, 28, 36, 37, 38" }
            };

        /// <summary>
        /// Reads the ProductVersion of the wrapper DLL in the executing assembly's directory and
        /// parses it. GetVersionInfo throws FileNotFoundException if the file is absent, and
        /// Version.Parse throws if the string is null or not in major.minor[.build[.revision]]
        /// form.
        /// </summary>
        public static Version CheckMivimexWrapperVersion()
        {
            return Version.Parse(FileVersionInfo.GetVersionInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                         $"Mivimex_Wrapper.dll")).ProductVersion);
        }
    }
}
