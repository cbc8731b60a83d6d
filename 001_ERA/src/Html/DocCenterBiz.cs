/*
 * Stores combined ERA HTML pages in the document center under the "Electronic EOB" category,
 * attached to a patient or to a dental carrier. Each public method builds a DocumentAttachmentKey
 * from its id and passes it, with the shared connection, to a new DocumentCenterMan. An id of 0
 * gets an Unfiled key with the fixed foreign key instead. Exceptions are logged and swallowed, so
 * callers see failure only as a 0 id or a false result.
 */
using System;
using Rallato.Persist.Common;
using ERA.DAL;
using Brivino.Logging;
using Rallato.Common.Documents;
using Rallato.POAssist.Documents;
using ERA.Interfaces;

namespace ERA.Html
{
    /// <summary>
    /// Class for saving generated ERA bills/reports to document center
    /// 
    /// Uses the FORIEGNKEY constant until ERA can be associated with a patient or insurance carrier
    /// </summary>
    public class DocCenterBiz : IDocCenterBiz
    {
        /// <summary>
        /// Foreign key used in every Unfiled key built here, whenever the patient or carrier id is
        /// 0.
        /// </summary>
        private const int FORIEGNKEY = 101;
        /// <summary>
        /// Supplied at construction and passed to every save; this class never opens or closes it.
        /// </summary>
        private readonly IConnection connection;
        private const string categoryName = "Electronic EOB";

        public DocCenterBiz(IConnection con)
        {
            connection = con;
        }

        /// <summary>
        /// Returns the new attachment id, or 0 if the save throws. The document center's return
        /// value is not checked here, so this path has no unfiled retry. Example: patId 57 gives
        /// {ForiegnKey 57, Patient}, and patId 0 gives {101, Unfiled}.
        /// </summary>
        public int SaveHTML_PatToDocCenter(int patId, string combinedHtmlPages, string documentNote)
        {
            log?.Info("Saving HTML from ERA for patient to DocCtr");

            int DCAttachmentId = 0;
            try
            {
                DocumentAttachmentKey theAttachmentKey;

                if (patId == 0)
                {
                    theAttachmentKey = new DocumentAttachmentKey { ForiegnKey = FORIEGNKEY, Type = EAttachmentEntityType.Unfiled };
                }
                else
                {
                    theAttachmentKey = new DocumentAttachmentKey { ForiegnKey = patId, Type = EAttachmentEntityType.Patient };
                }

                var doc = new DocumentCenterMan();
                doc.SaveHTMLToDocCenter(combinedHtmlPages, documentNote, categoryName, theAttachmentKey, connection, out DCAttachmentId);
            }
            catch (Exception exc)
            {
                log?.Error("Exception thrown while writing Patient HTML to DocCtr:");
                log?.Error(exc.Message);
                Console.WriteLine(exc.Message);
            }

            return DCAttachmentId;
        }

        /// <summary>
        /// True when the last save tried returns nonzero, and DCAttachmentId holds that save's id.
        /// Example: carrierId 12 gives {12, DentalCarrier}; if that returns 0, the HTML is saved
        /// again under the shared unfiled key.
        /// </summary>
        public bool SaveHTML_InsCarrierToDocCenter(int carrierId, string combinedHtmlPages, string documentNote, out int DCAttachmentId)
        {
            log?.Info("Writing HTML to DocCtr for ERA InsCarrier:");

            bool isOk;
            try
            {
                DocumentAttachmentKey theAttachmentKey;

                if (carrierId == 0)
                {
                    theAttachmentKey = new DocumentAttachmentKey { ForiegnKey = FORIEGNKEY, Type = EAttachmentEntityType.Unfiled };
                }
                else
                {
                    theAttachmentKey = new DocumentAttachmentKey { ForiegnKey = carrierId, Type = EAttachmentEntityType.DentalCarrier };
                }

                var documentCenterMan = new DocumentCenterMan();
                int ret = documentCenterMan.SaveHTMLToDocCenter(combinedHtmlPages, documentNote, categoryName, theAttachmentKey, connection, out DCAttachmentId);
                // no carrier or patient found
                if (ret == 0)
                {
                    // Reuses the same DocumentCenterMan and replaces DCAttachmentId with the id
                    // from the unfiled save.
                    ret = SaveToUnfiledDocuments(combinedHtmlPages, documentNote, out DCAttachmentId, documentCenterMan);
                }

                isOk = (ret != 0);
            }
            catch (Exception exc)
            {
                log?.Error("Exception thrown while writing InsCarrier HTML to DocCtr:");
                log?.Error(exc.Message);
                Console.WriteLine(exc.Message);
                isOk = false;
                // An out parameter must be assigned on every return path, and the exception may
                // have left it unset.
                DCAttachmentId = 0;
            }

            return isOk;
        }

        /// <summary>
        /// Uses UnfiledDocumentEntity.UnfiledAttachmentKey, not the FORIEGNKEY key, with the same
        /// category and connection.
        /// </summary>
        private int SaveToUnfiledDocuments(string combinedHtmlPages, string documentNote, out int DCAttachmentId, DocumentCenterMan documentCenterMan)
        {
            return documentCenterMan.SaveHTMLToDocCenter(combinedHtmlPages, documentNote, categoryName,
                UnfiledDocumentEntity.UnfiledAttachmentKey, connection, out DCAttachmentId);
        }

        /// <summary>
        /// Shared by all instances; every call uses ?., so a null logger just skips logging.
        /// </summary>
        private static ILog log = Logging.MakeLogger<DocCenterBiz>();
    }
}
