/*
 * Drives product activation and the start-up update check for a desktop install. Trial and
 * activation state live in two files under the data path: a registration file holding the
 * scrambled install date and serial, and a verification file whose presence alone marks the copy
 * as activated. CheckActivation first runs DetermineActivationStatus, which walks the user through
 * dialogs that set installInfo.DialogExit and loops on ValidateUser until the validationStatus
 * field reads "continue". Only a zero result goes on to DoAutoUpdatesCheck, which waits out an
 * in-progress install, asks the updater for a prescan result and starts signed updater executables
 * as needed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CertValidator;
using Rallato.Activation.Activation;
using Rallato.Updater;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;

namespace Rallato.Activation.BusinessLogic
{
    public class BusinessLogic
    {
        const string stdInProgressMessage = "There is a Pelnero update in progress on this computer.\nPelnero is not available until the update has finished.\nPlease close this message so Pelnero can continue the update.";
        const string waitContinuedPrompt = "The Pelnero update appears to be taking longer than expected.\n\nClick 'Yes' to wait longer, or click 'No' to attempt to continue anyway.";

        private readonly InstallationInfo installInfo;
        private readonly DateTimeFormats m_datetimestamps;
        private readonly IRegistryHelper registryHelper;
        private readonly IMessageService messageService;
        /// <summary>
        /// Full paths built by plain string concatenation, so DATAPath must already end in a
        /// separator for the files to land inside it.
        /// </summary>
        private readonly string _registrationCompleted;
        private readonly string _registrationNeeded;
        /// <summary>
        /// Outcome of the last ValidateUser call: "starting", "continue", "invalid user", "invalid
        /// code", "no internet" or "unknown problem: " plus server text. The activation loop ends
        /// only on "continue".
        /// </summary>
        private string validationStatus;
        /// <summary>
        /// Windows Forms timer used as a one-shot 30-second wait while an update is in progress;
        /// its Tick is only delivered while messages are pumped on this thread.
        /// </summary>
        private readonly Timer inProgressMessageTimer = new Timer();

        public BusinessLogic(InstallationInfo info)
        {
            installInfo = info;
            registryHelper = installInfo.IocContainer.ResolveRegistryHelper();
            messageService = installInfo.IocContainer.ResolveMessageService();
            m_datetimestamps = new DateTimeFormats();
            _registrationCompleted = installInfo.DATAPath + installInfo.VerifiedFile;
            _registrationNeeded = installInfo.DATAPath + installInfo.RegisterFile;
            validationStatus = "starting";
        }

        #region public methods

        /// <summary>
        /// Learning, tutor or an aborted pass-key dialog give Fail_NoAvailableReg. Otherwise it
        /// reinstalls, and any result other than Fail_NoAvailableReg, Pass included, becomes
        /// Fail_Other, so a reset never reports Pass.
        /// </summary>
        public int ResetActivation()
        {
            if (installInfo.IsLearningEdition || installInfo.InTutorMode())
            {
                return (int)CheckStatus.Fail_NoAvailableReg;
            }

            var getKey = new GetPassKey(installInfo);
            getKey.ShowDialog();

            if (installInfo.DialogExit == DialogExitType.ABORT)
            {
                return (int)CheckStatus.Fail_NoAvailableReg;
            }

            var ret = InitialInstall();

            if (ret != (int)CheckStatus.Fail_NoAvailableReg)
            {
                ret = (int)CheckStatus.Fail_Other;
            }
            return ret;
        }

        /// <summary>
        /// Recreates the trial registration file stamped with the current scrambled date and, in
        /// DoBoth mode, runs the full activation check. Learning and tutor installs pass at once.
        /// </summary>
        public int InitialInstall()
        {
            var ret = (int)CheckStatus.Pass;
            if (installInfo.IsLearningEdition || installInfo.InTutorMode())
            {
                return ret;
            }

            try
            {
                DeleteRegistrationFiles();
                DeleteVerificationFiles();
            }
            catch (Exception)
            {
                // A failed delete stops the install only in Reset mode; otherwise the new
                // registration file overwrites the old one through FileMode.Create.
                if (installInfo.ActivationMode == CheckActivationMode.Reset)
                {
                    return (int)CheckStatus.Fail_NoAvailableReg;
                }
            }

            CreateRegistrationFile(installInfo.Product, installInfo.InstallVer, 
                m_datetimestamps.ScrambledDateTime, installInfo.SerialNumber);
            // Hiding the file is best effort; an error here leaves it visible and changes nothing
            // else.
            try
            {
                var file = new FileInfo(_registrationNeeded);
                var attribs = file.Attributes;
                file.Attributes = attribs | FileAttributes.Hidden;
            }
            catch
            {
            }

            if (installInfo.ActivationMode == CheckActivationMode.DoBoth)
            {
                ret = CheckActivation();
            }

            return ret;
        }

        private void DeleteRegistrationFiles()
        {
            if (File.Exists(_registrationNeeded))
            {
                File.Delete(_registrationNeeded);
            }
        }

        private void DeleteVerificationFiles()
        {
            if (File.Exists(_registrationCompleted))
            {
                File.Delete(_registrationCompleted);
            }
        }

        /// <summary>
        /// Tutor mode passes at once. The update check runs only when activation returns 0, so a
        /// failed or aborted activation skips it.
        /// </summary>
        public int CheckActivation()
        {
            var ret = 0;

            if (installInfo.InTutorMode())
            {
                return ret;
            }

            ret = DetermineActivationStatus();
            if (ret == 0)
            {
                ret = DoAutoUpdatesCheck(false);
            }
            return ret;
        }

        /// <summary>
        /// Skips the daily auto-update decision and only reacts to the prescan result, launching
        /// UpdateManager when an install is required or the check failed.
        /// </summary>
        public int CheckForMustInstallUpdates()
        {
            return DoAutoUpdatesCheck(true);
        }

        /// <summary>
        /// Returns 0 when already activated, when today's check already ran within the trial, or
        /// when the register dialog exits with NONE; Fail_Other on abort. The success path writes
        /// the verification file, deletes the registration file and thanks the user.
        /// </summary>
        public int DetermineActivationStatus()
        {
            string activationCode = string.Empty;
            string install_DateTime = string.Empty;

            if (File.Exists(_registrationCompleted))
            {
                return 0;
            }

            // Learning copies with a learning serial are activated without dialogs: the
            // registration file is written and then renamed to the verification file, which the
            // early return above proves does not exist yet.
            if (installInfo.IsLearningEdition && installInfo.IsLearningSerialNum)
            {
                CreateRegistrationFile(installInfo.Product, installInfo.InstallVer, 
                    m_datetimestamps.ScrambledUndeterminedValue,
                    installInfo.SerialNumber);
                File.Move(_registrationNeeded, _registrationCompleted);
                return 0;
            }

            if (!File.Exists(_registrationNeeded))
            {
                //Trial period for the software has expired.  Registration file does not exist
                installInfo.PastDue = true;
                // The file is recreated with the undetermined date so later runs find it.
                CreateRegistrationFile(installInfo.Product, installInfo.InstallVer,
                    m_datetimestamps.ScrambledUndeterminedValue,
                    installInfo.SerialNumber);
                installInfo.InstallDate = "undetermined";
            }
            else
            {
                ReadRegistrationFile(ref install_DateTime, ref activationCode);
                installInfo.InstallDate = install_DateTime;

                // Days are counted from the stored date before it is reformatted for display
                // below.
                var daysPassed = m_datetimestamps.TimeSpanInDays(installInfo.InstallDate, false);
                installInfo.InstallDate = installInfo.InstallDate.ToLowerInvariant().Contains("undetermined") ? m_datetimestamps.FormatDate(m_datetimestamps.UnitedStatesDateFormatNoPunctuation)
                                                                                                               : m_datetimestamps.FormatDate(installInfo.InstallDate);
                // Example: installed 12 days ago gives DaysLeft 18; 30 or more days gives 0, which
                // fails the check below and marks the copy past due. A negative count from a
                // future date gives more than 30 and is also past due.
                installInfo.DaysLeft = daysPassed > 30 ? 0 : (30 - daysPassed);

                if (installInfo.DaysLeft > 0 && installInfo.DaysLeft <= 30)
                {
                    //There's some days left on the trial for the software.
                    //Has this computer been checked for activation today?  If so, do not bother the user again.
                    var activation = registryHelper.GetProductRegistryValue("General", "Activation Checked", "");
                    // A same-day stamp skips all prompting. Any other or missing value is
                    // overwritten with today's date, so the next run on the same day returns
                    // early.
                    if (!string.IsNullOrWhiteSpace(activation))
                    {
                        if (m_datetimestamps.SameDay(activation))
                        {
                            return 0;
                        }
                        registryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", 
                            "Activation Checked", m_datetimestamps.UnitedStatesDateFormat);
                    }
                    else
                    {
                        registryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", 
                            "Activation Checked", m_datetimestamps.UnitedStatesDateFormat);
                    }

                    installInfo.PastDue = false;
                }
                else
                {
                    //Trial period for the software had expired.
                    installInfo.PastDue = true;
                }
            }

            var chooseReg = new ChooseRegisterTime(installInfo);
            chooseReg.ShowDialog();

            // Each DialogExit read in this switch and loop is the value set by the dialog shown
            // just before it.
            switch (installInfo.DialogExit)
            {
                case DialogExitType.ABORT:
                    return (int)CheckStatus.Fail_Other;
                case DialogExitType.NONE:
                    return 0;
                case DialogExitType.SUCCESS:
                    // Each pass reshows the verification and mode dialogs. In the mode dialog,
                    // SUCCESS validates, the default value simply repeats the loop and any other
                    // exit aborts. Because validationStatus is an instance field, a later call on
                    // the same object after success skips the loop.
                    while (validationStatus != "continue")
                    {
                        var verify = new VerifyRegistrationInfo(installInfo);
                        verify.ShowDialog();

                        if (installInfo.DialogExit == DialogExitType.ABORT)
                        {
                            return (int)CheckStatus.Fail_Other;
                        }

                        var getConfirmation = new ChooseRegisterMode(installInfo, validationStatus);
                        getConfirmation.ShowDialog();

                        if (installInfo.DialogExit == DialogExitType.SUCCESS)
                        {
                            ValidateUser();
                        }
                        else if (installInfo.DialogExit != default(DialogExitType))
                        {
                            return (int)CheckStatus.Fail_Other;
                        }

                        // Errors are shown here only for code or user mismatches and unknown
                        // server replies; "no internet" has already shown its own message inside
                        // ValidateUser.
                        if (validationStatus == "invalid user" || validationStatus == "invalid code")
                        {
                            messageService.ShowError("There were problems with the activation process and " + installInfo.ProductName + " could not be properly activated.\n\nPlease double-check the serial number and activation code that have been assigned to your practice to make sure they are correct before activating the software.\n\nPlease try again or contact our Support team at " + installInfo.Phone + " for assistance.");
                        }
                        else if (validationStatus.Contains("unknown problem:"))
                        {
                            messageService.ShowError("There was an unspecified error in the activation process.\n\n" + validationStatus);
                        }
                    }
                    break;
            }

            // Stores ConfirmationGenerated, which after a successful validation matches the server
            // reply or the code the user typed.
            CreateVerificationFile(installInfo.Product, installInfo.InstallVer,
                m_datetimestamps.ScrambledUndeterminedValue, installInfo.ConfirmationGenerated);

            if (File.Exists(_registrationNeeded))
            {
                File.Delete(_registrationNeeded);
            }

            messageService.ShowMessage("Thank you for registering your copy of " + installInfo.ProductName + "!", MessageBoxIcon.Asterisk);
            return 0;
        }

        /// <summary>
        /// Reports through validationStatus instead of a return value. The expected code is derived
        /// locally; with auto-registration the server call must succeed and its reply must equal
        /// that code, otherwise the code the user typed must equal it.
        /// </summary>
        public void ValidateUser()
        {
            //Induce activation code that goes with their serial number
            installInfo.ConfirmationGenerated = GenerateActivationCode(installInfo.Product, installInfo.InstallVer, installInfo.SerialNumber);

            if (installInfo.IsAutoReg)
            {
                RegisterService service = new RegisterService();
                returnTuple validation;

                try
                {
                    validation = service.registerProduct(installInfo.Product, installInfo.InstallVer, 
                        installInfo.SerialNumber, installInfo.InstallDate, installInfo.ActivationEntered);
                }
                catch (Exception)
                {
                    messageService.ShowError("An issue occurred while trying to activate " + installInfo.ProductName + ". Please verify that this computer has an internet connection. If this issue persists, please contact Customer Support at " + installInfo.Phone + ".");
                    validationStatus = "no internet";
                    return;
                }

                // A failure reply containing "Unable to register" counts as a bad user; any other
                // failure keeps the server text after "unknown problem: ".
                if (!validation.succeeded)
                {
                    validationStatus = validation.data.Contains("Unable to register") ? "invalid user" : "unknown problem: " + validation.data;
                    return;
                }

                if (installInfo.ConfirmationGenerated != validation.data)
                {
                    validationStatus = "invalid code";
                    return;
                }

                installInfo.ConfirmationGenerated = validation.data;
            }
            else if (installInfo.ConfirmationGenerated != installInfo.ConfirmationEntered)
            {
                validationStatus = "invalid code";
                return;
            }

            validationStatus = "continue";
        }

        #endregion

        #region private methods

        /// <summary>
        /// Writes one line: product plus version padded with '*' or cut to 14 characters, each
        /// raised by 18 in character code (so '*' at 42 becomes '&lt;' at 60), then the first half
        /// of datetime, the scrambled serial and the rest of datetime.
        /// </summary>
        private void CreateRegistrationFile(string product, string version, string datetime, string SN_UV)
        {
            var product_Version = new StringBuilder();
            string confirmation;
            var firstHalfOfDataNoTrial = product + version;
            firstHalfOfDataNoTrial = firstHalfOfDataNoTrial.PadRight(14, '*');
            if (firstHalfOfDataNoTrial.Length > 14)
            {
                firstHalfOfDataNoTrial = firstHalfOfDataNoTrial.Substring(0, 14);
            }

            for (var i = 0; i < firstHalfOfDataNoTrial.Length; i++)
            {
                product_Version.Append((char)((byte)firstHalfOfDataNoTrial[i] + 18));
            }


            // The evaluation marker loses its angle brackets before scrambling; an empty or
            // whitespace serial is replaced by a fixed 15-character placeholder.
            if (SN_UV.Contains("<EVALUATION COPY>"))
            {
                SN_UV = SN_UV.Replace("<", "").Replace(">", "");
            }

            if (string.IsNullOrWhiteSpace(SN_UV))
            {
                SN_UV = "000000+00000000";
            }

            // '-' and '+' become '=' and ';' here; ReadRegistrationFile maps them back after
            // unscrambling.
            SN_UV = SN_UV.Replace('-', '=').Replace('+', ';');
            SN_UV = m_datetimestamps.ScrambleTD(SN_UV);
            firstHalfOfDataNoTrial = datetime.Substring(0, datetime.Length / 2);
            datetime = datetime.Replace(firstHalfOfDataNoTrial, "");
            confirmation = firstHalfOfDataNoTrial + SN_UV + datetime;
            // Write errors are swallowed, so if the file is never created a later
            // DetermineActivationStatus finds none and marks the trial past due.
            try
            {
                var fs = new FileStream(_registrationNeeded, FileMode.Create);
                var sw = new StreamWriter(fs);
                sw.Write(product_Version + confirmation);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same layout as the registration file, with the scrambled activation code between the two
        /// datetime halves; DetermineActivationStatus checks only that this file exists.
        /// </summary>
        private void CreateVerificationFile(string product, string version, string datetime, string activationCode)
        {
            var product_Version = new StringBuilder();
            string confirmation;
            var firstHalfOfDataNoTrial = product + version;
            firstHalfOfDataNoTrial = firstHalfOfDataNoTrial.PadRight(14, '*');

            for (var i = 0; i < firstHalfOfDataNoTrial.Length; i++)
            {
                product_Version.Append((char)((byte)firstHalfOfDataNoTrial[i] + 18));
            }

            activationCode = m_datetimestamps.ScrambleTD(activationCode);
            int mid_splice = datetime.Length / 2;
            firstHalfOfDataNoTrial = datetime.Substring(0, mid_splice);
            datetime = datetime.Replace(firstHalfOfDataNoTrial, "");
            confirmation = firstHalfOfDataNoTrial + activationCode + datetime;
            try
            {
                var fs = new FileStream(_registrationCompleted, FileMode.Create);
                var sw = new StreamWriter(fs);

                sw.Write(product_Version + confirmation);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Skips the 14-character product prefix, then fills part1 with the two 7-character date
        /// halves that surround the 15-character serial in part2. Read errors are swallowed,
        /// leaving null characters in the buffers, which are then unscrambled as they are.
        /// </summary>
        private void ReadRegistrationFile(ref string datetime, ref string SN)
        {
            var buff = new char[14];
            var part1 = new char[14];
            var part2 = new char[15];
            var result1 = new StringBuilder();
            var result2 = new StringBuilder();

            try
            {
                var fs = new FileStream(_registrationNeeded, FileMode.Open);
                var sr = new StreamReader(fs);

                sr.Read(buff, 0, buff.Length);
                sr.Read(part1, 0, 7);
                sr.Read(part2, 0, part2.Length);
                sr.Read(part1, 7, 7);
                sr.Close();
                fs.Close();
            }
            catch (Exception)
            {
            }

            for (var i = 0; i < part1.Length; i++)
            {
                result1.Append(part1[i]);
            }
            datetime = m_datetimestamps.UnscrambleTD(result1.ToString());
            // A date containing "undetermined" in any letter case is reduced to that single word,
            // which DetermineActivationStatus tests for.
            if (datetime.ToLowerInvariant().Contains("undetermined"))
            {
                datetime = "undetermined";
            }

            for (var i = 0; i < part2.Length; i++)
            {
                result2.Append(part2[i]);
            }

            SN = m_datetimestamps.UnscrambleTD(result2.ToString());
            SN = SN.Replace('=', '-').Replace(";", "+");
        }

        /// <summary>
        /// Hashes product, version and the upper-cased serial once with SHA-1 and keeps the first
        /// 16 of the 40 upper-case hex digits, so the code ignores the letter case of the serial.
        /// </summary>
        private string GenerateActivationCode(string productName, string productVersion, string productSerial)
        {
            //Make the string we will Hash
            var hashStr = productName + productVersion + productSerial.ToUpperInvariant();
            var bytesHashed = Encoding.UTF8.GetBytes(hashStr);

            HashAlgorithm sha = new SHA1Managed();

            for (var i = 0; i < 1; ++i)
            {
                bytesHashed = sha.ComputeHash(bytesHashed);
            }

            var hashedVal = GetAsHexaDecimal(bytesHashed);
            hashedVal = hashedVal.ToUpperInvariant();
            return hashedVal.Substring(0, Math.Min(16, hashedVal.Length));
        }

        /// <summary>
        /// Each byte becomes two lower-case hex digits: the width-2 format pads with a space that
        /// is replaced by '0', so 10 gives "0a" and 255 gives "ff".
        /// </summary>
        private string GetAsHexaDecimal(byte[] bytes)
        {
            var res = new StringBuilder();
            for (var i = 0; i < bytes.Length; ++i)
            {
                res.Append(string.Format("{0,2:x}", bytes[i]).Replace(" ", "0"));
            }
            return res.ToString();
        }

        #endregion

        /// <summary>
        /// Returns Pass unless the prescan reports a required install, a failure or no internet,
        /// which give Fail_Other. Exceptions from the prescan or the launches are swallowed and
        /// leave the current result.
        /// </summary>
        private int DoAutoUpdatesCheck(bool bOnlyCheckForMustInstall)
        {
            int nRet = (int)CheckStatus.Pass;

            // Only check to see whether or not we should start up the Update Manager here, for the purpose of
            // not wasting time/effort starting it up when it should not be running..
            // But, we will wait a little bit for the installation if it is in progress..
            //
            bool bTimeToStop = false;
            bool bFirstTimeCheck = true;
            // The first pass shows a notice and waits 30 seconds; later passes ask whether to keep
            // waiting, and a No ends the wait even though the install may still be running.
            while (!bTimeToStop && !IsClearToCheckForAutoUpdates())
            {
                PromptThatUpdateIsInProgress(ref bFirstTimeCheck);
                if (this.DialogResultInProgressMessage == DialogResult.No)
                    bTimeToStop = true;
            }
           

            bool bKickOffAutoUpdate = false;
            // With bOnlyCheckForMustInstall the daily auto-update launch never starts; only the
            // must-install and failed branches can act.
            if (!bOnlyCheckForMustInstall)
                bKickOffAutoUpdate = IsNeedToAutoCheckForUpdates();
            try
            {
                int nPrescanRet = UpdaterFuncs.DoUpdateCheck(InstallationInfoMode.PMC);

                // A required install adds "/mustinstall"; every launch carries "/automatic".
                string cmdLineArgs = (nPrescanRet == (int)eDoUpdateCheckRet.mustInstall ? "/mustinstall /automatic" : "/automatic");

                if (nPrescanRet == (int)eDoUpdateCheckRet.Success)
                {
                    if (bKickOffAutoUpdate)
                        LaunchAutoUpdateChecks(cmdLineArgs);
                }
                else if (nPrescanRet == (int)eDoUpdateCheckRet.mustInstall || nPrescanRet == (int)eDoUpdateCheckRet.Failed)
                {
                    string UMPath = Path.Combine(installInfo.EXEPath, "UpdateManager.exe");
                    // UpdateManager starts only if its thumbprint matches the known set and is not
                    // revoked; Fail_Other is returned either way.
                    if (CertificateChecker.EnsureFileIsProperlySigned(UMPath, false))
                    {
                        Process.Start(UMPath, cmdLineArgs);
                    }

                    nRet = (int)CheckStatus.Fail_Other;
                }
                else if (nPrescanRet == (int)eDoUpdateCheckRet.NoInternetaccess ) // Hold off on auto updates.. Come back later...
                {
                    nRet = (int)CheckStatus.Fail_Other;
                }
            }
            catch
            { ;} //eat it..

            return nRet;
        }

        /// <summary>
        /// True only when no postponement is in effect, today's check is due and the
        /// PendingServerUpgrade value is not "1". Invalid postponement settings are repaired but
        /// still count as postponed.
        /// </summary>
        private bool IsNeedToAutoCheckForUpdates()
        {
            bool bNeedCheckDailyUpdate;
            AutoDownloadSettingsProvider autoDLSettings = new AutoDownloadSettingsProvider(installInfo.InstallPath + @"\AutoDLSettings.ini");

            if (autoDLSettings.IsAutoCheckForUpdatesPostponed())
            {

                if (!autoDLSettings.IsPostponeAutoCheckForUpdatesSettingsValid())
                    autoDLSettings.RepairPostponeAutoCheckForUpdatesSettings();

                bNeedCheckDailyUpdate = false; //skip daily auto download updates, when postponed is still in effect
            }
            else
                bNeedCheckDailyUpdate = autoDLSettings.IsAutoCheckForUpdatesNeededToday();


            bool pendingServerUpgrade = registryHelper.GetProductRegistryValue("Install", "PendingServerUpgrade", "") == "1";

            return bNeedCheckDailyUpdate && !pendingServerUpgrade;
        }

        /// <summary>
        /// With the old UI, UpdateManager starts only if no process of that name runs; otherwise
        /// UMNotification starts with "/firsttime" even if one already runs. FddUpdate then gets
        /// "/check" when not running. Each executable must pass the signature check, and any
        /// exception is swallowed.
        /// </summary>
        private void LaunchAutoUpdateChecks(string commandParameters)
        {
            try
            {
                string installerApp = IsUpdaterShowingOldUI() ? "UpdateManager" : "UMNotification";
                commandParameters = installerApp.Equals("UMNotification") ? commandParameters + " /firsttime" : commandParameters;

                //only launch auto updater if it is not already running..
                //
                if ((Process.GetProcessesByName("UpdateManager").Length == 0 && installerApp.Equals("UpdateManager"))
                    || installerApp.Equals("UMNotification"))
                {
                    string UMPath = Path.Combine(installInfo.EXEPath, installerApp+ ".exe");
                    if (CertificateChecker.EnsureFileIsProperlySigned(UMPath, false))
                    {
                        Process.Start(UMPath, commandParameters);
                    }
                }


                //only launch auto updater if it is not already running..  
                //run, check for updates, no matter what..
                //
                if (Process.GetProcessesByName("FddUpdate").Length == 0)
                {
                    string FdUpdatePath = Path.Combine(installInfo.EXEPath, "FddUpdate.exe");
                    if (CertificateChecker.EnsureFileIsProperlySigned(FdUpdatePath, false))
                    { 
                        Process.Start(FdUpdatePath, "/check");
                    }
                }
            }
            catch { ;} //eat it..
        }

        /// <summary>
        /// True when any line of Updater.config contains both "ShowOldUI" and "True"; a missing or
        /// unreadable file gives false, which selects UMNotification.
        /// </summary>
        private bool IsUpdaterShowingOldUI()
        {
            bool bIsShown = false;
            try
            {
                //check for existence of the old form, if it is not being shown show old form...
                string configFilePath = Path.Combine(installInfo.EXEPath, "Updater.config");

                string[] settings = File.ReadAllLines(configFilePath);
                foreach(string setting in settings)
                {
                    if (setting.Contains("ShowOldUI") && setting.Contains("True"))
                    {
                        bIsShown = true;
                        break;
                    }
                }
            }
            catch { ;} //eat it..

            return bIsShown;
        }

        public System.Windows.Forms.DialogResult DialogResultInProgressMessage { get; private set; }

        public bool TimerIntervalNotDone { get; private set; }

        //  return true : if any of specified process list is running, otherwise false..
        public bool IsAnyOfSpecificProcessListRunning
        {
            get
            {
                // Names are matched without the .exe extension; the update counts as busy if any
                // one of the five is running.
                return (Process.GetProcessesByName("UpdateMamager.Core").Length != 0
                || Process.GetProcessesByName("UpdateManager").Length != 0
                || Process.GetProcessesByName("OnClose").Length != 0
                || Process.GetProcessesByName("Setup").Length != 0
                || Process.GetProcessesByName("dtxi").Length != 0);
            }
        }

        //  return true : if we are good to kick off, otherwise false it needs to wait..
        //
        private bool IsClearToCheckForAutoUpdates()
        {
            bool bReturn = true;
            try
            {
                string installStatusValue = registryHelper.GetProductRegistryValue("Install", "InstallStatus", "");

                //if the staging foler is longer exist, then it is safe to kick off the auto checker anyway..
                bool bAStageFolderExist = Directory.Exists(Path.Combine(Environment.GetEnvironmentVariable("temp", EnvironmentVariableTarget.Machine), "RallatoStaging"));

                // Waits only when all three hold: the RallatoStaging folder exists in the
                // machine-level temp directory, InstallStatus is "InProgress" and a listed process
                // runs. Any error, such as a missing machine TEMP value reaching Path.Combine,
                // treats the path as clear.
                if (bAStageFolderExist && 
                    installStatusValue.Equals("InProgress") &&
                    IsAnyOfSpecificProcessListRunning
                    )
                {
                    bReturn = false;
                }
            }
            catch { // Eat it...
                bReturn = true; 
            }


            return bReturn;
        }

        /// <summary>
        /// Records the choice in DialogResultInProgressMessage for the wait loop in
        /// DoAutoUpdatesCheck: OK after the first notice, then Yes or No. OK and Yes are followed
        /// by a 30-second wait; No returns at once.
        /// </summary>
        private void PromptThatUpdateIsInProgress(ref bool firstTimeCheck)
        {
            inProgressMessageTimer.Tick += TimerEventHandler;
            inProgressMessageTimer.Interval = 30000; //30 seconds

            if (firstTimeCheck)
            {
                messageService.ShowMessage(stdInProgressMessage, MessageBoxIcon.Warning);
                firstTimeCheck = false;
                this.DialogResultInProgressMessage = DialogResult.OK;
                WaitButDontFreezeComputer();
                return;
            }

            if (messageService.YesNo(waitContinuedPrompt, MessageBoxIcon.Warning))
            {
                this.DialogResultInProgressMessage = DialogResult.Yes;
                WaitButDontFreezeComputer(); // Wait for 30 seconds..
                return;
            }
            this.DialogResultInProgressMessage = DialogResult.No;
        }
        /// <summary>
        /// Stopping the timer makes each Start give a single tick before the wait loop is released.
        /// </summary>
        private void TimerEventHandler(Object obj, EventArgs args)
        {
            inProgressMessageTimer.Stop();
            TimerIntervalNotDone = false;
        }

        /// <summary>
        /// Spins on Application.DoEvents so messages keep being pumped; without that the timer's
        /// Tick could not run on this thread and the flag would never clear.
        /// </summary>
        private void WaitButDontFreezeComputer()
        {
            this.TimerIntervalNotDone = true;
            inProgressMessageTimer.Start();
            while (TimerIntervalNotDone) Application.DoEvents();
        }
    }
}
