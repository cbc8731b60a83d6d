/*
 * Imports payor-specific required-attachment rules from a tab-separated text file into the
 * REQCLAIMATTACH table. ImportRequiredClaimAttachmentInfo looks for Attachments.csv in the
 * e-claims path and, under a static lock, hands it to ImportFileToDB. ImportFileToDB opens a
 * connection and transaction and streams the file through ProcessReqClaimAttachFile. Each payor's
 * existing non-medical rows are deleted the first time the file mentions that payor, and one row
 * is inserted per usable line.
 */
using Rallato.Common.Helpers;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Claims;
using Rallato.Shared.Nondb;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public static class ReqClaimAttachLegacyHelper
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(ReqClaimAttachLegacyHelper));
        private static readonly object lockObject = new object();

        public enum REQCLAIMATTACH_RETVAL
        {
            FAIL,
            SUCCESS,
            FILE_ACCESS_ERROR
        }

        /// <summary>
        /// Imports Required Claim Attachment Information from CSV file to database
        /// </summary>
        public static REQCLAIMATTACH_RETVAL ImportRequiredClaimAttachmentInfo()
        {
            var retVal = REQCLAIMATTACH_RETVAL.SUCCESS;
            var filePath = Path.Combine(RegFuncs.GetEClaimsPath(), "Attachments.csv");
            if (File.Exists(filePath))
            {
                // The static lock keeps two imports in this process from running over the table at
                // once.
                lock (lockObject)
                {
                    if (!ImportFileToDB(filePath))
                    {
                        retVal = REQCLAIMATTACH_RETVAL.FAIL;
                    }
                }
            }
            else
            {
                // A missing file is reported as FILE_ACCESS_ERROR, not FAIL.
                retVal = REQCLAIMATTACH_RETVAL.FILE_ACCESS_ERROR;
            }
            return retVal;
        }

        public static bool ImportFileToDB(string reqAttachmentPath)
        {
            var success = false;
            if (File.Exists(reqAttachmentPath))
            {
                // The extension check throws rather than returning false, and it sits outside the
                // try, so the caller must handle it. A missing file just returns false.
                if (IsReqAttachmentFileExtensionInvalid(reqAttachmentPath))
                {
                    log?.Error("File must be of type CSV or TXT");
                    throw new Exception("File must be of type CSV or TXT");
                }

                IConnection connection = null;
                StreamReader reader = null;
                try
                {
                    reader = new StreamReader(new BufferedStream(File.Open(reqAttachmentPath, FileMode.Open), 100 * 1024));
                    connection = Rallato.Persist.Core.Manager.GetNewConnection();
                    connection.Open();
                    connection.BeginTransaction();
                    ProcessReqClaimAttachFile(connection, reader);
                    connection.Commit();
                    success = true;
                }
                catch (Exception ex)
                {
                    //if we have a critical error, we cannot proceed
                    log?.Error("Exception encountered importing attachments.csv:", ex);
                    // Rolls back only the work done since the last batch commit in
                    // ProcessReqClaimAttachFile; earlier batches are already committed.
                    connection?.Rollback();
                }
                finally
                {
                    connection?.Close();
                    reader?.Close();
                }
            }
            return success;
        }

        private static bool IsReqAttachmentFileExtensionInvalid(string reqAttachmentPath)
        {
            // The path is trimmed and upper-cased first, so "data.csv" and "Data.TXT " are both
            // accepted.
            var fileName = reqAttachmentPath.Trim().ToUpper();
            return !(fileName.EndsWith(".CSV") || fileName.EndsWith(".TXT"));
        }

        private static void ProcessReqClaimAttachFile(IConnection con, StreamReader reader)
        {
            var payorGuidList = new List<string>();
            var splitOn = new char[] { '\t' };
            string line = string.Empty;
            int tracker = 0;

            while ((line = reader.ReadLine()) != null)
            {
                // The first line and every thousandth line after it commit the open transaction
                // and start a new one, after letting the UI process pending messages.
                if (tracker % 1000 == 0)
                {
                    Application.DoEvents();
                    con.Commit();
                    con.BeginTransaction();
                }
                //PAYORID, ADA_CODE, DESCRIPTION
                var tokens = line.Split(splitOn, StringSplitOptions.RemoveEmptyEntries);
                // RemoveEmptyEntries collapses consecutive tabs, so an empty column shifts later
                // values left. Lines with fewer than three tokens are skipped but still counted by
                // tracker.
                if (tokens.Length >= 3)
                {
                    tokens[0] = tokens[0].ToUpperInvariant();
                    // Payor ids are upper-cased before the check, so the delete runs once per
                    // payor regardless of case; later lines for that payor only insert.
                    if (!payorGuidList.Contains(tokens[0]))
                    {
                        payorGuidList.Add(tokens[0]);
                        //Lets clear out the items       
                        con.ExecuteSQLNonQuery("DELETE FROM admin.REQCLAIMATTACH WHERE PAYORID = ? and ismedical = 0",
                            new SPParamTuple("@payorId", tokens[0]));
                    }

                    tokens[1] = Strip(tokens[1].ToUpperInvariant());
                    var next = new ReqClaimAttach()
                    {
                        PayorId = tokens[0],
                        AdaCode = tokens[1],
                        Description = tokens[2],
                        IsMedical = false,
                    };
                    // A failed insert is logged with the row as JSON, and the import continues. If
                    // the row cannot be serialized, that error is logged instead.
                    if (!next.Insert(con))
                    {
                        try
                        {
                            log?.Error("Failed to insert requirement: " + JsonHelper.ToJson(next));
                        }
                        catch (Exception ex)
                        {
                            log?.Error("Failed to insert requirement:", ex);
                        }
                    }
                }
                tracker++;
            }
        }

        private static string Strip(string procedureCode)
        {
            // Codes longer than four characters keep the four after the first, so "D0150" becomes
            // "0150" and "X12345" becomes "1234". Shorter codes pass through unchanged.
            if (procedureCode.Length > 4)
                return procedureCode.Substring(1, 4);
            return procedureCode;
        }
    }
}
