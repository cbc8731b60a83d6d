/*
 * Describes how a file should be filed, as an XML document rooted at "Document": reference date,
 * category, document type name, description, note, two flags for the viewer and preview, and a
 * list of attachment entries. Each entry pairs a type name with an integer key. Properties marked
 * XmlIgnore translate those text names into the enums the document store uses, so only the text
 * forms appear in the XML. ReadFromFile consumes a sidecar by deleting it after parsing, and
 * WriteToFile creates or overwrites one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Document.Presentation.Core;

namespace Rallato.Document.Unfiled
{
    [XmlRoot("Document")]
    public class FilingInfo
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor. Attachments stays null here, which
        /// callers treat like an empty list.
        /// </summary>
        public FilingInfo()
        {
            ReferenceDate=new DateTime();
        }
        /// <summary>
        /// Wraps the single attachment in a one-element array and chains to the sequence
        /// constructor.
        /// </summary>
        public FilingInfo(FilingInfoAttachment Attachment):this((new FilingInfoAttachment[]{Attachment})){}

        public FilingInfo(IEnumerable<FilingInfoAttachment> attachments):this()
        {
            
            // Copies the sequence into a new list, so later changes to the caller's collection
            // don't reach this object.
            Attachments=new List<FilingInfoAttachment>(attachments);
        }
        public  DateTime ReferenceDate { get; set; }

        public string Category { get; set; }

        [XmlElement("DocumentType")]
        public string DocumentTypeString
        {
            get;
            set;
        }
        [XmlIgnore]
        public EDocumentFormat Format
        {
            get{
                // Matching ignores case, so "pdf" and "PDF" both give PDF. Null or unrecognised
                // names, and the PowerPoint and XLS names, all give Undefined. A sidecar typed
                // "MSXLS" therefore reads back as Undefined, and GetFilingInfo then falls back to
                // the file extension.
                switch ((DocumentTypeString ?? "").ToUpper())
                {
                case "IMAGE":
                    return EDocumentFormat.Image;
                case "PDF":
                    return EDocumentFormat.PDF;
                case "MSWORD":
                    return EDocumentFormat.Word;
                case "MSPOWERPOINT":
                    return EDocumentFormat.Undefined;
                case "MSXLS":
                    return EDocumentFormat.Undefined;
                case "SIMPLETEXT":
                    return EDocumentFormat.Text;
                case "RICHTEXT":
                    return EDocumentFormat.RTF;

                case "XML":
                    return EDocumentFormat.XML;
                case "HTML":
                    return EDocumentFormat.HTML;
                default:
                    return EDocumentFormat.Undefined;
                }
            }

            set
            {
                // Formats with no text form (Excel, Undefined and the rest) leave DocumentTypeString
                // unchanged rather than clearing it.
                switch (value)
                {
                    case EDocumentFormat.Image:
                        DocumentTypeString = "IMAGE";
                        break;
                case EDocumentFormat.Excel:
                        break;
                case EDocumentFormat.HTML:
                    DocumentTypeString = "HTML";
                        break;
                case EDocumentFormat.Word:
                    DocumentTypeString = "MSWORD";
                    break;
                    case EDocumentFormat.PDF:
                    DocumentTypeString = "PDF";
                    break;
                case EDocumentFormat.RTF:
                        DocumentTypeString = "RICHTEXT";
                        break;
                    case EDocumentFormat.Text:
                        DocumentTypeString = "SIMPLETEXT";
                        break;
                    case EDocumentFormat.Undefined:
                        break;
                    case EDocumentFormat.XML:
                        DocumentTypeString = "XML";
                        break;
                    default:
                        break;
                }
                
            }
        }

        public string Description { get; set; }
        public string Note { get; set; }

        public bool OpenDocCenter { get; set; }

        public bool ShowPrintPreview { get; set; }

        [XmlArray("Attachments")]
        [XmlArrayItem("Attachment")]
        public List<FilingInfoAttachment> Attachments { get; set; }

    

        /// <summary>
        /// Returns null when the file is absent or can't be deserialized; errors are logged, not
        /// thrown. The file is deleted only after a successful parse, so reading the same path
        /// twice gives null the second time.
        /// </summary>
        public static FilingInfo ReadFromFile(string filename){
            FilingInfo fi=null;
            try
            {
                if (File.Exists(filename))
                {
                    FileStream fs = new FileStream(filename, FileMode.Open);
                    XmlSerializer serializer = new XmlSerializer(typeof(FilingInfo));
                    fi = (FilingInfo)serializer.Deserialize(fs);
                    fs.Close();
                    File.Delete(filename);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return fi;

        }



        /// <summary>
        /// FileMode.Create replaces any existing file. The serializer is built from the object's
        /// runtime type, and failures are logged, not thrown.
        /// </summary>
        public static void WriteToFile(FilingInfo fileInfo, string fileName)
        {
            try
            {
                using (
                    FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(fileInfo.GetType());
                    serializer.Serialize(fs, fileInfo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }

    [XmlRoot("Attachment")]
    public class FilingInfoAttachment
    {
        /// <summary>
        /// Written as the "Type" element; Key turns this name into an entity type.
        /// </summary>
        [XmlElement("Type")]
        public string TypeString { get; set; }

        /// <summary>
        /// Written as the "Key" element, and copied into ForiegnKey when Key is read.
        /// </summary>
        [XmlElement("Key")]
        public int IdKey { get; set; }

        /// <summary>
        /// Builds a new DocumentAttachmentKey on every read, so changing the returned key does not
        /// change this entry.
        /// </summary>
        [XmlIgnore]
        public DocumentAttachmentKey Key
        {
            get
            {
                DocumentAttachmentKey key = new DocumentAttachmentKey();
                key.ForiegnKey = IdKey;
                // Type names are matched case-insensitively; unknown or missing names become
                // Unfiled, the same as "UNFILED".
                switch ((TypeString ?? "").ToUpper())
                {
                    case "UNFILED":
                        key.Type = EAttachmentEntityType.Unfiled;
                        break;
                    case "PATIENT":
                        key.Type = EAttachmentEntityType.Patient;
                        break;
                    case "PROVIDER":
                        key.Type = EAttachmentEntityType.Provider;
                        break;
                    case "EMPLOYER":
                        key.Type = EAttachmentEntityType.Employer;
                        break;
                    case "DENTALCARRIER":
                        key.Type = EAttachmentEntityType.DentalCarrier;
                        break;
                    // The type's own name, as interop writes it, and the spelling
                    // "MEDICALCARRIR" both name a medical carrier.
                    case "MEDICALCARRIER":
                    case "MEDICALCARRIR":
                        key.Type = EAttachmentEntityType.MedicalCarrier;
                        break;
                    case "BYREFERRAL":
                        key.Type = EAttachmentEntityType.ByReferral;
                        break;
                    case "TOREFERRAL":
                        key.Type = EAttachmentEntityType.ToReferral;
                        break;
                    default:
                        key.Type = EAttachmentEntityType.Unfiled;
                        break;
                }

                return key;
            }
        }
    }


}
