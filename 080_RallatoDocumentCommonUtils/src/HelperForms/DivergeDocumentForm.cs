/*
 * Asks the user what to do with an edited document that has other attachments: save the change for
 * every attachment, or split off a new document for this attachment only. It performs the chosen
 * save and returns the outcome as an EDivergeDocumentResult. The manager's events stay suspended
 * throughout and are resumed afterwards, even when an exception was caught.
 */
using System;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.HelperForms
{
    public class DivergeDocumentForm
    {
        public static EDivergeDocumentResult LaunchAndSave(DCDocumentAttachment attachment)
        {
            // Stays Undefined if an exception is thrown before any branch sets a result.
            EDivergeDocumentResult result = EDivergeDocumentResult.Undefined;
            // Suspended outside the try; the resume call follows the catch, so it also runs after
            // a caught exception.
            attachment.Document.Manager.SuspendEvents();
            try
            {
                RadioMessageBox radioMessageBox = new RadioMessageBox();
                radioMessageBox.TextboxString = "The document that has been edited has other attachments.\r\nChanging this document will affect all document attachments.";
                radioMessageBox.RadioOneString = "Change Document for All Attachments";
                radioMessageBox.RadioTwoString = "Create New Document with changes for Current Attachment only";
                radioMessageBox.MessageBoxIcon = MessageBoxIcon.Question;
                if (radioMessageBox.ShowDialog() == DialogResult.OK)
                {
                    // Index 0 is the first radio option, "Change Document for All Attachments".
                    if (radioMessageBox.ButtonSelected == 0)
                    {
                        DBOpResult dBOpResult = attachment.Document.DbUpdate();
                        // NoAction counts as success along with Success; any other result is
                        // reported as SaveFailed.
                        if (dBOpResult.Result != EDBResult.Success && dBOpResult.Result != EDBResult.NoAction)
                        {
                            // On a concurrency conflict the document is reloaded, which drops the
                            // local edits in favour of the stored version.
                            if (dBOpResult.AdditionalInformation == EDBAdditionalInformation.ConcurrencyException)
                            {
                                MessageBox.Show("This document has been modified on another workstation. Your changes could not be applied", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                attachment.Document.Reload();
                            }
                            else
                            {
                                MessageBox.Show("Error saving page data", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            result = EDivergeDocumentResult.SaveFailed;
                        }
                        else
                        {
                            result = EDivergeDocumentResult.SavedChangesForAll;
                        }
                    }
                    else
                    {
                        // Second option: the changes go to a new document for this attachment
                        // only.
                        DBOpResult dBOpResult2 = attachment.DivergeDocument();
                        if (dBOpResult2.Result != EDBResult.Success && dBOpResult2.Result != EDBResult.NoAction)
                        {
                            MessageBox.Show("Error saving page data", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            result = EDivergeDocumentResult.SaveFailed;
                        }
                        else
                        {
                            result = EDivergeDocumentResult.SavedAsNewDocument;
                        }
                    }
                }
                else
                {
                    // Dialog dismissed without OK: reloading discards the unsaved edits.
                    attachment.Document.Reload();
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed and only written to the console; the caller receives
                // whatever result had been set before the throw.
                Console.WriteLine("An error occurred in diverge document :" + ex.Message);
            }
            attachment.Document.Manager.ResumeEvents();
            return result;
        }
    }
}
