/*
 * Deletes stored attachments for claims that the DAO filter returns as received before a cut-off
 * date, as a scheduled task. GetRunSettingsString and ProcessTask both start from a seven-year
 * default and overlay the stored settings through PurgeExportedFilesData.Reconstitute.
 * GetRunSettingsString then lets the view model edit the interval, while ProcessTask passes it to
 * ExecutePurge. ExecutePurge turns the interval into an as-of date, loads the matching claims, and
 * asks the attachment manager to delete each claim's documents, logging failures and signalling
 * the still-alive callback. The form, DAO and attachment manager are fixed at construction, either
 * created by default or passed in.
 */
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Office.API.Forms;
using Rallato.Office.API.Properties;
using Rallato.PORep;
using Rallato.PORep.Production;
using Rallato.POAssist.Documents;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Security;

namespace Rallato.Office.API.Managers
{
    public class PurgeClaimAttachmentManager : IRecurringTaskRegisterable, IRecurringTaskManager
    {
        private readonly IPurgeClaimAttachmentsView launchForm;
        
        private readonly IAttachmentManager attachmentManager;
        
        private readonly BasicRallatoDao claimRecordDao;

        /// <summary>
        /// Creates the form, a DAO on a new connection and a claim-targeted attachment manager,
        /// even when the instance only runs ProcessTask.
        /// </summary>
        public PurgeClaimAttachmentManager()
        {
            launchForm = new PurgeInsuranceClaimAttachmentsForm();
            claimRecordDao = new BasicRallatoDao(Manager.GetNewConnection());
            attachmentManager = new AttachmentZENIManager(ElectronicAttachmentTarget.Claim);
        }

        /// <summary>
        /// Stores the given view, attachment manager and DAO in place of the default ones.
        /// </summary>
        public PurgeClaimAttachmentManager(IPurgeClaimAttachmentsView overrideForm, IAttachmentManager attachmentManager, BasicRallatoDao claimDao)
        {
            this.launchForm = overrideForm;
            this.attachmentManager = attachmentManager;
            this.claimRecordDao = claimDao;
        }

        #region IRecurringTaskRegisterable Members

        public string Title
        {
            get
            {
                return "Purge Claim Attachments";
            }
        }

        public string GUID
        {
            get
            {
                return "E761FE16-B765-4911-B696-4310CBC68159";
            }
        }

        public Bitmap IconImage
        {
            get
            {
                return Resources.purge_claim_attachments_32;
            }
        }

        public string Description
        {
            get
            {
                return "Purges local copy of claim attachments for claims that have been received";
            }
        }

        public string Category
        {
            get
            {
                return "Purge and Reset";
            }
        }

        public decimal Version
        {
            get
            {
                return 1M;
            }
        }

        public short Priority
        {
            get
            {
                return 3;
            }
        }
        
        #endregion        

        #region IRecurringTaskManager Members        

        public bool CheckUserRights()
        {
            return Password.CheckRights(EPermission.PurgeClaimAttachments);
        }

        /// <summary>
        /// The default setting is attachments older than 7 years, used whenever stored settings are
        /// not applied.
        /// </summary>
        private PurgeExportedFilesData MakeDefaultPurgeData()
        {
            return new PurgeExportedFilesData()
                       {
                           PurgeExportFilter = ExportFilter.Years,
                           PurgeExportNumeric = 7
                       };
        }

        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool result = false;

            PurgeExportedFilesData data;
            PurgeExportedFilesData defaultData = MakeDefaultPurgeData();
            // Stored settings are applied onto the default object through ref, and data then
            // refers to that same object.
            PurgeExportedFilesData.Reconstitute(lastSettingsData, ref defaultData);

            data = defaultData;

            var viewModel = new PurgeClaimAttachmentViewModel(launchForm, data);
            launchForm.View(viewModel);

            // Only OK copies the edited interval and returns true; otherwise the description and
            // bytes are still built from the unedited settings but the result is false.
            if (viewModel.Result == DialogResult.OK)
            {
                data.PurgeExportFilter = viewModel.IntervalType;
                data.PurgeExportNumeric = viewModel.Interval;
                result = true;
            }

            lineDescription = MakeLineDescription(data);
            settingsData = PurgeExportedFilesData.SerializePurgeExportedFileData(data);

            return result;
        }


        private string MakeLineDescription(PurgeExportedFilesData data)
        {
            // For example, 7 with Years gives "older than 7" followed by the text StringValue
            // returns for Years.
            return String.Format("Purge claim attachments with a date older than {0} {1}", data.PurgeExportNumeric, data.PurgeExportFilter.StringValue());
        }

        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            PurgeExportedFilesData data;
            PurgeExportedFilesData defaultData = MakeDefaultPurgeData();
            PurgeExportedFilesData.Reconstitute(settingsData, ref defaultData);

            data = defaultData;

            return ExecutePurge(data, addLogEntryCallback, stillAliveCallback);
        }

        private bool ExecutePurge(PurgeExportedFilesData data, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            // Records the claim being processed so the exception log can name it; it stays 0 if
            // the failure happens before the loop.
            int lastClaimId = 0;
            try
            {
                // Signals before the date calculation and the database load.
                stillAliveCallback();

                DateTime asofDate = PurgeExportedFilesData.GetAsOfDate(data);
                // The "o" format writes the as-of date in round-trip ISO 8601 form.
                addLogEntryCallback(ELogLevel.InfoDetail, MakeLineDescription(data) + ": " + asofDate.ToString("o"));

                int count = 0;

                var typedRecords = claimRecordDao.LoadByFilter<ClaimRecord>("ByReceivedClaimOlderThanDate", asofDate);

                var claimAttachmentCount = typedRecords.Count;

                addLogEntryCallback(ELogLevel.InfoDetail, String.Format("Received claim records with attachments older than the given date: {0}", claimAttachmentCount));

                foreach (var claim in typedRecords)
                {
                    lastClaimId = claim.ClaimId;

                    // Signals at claims 0, 100, 200 and so on, so a long purge still reports
                    // activity.
                    if (count%100 == 0)
                        stillAliveCallback();

                    // A failed delete is logged and the loop carries on, and that claim is still
                    // counted.
                    if (!attachmentManager.DeleteDocument(claim.ClaimId))
                    {
                        addLogEntryCallback(ELogLevel.Error, String.Format("Unable to clean up attachments for claim {0}", claim.ClaimId));
                    }
                    count++;
                }

  
                // The logged count is the number of claims loaded, not the number of successful
                // deletes.
                addLogEntryCallback(ELogLevel.InfoDetail, String.Format("Purge execution complete for {0} claims", claimAttachmentCount));
                return true;
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and returns false; deletions already done are not
                // undone.
                addLogEntryCallback(ELogLevel.Error, String.Format("An exception occured executing claim attachment purge for claim {0}: {1}",
                                                         lastClaimId, ex.Message
                                                         ));
                return false;
            }
        }

        #endregion

    }
}
