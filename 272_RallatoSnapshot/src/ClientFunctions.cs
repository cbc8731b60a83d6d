/*
 * Runs snapshot create, restore, delete and purge operations and server backup copies for this
 * workstation, and records the status of each one in an ini file under the common data path. Each
 * operation builds a new ClientToServerRequests for the current InstallInfo and hands the work to
 * it. ProcessSnapshot either starts the main form or, in silent mode, picks create or restore. A
 * restore first takes a pre-restore snapshot by swapping InstallInfo for a while. RunProgressBar
 * leaves the outcome in InstallInfo.DialogExit for the silent paths to read, and progress and
 * file-done callbacks from the proxy are raised again as this class's own events.
 */
using System;
using System.Windows.Forms;
using Rallato.Snapshot.Classes;

namespace Rallato.Snapshot
{
    public delegate void SnapshotFileDoneEventHandler(object sender, string fileName);
    public delegate void SnapshotPercentUpdateEventHandler(object sender, int percent);
    public delegate void SnapshotErrorEventHandler(object sender, string error);

    public class ClientFunctions
    {
        public InstallationInfo InstallInfo { get; set; }
        /// <summary>
        /// Built once in the constructor, so every status write goes to this path, even while
        /// CreatePreRestoreSnapshot has swapped InstallInfo.
        /// </summary>
        private readonly string CommonDSFIni;

        public bool AbortZipProcess { get; set; }

        public event SnapshotFileDoneEventHandler FileDone;
        public event SnapshotPercentUpdateEventHandler PercentUpdate;

        public ClientFunctions(InstallationInfo info)
        {
            InstallInfo = info;
            // The parts are joined with no separator, so any path separator must already be at the
            // end of DATAPathCOMMON.
            CommonDSFIni = InstallInfo.DATAPathCOMMON + InstallInfo.DSFExtension + ".ini";
        }

        protected virtual void OnFileDone(string fileName)
        {
            FileDone?.Invoke(this, fileName);
        }
        
        protected virtual void OnPercentUpdate(int percent)
        {
            PercentUpdate?.Invoke(this, percent);
        }

        public void ProcessEBackup()
        {
            InstallInfo.LogMessage("Entering EBackup mode.", true);
            // The start is recorded under the EBackup key, but the outcome below is written under
            // the Create key.
            InstallInfo.WriteIniString("Status", "EBackup", "started", CommonDSFIni);
            
            var ctsr = new ClientToServerRequests(InstallInfo);
            ctsr.RequestBackupCopy();
            // FuncStatus is read after the request returns. A status that matches none of these
            // branches writes fail below and shows no message.
            if (InstallInfo.FuncStatus == FunctionStatus.FAIL_FILE_COPY)
                InstallInfo.ShowError("There was a problem copying database file(s). Examine the log file for details.");
            else if (InstallInfo.FuncStatus == FunctionStatus.FAIL_FOLDER_CANTCREATE)
                InstallInfo.ShowError("There was a problem attempting to create a folder in the backup location. Examine the log file for details.");
            else if (InstallInfo.FuncStatus == FunctionStatus.FAIL_FOLDER_NOTEXISTS)
                InstallInfo.ShowError("There was a problem finding the server database folder. Examine the log file for details.");
            else if (InstallInfo.FuncStatus == FunctionStatus.FAIL_DRIVESPACE)
                InstallInfo.ShowError("Insufficient drive space found on server. Examine the log file for details.");
            else if (InstallInfo.FuncStatus == FunctionStatus.SUCCESS)
            {
                InstallInfo.WriteIniString("Status", "Create", "success", CommonDSFIni);
                // Returning here skips the fail write that follows the chain.
                return;
            }

            InstallInfo.WriteIniString("Status", "Create", "fail", CommonDSFIni);
        }

        public void ProcessSnapshot()
        {
            // In silent mode, Create picks ProcessCreateSnapshot and anything else goes to
            // ProcessRestoreSnapshot. The indentation below does not follow that else-if nesting.
            if (!InstallInfo.Silent) //User Interface mode
            {
                InstallInfo.LogMessage("Entering UI mode.", true);
                // Blocks until the main form closes.
                Application.Run(new SnapshotMainForm(InstallInfo, this));
            }
            else //Silent mode
                if (InstallInfo.Create)
                ProcessCreateSnapshot();
            else
                ProcessRestoreSnapshot();
        }

