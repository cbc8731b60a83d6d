/*
 * Presents a dialog for creating, editing, enabling and disabling one prescribing user for a site.
 * The user is loaded in ShowView, and UpdateUI refills the view and validation state after each
 * edit. The edit handlers stamp LastModified, and that stamp is what makes an upload pending. Save
 * runs on a BackgroundWorker: ProcessSave checks validation and license, uploads through the
 * registration service, then stores the user locally. Its progress messages and the final result
 * return to the dialog through the worker's ProgressChanged and RunWorkerCompleted events. Cancel,
 * disable and a completed save clear all per-user state and raise Closing.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Common;
using License = BRIVINO.ePrescribe.Data.Common.License;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.UI.Default;

namespace BRIVINO.ePrescribe.Presenters
{
    internal class UserPresenter
    {
        #region private and internal memebers

        /// <summary>
        /// True only while ProcessSave runs, from just before the upload steps until its finally
        /// block; SetViewControlProperties checks it so a UI refresh during a save keeps the Save
        /// button disabled.
        /// </summary>
        public bool SavingSemafor;

        /// <summary>
        /// The view raises every user action this presenter reacts to, and receives every value and
        /// validity state it shows.
        /// </summary>
        private IUserView view;

        private PrescribeData model;
        private Site currentSite;
        private User currentUser;
        private LogonUser currentLogonUser;
        private Provider currentProvider;
        /// <summary>
        /// Read once per ShowView; CheckLicense compares its AvailableUsers against zero before
        /// allowing a Doctor upload.
        /// </summary>
        private License currentLicense;
        /// <summary>
        /// Set only for existing users in ShowView, so CheckLicense can tell a user who was already
        /// a Doctor from one being changed into a Doctor.
        /// </summary>
        private ProviderType originalProviderType;

        /// <summary>
        /// Indexed by the integer value of ProviderType, so each ProviderType value needs an entry
        /// at the matching position or the lookups in LoadProviderTypeList and LoadUserDataIntoView
        /// go out of range.
        /// </summary>
        private string[] providerTypeDescriptions = 
        {
            "(Select)",
            "Doctor",
            "Mid-Level No Supervision",
            "Mid-Level with Supervision",
            "Prescribe On Behalf - No Review Required",
            "Prescribe On Behalf - Some Review Required",
            "Prescribe On Behalf - All Review Required",
            "Staff",
        };

        /// <summary>
        /// Runs ProcessSave off the dispatcher thread; ProgressChanged and RunWorkerCompleted are
        /// raised back on the thread that started it, which is where view calls happen.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Rebuilt from currentUser after every change; its results drive the field error markers,
        /// the message line and whether Save is enabled.
        /// </summary>
        private UserValidator currentUserValidator;
        /// <summary>
        /// Filled either from a failed registration response or by CreateInvalidLicenseMessages,
        /// and listed in a dialog when a save completes unsuccessfully.
        /// </summary>
        private List<ResponseMessage> currentResponseMessages;
        /// <summary>
        /// True while LoadUserDataIntoView pushes values into controls, so the TextChanged and
        /// checkbox events that those setters raise are not taken as edits that would stamp
        /// LastModified.
        /// </summary>
        private bool dataIsLoading;
        private IBrowserView browserView;
        /// <summary>
        /// Holds a non-empty string result from the worker, kept after the dialog closes.
        /// </summary>
        private string regHandoffXml;

        #endregion

        #region event handling

        /// <summary>
        /// Raised after cancel, a successful disable or a finished save, each time after
        /// ClearCurrentData has emptied the presenter's state.
        /// </summary>
        public event EventHandler Closing;

        #endregion

        #region constructors and finalizer

        /// <summary>
        /// Wires every view event and the worker once; the same presenter can then be shown again
        /// for other users through ShowView.
        /// </summary>
        public UserPresenter(PrescribeData tempModel, IUserView tempView)
        {
            view = tempView;
            model = tempModel;

            view.CancelClicked += view_CancelClicked;
            view.SaveClicked += view_SaveClicked;
            view.DisableClicked += view_DisableClicked;
            view.SelectLogonUserClicked += view_SelectLogonUserClicked;
            view.SelectProviderClicked += view_SelectProviderClicked;
            view.ProviderTypeChanged += view_ProviderTypeChanged;
            view.EmailChanged += view_EmailChanged;
            view.AdminCheckedChanged += view_AdminCheckedChanged;

            // WorkerReportsProgress must be true, otherwise every ReportProgress call in the save
            // path throws InvalidOperationException.
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
        }

        #endregion

        #region public and internal methods

        /// <summary>
        /// A null user means a new user is being added; otherwise the passed user is edited in
        /// place and its original provider type is kept for the license check.
        /// </summary>
        public void ShowView(Site site, User user)
        {
            currentSite = site;
            currentUser = user;

            // Taken fresh on each show so the available user count reflects earlier saves.
            currentLicense = model.LocalData.LicenseData.Get();

            if (currentUser == null)
            {
                // A new user starts enabled, with the placeholder user name later replaced by
                // CreateUniqueUserId during the save.
                currentUser = new User();

                // If new user do not request an eRxUserName from the user
                currentUser.eRxUserName = "(Automatic)";

                // Partner and both local site ids tie the new user to the dialog's site before any
                // save.
                currentUser.PartnerId = model.PartnerId;
                currentUser.LocalSiteId1 = site.LocalSiteId1;
                currentUser.LocalSiteId2 = site.LocalSiteId2;
                currentUser.Enabled = true;

                // Get initial name format from data source
                string nameFormat = model.LocalData.UserData.FullNameFormat;
                if (!string.IsNullOrWhiteSpace(nameFormat))
                {
                    currentUser.SetFullNameFormat(nameFormat);
                }

                // Try to assign client license from data source or current site licenses
                if (site.Grouping == SiteGrouping.Clinical)
                {
                    // Clinical sites take their license from the parent site they belong to; if
                    // that lookup returns null the error is logged and LicenseId keeps whatever
                    // value a new User starts with.
                    Site parentSite = model.LocalData.SiteData.Get(site.MemberOfSiteId1, site.MemberOfSiteId2);

                    if (parentSite == null)
                    {
                        TraceLog.LogError("UserPresenter.ShowView: Could not retrieve parent site");
                    }
                    else
                    {
                        currentUser.LicenseId = parentSite.LicenseId;
                    }
                }
                else
                {
                    currentUser.LicenseId = site.LicenseId;
                }

                // If first user for this site default the provider type to Doctor
                if (model.LocalData.UserData.GetTotalUserCountBySite
                    (currentSite.LocalSiteId1, currentSite.LocalSiteId2) == 0)
                {
                    // With a user count of zero for the site the type starts as Doctor; with any
                    // existing user it stays at the value a new User starts with.
                    currentUser.ProviderType = ProviderType.Doctor;
                }
            }
            else
            {
                // For an existing user such as a Staff member being edited, this holds Staff, so a
                // later change to Doctor still has to pass the available license check.
                originalProviderType = currentUser.ProviderType;
            }

            // HomeTown editing needs the linked logon user, found by the user's first local id, so
            // its name and validity can be shown.
            if (model.CommandLine.Product == ProductType.HomeTown && user != null)
            {
                currentLogonUser = model.LocalData.LogonUserData.Get(user.LocalUserId1);
            }

            view.SetProduct(model.CommandLine.Product);

            // Fills the view before it is shown so the first rendering already has values,
            // validity markers and button states.
            UpdateUI();

            view.ShowView();
        }

        public void HideView()
        {
            view.HideView();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Order matters: the provider type list must exist before the selection is set, and
        /// SetViewControlProperties reads the validator that is built just before it.
        /// </summary>
        private void UpdateUI()
        {
            LoadProviderTypeList();
            LoadUserDataIntoView();

            currentUserValidator = new UserValidator(currentUser, model.CommandLine.Product);

            LoadValidationIntoView();
            SetViewControlProperties();
        }

        /// <summary>
        /// Builds the provider type drop-down from every enum value except Other.
        /// </summary>
        private void LoadProviderTypeList()
        {
            List<BasicListItem> providerTypeSource = new List<BasicListItem>();

            foreach (ProviderType type in Enum.GetValues(typeof(ProviderType)))
            {
                // Other is added only when the user already has it, so it can be displayed but not
                // newly chosen.
                if (type != ProviderType.Other || currentUser.ProviderType == ProviderType.Other)
                {
                    providerTypeSource.Add(new BasicListItem((int)type, providerTypeDescriptions[(int)type]));
                }
            }

            view.SetProviderTypeSource(providerTypeSource);
        }

        /// <summary>
        /// Pushes every user field into the view, turning empty dates into blank text and computing
        /// the upload status label.
        /// </summary>
        private void LoadUserDataIntoView()
        {
            // Every setter below can raise a change event; the flag makes those handlers ignore
            // them until the load finishes.
            dataIsLoading = true;

            // Products outside these two groups leave the site text as it was.
            switch (model.CommandLine.Product)
            {
                case ProductType.DorroNia:
                case ProductType.CHEINS:
                    view.SetSite(currentSite.SiteName);
                    break;

                case ProductType.HomeTown:
                case ProductType.Special:
                    view.SetSite(
                        string.Format("{0} [{1}]", 
                        currentSite.SiteName, 
                        currentSite.SiteShortName));
                    break;
            }

            // currentUser is null after ClearCurrentData; in that case only the site text is
            // written.
            if (currentUser != null)
            {
                // Setup provider/logonuser name
                if (model.CommandLine.Product == ProductType.HomeTown)
                {
                    if (currentLogonUser != null)
                    {
                        view.SetLogonUser(currentLogonUser.FullName);
                    }

                    // A HomeTown user linked to a provider shows the provider name and locks the
                    // email field; without a provider the email stays editable, matching the
                    // condition in view_EmailChanged.
                    if (!string.IsNullOrWhiteSpace(currentUser.LocalProviderId1))
                    {
                        view.SetProvider(currentUser.FullName);
                        view.SetEmailEnabled(false);
                    }
                    else
                    {
                        view.SetEmailEnabled(true);
                    }
                }
                else
                {
                    view.SetProvider(currentUser.FullName);
                }

                // Setup provider type
                string description = providerTypeDescriptions[(int)currentUser.ProviderType];
                // Built fresh from the enum value and description so the view can match it against
                // the list loaded by LoadProviderTypeList.
                BasicListItem providerType = new BasicListItem((int)currentUser.ProviderType, description);
                view.SetProviderType(providerType);

                // Setup eRxUser
                view.SetEprescribeUserName(currentUser.eRxUserName);

                // Setup admin rights
                view.SetAdministratorChecked(currentUser.AdminRights);

                // Setup email
                view.SetEmail(currentUser.Email);

                // Setup last upload label
                if (currentUser.LastUpload == DateTime.MinValue)
                {
                    // Never uploaded, or changed since the last upload, both count as pending;
                    // SetViewControlProperties applies the same two tests to enable Save and
                    // colour the status.
                    view.SetUploadStatus("Upload pending");
                }
                else if (currentUser.LastModified > currentUser.LastUpload)
                {
                    view.SetUploadStatus("Upload pending");
                }
                else
                {
                    view.SetUploadStatus("No upload needed");
                }

                // Setup DEA info
                view.SetDeaLicense(currentUser.Dea);
                // DateTime.MinValue marks an unset expiry and is shown as empty text instead of a
                // date.
                if (currentUser.DeaExpireDate != DateTime.MinValue)
                {
                    view.SetDeaLicenseExpiration(currentUser.DeaExpireDate.ToShortDateString());
                }
                else
                {
                    view.SetDeaLicenseExpiration("");
                }
                view.SetDeaSched2Checked(currentUser.DeaSchedule2);
                view.SetDeaSched3Checked(currentUser.DeaSchedule3);
                view.SetDeaSched4Checked(currentUser.DeaSchedule4);
                view.SetDeaSched5Checked(currentUser.DeaSchedule5);

                // Setup state license info
                view.SetStateLicense(currentUser.StateLicenseNumber);
                if (currentUser.StateLicenseExpireDate != DateTime.MinValue)
                {
                    view.SetStateLicenseExpiration(currentUser.StateLicenseExpireDate.ToShortDateString());
                }
                else
                {
                    view.SetStateLicenseExpiration("");
                }
                view.SetStateLicenseState(currentUser.IssuingState);

                // Setup NPI
                view.SetNpi(currentUser.Npi);
            }

            // From here on, change events from the view are treated as real edits again.
            dataIsLoading = false;
        }

        /// <summary>
        /// Copies each validator result to its field; for HomeTown the name result is shown on
        /// either the logon user or the provider field depending on whether a provider is linked.
        /// </summary>
        private void LoadValidationIntoView()
        {
            view.SetProviderTypeValidity
                (currentUserValidator.ProviderTypeResult.IsValid,
                currentUserValidator.ProviderTypeResult.Message);

            view.SetEprescribeUserNameValidity
                (currentUserValidator.eRxUserNameResult.IsValid,
                currentUserValidator.eRxUserNameResult.Message);

            view.SetEmailValidity
                (currentUserValidator.EmailResult.IsValid, 
                currentUserValidator.EmailResult.Message);

            view.SetDeaLicenseValidity
                (currentUserValidator.DeaResult.IsValid, 
                currentUserValidator.DeaResult.Message);
            view.SetDeaLicenseExpirationValidity
                (currentUserValidator.DeaExpireDateResult.IsValid, 
                currentUserValidator.DeaExpireDateResult.Message);

            view.SetStateLicenseValidity
                (currentUserValidator.StateLicenseNumberResult.IsValid, 
                currentUserValidator.StateLicenseNumberResult.Message);
            view.SetStateLicenseExpirationValidity
                (currentUserValidator.StateLicenseExpirationResult.IsValid, 
                currentUserValidator.StateLicenseExpirationResult.Message);
            view.SetStateLicenseStateValidity
                (currentUserValidator.IssuingStateResult.IsValid, 
                currentUserValidator.IssuingStateResult.Message);

            view.SetNpiValidity
                (currentUserValidator.NpiResult.IsValid,
                currentUserValidator.NpiResult.Message);

            // HomeTown has separate logon user and provider fields, while the other products show
            // everything on the provider field.
            if (model.CommandLine.Product == ProductType.HomeTown)
            {
                if (currentUserValidator.LocalLogonIdResult.IsValid)
                {
                    // With a valid logon id and no linked provider, the user's name comes from the
                    // logon user, so the full name result is shown there.
                    if (string.IsNullOrWhiteSpace(currentUser.LocalProviderId1))
                    {
                        view.SetLogonUserValidity
                            (currentUserValidator.FullNameResult.IsValid,
                            currentUserValidator.FullNameResult.Message);
                    }
                    else
                    {
                        view.SetLogonUserValidity(true, "");
                    }
                }
                else
                {
                    view.SetLogonUserValidity
                        (currentUserValidator.LocalLogonIdResult.IsValid,
                        currentUserValidator.LocalLogonIdResult.Message);
                }

                // Without a linked provider the provider field is optional for HomeTown and is
                // always marked valid.
                if (string.IsNullOrWhiteSpace(currentUser.LocalProviderId1))
                {
                    view.SetProviderValidity(true, "");
                }
                else
                {
                    view.SetProviderValidity
                        (currentUserValidator.FullNameResult.IsValid,
                        currentUserValidator.FullNameResult.Message);
                }
            }
            else
            {
                view.SetProviderValidity
                    (currentUserValidator.ProviderResult.IsValid,
                    currentUserValidator.ProviderResult.Message);
            }

            // The overall result's message is shown only while the user is invalid; a valid user
            // clears the message line.
            if (!currentUserValidator.UserResult.IsValid)
            {
                view.SetMessage(currentUserValidator.UserResult.Message);
            }
            else
            {
                view.SetMessage("");
            }
        }

        /// <summary>
        /// Sets which buttons are enabled, the Save caption and the status colour from the user's
        /// state, the validator and the save flag.
        /// </summary>
        private void SetViewControlProperties()
        {
            // New users may pick a provider and logon user but cannot be disabled; existing users
            // keep their link and can only be disabled while enabled.
            if (currentUser.IsNew)
            {
                view.SetSelectProviderButtonEnabled(true);
                view.SetSelectLogonUserButtonEnabled(true);
                view.SetDisableButtonEnabled(false);
            }
            else
            {
                view.SetSelectProviderButtonEnabled(false);
                view.SetSelectLogonUserButtonEnabled(false);

                if (currentUser.Enabled)
                {
                    view.SetDisableButtonEnabled(true);
                }
                else
                {
                    view.SetDisableButtonEnabled(false);
                }
            }

            // Save needs a valid user, no save in progress, and either a pending upload or a
            // disabled user waiting to be enabled.
            if (currentUserValidator.UserResult.IsValid)
            {
                // Keeps Save disabled while ProcessSave is running even if UpdateUI runs during
                // it.
                if (SavingSemafor == true)
                {
                    view.SetSaveButtonEnabled(false);
                }
                else if (currentUser.LastUpload == DateTime.MinValue
                    || currentUser.LastUpload < currentUser.LastModified)
                {
                    // For example, a user last uploaded at 10:00 and modified at 10:05 has a
                    // pending change, so Save is enabled.
                    view.SetSaveButtonEnabled(true);
                }
                else if (!currentUser.Enabled)
                {
                    // A disabled user with nothing pending can still be saved; ProcessSave treats
                    // that as an enable.
                    view.SetSaveButtonEnabled(true);
                }
                else
                {
                    view.SetSaveButtonEnabled(false);
                }
            }
            else
            {
                view.SetSaveButtonEnabled(false);
            }

            // The underscore marks the keyboard access key in the WPF button text; the caption
            // reads Enable for disabled users and Upload otherwise.
            if (!currentUser.Enabled)
            {
                // Disabled users see Enable on the Save button instead of Upload.
                view.SetSaveButtonContent("_Enable");
            }
            else
            {
                view.SetSaveButtonContent("Up_load");
            }

            if (currentUser.LastUpload == DateTime.MinValue)
            {
                view.SetUpdateStatusColor(System.Windows.Media.Brushes.Red);
            }
            else if (currentUser.LastModified > currentUser.LastUpload)
            {
                view.SetUpdateStatusColor(System.Windows.Media.Brushes.Red);
            }
            else
            {
                view.SetUpdateStatusColor(System.Windows.Media.Brushes.Black);
            }

            // Primary users have their provider type locked.
            if (currentUser.Primary)
            {
                view.SetProviderTypeEnabled(false);
            }
            else
            {
                view.SetProviderTypeEnabled(true);
            }
        }

        #endregion

        #region background worker methods

        /// <summary>
        /// Runs on the worker thread and does not call the view; progress text reaches the dialog
        /// only through ReportProgress.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TraceLog.LogInformation("UserPresenter.backgroundWorker_DoWork: Begin");

            // User being uploaded is confirmed so set to true just in case user comes in as false
            currentUser.Confirmed = true;

            // New users get a generated user name and password from PrepareRegistrationHandoff
            // before ProcessSave runs.
            if (currentUser.IsNew)
            {
                // Create registration handoff
                e.Result = PrepareRegistrationHandoff();
            }

            e.Result = ProcessSave();

            TraceLog.LogInformation("UserPresenter.backgroundWorker_DoWork: End");
        }

        /// <summary>
        /// Runs on the UI thread; Begin locks Cancel and Save and shows the progress indicator, and
        /// Message updates the status label.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Every ReportProgress call in this presenter passes a BackgroundWorkerProgress as
            // user state, so the cast holds for all of them.
            BackgroundWorkerProgress progress = (BackgroundWorkerProgress)e.UserState;

            switch (progress.ProgressType)
            {
                case BackgroundWorkerProgressType.Begin:
                    view.SetCancelButtonEnabled(false);
                    view.SetSaveButtonEnabled(false);
                    view.SetProgressVisibility(Visibility.Visible);
                    break;

                case BackgroundWorkerProgressType.Message:
                    view.SetUploadStatus(progress.ProgressMessage);
                    break;
            }
        }

        /// <summary>
        /// Unlocks the dialog, then chooses a branch by the type and value of the worker result.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TraceLog.LogInformation("UserPresenter.backgroundWorker_RunWorkerCompleted: Begin");

            if (e.Error != null)
            {
                TraceLog.LogError("An error has occurred saving the user data", e.Error);
            }

            // Restores the buttons that the Begin progress message disabled.
            view.SetCancelButtonEnabled(true);
            view.SetSaveButtonEnabled(true);
            view.SetProgressVisibility(Visibility.Hidden);

            // A string result is the registration handoff branch: it keeps a non-empty string for
            // later, reports an empty one, and closes in both cases.
            if (e.Result is string)
            {
                TraceLog.LogInformation("UserPresenter.backgroundWorker_RunWorkerCompleted: Registration Handoff");

                // Show registration handoff form
                string xml = (string)e.Result;
                if (!string.IsNullOrWhiteSpace(xml))
                {
                    regHandoffXml = xml;
                }
                else
                {
                    MessageBox.Show(
                        "The registration could not be initiated.  " +
                        "Detailed information has been added to the log.",
                        "ePrescribe");
                }

                // Force the user to re-select from the list
                ClearCurrentData();
                OnClosing(e);
            }
            else if ((bool)e.Result)
            {
                TraceLog.LogInformation("UserPresenter.backgroundWorker_RunWorkerCompleted: Successful");

                // After a successful save a Prescribe On Behalf - No Review user triggers a notice
                // about the rights that type grants.
                if (currentUser.ProviderType == ProviderType.PrescribeOnBehalf_NoReview)
                {
                    MessageBox.Show(
                        "A Prescribe On Behalf - No Review Required user will have " +
                        "rights to prescribe on behalf of all credentialed users.  " +
                        "If you would like to restrict this in any way, use the " +
                        "\"ePrescribe Website\" button to edit the user's rights",
                        "ePrescribe");
                }

                // Force the user to re-select from the list
                ClearCurrentData();
                OnClosing(e);
            }
            else if (!(bool)e.Result)
            {
                TraceLog.LogInformation("UserPresenter.backgroundWorker_RunWorkerCompleted: Not Successful");

                // A failed save with messages lists them in a modal dialog and refreshes the form
                // so the user can correct and retry.
                if (currentResponseMessages != null && currentResponseMessages.Count > 0)
                {
                    MessageListView view = new MessageListView();
                    view.SetHeaderMessage("The following errors have occurred uploading the user");
                    foreach (ResponseMessage message in currentResponseMessages)
                    {
                        view.AddMessage(message.ToString());
                    }
                    view.ShowDialog(this.view.ParentWindow);

                    // Rebuilds the validator and button states, which re-enables Save if an upload
                    // is still pending.
                    UpdateUI();
                }
            }

            TraceLog.LogInformation("UserPresenter.backgroundWorker_RunWorkerCompleted: End");
        }
        
        /// <summary>
        /// Returns true only when the user passed validation and the license check, the upload or
        /// enable succeeded, and the local save succeeded; any exception gives false.
        /// </summary>
        private bool ProcessSave()
        {
            bool saved = false;
            bool uploaded = false;

            TraceLog.LogInformation("UserPresenter.ProcessSave: Begin");
            // Begin disables Cancel and Save on the UI thread before any slow work starts.
            backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Begin, ""));

            try
            {
                // Reset in the finally block, so an exception during upload still clears it.
                SavingSemafor = true;

                backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Preparing..."));

                if (currentUserValidator.UserResult.IsValid)
                {
                    TraceLog.LogInformation("UserPresenter.ProcessSave: Data is valid");

                    if (CheckLicense())
                    {
                        // Only users that were never uploaded or were changed since their last
                        // upload go to the registration service.
                        if (currentUser.LastUpload == DateTime.MinValue
                            || currentUser.LastModified > currentUser.LastUpload)
                        {
                            TraceLog.LogInformation("UserPresenter.ProcessSave: Upload needed");

                            // Messages from an earlier failed attempt are dropped so only this
                            // attempt's errors are shown.
                            if (currentResponseMessages != null)
                            {
                                currentResponseMessages.Clear();
                                currentResponseMessages = null;
                            }

                            if (currentUser.IsNew)
                            {
                                TraceLog.LogInformation("UserPresenter.ProcessSave: New user");
                                // The candidate is checked with the product prefix applied, and
                                // the unprefixed name is stored; an empty result skips the upload
                                // and leaves uploaded false.
                                string uniqueUserId = CreateUniqueUserId(true);
                                if (uniqueUserId != "")
                                {
                                    currentUser.eRxUserName = uniqueUserId;
                                    backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Uploading user..."));
                                    TraceLog.LogInformation("UserPresenter.ProcessSave: Calling AddUser");
                                    UserRegistrationResponse response = model.AllscriptsData.RegistrationData.UserData.AddUser
                                        (currentUser, model.CommandLine.Product, model.OperatingMode);

                                    if (response.Success)
                                    {
                                        // The service's copy of the user replaces the local
                                        // object, so the local save stores what the registration
                                        // returned.
                                        currentUser = response.User;
                                        uploaded = true;
                                    }
                                    else
                                    {
                                        currentResponseMessages = response.ResponseMessages;

                                        TraceLog.LogError("UserPresenter.Save: User upload failed");
                                        backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Upload failed"));
                                    }
                                }
                            }
                            else
                            {
                                backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Uploading user..."));
                                TraceLog.LogInformation("UserPresenter.ProcessSave: Calling UpdateUser");
                                UserRegistrationResponse response = model.AllscriptsData.RegistrationData.UserData.UpdateUser
                                    (currentUser, model.CommandLine.Product, model.OperatingMode);

                                uploaded = response.Success;
                                if (response.Success)
                                {
                                    // Marks the update as uploaded; SaveUserToLocalDB stamps
                                    // LastUpload again just after.
                                    currentUser.LastUpload = DateTime.UtcNow;
                                }
                                else
                                {
                                    currentResponseMessages = response.ResponseMessages;

                                    TraceLog.LogError("UserPresenter.Save: User upload failed");
                                    backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Upload failed"));
                                }
                            }
                        }
                        else if (!currentUser.Enabled)
                        {
                            // Enable of an existing user/provider does not require an upload/registration
                            uploaded = true;
                        }

                        if (uploaded)
                        {
                            // The local copy is written only after the remote side succeeded or no
                            // upload was needed for an enable.
                            saved = SaveUserToLocalDB(true);
                        }
                    }
                    else
                    {
                        CreateInvalidLicenseMessages();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error saving user", ex);
                backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "An error has occurred"));
                saved = false;
            }
            finally
            {
                // Cleared on every path so a later refresh can enable Save again.
                SavingSemafor = false;
            }

            TraceLog.LogInformation("UserPresenter.ProcessSave: End");

            return saved;
        }

        /// <summary>
        /// Tries names ending in .1, .2 and upwards against the registration service until one is
        /// free, the service can't tell, or 99 attempts have been made.
        /// </summary>
        private string CreateUniqueUserId(bool checkWithPrefix)
        {
            string unique = "";
            string potentialUnique = "";
            int counter = 0;
            // Nullable so the service can report unknown; a null ends the loop because the
            // condition only continues on true, and the result becomes empty.
            bool? exists = true;

            TraceLog.LogInformation("UserPresenter.CreateUniqueUserId: Begin");
            backgroundWorker.ReportProgress
                (0, new BackgroundWorkerProgress
                        (BackgroundWorkerProgressType.Message, "Creating unique user id..."));

            // The loop continues only while the last checked name is known to exist.
            while (exists == true)
            {
                TraceLog.LogInformation(string.Format("UserPresenter.CreateUniqueUserId: Attempt {0}", counter));

                // Incremented before the name is built, so the first candidate ends in .1 and the
                // hundredth pass stops the loop without a check.
                counter++;

                // Limit number of attempts
                if (counter >= 100)
                {
                    exists = false;
                }
                else
                {
                    // Create the name and check it
                    unique = CreateUserName(counter);
                    // With the prefix, the free name found is the one the service will hold after
                    // the prefix is added, while the returned value stays unprefixed.
                    if (checkWithPrefix)
                    {
                        // Make sure the uploaded version of the name doesn't already exist also
                        potentialUnique = AppendPrefix(unique);
                    }
                    else
                    {
                        potentialUnique = unique;
                    }

                    // True means taken and tries the next counter, false means free, and null
                    // means the check failed.
                    exists = model.AllscriptsData.RegistrationData.UserData.UserNameExists
                        (potentialUnique, model.OperatingMode);
                }
            }

            // Reports the outcome and clears the result when uniqueness could not be decided.
            if (counter <= 100)
            {
                if (exists == null)
                {
                    TraceLog.LogInformation("UserPresenter.CreateUniqueUserId: Unknown if name is unique because of error");

                    backgroundWorker.ReportProgress(0,
                        new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Error creating unique user id"));

                    unique = "";
                }
                else
                {
                    TraceLog.LogInformation("UserPresenter.CreateUniqueUserId: Unique name found");

                    backgroundWorker.ReportProgress(0,
                        new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Unique user name created"));
                }
            }
            else
            {
                TraceLog.LogInformation("UserPresenter.CreateUniqueUserId: Unique name not found");

                backgroundWorker.ReportProgress(0,
                    new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Unique user name could not be created"));

                unique = "";
            }

            return unique;
        }

        /// <summary>
        /// Adds the partner prefix chosen by the product's integer value; index 0 is an empty
        /// prefix and returns the name unchanged.
        /// </summary>
        private string AppendPrefix(string orig)
        {
            // PartnerPrefixes exist for each product
            string[] PartnerPrefixes = 
            { 
                "",
                "hsspecial_",
                "hsdtx_",
                "hschein_",
                "hsezd_"
            };

            // Each ProductType value must have a matching position in the array or indexing goes
            // out of range.
            return string.Format("{0}{1}", PartnerPrefixes[(int)model.CommandLine.Product], orig);
        }

        /// <summary>
        /// Only Doctor users use up a license: new Doctors need an available user, and existing
        /// users need one only when they were not Doctors before.
        /// </summary>
        private bool CheckLicense()
        {
            bool canUpload = false;

            backgroundWorker.ReportProgress(
                0, new BackgroundWorkerProgress
                    (BackgroundWorkerProgressType.Message, "Checking license..."));

            // Every non-Doctor type is allowed without touching the license count.
            if (currentUser.ProviderType == ProviderType.Doctor)
            {
                if (currentUser.IsNew)
                {
                    if (currentLicense.AvailableUsers > 0)
                    {
                        canUpload = true;
                    }
                }
                else
                {
                    // An existing Doctor keeps its license; a Staff user changed to Doctor needs
                    // AvailableUsers above zero, as a new Doctor does.
                    if (originalProviderType == ProviderType.Doctor)
                    {
                        canUpload = true;
                    }
                    else if (currentLicense.AvailableUsers > 0)
                    {
                        canUpload = true;
                    }
                }
            }
            else
            {
                canUpload = true;
            }

            if (canUpload)
            {
                backgroundWorker.ReportProgress(
                    0, new BackgroundWorkerProgress
                        (BackgroundWorkerProgressType.Message, "License available for user..."));
            }
            else
            {
                backgroundWorker.ReportProgress(
                    0, new BackgroundWorkerProgress
                        (BackgroundWorkerProgressType.Message, "No licenses available for user..."));
            }

            return canUpload;
        }

        /// <summary>
        /// Replaces any earlier messages with three lines ending in the product's phone number; the
        /// completed handler lists them after an unsuccessful save.
        /// </summary>
        private void CreateInvalidLicenseMessages()
        {
            currentResponseMessages = new List<ResponseMessage>();
            currentResponseMessages.Add(new ResponseMessage("", "The user could not be added."));
            currentResponseMessages.Add(new ResponseMessage("", "You have reached the maximum number of users."));
            string phone = ProductInformation.GetAdvertisementPhoneNumber(model.CommandLine.Product);
            string message = string.Format("Call {0} to add additional users.", phone);
            currentResponseMessages.Add(new ResponseMessage("", message));
        }

        /// <summary>
        /// Builds the base name from the id, last name and first name, cuts it to 17 characters and
        /// appends the counter.
        /// </summary>
        private string CreateUserName(int counter)
        {
            string username = "";

            // HomeTown does not require a login name
            if (model.CommandLine.Product == ProductType.HomeTown && currentProvider == null)
            {
                // HomeTown without a provider takes the base from the logon user; without a logon
                // user either, the base stays empty and the result is a dot and the counter, such
                // as .1.
                if (currentLogonUser != null)
                {
                    username = string.Format("{0}.{1}.{2}",
                        currentLogonUser.LogonUserId,
                        currentLogonUser.LastName,
                        currentLogonUser.FirstName);
                }
            }
            else if (currentProvider != null)
            {
                // Any product with a provider takes the base from it, e.g. display id P100, last
                // name Montgomery, first name Alexandra gives P100.Montgomery.Alexandra.
                username = string.Format("{0}.{1}.{2}",
                    currentProvider.DisplayId,
                    currentProvider.LastName,
                    currentProvider.FirstName);
            }

            if (username != null)
            {
                // The example above is 25 characters and is cut to P100.Montgomery.A, the first
                // 17.
                if (username.Length > 17)
                {
                    username = username.Substring(0, 17);
                }

                // Counter 1 turns P100.Montgomery.A into P100.Montgomery.A.1.
                username = string.Format("{0}.{1}", username, counter);
            }

            return username;
        }

        /// <summary>
        /// For new users, checks validity and license again, picks an unprefixed unique name and
        /// sets a generated password before ProcessSave uploads.
        /// </summary>
        private string PrepareRegistrationHandoff()
        {
            string html = "";

            TraceLog.LogInformation("UserPresenter.PrepareRegistrationHandoff: Begin");
            backgroundWorker.ReportProgress(
                0, new BackgroundWorkerProgress
                    (BackgroundWorkerProgressType.Begin, ""));

            try
            {
                backgroundWorker.ReportProgress(
                    0, new BackgroundWorkerProgress
                        (BackgroundWorkerProgressType.Message, "Preparing..."));

                if (currentUserValidator.UserResult.IsValid)
                {
                    TraceLog.LogInformation("UserPresenter.PrepareRegistrationHandoff: Data is valid");

                    if (CheckLicense())
                    {
                        TraceLog.LogInformation("UserPresenter.PrepareRegistrationHandoff: Creating user id");
                        string uniqueUserId = CreateUniqueUserId(false);
                        if (uniqueUserId != "")
                        {
                            currentUser.eRxUserName = uniqueUserId;

                            // Default password to a guid
                            string password = Guid.NewGuid().ToString();

                            // A Guid string is 36 characters; DorroNia and CHEINS keep only the
                            // first 10, which are eight hex digits, a hyphen and one more digit.
                            switch (model.CommandLine.Product)
                            {
                                case ProductType.DorroNia:
                                case ProductType.CHEINS:
                                    // The other products keep the full 36-character Guid text.
                                    password = password.Substring(0, 10);
                                    break;
                            }

                            // The password is stored on the user in the form returned by
                            // GetDBString and is not written to the log.
                            currentUser.eRxUserPassword = UserDataUtility.GetDBString(password);
                            TraceLog.LogInformation(
                                string.Format("UserPresenter.PrepareRegistrationHandoff: UserName: {0}, UserGUID: {1}",
                                    currentUser.eRxUserName,
                                    currentUser.eRxUserGuid));

                            TraceLog.LogInformation("UserPresenter.PrepareRegistrationHandoff: Creating registration handoff html");
                        }
                    }
                    else
                    {
                        CreateInvalidLicenseMessages();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error saving user", ex);
                backgroundWorker.ReportProgress(
                    0, new BackgroundWorkerProgress
                        (BackgroundWorkerProgressType.Message, "An error has occurred"));
                html = "";
            }

            TraceLog.LogInformation("UserPresenter.PrepareRegistrationHandoff: End");

            return html;
        }

        #endregion

        #region web view methods

        private string GetVersion()
        {
            string version = "";

            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            if (path != null)
            {
                version = System.Diagnostics.FileVersionInfo.GetVersionInfo(path).FileVersion;
            }

            return version;
        }

        private void browserView_Loaded(object sender, RoutedEventArgs e)
        {
            TraceLog.LogInformation("UserPresenter.browserView_Loaded: Begin");

            try
            {
                browserView.NavigateTo(regHandoffXml);
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Could not navigate to registration page.", ex);
                MessageBox.Show("An error has occurred navigating to the registration page",
                    "ePrescribe - Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }

            TraceLog.LogInformation("UserPresenter.browserView_Loaded: End");
        }

        #endregion

        #region common utility methods

        /// <summary>
        /// Marks the user enabled and uploaded now, then saves locally; the progress messages are
        /// sent only when reportProgress is true.
        /// </summary>
        private bool SaveUserToLocalDB(bool reportProgress)
        {
            bool saved = false;

            // Always set enabled flag when saving
            currentUser.Enabled = true;
            // After this stamp LastModified is no later than LastUpload, so the next refresh shows
            // No upload needed and leaves Save disabled.
            currentUser.LastUpload = DateTime.UtcNow;

            if (reportProgress)
            {
                backgroundWorker.ReportProgress(
                    0, new BackgroundWorkerProgress
                        (BackgroundWorkerProgressType.Message, "Upload successful"));
            }

            TraceLog.LogInformation("UserPresenter.SaveUserToLocalDB: Upload successful");
            TraceLog.LogInformation("UserPresenter.SaveUserToLocalDB: Saving locally");

            // A false from the local save is logged and reported as a failed save, even though the
            // upload already succeeded.
            if (model.LocalData.UserData.Save(currentUser))
            {
                TraceLog.LogInformation("UserPresenter.SaveUserToLocalDB: User saved to local database successfully");
                if (reportProgress)
                {
                    backgroundWorker.ReportProgress(
                        0, new BackgroundWorkerProgress
                            (BackgroundWorkerProgressType.Message, "Save successful"));
                }
                saved = true;
            }
            else
            {
                TraceLog.LogError("UserPresenter.SaveUserToLocalDB: User could not be saved to local database.");
                if (reportProgress)
                {
                    backgroundWorker.ReportProgress(
                        0, new BackgroundWorkerProgress
                            (BackgroundWorkerProgressType.Message, "User could not be saved"));
                }
            }

            return saved;
        }

        #endregion

        #region view event handlres

        /// <summary>
        /// Opens the provider picker modally; on confirmation copies the provider's data into the
        /// user and refreshes the form.
        /// </summary>
        private void view_SelectProviderClicked(object sender, EventArgs e)
        {
            SelectProviderPresenter presenter =
                new SelectProviderPresenter(new SelectProviderView(), model, currentSite);

            bool? result = presenter.ShowDialog(view.ParentWindow);
            if (result == true)
            {
                currentProvider = presenter.SelectedProvider;
                currentUser.AddProviderData(currentProvider);
                // Outside HomeTown the user's local ids are the provider's ids; HomeTown keeps
                // them for the logon user.
                if (model.CommandLine.Product != ProductType.HomeTown)
                {
                    currentUser.LocalUserId1 = currentProvider.LocalProviderId1;
                    currentUser.LocalUserId2 = currentProvider.LocalProviderId2;
                }
                // Stamping LastModified makes the upload pending, which enables Save and turns the
                // status red.
                currentUser.LastModified = DateTime.UtcNow;

                UpdateUI();
            }
        }

        /// <summary>
        /// Opens the logon user picker modally and links the chosen logon user to the user being
        /// edited.
        /// </summary>
        private void view_SelectLogonUserClicked(object sender, EventArgs e)
        {
            SelectLogonUserPresenter presenter =
                new SelectLogonUserPresenter(new SelectLogonUserView(), model, currentSite);

            bool? result = presenter.ShowDialog(view.ParentWindow);
            if (result == true)
            {
                currentLogonUser = presenter.SelectedLogonUser;

                // Without a provider the logon user supplies the user's data; with one only the
                // first local id is set, so the provider's data stays.
                if (currentProvider == null)
                {
                    currentUser.AddLogonUserData(currentLogonUser);
                }
                else
                {
                    // Only the first local id is changed here; the second keeps the provider's
                    // value.
                    currentUser.LocalUserId1 = currentLogonUser.LogonUserId;
                }

                currentUser.LastModified = DateTime.UtcNow;

                UpdateUI();
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread and closes the dialog only when the disable
        /// succeeds.
        /// </summary>
        private void view_DisableClicked(object sender, EventArgs e)
        {
            // On failure the presenter keeps its state so the dialog stays usable.
            if (UserDataUtility.DisableUser(currentUser, model))
            {
                ClearCurrentData();
                OnClosing(e);
            }
            else
            {
                MessageBox.Show("The user could not be disabled", "Administration - ePrescribe");
            }
        }

        /// <summary>
        /// Starts the background save; RunWorkerCompleted decides whether the dialog closes.
        /// </summary>
        private void view_SaveClicked(object sender, EventArgs e)
        {
            // The checkbox is read on the UI thread before the worker starts, so the worker reads
            // the admin flag only from the user object.
            currentUser.AdminRights = view.GetAdminChecked();

            // RunWorkerAsync throws if the worker is still busy, so a second click before the
            // save button is disabled is ignored.
            if (!backgroundWorker.IsBusy)
            {
                backgroundWorker.RunWorkerAsync();
            }
        }

        private void view_CancelClicked(object sender, EventArgs e)
        {
            ClearCurrentData();

            OnClosing(e);
        }

        /// <summary>
        /// Copying the delegate to a local first means a subscriber that unsubscribes between the
        /// null test and the call can't cause a null invocation.
        /// </summary>
        protected virtual void OnClosing(EventArgs e)
        {
            EventHandler handler = Closing;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Applies a new provider type from the drop-down, ignoring no selection, a cleared user or
        /// the same value being reselected.
        /// </summary>
        private void view_ProviderTypeChanged(object sender, EventArgs e)
        {
            BasicListItem item = view.GetProviderType();
            // Reselecting the same value does nothing, so LoadUserDataIntoView setting the current
            // type does not mark the user modified.
            if (item != null && currentUser != null && item.Value != (int)currentUser.ProviderType)
            {
                currentUser.ProviderType = (ProviderType)item.Value;
                currentUser.LastModified = DateTime.UtcNow;

                UpdateUI();
            }
        }

        /// <summary>
        /// Drops all per-user state so the next ShowView starts fresh; handlers that run afterwards
        /// find currentUser null and return.
        /// </summary>
        private void ClearCurrentData()
        {
            currentSite = null;
            currentUser = null;
            currentLogonUser = null;
            currentProvider = null;

            view.ClearUI();
        }

        /// <summary>
        /// Only HomeTown users without a linked provider may override the email; other cases keep
        /// the email from the provider data.
        /// </summary>
        private void view_EmailChanged(object sender, TextChangedEventArgs e)
        {
            // dataIsLoading for the first TextChanged event after load
            // LogonUser is only available when the user chooses to override
            // the provider email address

            if (!dataIsLoading
                && model.CommandLine.Product == ProductType.HomeTown
                && currentUser != null
                && string.IsNullOrWhiteSpace(currentUser.LocalProviderId1))
            {
                // The view's text becomes the user's email at once, and the stamp marks an upload
                // as pending.
                currentUser.Email = view.GetEmail();
                currentUser.LastModified = DateTime.UtcNow;

                // Only validation and button states are refreshed, not the field contents, so the
                // text being typed is not rewritten.
                currentUserValidator = new UserValidator(currentUser, model.CommandLine.Product);

                LoadValidationIntoView();
                SetViewControlProperties();
            }
        }

        /// <summary>
        /// Applies the admin checkbox, stamps the change and refreshes the whole form; changes made
        /// while data loads are ignored.
        /// </summary>
        private void view_AdminCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (!dataIsLoading && currentUser != null)
            {
                currentUser.AdminRights = view.GetAdminChecked();
                currentUser.LastModified = DateTime.UtcNow;

                UpdateUI();
            }
        }

        #endregion
    }
}
