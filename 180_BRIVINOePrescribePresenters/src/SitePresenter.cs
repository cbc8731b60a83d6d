/*
 * Drives a site editing window: it fills an ISiteView from one Site, rebuilds a SiteValidator
 * after each change, and turns the view's button events into edits of that Site. ShowView has to
 * run first, because it sets currentSite, which the handlers read. Grouping and membership changes
 * go through modal dialogs and a set of rules that query the local member, user and patient
 * counts. Saving runs on a BackgroundWorker: ProcessOk uploads the site to the remote registration
 * data when it is new or changed, then saves it locally. The completion handler then refreshes the
 * view, lists the errors or raises Closing.
 */
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.UI.Default;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace BRIVINO.ePrescribe.Presenters
{
    internal class SitePresenter
    {
        /// <summary>
        /// Raised when the view should go away: on Cancel, and for central administrators of some
        /// products after a successful save or disable.
        /// </summary>
        public event EventHandler                                       Closing;
        /// <summary>
        /// Passed straight on from the view so an outer presenter can open the user list; this
        /// class does not handle it.
        /// </summary>
        public event EventHandler                                       UsersClicked;

        private PrescribeData                                           model;
        private ISiteView                                               view;
        /// <summary>
        /// The Site being edited. It is set in ShowView and replaced by the response's site after a
        /// successful add in ProcessOk.
        /// </summary>
        private Site                                                    currentSite;
        /// <summary>
        /// Rebuilt from currentSite on each UpdateUI call. It stays null until the first UpdateUI,
        /// so the methods that read it must run after that.
        /// </summary>
        private SiteValidator                                           currentSiteValidator;
        /// <summary>
        /// Error messages from the last failed upload. ProcessOk fills it on the worker thread and
        /// the completion handler reads it to list the errors.
        /// </summary>
        private List<ResponseMessage>                                   currentResponseMessages;

        /// <summary>
        /// Created once and reused. OK is ignored while it is busy, so only one save runs at a
        /// time.
        /// </summary>
        private BackgroundWorker                                        backgroundWorker;

        /// <summary>
        /// Indexed by the numeric SiteGrouping value in LoadSiteDataIntoView, so the entry order
        /// must follow the enum's numbering; a value above 3 would throw IndexOutOfRangeException.
        /// </summary>
        private String[]                                                locationGroupingDescription =
                                                                        {
                                                                            "Unknown",
                                                                            "Stand-Alone",
                                                                            "Group",
                                                                            "Member"
                                                                        };

        /// <summary>
        /// Entry 0 is a placeholder that stands for an empty Site.TimeZone in both directions:
        /// view_TimeZoneChanged turns it into "" and LoadSiteDataIntoView shows it for a blank
        /// value.
        /// </summary>
        private String[]                                                timeZoneDescription =
                                                                        {
                                                                            "(Select)",
                                                                            "US Mountain Standard Time",
                                                                            "Mountain Standard Time",
                                                                            "US Eastern Standard Time",
                                                                            "Central America Standard Time",
                                                                            "Atlantic Standard Time",
                                                                            "SA Western Standard Time",
                                                                            "Canada Central Standard Time",
                                                                            "Alaskan Standard Time",
                                                                            "Pacific Standard Time",
                                                                            "Hawaiian Standard Time",
                                                                            "Eastern Standard Time",
                                                                            "Mid-Atlantic Standard Time",
                                                                            "Central Standard Time"
                                                                        };

        /// <summary>
        /// Only wires up handlers here; nothing reads currentSite until ShowView supplies it.
        /// </summary>
        public SitePresenter(PrescribeData tempModel, ISiteView tempView)
        {
            model                                       = tempModel;
            view                                        = tempView;
            view.CancelClicked                         += view_CancelClicked;
            view.OkClicked                             += view_OkClicked;
            view.MemberOfClicked                       += view_MemberOfClicked;
            view.UsersClicked                          += view_UsersClicked;
            view.DisableClicked                        += view_DisableClicked;
            view.GroupingClicked                       += view_GroupingClicked;
            view.WebsiteClicked                        += view_WebsiteClicked;
            view.TimeZoneChanged                       += view_TimeZoneChanged;

            backgroundWorker                            = new BackgroundWorker();
            // Progress reporting must be on, because ProcessOk calls ReportProgress to drive the
            // buttons and the status text.
            backgroundWorker.WorkerReportsProgress      = true;
            backgroundWorker.ProgressChanged           += backgroundWorker_ProgressChanged;
            backgroundWorker.DoWork                    += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted        += backgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Sets the product-specific captions, shows the window, gives a new site its starting
        /// grouping and then draws everything through UpdateUI.
        /// </summary>
        public void ShowView(Site site)
        {
            currentSite                                 = site;

            view.SetProduct(model.CommandLine.Product);

            // Both this check and the product switch below only ever change the caption to
            // "Close"; otherwise the view keeps its own default text.
            if(!model.CommandLine.CentralAdministrator)
            {
                view.SetCancelButtonContent("Close");
            }

            switch (model.CommandLine.Product)
            {
                case ProductType.Pelnero:
                    view.SetCancelButtonContent("Close");
                    break;
                case ProductType.DorroNia:
                    view.SetCancelButtonContent("Close");
                    break;
            }

            view.SetTimeZoneSource(timeZoneDescription);

            view.ShowView();

            // A new site starts with a grouping here. For the two products listed it comes from a
            // dialog, and if the user cancels that dialog GetSiteGroupingFromUser returns
            // SiteGrouping.Unknown.
            if (currentSite.IsNew() )
            {
                switch (model.CommandLine.Product)
                {
                    case ProductType.UtahMedications:
                    case ProductType.Traxis:
                        currentSite.Grouping            = GetSiteGroupingFromUser();
                        break;
                    default:
                        currentSite.Grouping            = SiteGrouping.StandAlone;
                        break;
                }
            }

            UpdateUI();
        }

        public void HideView()
        {
            view.HideView();
        }

        private void view_GroupingClicked(object sender, EventArgs e)
        {
            GetNewSiteGrouping();
        }

        /// <summary>
        /// Acts only on an enabled site: it clears Enabled, saves locally, and then either
        /// refreshes the view or, for a central administrator outside the two products listed,
        /// raises Closing.
        /// </summary>
        private void view_DisableClicked(object sender, EventArgs e)
        {
            if(currentSite.Enabled == true)
            {
                TraceLog.LogInformation("SitePresenter: Disabling site...");

                currentSite.Enabled                         = false;
                // If the local save fails only a warning is logged, and the view is not refreshed.
                if (model.LocalData.SiteData.Save(currentSite))
                {
                    TraceLog.LogInformation("SitePresenter: Site disabled");

                    if (model.CommandLine.CentralAdministrator)
                    {
                        switch (model.CommandLine.Product)
                        {
                            case ProductType.Pelnero:
                            case ProductType.DorroNia:
                                UpdateUI();
                                break;
                            default:
                                OnClosing(e);
                                break;
                        }
                    }
                    else
                    {
                        UpdateUI();
                    }
                }
                else
                {
                    TraceLog.LogWarning("SitePresenter: Site could not be disabled");
                }
            }
        }

        private void view_UsersClicked(object sender, EventArgs e)
        {
            OnUsersClicked(e);
        }

        /// <summary>
        /// Opens a modal list of every local site. On OK it copies the chosen site's two IDs and
        /// its name into the membership fields; on cancel nothing changes.
        /// </summary>
        private void view_MemberOfClicked(object sender, EventArgs e)
        {
            ISelectLocationView                                       selectSiteView = new SelectSiteView();
            selectSiteView.SetDataGridSource(model.LocalData.SiteData.GetList());

            bool? result                                            = selectSiteView.ShowDialog(view.ParentWindow);

            if (result == true)
            {
                SiteListItem selectedSite                           = selectSiteView.SelectedSiteListItem;

                // Only the membership fields are set here; Grouping and LastModified stay as they
                // are.
                currentSite.MemberOfSiteId1                         = selectedSite.LocalSiteId1;
                currentSite.MemberOfSiteId2                         = selectedSite.LocalSiteId2;
                currentSite.MemberOfSiteName                        = selectedSite.SiteName;

                UpdateUI();
            }

            selectSiteView                                          = null;
        }

        /// <summary>
        /// Starts the background save. A new site first needs a Yes in the warning box, except for
        /// the two products that skip that prompt.
        /// </summary>
        private void view_OkClicked(object sender, EventArgs e)
        {
            bool                                                    okToContinue = true;

            if (currentSite.IsNew())
            {
                switch (model.CommandLine.Product)
                {
                    case ProductType.Pelnero:
                    case ProductType.DorroNia:
                        okToContinue                                = true;
                        break;
                    default:
                        okToContinue                                = MessageBox.Show("WARNING: This process cannot be undone.\nThe site grouping and membership will be permanent once completed.\nAre you sure you wish to continue?", "Warning - ePrescribe", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
                        break;
                }
            }

            // RunWorkerAsync throws InvalidOperationException if the worker is still running, so a
            // second click during a save is ignored.
            if (okToContinue && !backgroundWorker.IsBusy)
            {
                backgroundWorker.RunWorkerAsync();
            }
        }

        private void view_CancelClicked(object sender, EventArgs e)
        {
            OnClosing(e);
        }

        //---------------------------------------------------------------
        // Events
        //---------------------------------------------------------------
        protected virtual void OnClosing(EventArgs e)
        {
            // Copying the delegate to a local first means a handler that unsubscribes between the
            // null check and the call cannot cause a NullReferenceException.
            EventHandler handle                                     = Closing;
            if (handle != null)
            {
                handle(this, e);
            }
        }

        /// <summary>
        /// Raises UsersClicked with the arguments the view supplied.
        /// </summary>
        protected virtual void OnUsersClicked(EventArgs e)
        {
            EventHandler handle                                     = UsersClicked;
            if (handle != null)
            {
                handle(this, e);
            }
        }

        private void view_WebsiteClicked(object sender, EventArgs e)
        {
            SsoToWebsite();
        }

        /// <summary>
        /// Opens the admin website in a browser view. This happens only when the user given on the
        /// command line exists locally and belongs to currentSite as
        /// UserDataUtility.UserBelongsToSite defines it.
        /// </summary>
        private void SsoToWebsite()
        {
            // UserDataUtility.Get also fills in the user's license and partner IDs, which the
            // single sign-on presenter can use.
            User user                                               = UserDataUtility.Get(model.CommandLine.UserId1, model.CommandLine.UserId2, model);

            if (user != null)
            {
                if (UserDataUtility.UserBelongsToSite(user, currentSite, model))
                {
                    IBrowserView                                                browserView         = new BrowserView();
                    browserView.SetTitle("Administration - ePrescribe");

                    {
                        PrescribePresenter                                      presenter           = new PrescribePresenter(browserView, model);
                        presenter.Show(SingleSignOnMode.Admin);
                    }
                }
                else
                {
                    // Reached when the user's site is neither this site, its parent, nor one of
                    // its members.
                    MessageBox.Show("The current user is not an administrator for this site.", "ePrescribe");
                }
            }
            else
            {
                MessageBox.Show("The current user has not been enabled for use with ePrescribe.", "ePrescribe");
            }
        }

        /// <summary>
        /// Copies the selected time zone into the site, turning the placeholder back into an empty
        /// string, and stamps LastModified so the site counts as needing an upload.
        /// </summary>
        private void view_TimeZoneChanged(object sender, EventArgs e)
        {
            String timeZone                                         = view.GetTimeZone();
            if (timeZone == timeZoneDescription[0])
            {
                timeZone                                            = "";
            }

            currentSite.TimeZone                                    = timeZone;
            // Any LastModified later than LastUpload marks the site "Upload pending" and enables
            // OK.
            currentSite.LastModified                                = DateTime.UtcNow;

            UpdateUI();
        }

        //---------------------------------------------------------------
        // Private methods
        //---------------------------------------------------------------
        private void LoadSiteDataIntoView()
        {
            // Clears the view first so that fields this method does not set, such as the site name
            // for other products, do not keep stale values.
            view.ClearUI();

            if (currentSite != null)
            {
                // The two products listed last show the short name in brackets, for example "Main
                // Clinic [MC]"; any product not listed leaves the name blank.
                switch (model.CommandLine.Product)
                {
                    case ProductType.DorroNia:
                    case ProductType.Pelnero:
                        view.SetSiteName(currentSite.SiteName);
                        break;
                    case ProductType.UtahMedications:
                    case ProductType.Traxis:
                        view.SetSiteName(String.Format("{0} [{1}]", currentSite.SiteName, currentSite.SiteShortName));
                        break;
                    default:
                        break;
                }

                view.SetAddress(currentSite.FullAddress);

                view.SetPhoneNumber(currentSite.FormattedPhoneNumber);

                view.SetFaxNumber(currentSite.FormattedFaxNumber);

                if (String.IsNullOrWhiteSpace(currentSite.TimeZone))
                {
                    view.SetTimeZone(timeZoneDescription[0]);
                }
                else
                {
                    view.SetTimeZone(currentSite.TimeZone);
                }

                // The cast gives the array index, for example Group shows "Group" and Child shows
                // "Member".
                view.SetGrouping(locationGroupingDescription[(int)currentSite.Grouping]);

                // Only a member (Child) site has a parent to show. It reads "(Select)" until one
                // is picked, and every other grouping shows "N/A".
                if (currentSite.Grouping == SiteGrouping.Child)
                {
                    if (string.IsNullOrEmpty(currentSite.MemberOfSiteName))
                    {
                        view.SetMemberOf("(Select)");
                    }
                    else
                    {
                        view.SetMemberOf(currentSite.MemberOfSiteName);
                    }
                }
                else
                {
                    view.SetMemberOf("N/A");
                }


                // Member sites are never uploaded. Otherwise a site is pending if it was never
                // uploaded (LastUpload still at MinValue) or changed afterwards; for example, an
                // upload at 10:00 followed by an edit at 10:05 is pending.
                if (currentSite.Grouping == SiteGrouping.Child)
                {
                    view.SetUploadStatus("No upload needed");
                }
                else if(currentSite.LastUpload == DateTime.MinValue)
                {
                    view.SetUploadStatus("Upload pending");
                }
                else if(currentSite.LastModified > currentSite.LastUpload)
                {
                    view.SetUploadStatus("Upload pending");
                }
                else
                {
                    view.SetUploadStatus("No upload needed");
                }
            }
        }

        /// <summary>
        /// Sets which buttons are enabled and what they say from the site's state and the current
        /// validation. UpdateUI calls it after the validator is rebuilt.
        /// </summary>
        private void SetViewControlProperties()
        {
            // A disabled site hides Disable, locks the Users button and turns OK into an "Enable"
            // action.
            if (currentSite.Enabled == true)
            {
                view.SetDisableButtonVisibility(Visibility.Visible);
                view.SetUsersButtonEnabled(true);
                view.SetOkButtonContent("_Save");
            }
            else
            {
                view.SetDisableButtonVisibility(Visibility.Hidden);
                view.SetUsersButtonEnabled(false);
                view.SetOkButtonContent("En_able");
            }

            view.SetGroupingButtonEnabled(true);

            // The parent can be picked only while a new site is a member; once a site exists its
            // membership can no longer be changed here.
            if (currentSite.IsNew())
            {
                if (currentSite.Grouping == SiteGrouping.Child)
                {
                    view.SetMemberOfButtonEnabled(true);
                }
                else
                {
                    view.SetMemberOfButtonEnabled(false);
                }
            }
            else
            {
                view.SetMemberOfButtonEnabled(false);
            }

            // Any validation failure blocks OK. If validation passes, a disabled site can always
            // be re-enabled, and an enabled one only when something changed since its last upload.
            if(!currentSiteValidator.SiteResult.IsValid)
            {
                view.SetOkButtonEnabled(false);
            }
            else
            {
                if (currentSite.Enabled == false)
                {
                    view.SetOkButtonEnabled(true);
                }
                else if (currentSite.LastUpload > currentSite.LastModified)
                {
                    // Nothing has changed since the last upload. Equal times still fall through to
                    // the enabled branch below.
                    view.SetOkButtonEnabled(false);
                }
                else
                {
                    view.SetOkButtonEnabled(true);
                }
            }


            // Uses the same rules as the upload status text in LoadSiteDataIntoView, so red means
            // the text reads "Upload pending".
            if (currentSite.Grouping == SiteGrouping.Child)
            {
                view.SetUpdateStatusColor(Brushes.Black);
            }
            else
            {
                if(currentSite.LastUpload == DateTime.MinValue)
                {
                    view.SetUpdateStatusColor(Brushes.Red);
                }
                else if(currentSite.LastModified > currentSite.LastUpload)
                {
                    view.SetUpdateStatusColor(Brushes.Red);
                }
                else
                {
                    view.SetUpdateStatusColor(Brushes.Black);
                }
            }
        }

        /// <summary>
        /// Member sites show only the grouping and parent checks; other sites show the name,
        /// address, phone, fax and time zone checks instead.
        /// </summary>
        private void LoadValidationIntoView()
        {
            view.SetGroupingValidity(currentSiteValidator.GroupingResult.IsValid, currentSiteValidator.GroupingResult.Message);

            if (currentSite.Grouping == SiteGrouping.Child)
            {
                view.SetMemberOfValidity(currentSiteValidator.MemberOfResult.IsValid, currentSiteValidator.MemberOfResult.Message);
            }
            else
            {
                view.SetSiteNameValidity(currentSiteValidator.SiteNameResult.IsValid, currentSiteValidator.SiteNameResult.Message);
                view.SetAddressValidity(currentSiteValidator.FullAddressResult.IsValid, currentSiteValidator.FullAddressResult.Message);
                view.SetPhoneNumberValidity(currentSiteValidator.PhoneResult.IsValid, currentSiteValidator.PhoneResult.Message);
                view.SetFaxNumberValidity(currentSiteValidator.FaxResult.IsValid, currentSiteValidator.FaxResult.Message);
                view.SetTimeZoneValidity(currentSiteValidator.TimeZoneResult.IsValid, currentSiteValidator.TimeZoneResult.Message);
            }
        }

        /// <summary>
        /// Asks for a grouping and applies it only when the user confirmed a different value. A
        /// cancelled dialog returns Unknown, which is ignored.
        /// </summary>
        private void GetNewSiteGrouping()
        {
            SiteGrouping newGrouping                                = GetSiteGroupingFromUser();

            if (newGrouping != SiteGrouping.Unknown && newGrouping != currentSite.Grouping)
            {
                currentSite.Grouping                                = newGrouping;
                // Stamping LastModified makes the new grouping count as a pending upload.
                currentSite.LastModified                            = DateTime.UtcNow;

                //If the site is changing to a group, point its membership to itself
                if (currentSite.Grouping == SiteGrouping.Group)
                {
                    // A group acts as its own parent, so its membership IDs are its own IDs.
                    currentSite.MemberOfSiteId1                     = currentSite.LocalSiteId1;
                    currentSite.MemberOfSiteId2                     = currentSite.LocalSiteId2;
                }
                else if (currentSite.Grouping == SiteGrouping.StandAlone)
                {
                    // A stand-alone site has no parent. A new Child grouping keeps the old IDs
                    // until the member-of dialog sets them.
                    currentSite.MemberOfSiteId1                     = null;
                    currentSite.MemberOfSiteId2                     = null;
                }

                UpdateUI();
            }
        }

        /// <summary>
        /// The order matters: the validator has to be rebuilt from the current site before the
        /// validity marks and the OK button state read it.
        /// </summary>
        private void UpdateUI()
        {
            LoadSiteDataIntoView();
            currentSiteValidator                                    = new SiteValidator(currentSite);
            LoadValidationIntoView();
            SetViewControlProperties();
        }

        /// <summary>
        /// Returns Unknown when the dialog is cancelled. Otherwise it returns the grouping the user
        /// picked among the options GroupingChangeAllowed permits.
        /// </summary>
        private SiteGrouping GetSiteGroupingFromUser()
        {
            SiteGrouping                                            grouping = SiteGrouping.Unknown;
            SelectGroupingView                                      groupingView = new SelectGroupingView();
            groupingView.SetProduct(model.CommandLine.Product);
            // Preselecting the current grouping matters, because keeping the same grouping is
            // always allowed.
            groupingView.SelectedGrouping                           = currentSite.Grouping;
            groupingView.SetStandAloneAllowed(GroupingChangeAllowed(SiteGrouping.StandAlone));
            groupingView.SetNewGroupAllowed(GroupingChangeAllowed(SiteGrouping.Group));
            groupingView.SetJoinGroupAllowed(GroupingChangeAllowed(SiteGrouping.Child));

            bool? result                                            = groupingView.ShowDialog(view.ParentWindow);

            if (result == true)
            {
                grouping                                            = groupingView.SelectedGrouping;
            }

            return grouping;
        }


        /// <summary>
        /// Decides whether the site may move from its current grouping to newGrouping. A site that
        /// has users or patients cannot become a member, a site that has users or patients cannot
        /// leave member status, and a group that has members cannot change. For example, a Group
        /// with two member sites may only stay a Group.
        /// </summary>
        private bool GroupingChangeAllowed(SiteGrouping newGrouping)
        {
            bool                                                    allowed = false;

            //You can always select the same as you already have
            if (currentSite.Grouping == newGrouping)
            {
                allowed                                             = true;
            }
            else
            {
                // Every case not set to true below keeps the false default, including a move to
                // Unknown from any known grouping.
                switch (currentSite.Grouping)
                {
                    // Stand-alone to Group needs no check; stand-alone to Child needs no users and
                    // no patients.
                    case SiteGrouping.StandAlone:

                        if (newGrouping == SiteGrouping.Group)
                        {
                            allowed                                 = true;
                        }
                        else if (newGrouping == SiteGrouping.Child)
                        {
                            if (!CurrentSiteHasUsers() && !CurrentSiteHasPatients())
                            {
                                allowed                             = true;
                            }
                        }


                        break;
                    case SiteGrouping.Group:

                        // The member count is looked up only when leaving Group, because both
                        // allowed exits require no members.
                        bool                                        hasMembers = CurrentSiteHasMembers();

                        if (newGrouping == SiteGrouping.StandAlone)
                        {
                            if (!hasMembers)
                            {
                                allowed                             = true;
                            }
                        }
                        else if (newGrouping == SiteGrouping.Child)
                        {
                            if (!hasMembers)
                            {
                                if (!CurrentSiteHasUsers() && !CurrentSiteHasPatients())
                                {
                                    allowed                         = true;
                                }
                            }
                        }
                        break;

                    case SiteGrouping.Child:

                        // A member may become a group or stand-alone only while no users or
                        // patients are attached to it.
                        if ((newGrouping == SiteGrouping.Group || newGrouping == SiteGrouping.StandAlone))
                        {
                            if (!CurrentSiteHasUsers() && !CurrentSiteHasPatients())
                            {
                                allowed                             = true;
                            }
                        }
                        break;
                    // A site with no grouping yet may take any grouping.
                    case SiteGrouping.Unknown:
                        allowed                                     = true;
                        break;
                }
            }

            return allowed;
        }

        /// <summary>
        /// Each of these three checks runs a count query on the local data store every time it is
        /// called, with no caching.
        /// </summary>
        private bool CurrentSiteHasMembers()
        {
            return model.LocalData.SiteData.GetMemberCount(currentSite.LocalSiteId1, currentSite.LocalSiteId2) > 0;
        }
        private bool CurrentSiteHasUsers()
        {
            return model.LocalData.UserData.GetTotalUserCountBySite(currentSite.LocalSiteId1, currentSite.LocalSiteId2) > 0;
        }

        private bool CurrentSiteHasPatients()
        {
            return model.LocalData.PatientData.GetPatientCountBySite(currentSite.LocalSiteId1, currentSite.LocalSiteId2) > 0;
        }

        /// <summary>
        /// Runs after ProcessOk finishes. It first undoes the Begin progress state, then either
        /// finishes the successful save or lists the upload errors.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                TraceLog.LogError("An error has occurred downloading the patient data", e.Error);
            }

            view.SetCancelButtonEnabled(true);
            view.SetProgressVisibility(Visibility.Hidden);
            // OK is re-enabled here without checks; the UpdateUI calls below apply the validation
            // rules again.
            view.SetOkButtonEnabled(true);

            // The result is the bool that ProcessOk returned through DoWork.
            if ((bool)(e.Result) == true)
            {
                // A saved member site only gets a reminder message here; the actual membership
                // change is left to the website.
                if (currentSite.Grouping == SiteGrouping.Child)
                {
                    MessageBox.Show("Member sites must also be added on the ePrescribe website.  To add a member site, click the \"ePrescribe Website\" button", "ePrescribe");
                }

                // On success, a central administrator of the products outside the two listed
                // closes the window; everyone else sees the view redrawn, which replaces the
                // progress messages in the status line.
                if (model.CommandLine.CentralAdministrator)
                {
                    switch (model.CommandLine.Product)
                    {
                        case ProductType.Pelnero:
                        case ProductType.DorroNia:
                            UpdateUI();
                            break;
                        default:
                            OnClosing(e);
                            break;
                    }
                }
                else
                {
                    UpdateUI();
                }
            }
            else if ((bool)(e.Result) == false && currentResponseMessages != null && currentResponseMessages.Count > 0)
            {
                // Shown only for a failed upload that returned messages. A failed local save or an
                // exception leaves only the status line message from ProcessOk.
                var messageView                                     = new MessageListView();
                messageView.SetHeaderMessage("The following errors have occurred uploading the site");
                foreach (var message in currentResponseMessages)
                {
                    messageView.AddMessage(message.ToString());
                }
                messageView.ShowDialog(view.ParentWindow);
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // ProcessOk runs on a worker thread; its result becomes e.Result for the completion
            // handler.
            e.Result                                                = ProcessOk();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started the work, so the view can be
        /// touched here. Begin locks the buttons and shows the progress indicator, and Message
        /// replaces the upload status text.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var progress                                            = (BackgroundWorkerProgress)(e.UserState);

            switch (progress.ProgressType)
            {
                case BackgroundWorkerProgressType.Begin:
                    view.SetCancelButtonEnabled(false);
                    view.SetOkButtonEnabled(false);
                    view.SetProgressVisibility(Visibility.Visible);
                    break;
                case BackgroundWorkerProgressType.Message:
                    view.SetUploadStatus(progress.ProgressMessage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It uploads the site when required and saves it locally, and
        /// returns true only if the local save succeeded. On any failure it returns false, and an
        /// exception is logged and reported as a status message instead of being rethrown.
        /// </summary>
        private bool ProcessOk()
        {
            bool                                                    success = false;

            TraceLog.LogInformation("SitePresenter.Ok: Begin");
            // Begin has to be reported before any other message, so the buttons are locked while
            // the save runs.
            backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Begin, ""));

            try
            {
                bool                                                uploadSuccess = false;
                bool                                                saveShouldProceed = false;

                // Member sites skip the upload entirely and are only saved locally.
                if(currentSite.Grouping == SiteGrouping.Child)
                {
                    saveShouldProceed                                   = true;
                }
                else
                {
                    TraceLog.LogInformation("SitePresenter.Ok: Not child");

                    // Uses the same rule as the "Upload pending" status. If the site needs no
                    // upload, for example a disabled site that is unchanged since its last upload,
                    // the upload is skipped and the site is only re-enabled and saved.
                    if (currentSite.LastUpload == DateTime.MinValue || currentSite.LastModified > currentSite.LastUpload)
                    {
                        TraceLog.LogInformation("SitePresenter.Ok: Upload required");

                        backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Uploading data..."));

                        // Clearing the old messages means the completion handler cannot list
                        // errors from an earlier attempt.
                        if (currentResponseMessages != null)
                        {
                            currentResponseMessages.Clear();
                            currentResponseMessages                         = null;
                        }

                        // A new site is added and an existing one updated. On failure, the
                        // response's messages are kept for the completion handler.
                        if (currentSite.IsNew())
                        {
                            TraceLog.LogInformation("SitePresenter.Ok: Add New");

                            var response = model.AllscriptsData.RegistrationData.SiteData.AddSite(currentSite, model.CommandLine.Product, model.OperatingMode);

                            if (response.Success)
                            {
                                TraceLog.LogInformation("SitePresenter.Ok: Success");
                                // From here on, the site returned by the response is the one that
                                // is stamped, saved locally and shown.
                                currentSite                                 = response.Site;
                                uploadSuccess                               = true;
                            }
                            else
                            {
                                currentResponseMessages                     = response.ResponseMessages;
                            }
                        }
                        else
                        {
                            TraceLog.LogInformation("SitePresenter.Ok: Update Existing");

                            var response = model.AllscriptsData.RegistrationData.SiteData.UpdateSite(currentSite, model.CommandLine.Product, model.OperatingMode);

                            if (response.Success)
                            {
                                uploadSuccess                               = true;
                            }
                            else
                            {
                                currentResponseMessages                     = response.ResponseMessages;
                            }
                        }

                        if (uploadSuccess)
                        {
                            TraceLog.LogInformation("SitePresenter.Ok: Upload successful");
                            backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Data was uploaded successfully"));
                            // Setting LastUpload after the change makes LastUpload later than
                            // LastModified, so the next UpdateUI shows "No upload needed" and
                            // turns OK off.
                            currentSite.LastUpload                              = DateTime.UtcNow;
                            saveShouldProceed                                   = true;
                        }
                        else
                        {
                            TraceLog.LogInformation("SitePresenter.Ok: Upload NOT successful");
                            backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Data was not uploaded successfully"));
                        }
                    }
                    else
                    {
                        saveShouldProceed                                   = true;
                    }
                }

                // This point is reached only for a member site, an upload that was not needed or
                // an upload that succeeded. A failed upload skips the local save.
                if (saveShouldProceed == true)
                {
                    TraceLog.LogInformation("SitePresenter.Ok: Saving locally");
                    // Saving through OK always leaves the site enabled, which is how the "Enable"
                    // caption re-enables a disabled site.
                    currentSite.Enabled                             = true;
                    if (model.LocalData.SiteData.Save(currentSite))
                    {
                        TraceLog.LogInformation("SitePresenter.Ok: Saved");
                        backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Data was saved to the local database successfully"));
                        success                                     = true;
                    }
                    else
                    {
                        TraceLog.LogInformation("SitePresenter.Ok: Could not save locally");
                        backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "Data was not saved to the local database successfully"));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the upload or the save ends up here and gives a false result.
                TraceLog.LogError("SitePresenter.Ok", ex);
                backgroundWorker.ReportProgress(0, new BackgroundWorkerProgress(BackgroundWorkerProgressType.Message, "An error has occurred"));
                success                                             = false;
            }

            return success;
        }
    }
}
