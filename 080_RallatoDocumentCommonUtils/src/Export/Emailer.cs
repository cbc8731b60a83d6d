/*
 * Exports the chosen document attachments into a temporary directory and sends them in one message
 * through MAPIEmailSender.SendEmail. The recipients come from the attachments' entities, and the
 * subject and body come from the newest exportable document. SendDocument checks the SendDocument
 * right first. It then exports each attachment, attaches every file the directory holds, and sends
 * while the directory is still open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Imaging.Annotations;
using Rallato.Imaging.BitonalImages;
using Rallato.POAssist.Documents;
using Rallato.Shared.Nondb;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using System.Windows.Forms.VisualStyles;

namespace Rallato.Document.CommonUtils.Export
{
	/// <summary>
	/// This class handles export of documents and selected images to Email.
	/// </summary>
	public class Emailer : MAPIEmailSender
	{
        /// <summary>
        /// Returns false only when the right is missing. After that it returns true even if
        /// exporting or sending threw, because exceptions are caught and written to the console.
        /// </summary>
        public static bool SendDocument(System.IntPtr hWndParent, object[] attachments)
        {
            if (!Password.CheckRights(EPermission.SendDocument))
            {
                return false;
            }
            DCDocumentAttachment mostRecentDocument = null;  //saving for subject line/message

            EmailData ed = new EmailData();
            System.Windows.Forms.Cursor currentCursor = System.Windows.Forms.Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (ExportTempDirectory tempdirpath = new ExportTempDirectory())
                {
                    //Add each attachment into ExportManager and export it.
                    foreach (object attachment in attachments)
                    {
                        DCDocumentAttachment da = attachment as DCDocumentAttachment;
                        // Both casts are tried on the same object. An object that is not an
                        // exportable DCDocumentAttachment still reaches the
                        // IDocumentAttachmentEntity branch if it implements that interface.
                        IDocumentAttachmentEntity ie = attachment as IDocumentAttachmentEntity;
                        if (da != null && da.CanBeExported)
                        {
                            // Strict greater-than keeps the first of two attachments with equal
                            // ModifiedDate.
                            if (mostRecentDocument == null ||
                                da.ModifiedDate > mostRecentDocument.ModifiedDate)
                            {
                                mostRecentDocument = da;
                            }
                            if (da.Document != null)
                            {
                                Exporter exporter = new Exporter(da.Document);
                                exporter.IsFolderSelectionAllowed = false;
                                // All exports share one directory, so two attachments that produce
                                // the same file name leave one file.
                                exporter.OverwriteFileAction = OverwriteFileAction.Overwrite;
                                exporter.ExportDirectory = tempdirpath.Info.FullName;
                                exporter.Export();
                            }

                            if (!string.IsNullOrWhiteSpace(da.Entity.Email_Address))
                                ed.AddRecipientToName(da.Entity.Email_Address);
                        }
                        else if (ie != null)
                        {
                            // Unlike the branch above, this address is added without a blank
                            // check.
                            ed.AddRecipientToName(ie.Email_Address);
                        }
                    }
                    string defaultSubject = string.Empty;
                    string defaultMessage = string.Empty;
                    if (mostRecentDocument != null && mostRecentDocument.Document != null)
                    {
                        // When the newest document has no Document, the subject and body stay empty.
                        defaultSubject = mostRecentDocument.Document.Description;
                        defaultMessage = mostRecentDocument.Document.Note;
                    }

                    //All attachments are in the temporary directory, so attach them all
                    foreach (FileInfo fi in tempdirpath.Info.GetFiles())
                    {
                        // The attachment count follows the files left after all exports, not the
                        // number of input objects.
                        ed.AddAttachmentFileName(fi.FullName);
                    }
                    //Send the email with the attachments
                    ed.message = defaultMessage;
                    ed.strSubject = defaultSubject;
                    // Sent inside the using block so the exported files still exist while the mail
                    // is built.
                    MAPIEmailSender.SendEmail(ed, true);
                }
            }
            catch (Exception err)
            {
                System.Console.WriteLine(@"Error Sending Attachment to Mail: " + err.ToString());
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
            return true;
        }
    }
}
