/*
 * Files a document from a file on disk, using an optional XML sidecar with the same base name that
 * describes its category, note and attachments. CreateUnfiled is the entry point. It reads the
 * sidecar through GetFilingInfo and settles on a format, then either stores one OLE document with
 * no attachment key or hands each sidecar entry to a DocumentCreator instance. That instance keeps
 * state between calls: the first successful AddAttachment creates the document, later calls attach
 * to it, and UpdateDocument only works once a document exists. The finally block deletes the
 * source file when asked and may launch the viewer on the last attachment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Document.Presentation.Core;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.POAssist.Documents;

namespace Rallato.Document.Unfiled
{
    public class DocumentCreator
    {
        private DocumentManager _manager;
        private DCDocumentAttachment _lastAttachment;
        /// <summary>
        /// Stays null until the first successful AddAttachment, which takes the document from the
        /// newly created attachment.
        /// </summary>
        private DCDocument _document;
        private string _filename;
        private EDocumentFormat _eFormat;
        public DocumentCreator(string filename, EDocumentFormat eFormat)
        {
            _manager = new DocumentManager();
            _eFormat = eFormat;
            _filename = filename;

        }

        /// <summary>
        /// Returns true only when the manager reports Success; attachment is whatever the manager
        /// placed in the out parameter.
        /// </summary>
        private bool CreateOLEDocument(DocumentAttachmentKey initalKey, out DCDocumentAttachment attachment)
        {
            var rslt = _manager.CreateNewOLEDocument(_filename, _eFormat, initalKey, out attachment);
            if(rslt.Result!=EDBResult.Success)
            {
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Returns false when no attachment has been added yet. A category name that is not found
        /// falls back to the manager's FirstCategory, so the document always gets a category.
        /// </summary>
        public bool UpdateDocument(string description, string categoryName, DateTime referenceDate, string note)
        {
            if (_document==null)return false;

            DCDocumentCategory category = _manager.FindCategoryByName(categoryName, true);
            if(category==null)
            {
                _document.Category = _manager.FirstCategory;
            }
            else
            {
                _document.Category = category;
            }
            // The reference date is written only together with a non-empty note, so a null or
            // empty note leaves both unchanged. A note of 1200 characters is stored as its first
            // 1000.
            if (!string.IsNullOrEmpty(note))
            {
                if (note.Length > 1000)
                {
                    _document.Note = note.Substring(0, 1000);
                }
                else
                {
                    _document.Note = note;
                }
                _document.ReferenceDate = referenceDate;
            }

            // A null description leaves the stored one alone, while an empty string clears it. A
            // 55-character description keeps its first 40 characters.
            if (description != null)
            {
                if (description.Length > 40)
                {
                    _document.Description = description.Substring(0, 40);
                }
                else
                {
                    _document.Description = description;
                }
            }

            // Persists category, note, date and description in one update; any result other than
            // Success gives false.
            var rslt = _document.DbUpdate();
            if(rslt.Result!=EDBResult.Success)
            {
                return false;
            }
            return true;
        }

        public DCDocumentAttachment LastAttachment
        {
            get { return _lastAttachment; }
        }

        public int LastAttachmentId
        {
            get
            {
                // 0 serves as "no usable attachment", covering both a failed first creation and an
                // invalid later one.
                if (_lastAttachment == null || !_lastAttachment.IsValid)
                {
                    return 0;
                }
                return _lastAttachment.Key;
            }
        }

        /// <summary>
        /// Scans the document's attachments in order and returns the Key of the first one whose
        /// attachment key equals the argument. Returns 0 when there is no document, no list or no
        /// match.
        /// </summary>
        public int GetPreviousAttachmentId(DocumentAttachmentKey attachmentKey)
        {
            if (_document == null || _document.Attachments==null)
            {
                return 0;
            }

            foreach (var documentAttachment in _document.Attachments)
            {
                if (documentAttachment.DocumentAttachmentKey.Equals(attachmentKey))
                {
                    return documentAttachment.Key;
                }
            }
            return 0;
        }

       /// <summary>
       /// Add an attachment to the document.
       /// If no document has been generated yet, a new document is created with this attachment;
       /// all later attachments are added to that document.
       /// </summary>
       /// <returns>true if the attachment was added.</returns>
        public bool AddAttachment(DocumentAttachmentKey attachmentKey)
        {
            if (_document == null){
                    
                DCDocumentAttachment attachment = null;
                if(CreateOLEDocument(attachmentKey, out attachment))
                {
                    _document = attachment.Document;   
                    _lastAttachment = attachment;
                }
                else
                {
                    // Clearing here makes LastAttachment and LastAttachmentId report nothing after
                    // a failed first call, and _document stays null so the next call tries to
                    // create the document again.
                    _lastAttachment = null;
                    return false;
                }
            }else
            {
                // Overwritten even when creation fails, so LastAttachment always reflects the most
                // recent attempt, not the last success.
                _lastAttachment=_manager.CreateNewAttachment(attachmentKey, _document);
                if (_lastAttachment == null || !_lastAttachment.IsValid)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns false when the file is missing, the format can't be determined, or OLE creation,
        /// any attachment or the final update fails.
        /// </summary>
        public static bool CreateUnfiled(string filename, bool shouldDelete)
        {
            bool _result = true;
            FilingInfo fileInfo = null;
            POAssist.Documents.DCDocumentAttachment attachment = null;
            try
            {
                // Returning here still runs the finally block; fileInfo is null at this point, so
                // only the optional deletion happens.
                if (!File.Exists(filename))
                {
                    return false;
                }
                DocumentManager documentManager = new POAssist.Documents.DocumentManager();
                EDocumentFormat format;
                fileInfo = GetFilingInfo(filename, out format);
                if (format == EDocumentFormat.Undefined)
                {
                    Console.WriteLine(
                        "Unable to figure out what the file format for the document is, cannot create the document ");
                    _result = false;
                }
                else
                {
                    // The preview is shown before anything is stored, titled with the sidecar
                    // description.
                    if (fileInfo != null && fileInfo.ShowPrintPreview)
                    {
                        UnfiledPreviewController.Factory.Make().Execute(filename, format, fileInfo.Description);
                    }
                    // With no sidecar, or a sidecar without attachment entries, the file is stored
                    // through the manager overload that takes no attachment key.
                    if (fileInfo == null
                        || fileInfo.Attachments == null
                        || fileInfo.Attachments.Count == 0)
                    {
                        var dbrslt=documentManager.CreateNewOLEDocument(filename, format, out attachment);
                        if (dbrslt.Result != EDBResult.Success)
                        {
                            Console.WriteLine("Error unable add as unfiled Document Center document: ");
                            _result = false;
                        }

                    }
                    else
                    {
                        var attachCreator = new DocumentCreator(filename, format);
                        bool hasError = false;
                        bool firstone = true;
                        // A failure on the first entry ends the loop, because no document exists
                        // to attach to. Later failures are flagged, but the remaining entries are
                        // still tried. With three entries where the second fails, the first
                        // creates the document, the third is still added, and the result is false.
                        foreach (var aInfo in fileInfo.Attachments)
                        {
                            if (!attachCreator.AddAttachment(aInfo.Key))
                            {
                                hasError = true;
                                if(firstone)break;//the first one can't be added so no attachments can be added to it.
                            }
                            firstone = false;
                        }
                        // This is the attachment the finally block hands to OpenDocCenter.
                        attachment = attachCreator.LastAttachment;
                        // Runs even after errors; if the first entry failed, no document exists
                        // and this returns false.
                        if (!attachCreator.UpdateDocument(fileInfo.Description, fileInfo.Category, fileInfo.ReferenceDate,
                                                         fileInfo.Note))
                        {
                            hasError = true;
                        }
                        _result = !hasError;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error creating document form file : " + ex);
            }
            finally
            {
                // Deletion runs whatever the outcome, including after a caught exception.
                if (shouldDelete)
                {
                    File.Delete(filename);
                }
                // The viewer opens only when the sidecar asks for it and some attachment was
                // produced.
                if (fileInfo != null && fileInfo.OpenDocCenter && attachment != null)
                {
                    OpenDocCenter(fileInfo, attachment);
                }
            }

            return _result;
        }
        /// <summary>
        /// Builds the viewer's command line from the first sidecar entry, turning its type and
        /// IdKey into an entity switch. A Patient entry with IdKey 42 gives "/ID42", and a Provider
        /// entry with 7 gives "/PROV:7". Other types, such as Employer, the referral types or
        /// Unfiled, are logged and get no entity switch.
        /// </summary>
        private static void OpenDocCenter(FilingInfo filingInfo, DCDocumentAttachment attachment)
        {
            var fileinfo = filingInfo.Attachments?.FirstOrDefault();
            string argString = "";
            if (fileinfo != null)
            {
                
                switch (fileinfo.Key.Type)
                {
                    case EAttachmentEntityType.Patient:
                        argString = string.Format("/ID{0}", fileinfo.IdKey);
                        break;
                    case EAttachmentEntityType.Provider:
                        argString = string.Format("/PROV:{0}", fileinfo.IdKey);
                        break;
                    case EAttachmentEntityType.MedicalCarrier:
                        argString = string.Format("/MEDINS{0}", fileinfo.IdKey);
                        break;
                    case EAttachmentEntityType.DentalCarrier:
                        argString = string.Format("/DENTINS{0}", fileinfo.IdKey);
                        break;
                    default:
                        Console.WriteLine("Auto open Document Center: '"+ (fileinfo.TypeString??"")+"' type is not supported.");
                        break;
                }

            }

            // Double quotes in the category are backslash-escaped so it stays one quoted argument.
            // A null category formats as empty quotes, since string.Format writes a null argument
            // as empty text.
            argString += string.Format(" -o -c \"{0}\" -a \"{1}\"", filingInfo.Category?.Replace("\"", "\\\""), attachment.Key);


            Process.Start("Document.Center.exe", argString);
        }


        /// <summary>
        /// Looks for "&lt;name&gt;.XML" first beside the file, then in the temp folder;
        /// ReadFromFile deletes any sidecar it parses. The sidecar's format is used unless there is
        /// no sidecar, it lists no attachments, or its type maps to Undefined. In those cases the
        /// format comes from the file's extension. An exception is logged, and whatever was read so
        /// far is returned.
        /// </summary>
        private static FilingInfo GetFilingInfo(string fileName, out EDocumentFormat eFormat)
        {
            FilingInfo fileInfo = null;
            eFormat = EDocumentFormat.Undefined;
            try
            {
                FileInfo f = new FileInfo(fileName);
                string directory = f.DirectoryName;
                string ext = f.Extension;
                string name = f.Name;
                // "report.v2.pdf" has Extension ".pdf", which leaves "report.v2".
                name = name.Substring(0, name.Length - ext.Length); //get file name with out the extension.
                fileInfo = FilingInfo.ReadFromFile(directory + "\\" + name + ".XML");
                if (fileInfo == null)
                {
                    fileInfo = FilingInfo.ReadFromFile(Path.GetTempPath() + name + ".XML");
                }
                if (fileInfo != null)
                {
                    eFormat = fileInfo.Format;
                }
                if (fileInfo == null || fileInfo.Attachments == null ||fileInfo.Attachments.Count==0||fileInfo.Format==EDocumentFormat.Undefined)
                {
                    eFormat = DocumentExtensionHelper.GetFormatFromExtension(Path.GetExtension(fileName));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error getting filing information : " + ex);
            }
            return fileInfo;
        }
    }
}
