/*
 * Stores a formatted billing statement as an RTF document attached to a patient in the document
 * center. It can also wrap a file into a zip through EBillDocumentManager. Save looks up the
 * "Billing Statements" category, creates the document from the string, then adds an explanatory
 * note and saves that change. A failure in either the create or the update step ends in an
 * exception.
 */
using System;
using Rallato.Common.Documents;
using Rallato.Persist.Common;
using Rallato.POAssist.Documents;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class SaveToDocumentCenterDao : ISaveToDocumentCenterDao
    {
        public void Save(string formattedStatement, int patientId)
        {
          Save(formattedStatement, patientId, null);
        }

        public void Save(string formattedStatement, int patientId, IConnection connection)
        {
             // The key attaches the new document to the patient entity with the given id.
             var key = new DocumentAttachmentKey
             {
                ForiegnKey = patientId,
                Type = EAttachmentEntityType.Patient
             };

             DocumentManager manager = new DocumentManager();
             // The category is looked up by its display name on the same connection that is used
             // for the create and the update.
             DCDocumentCategory cat = manager.GetCategoryByName("Billing Statements", connection);

             // retcat comes back through the out parameter and gives access to the new document
             // for the note update below.
             var result = manager.CreateNewOLEDocumentFromString(formattedStatement, EDocumentFormat.RTF, key,
                out DCDocumentAttachment retcat, cat, "Billing Statement", connection);

             // The note is written only after a successful create. Its text includes the current
             // date in MM/dd/yyyy format.
             if ( result.OperationSuccessful )
             {
                 retcat.Document.Note =
                           string.Format(
                                    "This Billing Statement was generated on {0:MM/dd/yyyy}.",
                                    DateTime.Now) +
                           "\nPlease note that because it was sent electronically, " +
                                    "the layout and format of the Billing Statement that the patient has received " +
                                    "may differ somewhat from this copy saved in the Document Center.";
                 // result is replaced here, so the check below also reports a failed note update.
                 result = retcat.Document.DbUpdate(connection);
             }

             if ( !result.OperationSuccessful )
             {
                throw new Exception("Unable to create billing statement in document center");
             }          
        }

        /// <summary>
        /// This method is static and independent of Save. It returns whatever zip path
        /// CreateZipWithFile gives back for the file.
        /// </summary>
        public static string SaveFileToDocumentCenterAsZip(string filepath)
        {
            var manager = new EBillDocumentManager();
            var zipfilepath = manager.CreateZipWithFile(filepath);

            return zipfilepath;
        }

    }
}