        private void ProcessRestoreSnapshot()
        {
            // Runs before the restore status is written. It goes through ProcessSnapshot as a
            // silent create, so it also writes Status/Create keys and purges older snapshots.
            CreatePreRestoreSnapshot();
            
            InstallInfo.LogMessage("Entering Silent-Restore mode.", true);
            InstallInfo.WriteIniString("Status", "Restore", "started", CommonDSFIni);
            
            // Whichever path RunProgressBar takes, the outcome is read afterwards from DialogExit.
            RunProgressBar();
            if (InstallInfo.DialogExit.Equals(DialogExitType.FAIL))
            {
                InstallInfo.WriteIniString("Status", "Restore", "failed", CommonDSFIni);
                // For the MEW and MEU reason codes only, a failure also marks StartupRestore
                // failed in that reason's section, clears LaunchModule and shows a warning.
                if (InstallInfo.SilentReasonRec == "MEW" || InstallInfo.SilentReasonRec == "MEU")
                {
                    InstallInfo.WriteIniString(InstallInfo.SilentReasonRec, "StartupRestore", "failed", CommonDSFIni);
                    InstallInfo.WriteIniString(InstallInfo.SilentReasonRec, "LaunchModule", null, CommonDSFIni);
                    MessageBox.Show("The copy of your database created by Pelnero prior to running the Month End Update could not be restored. Please restore your most recent database backup to remedy the interruption of the Month End Update process. Contact Pelnero Support for additional assistance.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            // Written for every reason code once the restore has not failed, before the success
            // status.
            InstallInfo.WriteIniString(InstallInfo.SilentReasonRec, "StartupRestore", null, CommonDSFIni);
            InstallInfo.WriteIniString("Status", "Restore", "success", CommonDSFIni);
            if (InstallInfo.SilentReasonRec == "MEW" || InstallInfo.SilentReasonRec == "MEU")
            {
                InstallInfo.WriteIniString(InstallInfo.SilentReasonRec, "DeleteMENote", "1", CommonDSFIni);
                // LaunchModule is read before it is cleared, so a stored module is launched at
                // most once. It starts only if the value is not empty and the signing check
                // returns true.
                string launchModule = InstallInfo.GetIniString(InstallInfo.SilentReasonRec, "LaunchModule", "", CommonDSFIni);
                InstallInfo.WriteIniString(InstallInfo.SilentReasonRec, "LaunchModule", null, CommonDSFIni);
                if (launchModule.Length > 0 && CertValidator.CertificateChecker.EnsureFileIsProperlySigned(launchModule, false))
                {
                    try
                    {
                        System.Diagnostics.Process.Start(launchModule);
                    }
                    catch (Exception ex)
                    {
                        // A launch failure goes to the console only and is not sent to the log.
                        Console.WriteLine("Error launching " + launchModule + " : " + ex.Message);
                    }
                }
            }
        }

        private void ProcessCreateSnapshot()
        {
            InstallInfo.LogMessage("Entering Silent-Create mode.", true);
            InstallInfo.WriteIniString("Status", "Create", "started", CommonDSFIni);
            
            RunProgressBar();
            // Any result other than SUCCESS, ABORT included, is recorded as failed.
            if (InstallInfo.DialogExit.Equals(DialogExitType.SUCCESS))
                InstallInfo.WriteIniString("Status", "Create", "success", CommonDSFIni);
            else
                InstallInfo.WriteIniString("Status", "Create", "failed", CommonDSFIni);
            
            // The purge runs whatever the outcome of the create was.
            PurgeOlderSnapshotsOfSameType();
        }

        protected void RunProgressBar()
        {
            // Without ExcludeUI a modal progress dialog is shown. Otherwise the work runs on this
            // thread. An ExecuteType that is neither CREATE nor RESTORE leaves DialogExit
            // unchanged.
            if (!InstallInfo.ExcludeUI)
            {
                SShotProgressBar pbar = new SShotProgressBar(InstallInfo, this);
                pbar.ShowDialog();
            }
            else
            {
                if (InstallInfo.ExecuteType == DSFtype.CREATE)
                {
                    var success = CreateDSF();
                    InstallInfo.DialogExit = success ? DialogExitType.SUCCESS : DialogExitType.FAIL;
                }
                else
                    if (InstallInfo.ExecuteType == DSFtype.RESTORE)
                {
                    var success = RestoreDSF();
                    InstallInfo.DialogExit = success ? DialogExitType.SUCCESS : DialogExitType.FAIL;
                }
            }
        }

        internal void CreatePreRestoreSnapshot()
        {
            var currInfo = InstallInfo;
            
            // Snapshot this workstation's database prior to running autorestore 

            var snapshotInfo = new InstallationInfo(true) { Silent = true, Create = true, Reason = "PreRestore-" + InstallInfo.Reason, SilentReasonRec = "PRE", ExcludeImages = true, ExcludeUI = currInfo.ExcludeUI };
            // The swap is needed because ProcessSnapshot and the request proxy read InstallInfo.
            // No try/finally guards it, so an exception leaves the snapshot info in place.
            InstallInfo = snapshotInfo;
            ProcessSnapshot();
            
            InstallInfo = currInfo;
        }

        /// <summary>
        /// Handlers are attached only while the blocking create call runs, so callbacks the server
        /// sends during the call reach FileDone and PercentUpdate. Each call uses its own proxy.
        /// </summary>
        public bool CreateDSF()
        {
            var ctsr = new ClientToServerRequests(InstallInfo);
            ctsr.PercentUpdate += Ctsr_PercentUpdate;
            ctsr.FileDone += Ctsr_FileDone;
            var success = ctsr.RequestDSFCreate();
            ctsr.FileDone -= Ctsr_FileDone;
            ctsr.PercentUpdate -= Ctsr_PercentUpdate;
            return success;
        }

        /// <summary>
        /// Raises the event again with this object as sender, not the proxy.
        /// </summary>
        private void Ctsr_FileDone(object sender, string fileName)
        {
            OnFileDone(fileName);
        }

        private void Ctsr_PercentUpdate(object sender, int percent)
        {
            OnPercentUpdate(percent);
        }

        public bool RestoreDSF()
        {
            var ctsr = new ClientToServerRequests(InstallInfo);
            ctsr.PercentUpdate += Ctsr_PercentUpdate;
            ctsr.FileDone += Ctsr_FileDone;
            var success = ctsr.RequestDSFRestore();
            ctsr.PercentUpdate -= Ctsr_PercentUpdate;
            ctsr.FileDone -= Ctsr_FileDone;
            return success;
        }

        /// <summary>
        /// Any result of the delete request is ignored.
        /// </summary>
        public void DeleteDSF()
        {
            var ctsr = new ClientToServerRequests(InstallInfo);
            ctsr.RequestDSFDelete();
        }

        private void PurgeOlderSnapshotsOfSameType()
        {
            var ctsr = new ClientToServerRequests(InstallInfo);
            ctsr.RequestDSFPurge();
        }
    }
};
