/*
 * Runs a single sign-on launch and, after the browser closes, a download of patient data, with
 * each phase on its own BackgroundWorker that posts progress lines into its own dialog. Show
 * stores the sign-on mode and opens the response dialog, and loading that dialog starts
 * ProcessSSO. ProcessSSO checks the license, user, site, optional parent site and patient, uploads
 * changed site and patient records, and returns sign-on HTML. Only non-empty HTML closes that
 * dialog and opens the browser view, which navigates to the HTML once loaded. Closing the view can
 * start the download worker, which fetches a CCR for currentPatient and saves medications, and for
 * ePrescribeSdk also allergies and problems. currentSite, currentPatient and the downloaded CCR
 * are fields that carry state from the sign-on run into the later download run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using License = BRIVINO.ePrescribe.Data.Common.License;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.UI.Default;
using BRIVINO.ePrescribe.Web;
using System.ComponentModel;

namespace BRIVINO.ePrescribe.Presenters
{
    /// <summary>
    /// Each worker is created once in the constructor and started from a dialog's Loaded event, and
    /// RunWorkerAsync throws InvalidOperationException while that worker is still busy.
    /// </summary>
    public class PrescribePresenter
    {
        #region Members
        /// <summary>
        /// Browser window: its Loaded event navigates to the sign-on HTML and its Closed event may
        /// start the download phase.
        /// </summary>
        private readonly IBrowserView view;
        /// <summary>
        /// Source of the command line (product, operation, ids), the local data stores, the remote
        /// data calls and the operating mode.
        /// </summary>
        private PrescribeData model;
        /// <summary>
        /// Set by Show before the worker starts; SingleSignOnMode.Patient adds the patient lookup,
        /// validation and upload steps to ProcessSSO.
        /// </summary>
        private Data.Common.SingleSignOnMode ssoMode;
        
        private List<string> progressList;
        /// <summary>
        /// Runs ProcessSSO off the UI thread; its progress strings are shown in responseView.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Modal dialog that lists the sign-on progress messages; its OK button stays disabled
        /// until a failed sign-on enables it.
        /// </summary>
        private MessageListView responseView;
        /// <summary>
        /// Written in the sign-on completion handler before view.ShowDialog, so it already holds
        /// the HTML when view_Loaded reads it.
        /// </summary>
        private string currentSsoHtml;

        /// <summary>
        /// Set in ProcessSSO and replaced by the parent site when the user's site is a MemberOf
        /// site; the download calls reuse it.
        /// </summary>
        private Site currentSite;
        /// <summary>
        /// Assigned only in Patient mode; the download methods dereference it without a null check.
        /// </summary>
        private Patient currentPatient;

        /// <summary>
        /// Runs the medication, allergy and problem downloads; its progress strings go to
        /// downloadMessageView.
        /// </summary>
        private BackgroundWorker downloadWorker;
        private MessageListView downloadMessageView;
        /// <summary>
        /// Holds the CCR fetched by DownloadMedications so the allergy and problem steps reuse it
        /// instead of fetching again.
        /// </summary>
        private LocalCCR m_dowloadedCCR = null;

        /// <summary>
        /// Win32 call that maps a string to a message id; any process registering the same string
        /// in the session receives the same id.
        /// </summary>
        [DllImport("user32", EntryPoint = "RegisterWindowMessage", SetLastError = true)]
        public static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Win32 call that sends a message to the recipients selected by lpInfo; its return value
        /// is not checked here.
        /// </summary>
        [DllImport("user32", EntryPoint = "BroadcastSystemMessage", SetLastError = true)]
        public static extern int BroadcastSystemMessage(uint flags, ref uint lpInfo, uint Msg, IntPtr wParam, IntPtr lParam);

        // Get the Windows message for Prescriptions Refresh
#pragma warning disable SA1310 // Field names should not contain underscore
        internal static uint _RALLATO_REFRESHERXMEDICATIONLIST_MSG = RegisterWindowMessage("RALLATO_REFRESHERXMEDICATIONLIST");
#pragma warning restore SA1310 // Field names should not contain underscore

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Only wires events and sizes dialogs; nothing runs until Show is called or the view
        /// closes.
        /// </summary>
        public PrescribePresenter(IBrowserView tempView, PrescribeData tempModel)
        {
           
            view = tempView;
            model = tempModel;

           
            // Setup Response Window which is used by SSO
            responseView = new MessageListView();
            // Both message dialogs are given the same 420 by 420 size.
            responseView.Width = 420d;
            responseView.Height = 420d;
            
            // Setup background worker for single sign on
            backgroundWorker = new BackgroundWorker();
            // ReportProgress throws InvalidOperationException unless this flag is true, and every
            // status line here goes through ReportProgress.
            backgroundWorker.WorkerReportsProgress = true;
            // With a WPF dispatcher behind the RunWorkerAsync call, ProgressChanged and
            // RunWorkerCompleted run on the UI thread, which is what lets these handlers touch the
            // dialogs.
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            backgroundWorker.DoWork += new DoWorkEventHandler(worker_DoWork); 
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
         
            progressList = new List<string>();
            // Starting the worker from Loaded instead of from Show ensures the dialog already
            // exists when the first progress line arrives, since ShowDialog blocks.
            responseView.Loaded += new System.Windows.RoutedEventHandler(responseView_Loaded);

            // Setup browser
            view.Loaded += new System.Windows.RoutedEventHandler(view_Loaded);
            // Closing the browser is what triggers the post-session download.
            view.Closed += new System.EventHandler(view_Closed);

            // Setup Medication Download response messages
            downloadWorker = new BackgroundWorker();
            // Same rule as the sign-on worker: ReportDownloadProgress needs this set to true.
            downloadWorker.WorkerReportsProgress = true;
            downloadWorker.ProgressChanged += new ProgressChangedEventHandler(downloadWorker_ProgressChanged);
            downloadWorker.DoWork += new DoWorkEventHandler(downloadWorker_DoWork);
            downloadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(downloadWorker_RunWorkerCompleted);

            downloadMessageView = new MessageListView();
            downloadMessageView.Width = 420d;
            downloadMessageView.Height = 420d;
            // The download worker starts only when this dialog loads, and only view_Closed shows
            // this dialog.
            downloadMessageView.Loaded += new System.Windows.RoutedEventHandler(downloadMessageView_Loaded);
        }


        /// <summary>
        /// Starts DownloadMedications and the other downloads once the download dialog is on
        /// screen.
        /// </summary>
        void downloadMessageView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            downloadWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Starts ProcessSSO once the sign-on dialog is on screen.
        /// </summary>
        void responseView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            backgroundWorker.RunWorkerAsync();
        }

        #endregion

        #region View Events

        /// <summary>
        /// ssoMode must be assigned before ShowDialog, because showing the dialog raises Loaded,
        /// which starts the worker that reads ssoMode.
        /// </summary>
        public void Show(Data.Common.SingleSignOnMode tempSsoMode)
        {
            ssoMode = tempSsoMode;
            this.SetVersion();
            responseView.SetHeaderMessage("Performing steps required to sign on to ePrescribe...");
            // The OK button is re-enabled only by the completion handler and only when no HTML was
            // produced; on success the dialog is closed by code.
            responseView.SetOkButtonEnabled(false);
            responseView.ShowDialog();
        }

        /// <summary>
        /// Runs after the browser closes; the download needs currentPatient and currentSite as
        /// ProcessSSO left them.
        /// </summary>
        private void view_Closed(object sender, System.EventArgs e)
        {
            TraceLog.LogInformation("Begin closing prescribing UI");

            // Handle the downloading of medications when closing the session
            if ((this.model.CommandLine.Product == ProductType.ePrescribeDesktop) ||
                (this.model.CommandLine.Product == ProductType.ePrescribeSdk) ||
                (this.model.CommandLine.Product == ProductType.Sendation && this.model.LocalData.MedicationData != null && this.model.LocalData.MedicationData.NeedToSave()))
            {
                TraceLog.LogInformation("view_Closed inside first if statement");
              if (this.model.CommandLine.Operation == CommandType.LaunchSso)
              {
                this.downloadMessageView.SetHeaderMessage("Downloading medications...");
                this.downloadMessageView.SetOkButtonEnabled(false);
                // ShowDialog blocks until the user closes the dialog, and OK is enabled only in
                // downloadWorker_RunWorkerCompleted, so the steps below run after the download has
                // finished.
                this.downloadMessageView.ShowDialog();

                //** ePrescribe Refresh Button

                if (model.CommandLine.Product == ProductType.Sendation)
                {
                    TraceLog.LogInformation("view_Closed inside second if statement");
                    // Passed by reference as the recipients value; the 8 and the flags value 10
                    // are handed to the Win32 call as given.
                    uint message = 8;
                    // Broadcasts the message registered under the shared string, so another
                    // process listening for that id is signalled; the return below skips the final
                    // log line for Sendation.
                    BroadcastSystemMessage(10, ref message, _RALLATO_REFRESHERXMEDICATIONLIST_MSG, IntPtr.Zero, IntPtr.Zero);
                    return;
                }
              } 
            }

            TraceLog.LogInformation("Closing prescribing UI");
        }
      #endregion

      #region Helper

        /// <summary>
        /// On a NavigateTo failure the error is logged and a message box shown, and the browser
        /// view stays open.
        /// </summary>
        void view_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TraceLog.LogInformation("PrescribePresenter.view_Loaded: Begin");

            // Navigate WebBrowser to SSO information
            try
            {
                this.view.NavigateTo(this.currentSsoHtml);
            }
            catch (Exception ex)
            {
                TraceLog.LogError("PrescribePresenter.view_Loaded: Error navigating to HTML", ex);
                System.Windows.MessageBox.Show("An error as occurred attempting to use Single Sign-On", 
                    "ePrescribe - Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            TraceLog.LogInformation("PrescribePresenter.view_Loaded: End");
        }

        #endregion

        #region Single Sign-On
        /// <summary>
        /// Checks run in order and only the first failure is reported; for example a user with id
        /// "7" and Enabled false passes the id checks and fails on Enabled.
        /// </summary>
        private bool UserIsValid(User tempUser)
        {
            bool valid = false;

            // Validate User
            if (tempUser == null)
            {
                // A null user is reported instead of throwing, unlike SiteIsValid and
                // PatientIsValid, which dereference their argument directly.
                this.ReportProgress(TraceLevel.Warning, "User Verification: [Failure] User is null");
            }
            else if (tempUser.LocalUserId1 == null)
            {
                this.ReportProgress(TraceLevel.Warning, "User Verification: [Failure] User id is null");
            }
            else if (tempUser.LocalUserId1 == string.Empty)
            {
                this.ReportProgress(TraceLevel.Warning, "User Verification: [Failure] User id is an empty string");
            }
            else if (!tempUser.Enabled)
            {
                this.ReportProgress(TraceLevel.Warning, "User Verification: [Failure] User is not enabled");
            }
            else
            {
                this.ReportProgress(TraceLevel.Info, "User Verification: [Success] User is enabled");
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// memberof only changes the wording of the messages. For Sendation and DorroNia
        /// the id checks are skipped and only Enabled is tested. A null site throws here, and
        /// ProcessSSO catches it.
        /// </summary>
        private bool SiteIsValid(Site tempSite, bool memberof)
        {
            bool valid = false;
            string siteLocation = "";
            bool skipIdModelCheck = false;

            // Gives messages such as "Member of Site Verification: [Success] Site is enabled" for
            // the parent-site check.
            siteLocation = memberof ? "Member of Site" : "Site";
            // True for every product except Sendation and DorroNia; only when true are
            // null or empty LocalSiteId1 values rejected.
            skipIdModelCheck = (this.model.CommandLine.Product != ProductType.Sendation && this.model.CommandLine.Product != ProductType.DorroNia);
            // Validate site
            if (tempSite.LocalSiteId1 == null && skipIdModelCheck)
            {
                this.ReportProgress(TraceLevel.Warning, string.Format("{0} Verification: [Failure] Site id is null", new object[] {siteLocation}));
            }
            else if (tempSite.LocalSiteId1 == string.Empty && skipIdModelCheck)
            {
                this.ReportProgress(TraceLevel.Warning, string.Format("{0} Verification: [Failure] Site id is an empty string", new object[] {siteLocation}));
            }
            else if (tempSite.Enabled == false)
            {
                this.ReportProgress(TraceLevel.Warning, string.Format("{0} Verification: [Failure] Site id not enabled", new object[] {siteLocation}));
            }
            else
            {
                this.ReportProgress(TraceLevel.Info, string.Format("{0} Verification: [Success] Site is enabled", new object[] {siteLocation}));
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// A null patient throws here; ProcessSSO catches it and returns an empty string.
        /// </summary>
        private bool PatientIsValid(Data.Common.Patient tempPatient, Site tempSite)
        {
            bool valid = false;

            // Validate Patient
            if (tempPatient.LocalPatientId1 == null)
            {
                this.ReportProgress(TraceLevel.Error, "Patient Verification: [Failure] Patient id is null");
            }
            else if (tempPatient.LocalPatientId1 == string.Empty)
            {
                this.ReportProgress(TraceLevel.Error, "Patient Verification: [Failure] Patient id is an empty string");
            }
            else
            {
                this.ReportProgress(TraceLevel.Info, "Patient Verification: [Success] Patient found");
                // valid is set to true as soon as the id checks pass and is reset to false below
                // if PatientValidator rejects the data.
                valid = true;

                // Get patient payload and validate
                ValidationResult validationResult = new PatientValidator(tempPatient).PatientResult;
                if (validationResult.IsValid == false)
                {
                    this.ReportProgress(TraceLevel.Error, "Data Upload: [Failure] Patient validation failure");
                    // The validator's own message is reported as a second line so the dialog shows
                    // why the data failed.
                    this.ReportProgress(TraceLevel.Error, validationResult.Message);
                    valid = false;
                }
                else
                {
                    this.ReportProgress(TraceLevel.Info, string.Format("Data Upload: [Success] Patient data validated"));
                }
            }

            return valid;
        }

        /// <summary>
        /// Accepts three cases, checked in order. With the current site at (A,1) and its parent at
        /// (P,1), a patient on (A,1) matches the first case and a patient on (P,1) matches the
        /// second. A patient on (B,1) matches the third only if site (B,1) has MemberOfSiteId
        /// (A,1), that is, if the patient's site is a member of the current site.
        /// </summary>
        private bool PatientBelongsToSite(Data.Common.Patient patient, Site currentSite, PrescribeData model)
        {
            bool result = false;

            // check if patient belongs to current site
            if (patient.LocalSiteId1 == currentSite.LocalSiteId1 && patient.LocalSiteId2 == currentSite.LocalSiteId2)
            {
                result = true;
            }
            // check if patient belongs to the site's parent site
            else if (patient.LocalSiteId1 == currentSite.MemberOfSiteId1 && patient.LocalSiteId2 == currentSite.MemberOfSiteId2)
            {
                result = true;
            }
            // check if patient belongs to a site that has the same parent site id as the current site
            else
            {
                // Only this third case reads the local site table; a missing site is logged and
                // the result stays false.
                Site match = model.LocalData.SiteData.Get(patient.LocalSiteId1, patient.LocalSiteId2);
                if (match == null)
                {
                    TraceLog.LogError("SitePresenter.SsoToWebsite: Could not get patient site");
                }
                else if (match.MemberOfSiteId1 == currentSite.LocalSiteId1 && match.MemberOfSiteId2 == currentSite.LocalSiteId2)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Uploads only when LastUpload is earlier than LastModified; modified 10:05 with upload at
        /// 10:00 uploads, while equal times skip with success.
        /// </summary>
        private bool UploadSiteData(Site tempSite)
        {
            bool success = false;

            // Check if site needs uploading
            if ((tempSite.LastUpload < tempSite.LastModified))
            {
                // If not successful, no point in continuing
                this.ReportProgress(TraceLevel.Info, "Data Upload: Site data requires upload");
                this.ReportProgress(TraceLevel.Info, "Data Upload: Site data being validated");
                ValidationResult validationResult = new SiteValidator(tempSite).SiteResult;

                // Validate site data
                if (validationResult.IsValid == false)
                {
                    this.ReportProgress(TraceLevel.Warning, string.Format("Data Upload: [Failure] {0}", validationResult.Message));
                }
                else
                {
                    this.ReportProgress(TraceLevel.Info, string.Format("Data Upload: [Success] {0}", validationResult.Message));
                    this.ReportProgress(TraceLevel.Info, "Data Upload: Performing site upload...");
                    // success already holds the remote result here, so a failed local save below
                    // is reported as a warning but the method still returns true.
                    success = model.AllscriptsData.RegistrationData.SiteData.UpdateSite(tempSite, model.CommandLine.Product, model.OperatingMode).Success;

                    if (success == true)
                    {
                        // Save last uploaded date/time for site if success
                        this.ReportProgress(TraceLevel.Info, "Data Upload: [Success] Site sent to Allscripts successfully");
                        // LastUpload is stamped on the in-memory site before the save, so the next
                        // run sees the site as uploaded only if the save succeeds.
                        tempSite.LastUpload = DateTime.UtcNow;
                        if (model.LocalData.SiteData.Save(tempSite))
                        {
                            this.ReportProgress(TraceLevel.Info, "Data Upload: [Success] Site saved to local database successfully");
                            success = true;
                        }
                        else
                        {
                            this.ReportProgress(TraceLevel.Warning, "Data Upload: [Failure] Site could not be saved to local database");
                        }
                    }
                    else
                    {
                        this.ReportProgress(TraceLevel.Warning, "Data Upload: [Failure] Site update not successful");
                    }
                }
            }
            else
            {
                this.ReportProgress(TraceLevel.Info, "Data Upload [Success]: Site data does not require upload");
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Same LastUpload against LastModified rule as UploadSiteData, but the validator also
        /// takes the product and the final result is the local save result.
        /// </summary>
        private bool UploadUserData(User tempUser)
        {
            bool success = false;

            // Check if user needs uploading
            if ((tempUser.LastUpload < tempUser.LastModified))
            {
                // If not successful, no point in continuing
                this.ReportProgress(TraceLevel.Info, "Data Upload: User data requires upload");
                this.ReportProgress(TraceLevel.Info, "Data Upload: User data being validated");
                ValidationResult validationResult = new UserValidator(tempUser, this.model.CommandLine.Product).UserResult;

                // Validate user data
                if (validationResult.IsValid == false)
                {
                    this.ReportProgress(TraceLevel.Warning, string.Format("Data Upload: [Failure] {0}", validationResult.Message));
                }
                else
                {
                    this.ReportProgress(TraceLevel.Info, string.Format("Data Upload: [Success] {0}", validationResult.Message));
                    this.ReportProgress(TraceLevel.Info, "Data Upload: Performing user upload...");
                    success = model.AllscriptsData.RegistrationData.UserData.UpdateUser(tempUser, model.CommandLine.Product, model.OperatingMode).Success;

                    if (success == true)
                    {
                        this.ReportProgress(TraceLevel.Info, "Data Upload: [Success] User sent to Allscripts successfully");
                        tempUser.LastUpload = DateTime.UtcNow;
                        // Unlike UploadSiteData, a failed local save makes this method return
                        // false.
                        success = model.LocalData.UserData.Save(tempUser);
                        if (success == true)
                        {
                            this.ReportProgress(TraceLevel.Info, "Data Upload: [Success] User saved to local database successfully");
                        }
                        else
                        {
                            this.ReportProgress(TraceLevel.Warning, "Data Upload: [Failure] User could not be saved to local database");
                        }
                    }
                    else
                    {
                        this.ReportProgress(TraceLevel.Warning, "Data Upload: [Failure] User upload to Allscripts not successful");
                    }
                }
            }
            else
            {
                this.ReportProgress(TraceLevel.Info, "Data Upload [Success]: User data does not require upload");
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Performs no validation itself; ProcessSSO calls PatientIsValid first, which runs
        /// PatientValidator.
        /// </summary>
        private bool UploadPatientData(Data.Common.Patient tempPatient, Site tempSite)
        {
            bool success = false;

            // Check if patient needs uploading
            if ((tempPatient.LastUpload < tempPatient.LastModified))
            {
                this.ReportProgress(TraceLevel.Info, "Data Upload: Patient data requires upload");
                this.ReportProgress(TraceLevel.Info, "Data Upload: Performing patient upload...");
                SavePatientResponse savePatientResponse = model.AllscriptsData.PatientData.SavePatient(tempPatient, tempSite, this.model.CommandLine.Product, this.model.OperatingMode);

                if (savePatientResponse.Success)
                {
                    // Reassigning the parameter lets the response's patient be saved locally, but
                    // it does not change currentPatient in ProcessSSO, which keeps the object that
                    // was passed in.
                    tempPatient = savePatientResponse.Patient;
                    this.ReportProgress(TraceLevel.Info, "Data Upload: [Success] Patient sent to Allscripts successfully");
                    success = model.LocalData.PatientData.Save(tempPatient);

                    if (success)
                    {
                        this.ReportProgress(TraceLevel.Info, "Data Upload: [Success] Patient saved to local database successfully");
                        success = true;
                    }
                    else
                    {
                        this.ReportProgress(TraceLevel.Warning, "Data Upload: [Failure] Patient could not be saved to local database");
                    }
                }
                else
                {
                    this.ReportProgress(TraceLevel.Warning, "Data Upload: [Failure] Patient upload to Allscripts not successful");
                }

                 // Handle response messages
                if (savePatientResponse.ResponseMessages != null)
                {
                    foreach (ResponseMessage savePatientResponseMsg in savePatientResponse.ResponseMessages)
                    {
                        backgroundWorker.ReportProgress(0, string.Format("Data Upload: {0}", savePatientResponseMsg));
                    }
                }
            }
            else
            {
                this.ReportProgress(TraceLevel.Info, "Data Upload [Success]: Patient data does not require upload");
                success = true;
            }
            return success;
        }

        /// <summary>
        /// ProcessSSO catches its own exceptions, so e.Result is its HTML or an empty string.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
           
            
                e.Result = this.ProcessSSO();
            
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

          
                // Each UserState is the message string passed to ReportProgress; the percentage is
                // ignored.
                responseView.AddMessage(e.UserState.ToString());
            
        }

        /// <summary>
        /// Runs on the UI thread after ProcessSSO returns; an empty result keeps the dialog open
        /// for the user to read, anything else swaps to the browser.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TraceLog.LogInformation("PrescribePresenter.backgroundWorker_RunWorkerCompleted: Begin");
            if (e.Error != null)
            {
                string message = "An error has occurred signing on to ePrescribe";
                TraceLog.LogError(message, e.Error);
                downloadMessageView.AddMessage(message);
            }
            
            // Setup browser
            currentSsoHtml = e.Result as string;
            if (string.IsNullOrWhiteSpace(this.currentSsoHtml))
            {
                responseView.SetOkButtonEnabled(true);
            }
            else
            {
                // Close message view
              
                    responseView.Close();
                
                TraceLog.LogInformation("PrescribePresenter.backgroundWorker_RunWorkerCompleted: Showing Browser");
                // Modal; the browser's Loaded event then navigates to currentSsoHtml, which was
                // set just above.
                view.ShowDialog();
            }

            TraceLog.LogInformation("PrescribePresenter.backgroundWorker_RunWorkerCompleted: End");
        }

        /// <summary>
        /// Each step runs only while valid is still true, so the first failure skips every later
        /// step and ends in the "Could not sign on" message. Any exception is caught and the method
        /// returns an empty string, which the completion handler treats as failure.
        /// </summary>
        private string ProcessSSO()
        {
            string ssoHtml = "";
            bool valid = false;
            // Initialized so the eRxUserGuid read further down always has an object; it is
            // replaced by the lookup once the license check passes.
            User tempUser = new User();
            try
            {
                this.ReportProgress(TraceLevel.Info, "Beginning SSO Validation");

                // Verify provider count does not exceed limit
                License license = model.LocalData.LicenseData.Get();
                // Only exceeding the limit fails: 11 in use with 10 allowed fails, while 10 of 10
                // passes.
                if (license.InUseProviders > license.AllowedProviders)
                {
                    this.ReportProgress(TraceLevel.Error, "Enabled providers exceeds maximum allowed.");
                    valid = false;
                }
                else
                {
                    valid = true;
                }

                // Get user data model and validate
                if (valid)
                {
                    tempUser = UserDataUtility.Get(model.CommandLine.UserId1, model.CommandLine.UserId2, model);
                    valid = this.UserIsValid(tempUser);
                }

                // Get site data model and validate
                if (valid)
                {
                    // The site comes from the user's own site ids; a null result makes SiteIsValid
                    // throw into the catch below.
                    currentSite = model.LocalData.SiteData.Get(tempUser.LocalSiteId1, tempUser.LocalSiteId2);
                        
                    valid = this.SiteIsValid(currentSite, false);
                }

                // Get memebr of site data model and validate
                if (valid && currentSite.Grouping == SiteGrouping.MemberOf)
                {
                    currentSite = model.LocalData.SiteData.Get(currentSite.MemberOfSiteId1, currentSite.MemberOfSiteId2);
                    valid = this.SiteIsValid(currentSite, true);
                }

                // Get patient data
                if (valid && this.ssoMode == Data.Common.SingleSignOnMode.Patient)
                {

                    // Patient lookup includes the site information
                    currentPatient = model.LocalData.PatientData.Get(model.CommandLine.PatientId1,
                                                                     model.CommandLine.PatientId2,
                                                                     currentSite.LocalSiteId1,
                                                                     currentSite.LocalSiteId2);
                    valid = this.PatientIsValid(currentPatient, currentSite);
                }

                // Now send site to allscripts if needed
                if (valid)
                {
                    valid = this.UploadSiteData(currentSite);
                }

                // Now send patient to allscripts if needed
                if (valid && this.ssoMode == Data.Common.SingleSignOnMode.Patient)
                {
                    // A patient whose PatientGuid is Guid.Empty gets the current site's ids before
                    // upload, so it is sent under the same site used for sign-on.
                    if (currentPatient.PatientGuid == Guid.Empty)
                    {
                        currentPatient.LocalSiteId1 = currentSite.LocalSiteId1;
                        currentPatient.LocalSiteId2 = currentSite.LocalSiteId2;
                    }
                    valid = this.UploadPatientData(currentPatient, currentSite);
                }

                // Create SSO HTML
                if (valid)
                {
                    this.ReportProgress(TraceLevel.Info, "Single Sign-On: Generating single sign-on information");
                    // Outside Patient mode currentPatient is not set, so Guid.Empty is passed as
                    // the patient.
                    Guid patientGuid = currentPatient == null ? Guid.Empty : currentPatient.PatientGuid;
                    string ssoString = SingleSignOn.GetSsoHtml(tempUser.eRxUserGuid, patientGuid, this.ssoMode, this.model.OperatingMode);
                    // A null or empty string from GetSsoHtml leaves ssoHtml empty, which the
                    // completion handler reports as a failed sign-on.
                    if (string.IsNullOrEmpty(ssoString))
                    {
                        this.ReportProgress(TraceLevel.Warning, "Single Sign-On: [Failure] Could not create sign-on information");
                    }
                    else
                    {
                        this.ReportProgress(TraceLevel.Info, "Single Sign-On: Performing sign-on");
                        ssoHtml = ssoString;
                    }
                }
                else
                {
                    this.ReportProgress(TraceLevel.Error, "Could not sign on to ePrescribe");
                }
            }
            catch (Exception exception)
            {
                TraceLog.LogError("Error processing SSO", exception);
                backgroundWorker.ReportProgress(0, "Unable to sign on to ePrescribe.  An error has occurred");
            }

            return ssoHtml;
        }

        #endregion

        /// <summary>
        /// Writes the line to TraceLog at the given level and sends it to responseView; it is meant
        /// for the sign-on worker's thread, because it reports through backgroundWorker.
        /// </summary>
        private void ReportProgress(TraceLevel traceLevel, string message)
        {
            TraceLog.LogAny(traceLevel, message);
            backgroundWorker.ReportProgress(0, message);
        }

        /// <summary>
        /// Shows the file version of the calling assembly's file in the view, or an empty string
        /// when Location is null.
        /// </summary>
        private void SetVersion()
        {
            string versionText = "";

            string path = Assembly.GetCallingAssembly().Location;

            if (path != null)
            {
                versionText = FileVersionInfo.GetVersionInfo(path).FileVersion;
            }

            view.VersionText = versionText;
        }

      #region Medication Download

      /// <summary>
      /// Medications run first and fill m_dowloadedCCR, which allergies and problems then reuse.
      /// Both extra steps depend on the same ePrescribeSdk check. No exception is caught here, so
      /// failures reach the completion handler as e.Error.
      /// </summary>
      void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.DownloadMedications();

            if (model.CommandLine.Product == ProductType.ePrescribeSdk)
            {
                this.DownloadAllergies();
            }

            if (model.CommandLine.Product == ProductType.ePrescribeSdk)
            {
                this.DownloadProblems();
            }
        }

        /// <summary>
        /// Errors are only logged; OK is enabled in every case so view_Closed can continue past
        /// ShowDialog.
        /// </summary>
        void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                TraceLog.LogError("An error has occurred downloading the patient data", e.Error);
            }

            this.downloadMessageView.SetOkButtonEnabled(true);
        }

        void downloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {  
                this.downloadMessageView.AddMessage(e.UserState.ToString());
        }

        /// <summary>
        /// currentLastDownload is taken before the fetch, so changes made during the download fall
        /// inside the next run's window. SpecifyKind relabels the stored LastDownload as UTC
        /// without converting it: a stored 09:00 becomes 09:00 UTC.
        /// </summary>
        private void DownloadMedications()
        {
            this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Begin");
            DateTime currentLastDownload = DateTime.UtcNow;
            DateTime lastDownloadTime = DateTime.SpecifyKind(currentPatient.LastDownload, DateTimeKind.Utc);
            this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Getting patient CCR");

            TraceLog.LogInformation(string.Format("PrescribePresenter.DownloadMedications: Downloading data since {0}", this.currentPatient.LastDownload));
           

            // lastDownloadTime is passed as the point from which data is requested, as the log
            // line above records.
            m_dowloadedCCR = model.AllscriptsData.PatientData.GetCcr(currentPatient, currentSite, this.model.CommandLine.Product, lastDownloadTime, this.model.OperatingMode);

            // A null CCR is fetched once more with the same arguments; a second null ends in the
            // "could not be downloaded" message.
            if (m_dowloadedCCR == null)
            {
                this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: CCR could not be downloaded!  Trying to download again.");
                m_dowloadedCCR = model.AllscriptsData.PatientData.GetCcr(currentPatient, currentSite, this.model.CommandLine.Product, lastDownloadTime, this.model.OperatingMode);
            }

            if (m_dowloadedCCR != null)
            {
                if (m_dowloadedCCR.Medications != null)
                {
                    // LastDownload advances only when at least one medication came back; a null or
                    // empty list leaves the window unchanged for the next launch.
                    if (m_dowloadedCCR.Medications.Count > 0)
                    {
                        SaveMedications(m_dowloadedCCR.Medications);

                        // Save last download date/time
                        this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Saving last download date/time");
                        this.currentPatient.LastDownload = currentLastDownload;
                        // Saving the patient stores the new LastDownload, which the allergy and
                        // problem steps read next.
                        this.model.LocalData.PatientData.Save(this.currentPatient);
                        this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Medication download complete");
                    }
                    else
                    {
                        this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: No new medications found in CCR");
                    }
                }
                else
                {
                    this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: No new medications found in CCR");
                }
            }
            else
            {
                this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: CCR could not be downloaded");
            }
        }

        /// <summary>
        /// Reached only for ePrescribeSdk, after DownloadMedications. When that step saved
        /// medications, the currentPatient.LastDownload read here is already the new stamp, but
        /// that value is used only if the CCR must be fetched again.
        /// </summary>
        private void DownloadProblems()
        {
            this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: Begin");
            DateTime currentLastDownload = DateTime.UtcNow;
            DateTime lastDownloadTime = DateTime.SpecifyKind(currentPatient.LastDownload, DateTimeKind.Utc);
            this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: Getting patient CCR");

            TraceLog.LogInformation(string.Format("PrescribePresenter.DownloadProblems: Downloading data since {0}", this.currentPatient.LastDownload));
            
            // A fresh fetch happens here only when the earlier steps left no CCR.
            if (m_dowloadedCCR == null)
            {
                this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: CCR could not be downloaded!  Trying to download again.");
                m_dowloadedCCR = model.AllscriptsData.PatientData.GetCcr(currentPatient, currentSite, this.model.CommandLine.Product, lastDownloadTime, this.model.OperatingMode);
            }

            if (m_dowloadedCCR != null)
            {
                if (m_dowloadedCCR.Problems != null)
                {
                    if (m_dowloadedCCR.Problems.Count > 0)
                    {
                        SaveProblems(m_dowloadedCCR.Problems);

                        // Save last download date/time
                        this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: Saving last download date/time");
                        // Overwrites the stamp written by the earlier steps with the time taken at
                        // the start of this method.
                        this.currentPatient.LastDownload = currentLastDownload;
                        this.model.LocalData.PatientData.Save(this.currentPatient);
                        this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: Problem download complete");
                    }
                    else
                    {
                        this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: No new problems found in CCR");
                    }
                }
                else
                {
                    this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: No new problems found in CCR");
                }
            }
            else
            {
                this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: CCR could not be downloaded");
            }
        }

        /// <summary>
        /// Each problem is tagged with the patient, the launching user and Desktop as its source,
        /// and a null ProblemId becomes an empty string. The whole list is then saved in one call.
        /// </summary>
        private void SaveProblems(List<Data.Common.Problem> ccrProblems)
        {
            this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: Saving Problems");

            foreach (Data.Common.Problem problem in ccrProblems)
            {
                problem.ProblemId = problem.ProblemId ?? string.Empty;
                problem.PatientID = currentPatient.LocalPatientId1;
                problem.PatientDB = currentPatient.LocalPatientId2;
                problem.SourceSystem = SourceSystem.Desktop;
                // Each UtcNow call is separate, so the three stamps on one problem can differ by a
                // few ticks.
                problem.LastDownload = DateTime.UtcNow;
                problem.LastModified = DateTime.UtcNow;
                problem.LastUpload = DateTime.UtcNow;
                problem.LocalUserID = model.CommandLine.UserId1;
                problem.LocalUserDB = model.CommandLine.UserId2;
                    
                this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: Save Problem");
            }
                
            // A failed save is reported at Info level, with details expected in the log written by
            // the save itself.
            if (!this.model.LocalData.ProblemData.Save(ccrProblems))
            {
                this.ReportDownloadProgress(TraceLevel.Info, "Problem Download: ERROR During Save (see log)");
            }
        }

        /// <summary>
        /// Each medication is attached to the patient, then its provider is resolved from
        /// PrescribedUserGuid and copied in when found. A provider that is not found leaves the
        /// provider ids as downloaded.
        /// </summary>
        private void SaveMedications(List<Medication> ccrMeds)
        {
            this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Saving Medications");

            foreach (Medication medication in ccrMeds)
            {
                medication.LocalPatientId1 = currentPatient.LocalPatientId1;
                medication.LocalPatientId2 = currentPatient.LocalPatientId2;
                this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Resolving provider");
                User provider = model.LocalData.UserData.Get(medication.PrescribedUserGuid);
                if (provider != null)
                {
                    medication.LocalProviderId1 = provider.LocalProviderId1;
                    medication.LocalProviderId2 = provider.LocalProviderId2;
                    if (model.CommandLine.Product == ProductType.ePrescribeSdk)
                    {
                        // For ePrescribeSdk the medication first takes the provider's site; the
                        // launch clinic check below can replace it.
                        medication.LocalSiteId1 = provider.LocalSiteId1;
                        medication.LocalSiteId2 = provider.LocalSiteId2;
                    }
                }

                // A launch clinic id that is empty or "0" keeps the provider's site. For example,
                // LaunchClinicId1 "12" with LaunchClinicId2 "3" sets the site to (12, 3) for every
                // medication.
                if (model.CommandLine.Product == ProductType.ePrescribeSdk
                        && model.CommandLine.LaunchClinicId1.Length != 0 
                        && model.CommandLine.LaunchClinicId1 != "0")
                {
                    medication.LocalSiteId1 = model.CommandLine.LaunchClinicId1;
                    medication.LocalSiteId2 = model.CommandLine.LaunchClinicId2;
                }
               
                medication.SourceSystem = SourceSystem.Desktop;
                medication.LastDownload = DateTime.UtcNow;
                this.ReportDownloadProgress(TraceLevel.Info, "Medication Download: Save Medication");

                medication.LocalUserId1 = model.CommandLine.UserId1;
                medication.LocalUserId2 = model.CommandLine.UserId2;
                // Medications are saved one at a time and the result of Save is not checked.
                model.LocalData.MedicationData.Save(medication);
            }
        }

        /// <summary>
        /// Reached only for ePrescribeSdk, between the medication and problem steps, and reuses the
        /// medication step's CCR when present.
        /// </summary>
        private void DownloadAllergies()
        {
            this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: Begin");
            DateTime currentLastDownload = DateTime.UtcNow;
            DateTime lastDownloadTime = DateTime.SpecifyKind(currentPatient.LastDownload, DateTimeKind.Utc);
            this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: Getting patient CCR");

            TraceLog.LogInformation(string.Format("PrescribePresenter.DownloadAllergies: Downloading data since {0}", this.currentPatient.LastDownload));

            if (m_dowloadedCCR == null)

            {
                this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: CCR could not be downloaded!  Trying to download again.");
                m_dowloadedCCR = model.AllscriptsData.PatientData.GetCcr(currentPatient, currentSite, this.model.CommandLine.Product, lastDownloadTime, this.model.OperatingMode);
            }

            // Because we have potential for returning multiple records back we need to
            // remove the patients allergies and then re-add, so the old allergy records
            // are not kept alongside the downloaded ones.
            // The DorroNia uses these calls to delete and save
            Data.DorroNia.AllergyDAL enterpriseAllergyDal = this.model.LocalData.AllergyData as Data.DorroNia.AllergyDAL;

            if (m_dowloadedCCR != null)
            {
                if (m_dowloadedCCR.Allergies != null)
                {
                    if (m_dowloadedCCR.Allergies.Count > 0)
                    {
                        // When the DAL is the DorroNia one, the existing allergies are deleted
                        // only when new allergies were downloaded, just before they are saved.
                        if (enterpriseAllergyDal != null)
                        {
                            enterpriseAllergyDal.DeleteOldPatientsAllergies(this.currentPatient.LocalPatientId1, this.currentPatient.LocalPatientId2);
                        }

                        SaveAllergies(m_dowloadedCCR.Allergies);
                        // Save last download date/time
                        this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: Saving last download date/time");
                        this.currentPatient.LastDownload = currentLastDownload;
                        this.model.LocalData.PatientData.Save(this.currentPatient);
                        this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: Allergy download complete");
                    }
                    else
                    {
                        this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: No new allergies found in CCR");
                    }
                }
                else
                {
                    this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: No new allergies found in CCR");
                }
            }
            else
            {
                this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: CCR could not be downloaded");
            }
        }

        /// <summary>
        /// Patient ids are stored as strings but allergies take integers: "42" becomes 42, a null
        /// id becomes 0, and a non-numeric id throws FormatException, which surfaces as e.Error in
        /// the download completion handler.
        /// </summary>
        private void SaveAllergies(List<Data.Common.Allergy> ccrAllergies)
        {
            this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: Saving Allergies");

            foreach (Data.Common.Allergy allergy in ccrAllergies)
            {
                allergy.LocalPatientId1 = Convert.ToInt32(this.currentPatient.LocalPatientId1);
                allergy.LocalPatientId2 = Convert.ToInt32(this.currentPatient.LocalPatientId2);
                allergy.SourceSystem = SourceSystem.Desktop;
                allergy.LastDownload = DateTime.UtcNow;
                this.ReportDownloadProgress(TraceLevel.Info, "Allergy Download: Save Allergy");
                // Allergies are saved one at a time and the result of Save is not checked.
                this.model.LocalData.AllergyData.Save(allergy);
            }
          }
      #endregion

        /// <summary>
        /// Download counterpart of ReportProgress: logs at the given level and posts the line to
        /// downloadMessageView through downloadWorker.
        /// </summary>
        private void ReportDownloadProgress(TraceLevel traceLevel, string message)
        {
            TraceLog.LogAny(traceLevel, message);
            downloadWorker.ReportProgress(0, message);
        }
    }
}
