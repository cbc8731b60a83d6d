/*
 * Turns document-center documents into attachment records and back, with one record per page and a
 * key of the form documentId-pageIndex. Subclasses supply the title, the GUID and the selection
 * form. Broker requests fetch the current target data, procedures and patient, and register new
 * attachment records. GetKeyString and GetDocumentDataFromKey must stay in step, because GetData
 * relies on parsing keys that GetKeyString built. SetBroker has to run before any broker-backed
 * method, since _broker starts out null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Broker;
using Rallato.Common.Documents;
using Rallato.Common.PartnerComponents;
using Rallato.POAssist;
using Rallato.POAssist.DTOObjects;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Progress.Items;
using Rallato.Imaging;
using Rallato.PORep.Claims;
using Point = System.Drawing.Point;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
    /// <summary>
    /// Base Attachment provider class.
    /// </summary>
    public abstract class BaseDCAttachProvider : IAttachmentProvider, IBasicPartnerId
    {
        /// <summary>
        /// Maximum length of a record description; GetAttachmentDescription cuts anything longer,
        /// even the page suffix.
        /// </summary>
        private const int MAX_DESCRIPTION_LENGTH = 40;
        /// <summary>
        /// Written as AttachmentSource on every record this class builds, so records can be traced
        /// back to this provider.
        /// </summary>
        public const string DCA_PROVIDER_GUID = "D800B07A-FFC4-4140-A16A-096657B60166";

        /// <summary>
        /// Set only by SetBroker; GetTargetData, GetPatient and CreateAttachmentRecord dereference
        /// it without a null check.
        /// </summary>
        protected IStandardBroker _broker;

        #region IPartnerComponent Members

        public abstract string Title { get; }
        public abstract string GUID { get; }

        public abstract void LaunchSelectForm(ESupportedAttachmentFormat formatFlags);
        #endregion

        /// <summary>
        /// Gets the bitmap targeted by key
        /// </summary>
        /// <param name="key">
        /// Attachment key.
        /// </param>
        /// <returns>
        /// return null if invalid key or not belong to this provider
        /// </returns>
        public virtual object GetData(string key)
        {
            using (DocumentManager manager = new DocumentManager())
            {
                try
                {
                    // Item1 is the document id and Item2 is the page index, both parsed from the
                    // key.
                    var info = GetDocumentDataFromKey(key);
                    DCDocument document = manager.LoadDocument(info.Item1);
                    
                    switch (document.DocumentFormat)
                    {
                        case EDocumentFormat.Image:
                            // Only image documents use the page index from the key; an index past
                            // the last page throws and lands in the catch below.
                            return ImageImporter.SafeLoadImage((string)document.DocumentPages[info.Item2].PageData);
                        // Text and HTML documents always render page 0, whatever page the key
                        // names.
                        case EDocumentFormat.Text:
                            return ImageFilters.CreateImageFromText(document.DocumentPages[0].PageData as string, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Color.Black, System.Drawing.Color.AntiqueWhite, 150, 700);

                        case EDocumentFormat.HTML:
                            return HTML2ImageConverter.ConvertToBitmap((string)document.DocumentPages[0].PageData);
                        default:
                            Console.WriteLine(String.Format("[E]Unsupported document format encountered : {0}", document.DocumentFormat));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[E]Unable to load document : " + ex.Message);
                }
            }
            // Reached for an unsupported format and after any load or render exception, so callers
            // get null rather than an exception.
            return null;
        }

        /// <summary>
        /// Does nothing here; subclasses that support automatic attachment override it.
        /// </summary>
        public virtual void ProcessAutoAttachmentRequest()
        {           
        }
        /// <summary>
        /// Return EAttach list of given document.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        protected List<ElectronicAttachmentRecord> CreateEAttach(DCDocument doc)
        {
            List<ElectronicAttachmentRecord> attList = new List<ElectronicAttachmentRecord>();
            // If reading a page throws, the records built so far are still returned, so the list
            // may be shorter than the page count.
            try
            {
                for (int i = 0; i < doc.DocumentPages.Count; i++)
                {
                    attList.Add(new ElectronicAttachmentRecord
                    {
                        AttachmentKey = GetKeyString(doc.DocumentId, i),
                        AttachmentSource = BaseDCAttachProvider.DCA_PROVIDER_GUID,
                        AttachmentAcquireDate = doc.ReferenceDate,                        
                        Description = GetAttachmentDescription(doc.Description, doc.NumberOfPages, i),
                        CreateDate = doc.ReferenceDate,
                        X12Id = doc.X12DefId
                    });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("[E] Open document[{0}] failed, may be missing: {1}", doc.DocumentId, e.Message));
            }

            return attList;
        }

        /// <summary>
        /// Sets the broker
        /// </summary>
        /// <param name="broker"></param>
        public virtual void SetBroker(IStandardBroker broker)
        {
            _broker = broker;
        }

        /// <summary>
        /// Gets the procedures tied to the current claim
        /// </summary>
        /// <returns></returns>
        public List<ProcedureContainerDTO> GetProcedures()
        {
            // Stays empty when either broker request fails or an exception is thrown; callers
            // cannot tell failure from a claim with no procedures.
            List<ProcedureContainerDTO> procedures = new List<ProcedureContainerDTO>();
            try
            {
                // The first TargetData result is passed as the argument of the Procedures query,
                // so this request must succeed first.
                IBrokerRequestResult trgDataRes = _broker.MakeRequest(this, "TargetData", "Query", null);
                if (trgDataRes.Success)
                {
                    //call the procedures query to get current set of procedures for this claim
                    IBrokerRequestResult procbrres = _broker.MakeRequest(this, "Procedures", "Query",
                                                                         new object[] {trgDataRes.Results[0].Data});
                    if (procbrres.Success)
                    {
                        foreach (var result in procbrres.Results)
                        {
                            // Each result carries one procedure container as an XML string.
                            procedures.Add(ProcedureContainerDTO.FromXML<ProcedureContainerDTO>((string)result.Data));
                        }
                    }
                }
                else
                {
                    Console.WriteLine("[E]Unable to get procedures tied to claim.[BaseDCAttachProvider.GetProcedures]");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to get procedures in DCAttachmentProvider : " + ex.Message);
            }
            return procedures;
        }

        /// <summary>
        /// This returns and instance  of the patient for whom this claim is.
        /// </summary>
        /// <returns></returns>
        public IDocumentAttachmentEntity GetPatient()
        {
            // Makes a broker request, so SetBroker must have been called first; the overload below
            // does the same search on data the caller already has.
            AttachmentTargetDataDTO targetData = GetTargetData();
            if (targetData == null)
            {
                return null;
            }
            foreach (AttachmentEntityIdentifier entityIdentifier in targetData.EntityIndentifiers)
            {
                // The first identifier whose type is exactly PATIENT wins; later ones are ignored.
                if (entityIdentifier.EntityType == "PATIENT")
                {
                    return GetPatient(entityIdentifier.EntityId);
                }
            }
            // Also returned when there are no PATIENT identifiers.
            return null;
        }
        protected IDocumentAttachmentEntity GetPatient(AttachmentTargetDataDTO targetData)
        {
            if (targetData == null)
            {
                return null;
            }
            foreach (AttachmentEntityIdentifier entityIdentifier in targetData.EntityIndentifiers)
            {
                if (entityIdentifier.EntityType == "PATIENT")
                {
                    return GetPatient(entityIdentifier.EntityId);
                }
            }
            return null;
        }

        protected IDocumentAttachmentEntity GetPatient(string Guid)
        {
            // Wraps the id in a new Patient without checking whether that patient exists.
            return new Patient(Guid);
        }

        /// <summary>
        /// Gets the target data
        /// </summary>
        /// <returns></returns>
        protected AttachmentTargetDataDTO GetTargetData()
        {
            IBrokerRequestResult brr = _broker.MakeRequest(this, "TargetData", "Query", null);
            AttachmentTargetDataDTO aad = null;
            if (brr.Success)
            {
                // the resulting object could be either the DTO itself or its XML string
                AttachmentTargetDataDTO aadFirstOrDefault = brr.Results.FirstOrDefault()?.Data as AttachmentTargetDataDTO;
                if (aadFirstOrDefault != null)
                {
                    aad = aadFirstOrDefault;
                }
                else
                {
                    string aadString = brr.Results.FirstOrDefault()?.Data as string;
                    if (aadString != null)
                    {
                        // Parses the XML form when the broker returned a string rather than the
                        // object.
                        aad = AttachmentTargetDataDTO.FromXML(aadString);
                    }
                }
            }
            else
            {
                Console.WriteLine("[E]Unable to get targetData in BaseDCAttachProvider");
            }
            // Null when the request fails or when the first result is neither a DTO nor a string.
            return aad;
        }

        /// <summary>
        /// create V2 attachment content record :after button clicked
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>     
        public bool CreateAttachmentRecord(DCDocument document)
        {
            
            List<AttachmentDataSerializer> attachList = new List<AttachmentDataSerializer>();
            // The running page index makes up the second half of each key, so key N refers to the
            // Nth page in DocumentPages order.
            var count = 0;
            foreach (IDocumentPage page in document.DocumentPages)
            {
                AttachmentDataSerializer attachData = new AttachmentDataSerializer()
                {
                    AttachmentSource = BaseDCAttachProvider.DCA_PROVIDER_GUID,
                    AttachmentKey = GetKeyString(document.DocumentId, count),
                    Description = GetAttachmentDescription(document.Description, document.DocumentPages.Count, count),
                    AttachmentAcquireDate  = document.ReferenceDate,
                    Orientation = page.Orientation,
                    X12Id = document.X12DefId
                };
                count++;
                attachList.Add(attachData); //count should be sorted list order
            }
                
            // The whole array goes to the broker in one Add request; the return value is only that
            // request's Success flag.
            return _broker.MakeRequest(this, "Attachment", "Add", attachList.ToArray()).Success;         
        }

        /// <summary>
        /// Adds a zero-padded page suffix only to multi-page documents. For example, "Scan" with 12
        /// pages and pageNumber 2 gives "Scan[Page:03]", while a single-page document keeps "Scan"
        /// unchanged.
        /// </summary>
        protected string GetAttachmentDescription(string description, int numberPages, int pageNumber)
        {
            //format must be "description" + "[page:xx/xx]"

            //right aligned and prefix with zeros
            string pageNumberFormatted = String.Format("{0}", pageNumber + 1).PadLeft(numberPages.ToString().Length, '0');
            // Padding width is the digit count of the page total, so a 100-page document gives
            // "[Page:007]" for the seventh page.
            string attachDescription = numberPages > 1 ? (description + "[Page:" + pageNumberFormatted + "]") : description;

            //cut description off at maximum desired length
            if (attachDescription.Length > MAX_DESCRIPTION_LENGTH)
            {
                // The cut is by characters from the front, so a long description keeps its start
                // and loses the end of the page suffix.
                attachDescription = attachDescription.Substring(0, MAX_DESCRIPTION_LENGTH);
            }
            return attachDescription;
        }

        protected string GetKeyString(int documentid, int pageNumber)
        {
            // Document 57, page 0 gives "57-0"; a negative id gives "-57-0", which
            // GetDocumentDataFromKey handles.
            return String.Format("{0}-{1}", documentid, pageNumber);
        }

        /// <summary>
        /// Reverses GetKeyString. "57-2" splits to ["57","2"] and gives (57, 2). "-57-2" splits to
        /// ["","57","2"], so parsing starts at index 1 and the result is negated to (-57, 2).
        /// </summary>
        protected Tuple<int, int> GetDocumentDataFromKey(string key)
        {
            //key will come from ClaimFormId_ChildId
            string[] keys = key.Split('-');
            int start = 0;
            // A leading dash leaves an empty first element after Split, so the numbers are taken
            // one position later.
            if (key[0] == '-') start++;


            // A part that does not parse yields 0 instead of throwing; an empty key or a key
            // without a dash throws on the indexing instead.
            int.TryParse(keys[start], out int formId);
            int.TryParse(keys[start + 1], out int childId);
            if (key[0] == '-') formId *= -1;
            return new Tuple<int, int>(formId, childId);
        }
    }
}
