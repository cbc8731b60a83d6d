/*
 * Exposes practice-database operations to outside callers through native DLL calls and library
 * classes. These cover building an ODBC connection string, creating patient alerts, saving
 * eligibility results, importing 835 remittance (EOB) documents, reading and saving questionnaires
 * as XML, and uninstalling a product. The EOB import runs as a chain: SaveEOBDocumentsEx
 * deserializes and parses the input and calls Process835Document for each document. That method
 * calls Process2000Detail, Process2100Detail, Process2110Detail and ProcessServiceAdjustment,
 * which all write through one open transaction. The chain passes state through instance fields
 * (con, dcDoc, transID, copyEobToDc, _ClaimsAdded, _LastSuccessfulDocumentId), so overlapping
 * imports on one instance would overwrite each other's values. After each commit,
 * AssignRallatoClaimToEobClaim links EOB claims and procedures to practice claims, each on its own
 * connection.
 */
using Rallato.Common;
using BRIVINO.eServices.DigitalHighway;
using BRIVINO.eServices.DigitalHighway.Logging;
using Utilities = BRIVINO.eServices.DigitalHighway.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace DxConnectApi
{
    public partial class Manager
    {
        #region Public Functions

        /// <summary>
        /// Retrieves the NIS User&#39;s Connection String
        /// </summary>
        /// <param name="userId">The userId of the NIS User</param>
        /// <param name="password">The password to be used in creating the ODDBC Connection String</param>
        /// <returns>A string with the details required to open a connection to the Personal Database</returns>
        public string GetNisConnectionString(string userId, string password)
        {
            // Check DB is Initialized
            if (InitializeDB())
            {
                // Only the user name "nisuser" gets a connection string, matched ignoring case
                // under the current culture. Any other user gets an empty string, and a null
                // userId throws here.
                if (userId.Equals("nisuser", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    // HN resolves and caches the server host name on first use. The password is
                    // placed into the string exactly as given.
                    return $"Dsn=c-treeACE ODBC Driver;host={HN};uid={userId};pwd={password};database=PelneroSQL;service=6597;prsrvcur=OFF"; // Production
                }
                // An empty string means the user was refused. The "DB is not initialized" text
                // below is returned as an ordinary string, so callers must compare content to tell
                // the two failures apart.
                return string.Empty;
            }
            return "DB is not initialized";
        }

        /// <summary>
        /// Creates a patient alert for a patient in Pelnero
        /// </summary>
        /// <param name="guarantorId">The Guarantor ID of the Patient</param>
        /// <param name="patientId">The A patient's ID</param>
        /// <param name="sAlertType">Type of alert to be created</param>
        /// <param name="description">Description of the alert</param>
        /// <param name="note">Note for the patient alert</param>
        /// <returns>A boolean that determines the success or failure of patient alert creation</returns>
        public bool CreatePatientAlert(Int32 guarantorId, Int32 patientId, Int16 sAlertType, string description, string note)
        {
            // Check DB is Initialized
            if (InitializeDB())
            {
                // The five display-area flags are OR'd into one bit mask, which is widened to
                // Int64 to match the native signature.
                EPatientAlertDisplayAreas DisplayAreas = EPatientAlertDisplayAreas.PatientChart // ePatientAlertDisplayAreas_Charts
                    | EPatientAlertDisplayAreas.ModifyEligibility // ePatientAlertDisplayAreas_ModifyEligibility
                    | EPatientAlertDisplayAreas.DocumentCenter // ePatientAlertDisplayAreas_DocumentCenter
                    | EPatientAlertDisplayAreas.CheckIn // ePatientAlertDisplayAreas_CheckIn
                    | EPatientAlertDisplayAreas.EReferral; // ePatientAlertDisplayAreas_EReferral

                // Success is reported only when the native call returns exactly 1. Any other
                // return value leads to false.
                if (PATALERT_CreatePatAlert_NoSession(guarantorId, patientId, sAlertType, (Int64)DisplayAreas, description, note) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the Eligibility Check Result Into Pelnero
        /// </summary>
        /// <param name="patientId">Eligibility of the Patient</param>
        /// <param name="sStatus">Result of the EligibilityCheck</param>
        /// <param name="date">Result Date of the Eligibility Check</param>
        /// <param name="description">A note about the result of the Eligibility Check</param>
        /// <returns>A boolean that determines if the eligibility check was successful</returns>
        public bool SaveEligibility(Int32 patientId, Int32 sStatus, DateTime date, String description)
        {
            // Check if DB is Initialized
            if (InitializeDB())
            {
                // The session handle is 0, and the date is split into separate month, day and year
                // Int16 values for the native call. The status is narrowed from Int32 to Int16 by
                // an explicit cast.
                if (RALLATO_AddEligibilityStatus(0, patientId, (Int16)sStatus, (Int16)date.Month, (Int16)date.Day,
                    (Int16)date.Year, description) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same as SaveEOBDocumentsEx, always sending the acknowledgement and any notification.
        /// </summary>
        public bool SaveEOBDocuments(string eobDocumentsStr)
        {
            return SaveEOBDocumentsEx(eobDocumentsStr, false);
        }
        /// <summary>
        /// Deserializes the EOB envelope, skips a transaction whose reference number was already
        /// received, and parses the X12 text. It then imports each 835 document and optionally
        /// files the HTML copy in the Document Center. It afterwards tries to send an
        /// acknowledgement whenever the envelope was deserialized. The return value is false only
        /// when initialization, deserialization, parsing or import failed. Acknowledgement errors
        /// are logged and do not change it.
        /// </summary>
        public bool SaveEOBDocumentsEx(string eobDocumentsStr, bool debugDontSendACK)
        {
            string htmlPath = null;
            bool success = true;
            // These defaults stand unless a branch below changes them. A normal import or a
            // duplicate reports SUCCESS; any caught exception reports FAIL.
            string ackReason = "Success";
            var ackStatus = DigitalHighway.DigitalHighwayCommands.ACK_STATUS.SUCCESS;
            // This stays null if deserialization throws, which also suppresses the acknowledgement
            // block further down.
            Data.EOBDocuments eobDocuments = null;
            List<X12.X12_835Document> documents = null;

            if (InitializeDB())
            {
                try
                {
                    eobDocuments = (Data.EOBDocuments)Utilities.Serialization.XmlDeserialize<Data.EOBDocuments>(eobDocumentsStr);
                    // The transaction ID is kept in a field because Process835Document stores it
                    // as each batch's RefNumber.
                    transID = Convert.ToString(eobDocuments.TransactionID);
                    
                    // A reference number already on record sends control to the else branch.
                    // Nothing is written, and the transaction is acknowledged as SUCCESS with
                    // reason "Duplicate".
                    if (!(Rallato.PORep.EOB.EOBClaimBatchRecord.RefNumberReceived(transID, null)))
                    {
                        string X12FilePath;

                        // The segment definition file under the eClaims path is what the X12
                        // reader is built from.
                        X12FilePath = Path.Combine(Rallato.Shared.Nondb.RegFuncs.GetEClaimsPath(), "Codes/835_4010.SEF");

                        // Parse the X12 Document into an EOBDocument object
                        Logger.Info("About to parse EOB for Transaction: " + eobDocuments.TransactionID.ToString());
                        // A parse failure is rethrown to the outer catch, which records a FAIL
                        // acknowledgement; the temp-file cleanup in the finally still runs.
                        try
                        {
                            // Read returns a list of documents. Each is imported separately below,
                            // in its own transaction.
                            var x12Parser = new X12.Read835(X12FilePath);
                            documents = x12Parser.Read(eobDocuments.X12Doc);
                        }
                        catch (Exception e)
                        {
                            Logger.Info("Error Parsing X12: " + e.Message);
                            throw;
                        }
                        Logger.Info("EOB parsing complete.");

                        // A nonzero option value turns on the Document Center copy. The flag is
                        // kept in a field because Process835Document reads it again.
                        copyEobToDc = Rallato.Common.OptionsProvider.Default.GetOptionValue((Rallato.Common.OptionKey)Rallato.Common.Options.Common.EOBInDocumentCenter, 1) != 0;

                        if (copyEobToDc)
                        {
                            // The temp name gets ".HTML" appended, so the file written and later
                            // deleted is a second file; the zero-length one GetTempFileName
                            // creates is removed at once.
                            string tempName = Path.GetTempFileName();
                            htmlPath = tempName + ".HTML";
                            File.Delete(tempName);
                            // The envelope's HTML text becomes the file that the DocumentCreator
                            // is built on. Per-claim attachments hang off dcDoc during the import.
                            File.WriteAllText(htmlPath, eobDocuments.DocCenterDoc);
                            dcDoc = new Rallato.Document.Unfiled.DocumentCreator(htmlPath, Rallato.Common.Documents.EDocumentFormat.HTML);                           
                        }

                        // Resetting to 0 lets the first batch that saves claims decide the
                        // batch-level attachment in Process835Document. Later documents in the
                        // same call reuse the id.
                        _LastSuccessfulDocumentId = 0;

                        // Each document commits its own transaction. If the third document fails,
                        // the first two stay committed while the acknowledgement reports FAIL for
                        // the whole transaction.
                        foreach (X12.X12_835Document document in documents)
                        {
                            if (!Process835Document(document))
                            {
                                // Process835Document returns true or throws on the paths shown, so
                                // failures arrive here mostly as exceptions caught by the outer
                                // catch.
                                throw new Exception("Could not add an EOB Batch.");
                            }
                        }

                        // Title, description and date are written only after every document has
                        // added its attachments. The description carries today's date as
                        // month/day/year.
                        if (copyEobToDc && dcDoc != null)
                        {
                            dcDoc.UpdateDocument("Electronic EOB", "Electronic EOB", DateTime.Now, "This Electronic EOB was received on " + DateTime.Now.ToString("MM/dd/yyyy"));
                            Logger.Info("Done writing HTML file " + htmlPath + " for Transaction: " + eobDocuments.TransactionID.ToString());
                        }

                    }
                    else
                    {
                        // A duplicate leaves success true and skips parsing, so no temp file is
                        // made and the finally block has nothing to delete.
                        Logger.Info("EOB: The EOB with transaction ID " + transID + " has already been processed.");
                        ackStatus = DigitalHighway.DigitalHighwayCommands.ACK_STATUS.SUCCESS;
                        ackReason = "Duplicate";
                    }

                }
                catch (Exception e)
                {
                    ackStatus = DigitalHighway.DigitalHighwayCommands.ACK_STATUS.FAIL;
                    // The reason sent back combines the message, the stack trace and any inner
                    // exception text. The same string is logged.
                    ackReason = e.Message;
                    ackReason += e.StackTrace;
                    ackReason += "\nInnerError:\n" + e.InnerException?.ToString();
                    Logger.Error("Error parsing X12 document." + ackReason);

                    success = false;
                }
                finally
                {
                    try
                    {
                        // htmlPath is set only when the Document Center copy was made. A failed
                        // delete is logged and does not affect the result.
                        if (htmlPath != null)
                        {
                            File.Delete(htmlPath);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("EOB: Unable to delete x12HTML temp file " + htmlPath + ": " + e.Message);
                    }
                }
            }
            else
            {
                // With no initialized database, eobDocuments is still null, so no acknowledgement
                // is attempted below.
                ackStatus = DigitalHighway.DigitalHighwayCommands.ACK_STATUS.FAIL;
                ackReason = "Unable to initialize the DB";
                Logger.Error(ackReason);
                success = false;
            }

            try
            {
                // An acknowledgement needs the TransactionID and DB values from the envelope, so
                // it is skipped when deserialization never succeeded.
                if (eobDocuments != null)
                {
                    Logger.Info("EOB: About to send ACK for Transaction: " + eobDocuments.TransactionID.ToString() + " with status: " + ackStatus.ToString());
                    // The debug flag suppresses both the acknowledgement and the notification;
                    // logging still happens.
                    if (!debugDontSendACK)
                    {
                        DigitalHighway.DigitalHighwayCommands dh = new DigitalHighway.DigitalHighwayCommands();
                        dh.SendEOBAcknowledgement(eobDocuments.TransactionID, eobDocuments.DB, ackStatus, ackReason);

                        // _ClaimsAdded is reset for each document in Process835Document, so this
                        // reflects the last document processed. With three documents where only
                        // the first saved claims, no notification is shown.
                        if (success && _ClaimsAdded)
                        {
                            // The count covers all batches still marked unprocessed, not just this
                            // transaction's.
                            Int32 eobCount = Rallato.PORep.EOB.EOBClaimBatchRecord.NumberOfEOBsWithStatus(Rallato.Common.Claims.EEOBStatusType.EOBStatusUnprocessed, null);
                            dh.ShowEOBNotification(eobCount);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while sending is only logged, so the return value still reflects the
                // import alone.
                Logger.Error("EOB: Unable to send EOB ACK" + ((eobDocuments == null) ? "eobDocuments is null" : ("for Transaction: " + eobDocuments.TransactionID.ToString())), e);
            }

            return success;
        }

        /// <summary>
        /// Opens a connection and transaction held in the con field, adds the batch header, then
        /// imports every 2000 loop through the same connection. It rolls back when no claim was
        /// saved; otherwise it sets the Document Center link and commits. After the commit, each
        /// claim is matched to practice procedures on separate connections. The method returns true
        /// or throws; each failure path rolls back and closes con before rethrowing.
        /// </summary>
        private bool Process835Document(X12.X12_835Document document)
        {
            var eClaimBatch = new Rallato.POAssist.EOB.EOBClaimBatch();
            X12.Header headerInfo = document.header;
            Rallato.POAssist.DBOpResult result = new Rallato.POAssist.DBOpResult(Rallato.POAssist.EDBResult.Success);

            try
            {
                var manager = new Rallato.Persist.Core.Manager();
                // The connection goes into a field because the nested Process methods call DbAdd
                // on it, and all their writes must share this transaction.
                con = manager.CreateConnection();
                con.Open();
                con.BeginTransaction();

                eClaimBatch.ReceiveDate = DateTime.Now;
                // X12StringToString truncates to the column sizes, 35 for the name and 20 for the
                // ID.
                eClaimBatch.PayorName = X12StringToString(headerInfo.PayerId.sPayerName, 35);
                eClaimBatch.PayorID = X12StringToString(headerInfo.PayerId.sPayerId, 20);
                // Convert.ToDecimal parses with the current culture and turns null into 0.
                // Malformed text throws into the catch below, which rolls back.
                eClaimBatch.Amount = Convert.ToDecimal(headerInfo.FinancialInfo.sTotalProviderAmount);
                eClaimBatch.RefNumber = transID;
                // An unrecognized payment method code leaves Method at whatever the new batch
                // object starts with.
                switch (headerInfo.FinancialInfo.sPaymentMethodCode)
                {
                    case "ACH":
                        eClaimBatch.Method = Rallato.Common.Claims.EEOBPaymentMethodType.EOBPaymentMethodTypeACH;
                        break;
                    case "BOP":
                        eClaimBatch.Method = Rallato.Common.Claims.EEOBPaymentMethodType.EOBPaymentMethodTypeBOP;
                        break;
                    case "CHK":
                        eClaimBatch.Method = Rallato.Common.Claims.EEOBPaymentMethodType.EOBPaymentMethodTypeCHK;
                        break;
                    case "FWT":
                        eClaimBatch.Method = Rallato.Common.Claims.EEOBPaymentMethodType.EOBPaymentMethodTypeFWT;
                        break;
                    case "NON":
                        eClaimBatch.Method = Rallato.Common.Claims.EEOBPaymentMethodType.EOBPaymentMethodTypeNON;
                        break;
                    default:
                        break;
                }
                // An unrecognized transaction handling code also leaves Transcode at its initial
                // value.
                switch (headerInfo.FinancialInfo.sTransactionCode)
                {
                    case "C":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeC;
                        break;
                    case "D":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeD;
                        break;
                    case "H":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeH;
                        break;
                    case "I":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeI;
                        break;
                    case "P":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeP;
                        break;
                    case "U":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeU;
                        break;
                    case "X":
                        eClaimBatch.Transcode = Rallato.Common.Claims.EEOBTransactionHandlingType.EOBTransactionHandlingTypeX;
                        break;
                    default:
                        break;
                }
                eClaimBatch.BankNum = X12StringToString(headerInfo.FinancialInfo.sSenderDFINumber, 20);
                // The check issue date is preferred, with the production date as the fallback.
                // Either way, a value that is not 8 characters becomes the current time.
                if (headerInfo.FinancialInfo.sCheckIssueDate != null)
                {
                    eClaimBatch.ProdDate = X12DateToDateTime(headerInfo.FinancialInfo.sCheckIssueDate);
                }
                else
                {
                    eClaimBatch.ProdDate = X12DateToDateTime(headerInfo.ProductDate.sDate);
                }

                eClaimBatch.Status = Rallato.Common.Claims.EEOBStatusType.EOBStatusUnprocessed;
                eClaimBatch.DocCenter = false; //defaulting to not documents in document center
                eClaimBatch.DCAttachID = 0;
                // DbAdd is expected to fill EOBID, which each claim receives below as its foreign
                // key.
                result = eClaimBatch.DbAdd(con); // Save the batch so a FK can exist for the documents...
            }
            catch (Exception ex)
            {
                // The transaction is rolled back and closed before rethrowing, so no partial batch
                // is left open. The exception reaches SaveEOBDocumentsEx and becomes a FAIL
                // acknowledgement.
                Logger.Error("EOB: Error saving Batch EOB Document. Error: " + ex.Message + "\nInner Error: " + ex.InnerException?.ToString());
                con.Rollback();
                con.Close();
                throw ex;
            }

            // SuccessTransactionDisabled counts as success everywhere in this import, not only
            // here.
            if (result.Result == Rallato.POAssist.EDBResult.Success ||
                result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled)
            {
                try
                {
                    // The flag is cleared per batch; Process2100Detail sets it after each claim
                    // DbAdd. An empty batch is then detected below.
                    _ClaimsAdded = false;

                    foreach (X12.Loop_2000 detail in document.Details)
                    {
                        if (!Process2000Detail(detail, eClaimBatch.EOBID))
                        {
                            throw new Exception("Could not process 2000 loop.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("EOB: Error processing EOB Document. Error: " + ex.Message + "\nInner Error: " + ex.InnerException?.ToString());
                    con.Rollback();
                    con.Close();
                    throw ex;
                }

                // Rolling back removes the batch header too, so a document without claims leaves
                // no rows. It still returns true so the remaining documents are imported.
                if (!_ClaimsAdded)
                {
                    Logger.Warn("EOB with refnumber " + eClaimBatch.RefNumber + " had no information to be saved.");
                    con.Rollback();
                    con.Close();
                    return true;
                }

                try
                {
                    if (copyEobToDc && dcDoc != null)
                    {
                        // Process2100Detail records the id of each successful subscriber
                        // attachment here. For example, if two matched claims added subscriber
                        // attachments 41 and 42, this holds 42 and the batch links to 42 with no
                        // unfiled attachment. Only when no attachment succeeded yet is the unfiled
                        // attachment added and its id used.
                        if (_LastSuccessfulDocumentId == 0)
                        {
                            dcDoc.AddAttachment(Rallato.POAssist.Documents.UnfiledDocumentEntity.UnfiledAttachmentKey);
                            _LastSuccessfulDocumentId = dcDoc.LastAttachmentId;
                        }

                        eClaimBatch.DocCenter = true;
                        eClaimBatch.DCAttachID = _LastSuccessfulDocumentId;
                        // The update runs inside the same transaction as the batch insert, so the
                        // commit below covers it.
                        eClaimBatch.DbUpdate(con);
                    }

                    // The commit makes the batch, claims, procedures and adjustments permanent
                    // together, before any matching work starts.
                    con.Commit();
                    con.Close();

                }
                catch (Exception ex)
                {
                    Logger.Error("EOB: Error Adding DocCenter attachments. Error: " + ex.Message + "\nInner Error: " + ex.InnerException?.ToString());
                    con.Rollback();
                    con.Close();
                    throw ex;
                }

                try
                {
                    // Claims are reloaded from the committed batch. Matching runs through
                    // AssignRallatoClaimToEobClaim, which opens its own connection, so a matching
                    // failure cannot undo the import.
                    foreach (Rallato.POAssist.EOB.EOBClaim claim in Rallato.POAssist.EOB.EOBClaim.LoadByEOBID(eClaimBatch.EOBID))
                    {
                        // Claims whose GUID matched no claim in the practice database have
                        // RallatoClaimID 0 and are skipped.
                        if (claim.RallatoClaimID != 0)
                        {
                            // A failed match is logged and the loop carries on with the next
                            // claim.
                            if (!AssignRallatoClaimToEobClaim(claim.RallatoClaimID, claim.ClaimGUID, claim.EOBClaimID))
                            {
                                Logger.Error("EOB: Unable to assign RallatoClaimID - " + claim.RallatoClaimID +
                                    " to EOBClaimID - " + claim.EOBClaimID);
                            }
                        }
                        else
                        {
                            Logger.Info("EOB: EOB Claim with ID " + claim.EOBClaimID +
                                " was not associated with a Document Center EOB");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors while loading or matching are only logged, and the method still
                    // returns true.
                    Logger.Error(e.Message);
                }

                return true;
            }
            else
            {
                // A batch insert that reports failure is rolled back and thrown. The exception
                // carries the database's additional info text to the acknowledgement.
                Logger.Error("EOB: Unable to add EOB Batch to the DB. " + result.AdditionalInfoText);
                con.Rollback();
                con.Close();
                throw new Exception("EOB: Unable to add EOB Batch to the DB. " + result.AdditionalInfoText);
            }
        }

        /// <summary>
        /// Imports every claim-payment loop of one 2000 loop under the batch's EOBID. It returns
        /// true or throws, and a null claim list throws when enumerated.
        /// </summary>
        private bool Process2000Detail(X12.Loop_2000 detail, int EOBID)
        {
            foreach (X12.Loop_2100 loop2100 in detail.aClaimPaymentInfo)
            {
                // Process each Loop 2100 here
                if (!Process2100Detail(loop2100, EOBID))
                {
                    throw new Exception("Could not process 2100 loop");
                }
            }
            return true;
        }

        /// <summary>
        /// Builds and saves one EOB claim from a 2100 loop. It maps the status code and looks up
        /// the practice claim by the submitter's ID used as a GUID. When there is a match and a
        /// Document Center document exists, it attaches the document to the patient and the
        /// subscriber. After the claim row is saved, its claim-level adjustments and then each
        /// service line are saved with the new EOBClaimID. It returns true or throws, which rolls
        /// back the whole batch in Process835Document.
        /// </summary>
        private bool Process2100Detail(X12.Loop_2100 loop2100, int EOBID)
        {
            var eClaim = new Rallato.POAssist.EOB.EOBClaim();
            Rallato.POAssist.DBOpResult result = new Rallato.POAssist.DBOpResult(Rallato.POAssist.EDBResult.Success);

            //Process 2100 detail here
            // Fill EOBClaim Object
            eClaim.ClaimGUID = X12StringToString(loop2100.ClaimPaymentInfo.sClaimSubmittersId, 36);
            eClaim.EOBID = EOBID;
            // Unlike the batch-level switches, any unlisted status code is stored explicitly as
            // Unknown.
            switch (loop2100.ClaimPaymentInfo.sClaimStatusCode)
            {
                case "1":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusPrimary;
                    break;
                case "2":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusSecondary;
                    break;
                case "3":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusTertiary;
                    break;
                case "4":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBDenied;
                    break;
                case "5":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBPended;
                    break;
                case "10":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBReceivedNotInProcess;
                    break;
                case "13":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBSuspended;
                    break;
                case "15":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBSuspendedInvestigationWithField;
                    break;
                case "16":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBSuspendedReturnWithMaterials;
                    break;
                case "17":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBSuspendedReviewPending;
                    break;
                case "19":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusPrimaryForwarded;
                    break;
                case "20":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusSecondaryForwarded;
                    break;
                case "21":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusTertiaryForwarded;
                    break;
                case "22":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusReversalOfPrevPayment;
                    break;
                case "23":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBNotOurClaim;
                    break;
                case "25":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBPreDeterminationPricingNoPayment;
                    break;
                case "27":
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBReviewed;
                    break;
                default:
                    eClaim.StatusCode = Rallato.Common.Claims.EEOBProcessStatusType.EOBProcessStatusUnknown;
                    break;
            }
            eClaim.SplitFlag = 0;
            // A result of 0 means no practice claim has this GUID. Such claims are saved but
            // skipped by the post-commit matching.
            eClaim.RallatoClaimID = Rallato.PORep.Production.ClaimRecord.SelectClaimIDByClaimGUID(eClaim.ClaimGUID);
            // Attachments need both a matched claim and a document. dcDoc is checked directly, not
            // through copyEobToDc.
            if (eClaim.RallatoClaimID != 0 && dcDoc != null)
            {
                Rallato.POAssist.Claim claim = new Rallato.POAssist.Claim(eClaim.RallatoClaimID);

                Rallato.Common.Documents.DocumentAttachmentKey oAttachmentKey = new Rallato.Common.Documents.DocumentAttachmentKey();
                oAttachmentKey.Type = Rallato.Common.Documents.EAttachmentEntityType.Patient;
                oAttachmentKey.ForiegnKey = claim.PatientId;
                // When AddAttachment returns false, the id of an existing attachment for the same
                // patient key is reused. That covers two claims for one patient in the same file.
                if (dcDoc.AddAttachment(oAttachmentKey))
                {
                    eClaim.DCAttachID = dcDoc.LastAttachmentId;
                }
                else
                {
                    eClaim.DCAttachID = dcDoc.GetPreviousAttachmentId(oAttachmentKey);
                    // A zero id means neither a new nor an existing attachment was found. The
                    // claim is still saved, with DCAttachID 0.
                    if (eClaim.DCAttachID == 0)
                    {
                        Logger.Error("EOB: Unable to attach EOB document to patient with ID: " + claim.PatientId);
                    }
                }
                // The same key object is pointed at the subscriber through the claim's InsID. Only
                // a successful add updates _LastSuccessfulDocumentId, which Process835Document
                // later uses as the batch's attachment id.
                oAttachmentKey.Type = Rallato.Common.Documents.EAttachmentEntityType.Subscriber;
                oAttachmentKey.ForiegnKey = claim.InsID;
                if (dcDoc.AddAttachment(oAttachmentKey))
                {
                    _LastSuccessfulDocumentId = dcDoc.LastAttachmentId;
                }
            }
            else
            {
                Logger.Info("EOB: The EOB Claim with GUID " + eClaim.ClaimGUID + " was not matched to a claim in DB. Unable to attach to Document Center Document.");
                eClaim.DCAttachID = 0;
            }

            // Names and IDs are cut to column widths by X12StringToString: 35 for last names, 25
            // for first names, 1 for middle initials and 80 for the subscriber ID.
            eClaim.PatLastName = X12StringToString(loop2100.PatientName.sLName, 35);
            eClaim.PatFirstName = X12StringToString(loop2100.PatientName.sFName, 25);
            eClaim.PatMIName = X12StringToString(loop2100.PatientName.sMI, 1);
            eClaim.SubScLastName = X12StringToString(loop2100.InsuredName.sLName, 35);
            eClaim.SubScFirstName = X12StringToString(loop2100.InsuredName.sFName, 25);
            eClaim.SubScMIName = X12StringToString(loop2100.InsuredName.sMI, 1);
            eClaim.SubscriberID = X12StringToString(loop2100.InsuredName.sIdCode, 80);
            eClaim.EOBClaimAmount = Convert.ToDecimal(loop2100.ClaimPaymentInfo.sTotalClaimAmount);
            eClaim.ClaimPayAmount = Convert.ToDecimal(loop2100.ClaimPaymentInfo.sClaimPayAmount);
            eClaim.ClaimAdjFlag = 0;
            eClaim.EStatus = Rallato.Common.Claims.EEOBeStatusType.EOBeStatusUnprocessed;


            // The claim type comes from the first service line only. An empty service list throws
            // here, which fails the batch.
            X12.Loop_2110 servicePaymentInfo = loop2100.aServicePaymentInfo[0];
            // AD maps to dental, HC and ID both map to medical, and anything else to unknown.
            switch (servicePaymentInfo.ServicePaymentInfo.sServiceIdQualifier)
            {
                case "AD":
                    eClaim.ClaimType = Rallato.Common.Claims.EEOBClaimType.EOBClaimDental;
                    break;
                case "HC":
                    eClaim.ClaimType = Rallato.Common.Claims.EEOBClaimType.EOBClaimMedical;
                    break;
                case "ID":
                    eClaim.ClaimType = Rallato.Common.Claims.EEOBClaimType.EOBClaimMedical;
                    break;
                default:
                    eClaim.ClaimType = Rallato.Common.Claims.EEOBClaimType.EOBClaimUnknown;
                    break;
            }

            // The claim's date of service is taken from the first date of the first service line.
            // When that line has no dates, ClaimDateOfServ is left unset.
            if (servicePaymentInfo.aServiceDates != null)
            {
                X12.DTM_Info serviceDate = servicePaymentInfo.aServiceDates[0];
                eClaim.ClaimDateOfServ = X12DateToDateTime(serviceDate.sDate);
            }

            //Save the claim into the DB
            result = eClaim.DbAdd(con);
            // The flag is set as soon as a claim insert was attempted. A failed insert throws
            // right after, and the whole batch rolls back anyway.
            _ClaimsAdded = true;
            if (result.Result == Rallato.POAssist.EDBResult.Success ||
                result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled)
            {
                // Claim-level adjustments are stored with procedure id 0, because they belong to
                // no single service line.
                if (loop2100.aClaimAdjustments != null)
                {
                    foreach (X12.CAS_Info serviceAdjustment in loop2100.aClaimAdjustments)
                    {
                        var EOBProcedureID = 0;
                        if (!ProcessServiceAdjustment(serviceAdjustment, eClaim.EOBClaimID, EOBProcedureID, Rallato.Common.Claims.EEOBClaimLevelType.EOBClaimLevelAdjustment))
                        {
                            throw new Exception("Could not process service adjustments.");
                        }
                    }
                }
                // Service lines are numbered from 0 in the order they appear. The number is stored
                // as EOBClaimProcOrder.
                byte procedureSequence = 0;
                foreach (X12.Loop_2110 svcInfo in loop2100.aServicePaymentInfo)
                {
                    //	save each procedure
                    if (!Process2110Detail(svcInfo, eClaim.EOBClaimID, procedureSequence))
                    {
                        throw new Exception("Could not process 2110 loop");
                    }
                    procedureSequence++;
                }

                return true;
            }
            else
            {
                throw new Exception("EOB: Unable to add EOB Claim to the DB. " + result.AdditionalInfoText);
            }
        }

        /// <summary>
        /// Saves one service line (2110 loop) as an EOB procedure under the given claim. It uses
        /// the B6 supplemental amount as the allowed amount and the first service date as the
        /// procedure date. It then saves the line's adjustments with the procedure id that DbAdd
        /// assigned. It returns true or throws.
        /// </summary>
        private bool Process2110Detail(X12.Loop_2110 loop2110, int EOBClaimID, byte ProcSeq)
        {
            // "-1" is the fallback allowed amount. With no B6 amount, EOBAllowedAmount becomes -1;
            // a B6 amount that is an empty string leaves it unset.
            String Reserved="-1";
            var eClaimProc = new Rallato.POAssist.EOB.EOBClaimProc();
            X12.SVC_Info svcInfo = loop2110.ServicePaymentInfo;

            if (loop2110.aServiceSupplementAmounts != null)
            {
                foreach (X12.AMT_Info supplAmount in loop2110.aServiceSupplementAmounts)
                {
                    // Only the first B6 amount is used; later ones are ignored.
                    if (supplAmount.sQualifier == "B6")
                    {
                        Reserved = supplAmount.sAmount;
                        break;
                    }
                }
            }

            if (loop2110.aServiceDates != null)
            {
                X12.DTM_Info svcDate = loop2110.aServiceDates[0];
                // When the line has no dates, EOBProcDate is left unset.
                eClaimProc.EOBProcDate = X12DateToDateTime(svcDate.sDate);
            }

            Rallato.POAssist.DBOpResult result = new Rallato.POAssist.DBOpResult(Rallato.POAssist.EDBResult.Success);

            eClaimProc.EOBClaimID = EOBClaimID;
            eClaimProc.EOBClaimProcOrder = ProcSeq;
            // Both procedure codes are cut to 48 characters, which by X12StringToString's rule
            // keeps at most 47 of a longer code.
            eClaimProc.EOBProcCode = X12StringToString(svcInfo.sServiceIdCode, 48);
            // Procedures start unmatched, and AssignRallatoClaimToEobClaim fills RallatoProcID
            // after the commit.
            eClaimProc.RallatoProcID = 0;
            eClaimProc.ProcCharge = Convert.ToDecimal(svcInfo.sChargeAmount);
            eClaimProc.ProcPmtAmt = Convert.ToDecimal(svcInfo.sProviderPayAmount);
            eClaimProc.EOBProcCode2 = X12StringToString(svcInfo.sServiceIdCode2, 48);
            eClaimProc.ProcAdjFlag = 0;

            if (Reserved.Length > 0)
            {
                eClaimProc.EOBAllowedAmount = Convert.ToDecimal(Reserved);
            }
            result = eClaimProc.DbAdd(con);
            if (result.Result == Rallato.POAssist.EDBResult.Success ||
                result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled)
            {
                if (loop2110.aServiceAdjustments != null)
                {
                    foreach (X12.CAS_Info serviceAdjustment in loop2110.aServiceAdjustments)
                    {
                        // Service-level adjustments carry both the claim id and this procedure's
                        // EOBProcID, which DbAdd just assigned.
                        if (!ProcessServiceAdjustment(serviceAdjustment, EOBClaimID, eClaimProc.EOBProcID, Rallato.Common.Claims.EEOBClaimLevelType.EOBServiceLevelAdjustment))
                        {
                            throw new Exception("Could not process service adjustments.");
                        }
                    }
                }
                return true;
            }
            else
            {
                throw new Exception("EOB: Unable to add EOB Procedure to the DB. " + result.AdditionalInfoText);
            }
        }

        /// <summary>
        /// Saves one CAS segment, which holds up to six reason/amount pairs. The group code and the
        /// first pair are set and DbAdd is called. For each later pair with a non-empty reason, the
        /// reason and amount on the same object are changed and DbAdd is called again. After the
        /// first failed DbAdd the remaining pairs are skipped, and the exception reports the
        /// failing result's info text.
        /// </summary>
        private bool ProcessServiceAdjustment(X12.CAS_Info serviceAdjustment, Int32 EOBClaimID, Int32 EOBProcID, Rallato.Common.Claims.EEOBClaimLevelType AdjLevel)
        {
            var claimAdjustment = new Rallato.POAssist.EOB.EOBClaimAdj();
            Rallato.POAssist.DBOpResult result = new Rallato.POAssist.DBOpResult(Rallato.POAssist.EDBResult.Success);

            claimAdjustment.EOBClaimID = EOBClaimID;
            claimAdjustment.ClaimProcType = AdjLevel;
            claimAdjustment.EOBProcID = EOBProcID;
            // An unrecognized group code leaves ClaimAdjGroup at its initial value.
            switch (serviceAdjustment.sAdjGroupCode)
            {
                case "CO":
                    claimAdjustment.ClaimAdjGroup = Rallato.Common.Claims.EEOBClaimAdjGroupType.EOBTransactionHandlingTypeCO;
                    break;
                case "CR":
                    claimAdjustment.ClaimAdjGroup = Rallato.Common.Claims.EEOBClaimAdjGroupType.EOBTransactionHandlingTypeCR;
                    break;
                case "OA":
                    claimAdjustment.ClaimAdjGroup = Rallato.Common.Claims.EEOBClaimAdjGroupType.EOBTransactionHandlingTypeOA;
                    break;
                case "PI":
                    claimAdjustment.ClaimAdjGroup = Rallato.Common.Claims.EEOBClaimAdjGroupType.EOBTransactionHandlingTypePI;
                    break;
                case "PR":
                    claimAdjustment.ClaimAdjGroup = Rallato.Common.Claims.EEOBClaimAdjGroupType.EOBTransactionHandlingTypePR;
                    break;
                default:
                    break;
            }
            // Reason codes are cut to 4 characters, which keeps at most 3 of a longer code.
            claimAdjustment.ClaimAdjReason = X12StringToString(serviceAdjustment.sAdjReasonCode, 4);
            claimAdjustment.ClaimAdjAmount = Convert.ToDecimal(serviceAdjustment.sMonitaryAmount);
            result = claimAdjustment.DbAdd(con);
            bool bSuccess = (result.Result == Rallato.POAssist.EDBResult.Success || result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled);
            // The single & evaluates both operands. Only an exact empty string skips a pair: a
            // null code passes, is stored as an empty reason, and Convert.ToDecimal turns a null
            // amount into 0.
            if (serviceAdjustment.sAdjReasonCode2 != "" & bSuccess == true)
            {
                claimAdjustment.ClaimAdjReason = X12StringToString(serviceAdjustment.sAdjReasonCode2, 4);
                claimAdjustment.ClaimAdjAmount = Convert.ToDecimal(serviceAdjustment.sMonitaryAmount2);
                result = claimAdjustment.DbAdd(con);
                bSuccess = (result.Result == Rallato.POAssist.EDBResult.Success || result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled);
            }
            if (serviceAdjustment.sAdjReasonCode3 != "" & bSuccess == true)
            {
                claimAdjustment.ClaimAdjReason = X12StringToString(serviceAdjustment.sAdjReasonCode3, 4);
                claimAdjustment.ClaimAdjAmount = Convert.ToDecimal(serviceAdjustment.sMonitaryAmount3);
                result = claimAdjustment.DbAdd(con);
                bSuccess = (result.Result == Rallato.POAssist.EDBResult.Success || result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled);
            }
            if (serviceAdjustment.sAdjReasonCode4 != "" & bSuccess == true)
            {
                claimAdjustment.ClaimAdjReason = X12StringToString(serviceAdjustment.sAdjReasonCode4, 4);
                claimAdjustment.ClaimAdjAmount = Convert.ToDecimal(serviceAdjustment.sMonitaryAmount4);
                result = claimAdjustment.DbAdd(con);
                bSuccess = (result.Result == Rallato.POAssist.EDBResult.Success || result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled);
            }
            if (serviceAdjustment.sAdjReasonCode5 != "" & bSuccess == true)
            {
                claimAdjustment.ClaimAdjReason = X12StringToString(serviceAdjustment.sAdjReasonCode5, 4);
                claimAdjustment.ClaimAdjAmount = Convert.ToDecimal(serviceAdjustment.sMonitaryAmount5);
                result = claimAdjustment.DbAdd(con);
                bSuccess = (result.Result == Rallato.POAssist.EDBResult.Success || result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled);
            }
            if (serviceAdjustment.sAdjReasonCode6 != "" & bSuccess == true)
            {
                claimAdjustment.ClaimAdjReason = X12StringToString(serviceAdjustment.sAdjReasonCode6, 4);
                claimAdjustment.ClaimAdjAmount = Convert.ToDecimal(serviceAdjustment.sMonitaryAmount6);
                result = claimAdjustment.DbAdd(con);
                bSuccess = (result.Result == Rallato.POAssist.EDBResult.Success || result.Result == Rallato.POAssist.EDBResult.SuccessTransactionDisabled);
            }
            if (bSuccess)
            {
                return true;
            }
            else
            {
                throw new Exception("EOB: Unable to add EOB Adjustment to the DB. " + result.AdditionalInfoText);
            }
        }

        /// <summary>
        /// Converts an 8-character CCYYMMDD value by moving characters 4–5 (month) and 6–7 (day)
        /// before 0–3 (year) and parsing with the invariant culture. A null value or any other
        /// length gives DateTime.Now, while 8 characters that do not form a valid date throw.
        /// </summary>
        private DateTime X12DateToDateTime(String X12Date)
        {
            if (X12Date != null)
            {
                if (X12Date.Length == 8)
                {
                    return Convert.ToDateTime(X12Date.ToString().Substring(4, 2) + "/" + X12Date.ToString().Substring(6, 2) + "/" + X12Date.ToString().Substring(0, 4), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Returns null as an empty string and a value within the limit unchanged. A longer value
        /// keeps iBuffLen - 1 characters. With a limit of 35, a 35-character name is kept whole but
        /// a 40-character one keeps 34. With a limit of 1, "AB" becomes an empty string.
        /// </summary>
        private String X12StringToString(string X12String, int iBuffLen)
        {
            if (X12String != null)
            {
                if (X12String.Length <= iBuffLen)
                {
                    return X12String;
                }
                else
                {
                    return X12String.Substring(0, iBuffLen - 1);
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Links an EOB claim to a practice claim on its own connection. It loads both, clears the
        /// EOB claim's existing links, and sets the claim ID and GUID. It then matches each
        /// practice procedure against the EOB procedures and saves every EOB procedure. If either
        /// record is not valid, nothing is changed but the commit still runs and true is returned.
        /// Any exception rolls back, is written to the console, and gives false.
        /// </summary>
        public static bool AssignRallatoClaimToEobClaim(Int32 iRallatoClaimID, string ClaimGuid, Int32 iEOBClaimID)
        {
            using (var con = new Rallato.Persist.Core.Manager().CreateConnection())
            {
                con.Open(true);
                try
                {
                    var pelneroClaim = new Rallato.POAssist.Claim(iRallatoClaimID, con);
                    var eobClaim = new Rallato.POAssist.EOB.EOBClaim(con, iEOBClaimID);

                    if (pelneroClaim.IsValid() && eobClaim.IsValid())
                    {
                        // Clearing first means earlier procedure links are dropped, and matching
                        // starts from all procedures unassigned. The cleared values exist only in
                        // memory until the DbUpdate calls below.
                        DetachRallatoClaimFromEobClaim(eobClaim);
                        eobClaim.RallatoClaimID = pelneroClaim.ClaimID;
                        eobClaim.ClaimGUID = ClaimGuid;
                        eobClaim.DbUpdate(con);

                        // Begin matching the procedures

                        foreach (var pelneroProcedure in pelneroClaim.Procedures)
                        {
                            // Iterate through all the Eob Procedures.  If there is a match, assign the EobProcedure to Pelnero Procecure
                            MatchEobProcedureToPelneroProcedure(eobClaim.Procedures, pelneroProcedure);
                        }

                        // Save all the Procedures for the Eob Claim

                        foreach (var eobProcedure in eobClaim.Procedures)
                        {
                            // Every EOB procedure is saved, including those left at 0, so removed
                            // links are persisted too.
                            eobProcedure.DbUpdate(con);
                        }
                    }
                    // The commit covers the claim update and all procedure updates together.
                    con.Commit();
                    return true; //Reaching here means the transaction committed successfully
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error assigning Pelnero Claim to an EOB Claim {ex}");
                    con.Rollback();
                }
            }

            return false;
        }

        /// <summary>
        /// Resets only the in-memory EOB claim and its procedures; the caller saves them.
        /// </summary>
        private static void DetachRallatoClaimFromEobClaim(Rallato.POAssist.EOB.EOBClaim eobClaim)
        {
            eobClaim.RallatoClaimID = 0;
            eobClaim.ClaimGUID = String.Empty;

            foreach (var eobClaimProc in eobClaim.Procedures)
            {
                eobClaimProc.RallatoProcID = 0;
            }
        }

        /// <summary>
        /// Assigns the practice procedure to the first unassigned EOB procedure whose code matches.
        /// A procedure with a second code is compared on that code, and a match may also pull in
        /// the zero-charge lines that follow it. A procedure without one is compared on its primary
        /// code. The break stops after one match, so each call assigns at most one EOB procedure
        /// directly.
        /// </summary>
        private static void MatchEobProcedureToPelneroProcedure(List<Rallato.POAssist.EOB.EOBClaimProc> eobProcedures, Rallato.POAssist.Progress.Items.ProcedureContainer procedure)
        {
            for (int eobProcIndex = 0; eobProcIndex < eobProcedures.Count; eobProcIndex++)
            {
                var eobProcedure = eobProcedures[eobProcIndex];

                if (eobProcedure.RallatoProcID == 0) // ignore Procedures that are already assigned
                {
                    // Check for match with existing Eob Procedures using Proc Code 2 first.  If there is a match, check whether 
                    // the Pelnero claim requires unbundling and then continue

                    if (!String.IsNullOrWhiteSpace(eobProcedure.EOBProcCode2))
                    {
                        if (ProceduresAreEqual(procedure, eobProcedure, true))
                        {
                            eobProcedure.RallatoProcID = procedure.ProcedureId;
                            UpdateIfNeedsUnbundling(procedure, eobProcedures, eobProcIndex);
                            break;
                        }
                    }
                    else // Eob Procedure Code is empty therefore ignore Proc Code 2 and then check for match by comparing dentix procedures and eob procedures
                    {
                        // In this branch the second code is null or whitespace. A code of only
                        // spaces fails IsNullOrEmpty, so such a procedure is never compared or
                        // matched.
                        if (String.IsNullOrEmpty(eobProcedure.EOBProcCode2))
                        {
                            if (ProceduresAreEqual(procedure, eobProcedure, false))
                            {
                                eobProcedure.RallatoProcID = procedure.ProcedureId;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private static void UpdateIfNeedsUnbundling(Rallato.POAssist.Progress.Items.ProcedureContainer procedure, List<Rallato.POAssist.EOB.EOBClaimProc> eobProcedures, int currentIndex)
        {
            for (int eobProcIndex = currentIndex + 1; eobProcIndex < eobProcedures.Count; eobProcIndex++)
            {
                var eobProcedure = eobProcedures[eobProcIndex];

                // All eob procedures that need to be assigned to this pelnero procedure are bunch next to each other
                // Assuming that EOB was sent sorted.  If Pelnero procedure code does not exist in the next eob procedure
                // we are done.

                if (eobProcedure.RallatoProcID == 0)
                {
                    if (!String.IsNullOrWhiteSpace(eobProcedure.EOBProcCode2) && ProceduresAreEqual(procedure, eobProcedure, true))
                    {
                        if (eobProcedure.ProcCharge == 0)
                        {
                            eobProcedure.RallatoProcID = procedure.ProcedureId;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

            }
        }
 
        /// <summary>
        /// Compares the first five characters of the practice code with the whole chosen EOB code,
        /// ignoring case. So "D1110A" equals "d1110" but not "D111". A practice code shorter than
        /// five characters throws, which makes AssignRallatoClaimToEobClaim roll back and return
        /// false.
        /// </summary>
        private static bool ProceduresAreEqual(Rallato.POAssist.Progress.Items.ProcedureContainer rallatoProc, Rallato.POAssist.EOB.EOBClaimProc eobProc, bool bCompareProcCode2)
        {
            var eobProcCode = (!bCompareProcCode2) ? eobProc.EOBProcCode : eobProc.EOBProcCode2;

            return (string.Compare(rallatoProc.Code.Substring(0, 5), eobProcCode, StringComparison.InvariantCultureIgnoreCase) == 0);
        }
        #endregion
        #region Questionnaire
        /// <summary>
        /// Gets the questionnaire that is linked to the formUniqueId for Blank file.
        /// </summary>
        /// <param name="formUniqueID">The questionnaire template's unique ID.</param>
        /// <returns>The latest responses of the questionnaire that  is linked to the formUniqueId.</returns>
        public static string GetBlankQuestionnaire(int formUniqueID)
        {
            // Builds XML for the questionnaire template with no responses. This static method does
            // not call InitializeDB first.
            string sOutXML;
            Rallato.Questionnaire.Questionnaire oQuestionnaire = new Rallato.Questionnaire.Questionnaire(formUniqueID, null);
            Rallato.Questionnaire.Conversions.QuestionnaireToXml conv = new Rallato.Questionnaire.Conversions.QuestionnaireToXml();
            sOutXML = conv.BuildXml(oQuestionnaire);
            return sOutXML;
        }

        /// <summary>
        /// Gets the questionairre from the patient id (Data for the patient)
        /// </summary>
        /// <param name="formUniqueId">The questionnaire template's unique ID</param>
        /// <param name="patientID">The patient ID</param>
        /// <returns>The questionnaire responses of the questionnaire for the specified patient</returns>
        public static string GetQuestionnaire(int formUniqueId, int patientID)
        {
            string sOutXML;
            // Loads the patient's most recent response set for the template and converts it to
            // XML.
            Rallato.Questionnaire.ResponseSet rSet = Rallato.Questionnaire.ResponseSet.LoadLatestResponseSet(formUniqueId, new Rallato.POAssist.Patient(patientID), false);
            Rallato.Questionnaire.Conversions.QuestionnaireToXml conv = new Rallato.Questionnaire.Conversions.QuestionnaireToXml();
            sOutXML = conv.BuildXml(rSet, false, false);
            return sOutXML;
        }

        /// <summary>
        /// Gets the questionnaire response set for a given provider.
        /// </summary>
        /// <param name="formUniqueId">The questionnaire template's unique ID.</param>
        /// <param name="providerId">The provider ID.</param>
        /// <returns>Returns the questionnaire response set for a given provider.</returns>
        public static string GetQuestionnaire(int formUniqueId, string providerId)
        {
            string sOutXML;
            // Same as the patient version, but loads the latest response set for a provider.
            Rallato.Questionnaire.ResponseSet rSet = Rallato.Questionnaire.ResponseSet.LoadLatestResponseSet(formUniqueId, new Rallato.POAssist.Provider(providerId));
            Rallato.Questionnaire.Conversions.QuestionnaireToXml conv = new Rallato.Questionnaire.Conversions.QuestionnaireToXml();
            sOutXML = conv.BuildXml(rSet, false, false);
            return sOutXML;
        }

        /// <summary>
        /// Save the updates to questionnaires for an existing patient.
        /// </summary>
        /// <param name="responseXML">XML text of the questionaire responses.</param>
        /// <returns>boolean value return the result - SUCCESS or Not SUCCESS</returns>
        public static bool SavePatientQuestionnaireResponses(string responseXML, DateTime appointmentDate)
        {
            // Stays false when initialization fails; otherwise the value from Save is returned.
            bool bResult = false;

            // The using block disposes the error log on every exit, including the return and the
            // rethrow inside.
            using (Rallato.TcDiagnostics.GenericErrorLog elog = new Rallato.TcDiagnostics.GenericErrorLog("DxConnectSavePatQResponses", false))
            {

                // Initialization is called directly on every call, since this static method cannot
                // use the instance's cached _DBInitialized flag.
                if (Rallato.Shared.Legacy.LegacyFuncs.InitRallato32WithoutUIStartup())
                {
                    try
                    {
                       Rallato.Questionnaire.ResponseSet oResponses = Rallato.Questionnaire.Conversions.XmlToQuestionnaire.GetResponseSet(responseXML);
                        // The set is marked as a web response and given the appointment date
                        // before saving.
                        oResponses.IsWebResponse = true;
                        oResponses.ApptDate = appointmentDate;
                        bResult = oResponses.Save();
                        return bResult;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Exception processing questionaire. Exception: " + e.Message);
                        // The message goes to the console and the original exception is rethrown
                        // to the caller.
                        throw;
                    }
                }
                else
                {
                    Console.WriteLine("Unable to InitRallato32WithoutUI");
                }
            }
            return bResult;
        }

        /// <summary>
        /// Save the new patient questionnaire data
        /// </summary>
        /// <param name="responseXML">XML text of the questionaire responses.</param>
        /// <param name="lastName">The patient's last name</param>
        /// <param name="firstname">The patient's first name</param>
        /// <param name="middleinitial">The patient's middle name</param>
        /// <param name="patientGuid">The patient's NIS Guid</param>
        /// <returns></returns>
        public static bool SaveNewPatientQuestionnaireResponses(string responseXML, string lastName, string firstname, string middleinitial, string patientGuid, DateTime appointmentDate)
        {
            bool bResult = false;

            using (Rallato.TcDiagnostics.GenericErrorLog elog = new Rallato.TcDiagnostics.GenericErrorLog("DxConnectSaveNewPatQResponses", false))
            {

                if (Rallato.Shared.Legacy.LegacyFuncs.InitRallato32WithoutUIStartup())
                {
                    try
                    {
                        Rallato.Questionnaire.ResponseSet oResponses = Rallato.Questionnaire.Conversions.XmlToQuestionnaire.GetResponseSet(responseXML);
                        // SaveForNewPatient gets the name parts, the patient GUID and the
                        // appointment date, so no existing patient is needed.
                        bResult = oResponses.SaveForNewPatient(lastName, firstname, middleinitial, patientGuid,appointmentDate, true);
                        return bResult;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Exception processing questionaire. Exception: " + e.Message);
                        throw;
                    }
                }
                else
                {
                    Console.WriteLine("Unable to InitRallato32WithoutUI");
                }
            }
            return bResult;
        }
        #endregion

        /// <summary>
        /// Uninstalls the PowerPayLeEmv application. 
        /// </summary>
        /// <param name="isProduction">Whether the app should be uninstalled from the production or QA URL. Set this to the opposite value of the 'qa' app setting</param>
        /// <returns>True if successful or false otherwise.</returns>
        public static bool UninstallPowerPayLeEmv(bool isProduction)
        {
            var digitalHighwayCommands = new DigitalHighway.DigitalHighwayCommands();
            // The flag picks which of the two product id constants below is passed to the
            // uninstall command.
            return digitalHighwayCommands.UninstallPowerPayLeEmv(isProduction ? PowerPayLeEmvProductionProductId : PowerPayLeEmvQAProductId);
        }

        #region Properties
        /// <summary>
        /// Set by Process835Document and used by every nested Process method, so their writes all
        /// land in one transaction.
        /// </summary>
        private Rallato.Persist.Core.Connection con;
        /// <summary>
        /// Set only when the Document Center copy is made. The nested methods check it for null
        /// rather than checking copyEobToDc.
        /// </summary>
        private Rallato.Document.Unfiled.DocumentCreator dcDoc;
        /// <summary>
        /// The last successful attachment id in the current import. Process835Document uses it as
        /// the batch's attachment id and adds an unfiled attachment only while it is 0.
        /// </summary>
        private int _LastSuccessfulDocumentId;
        /// <summary>
        /// Read from options once per non-duplicate import and checked again in Process835Document.
        /// </summary>
        private bool copyEobToDc;
        /// <summary>
        /// True once any claim insert in the current batch was attempted. SaveEOBDocumentsEx checks
        /// it to decide on the notification.
        /// </summary>
        private bool _ClaimsAdded;

        /// <summary>
        /// Reference number of the transaction being imported, stored on each batch.
        /// </summary>
        private String transID;

        /// <summary>
        /// Determines if the Rallato32 has been initialized
        /// </summary>
        private bool _DBInitialized;

        /// <summary>
        /// HostName of the Pelnero Server
        /// </summary>
        private static String _hostName;

        /// <summary>
        /// The two product ids passed to the uninstall command, chosen by UninstallPowerPayLeEmv's
        /// flag.
        /// </summary>
        private const int PowerPayLeEmvProductionProductId = 295;
        private const int PowerPayLeEmvQAProductId = 540;

        /// <summary>
        /// Host name of the Pelnero Server
        /// </summary>
        private static String HN
        {
            // Resolves the host name once and caches it in a static field shared by all instances.
            // A name returned in the buffer is used; an empty buffer or any exception falls back
            // to "localhost", and that fallback is also cached.
            get
            {
                try
                {
                    if (_hostName == null) // Call this function which uses an external DLL the first time only
                    {
                        StringBuilder dxHostName = new StringBuilder(512); // OUT
                        // The buffer's capacity, 512, is passed as its size so the native call
                        // knows how much it may write. DDB_LocateServer is called only when this
                        // returns 0.
                        if (RALLATO_GetPelneroServerMachineName(dxHostName, 512) == 0)
                        {
                            StringBuilder prefixedHostName = new StringBuilder(512); // OUT
                            DDB_LocateServer(dxHostName, prefixedHostName);
                        }

                        // The buffer is checked whatever the native call returned, so any name it
                        // wrote is used.
                        if (dxHostName.Length > 0)
                        {
                            _hostName = dxHostName.ToString();
                        }
                        else
                        {
                            _hostName = "localhost";
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error getting host name defaulting to local :" + e.Message);
                    _hostName = "localhost";
                }
                return _hostName;
            }
        }
        #endregion

        #region Native Functions
        /// <summary>
        /// Strings are marshaled as ANSI with stdcall. The display-area mask travels as a 64-bit
        /// value.
        /// </summary>
        [DllImport("PatAlert.DLL", EntryPoint = "PATALERT_CreatePatAlert_NoSession", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 PATALERT_CreatePatAlert_NoSession(Int32 lGuarId, Int32 lPatId, Int16 sAlertType, Int64 DisplayAreas, string Description, string note);

        /// <summary>
        /// The first argument is a 16-bit session handle; SaveEligibility passes 0.
        /// </summary>
        [DllImport("Rallato32.dll", EntryPoint = "RALLATO_AddEligibilityStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 RALLATO_AddEligibilityStatus(UInt16 hSession, Int32 patientId, Int16 sStatus, Int16 month, Int16 day, Int16 year, string Description);

        /// <summary>
        /// Writes the server machine name into the caller's StringBuilder, up to the given buffer
        /// size.
        /// </summary>
        [DllImport("Rallato32.DLL", EntryPoint = "RALLATO_GetPelneroServerMachineName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 RALLATO_GetPelneroServerMachineName(StringBuilder returnBuffer, Int32 iPathBuffSize);

        /// <summary>
        /// Takes a host-name buffer and a second output buffer, both sized by the caller.
        /// </summary>
        [DllImport("Dtxdb32.DLL", EntryPoint = "DDB_LocateServer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 DDB_LocateServer(StringBuilder hostName, StringBuilder ipAddress);
        #endregion
    }
}
