/*
 * Drives the administration window as a small state machine over four sub-presenters: site list,
 * site details, user list and user details. Each sub-presenter is bound to a child view exposed by
 * IAdministerView. Show reads the command-line operation to choose the first screen and to fill
 * currentSite and currentUser, then opens the window modally. After that, events raised by the
 * sub-presenters set the selection and call ChangeViewType, which hides the old screen, updates
 * the header and close button, and shows the new one. The selection fields must be set before
 * ChangeViewType runs, because ShowView passes them to the sub-presenter at that moment.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Windows;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    // This is the main controller for the administration application
    // It determines which page to show and handles the navigation when a user selects something
    internal class AdministerPresenter
    {
        private IAdministerView view;
        private PrescribeData model;

        /// <summary>
        /// None is the starting value of currentViewType and has no case in HideView, so the first
        /// ChangeViewType hides nothing.
        /// </summary>
        private enum AdministerViewType
        {
            None,
            SiteList,
            SiteView,
            UserList,
            UserView
        }

        private SiteListPresenter siteListPresenter;
        private SitePresenter sitePresenter;
        private UserListPresenter userListPresenter;
        private UserPresenter userPresenter;
        /// <summary>
        /// This selection is shared by all screens; ShowView reads it only when a screen is shown,
        /// so each handler sets it before switching.
        /// </summary>
        private Site currentSite;
        private User currentUser;
        private AdministerViewType currentViewType;
        /// <summary>
        /// Written only in ChangeViewType and read there at once to hide the outgoing screen.
        /// </summary>
        private AdministerViewType previousViewtype;

        /// <summary>
        /// CreateSubPresenters must run before any event is wired, since the subscriptions below
        /// dereference the sub-presenters; it also reads the child views from tempView.
        /// </summary>
        public AdministerPresenter(IAdministerView tempView, PrescribeData tempModel)
        {
            this.view = tempView;
            this.model = tempModel;

            CreateSubPresenters();

            this.view.CloseClicked += new EventHandler(view_CloseClicked);

            // Enabling a site and viewing a site both open site details with that site selected.
            this.siteListPresenter.SiteEnableClicked += new EventHandler<SiteEventArgs>(siteListPresenter_SiteEnabledClicked);
            this.siteListPresenter.SiteViewClicked += new EventHandler<SiteEventArgs>(siteListPresenter_SiteViewClicked);
            this.siteListPresenter.SiteUsersClicked += new EventHandler<SiteEventArgs>(siteListPresenter_SiteUsersClicked);

            this.sitePresenter.UsersClicked += new EventHandler(sitePresenter_UsersClicked);
            this.sitePresenter.Closing += new EventHandler(sitePresenter_Closing);

            this.userListPresenter.AddClicked += new EventHandler(userListPresenter_AddClicked);
            this.userListPresenter.ViewClicked += new EventHandler<UserEventArgs>(userListPresenter_ViewClicked);
            this.userListPresenter.SitesClicked += new EventHandler(userListPresenter_LocationsClicked);

            this.userPresenter.Closing += new EventHandler(userPresenter_Closing);
        }
        /// <summary>
        /// Blocks until the modal window closes; if the operation is none of the three administer
        /// commands, or a site lookup fails, only the version text is set and no window opens.
        /// </summary>
        public void Show()
        {
            bool showDialog = false;

            switch (this.model.CommandLine.Operation)
            {
                case CommandType.AdministerSites:
                    ChangeViewType(AdministerViewType.SiteList);
                    showDialog = true;
                    break;

                case CommandType.AdministerSite:
                    // The site is found by the two-part location id from the command line; null
                    // ends the session with a message instead of showing a screen.
                    currentSite = model.LocalData.SiteData.Get(model.CommandLine.LocationId1, model.CommandLine.LocationId2);
                    if (currentSite == null)
                    {
                        TraceLog.LogError("AdministerPresenter.Show: Invalid Site");
                        MessageBox.Show(string.Format("The {0} is invalid.  Cancelling ePrescribe",
                            model.CommandLine.Product.GetLocationDescriptor(false).ToLower()), "ePrescribe");
                    }
                    else
                    {
                        // currentViewType is still None here, so ChangeViewType would hide
                        // nothing; the site list is hidden directly because this launch skips it.
                        HideView(AdministerViewType.SiteList);
                        ChangeViewType(AdministerViewType.SiteView);
                        showDialog = true;
                    }
                    break;

                case CommandType.AdministerSiteUser:
                    // A known user fixes the site through the user's own two-part site id in the
                    // else branch, not through the command-line location.
                    currentUser = UserDataUtility.Get(model.CommandLine.LaunchUserId1, model.CommandLine.LaunchUserId2, this.model);
                    AdministerViewType nextView = AdministerViewType.UserView;

                    // When the launch user is unknown, the fallback is the site's user list, but a
                    // site that is not enabled can't list users yet. Pelnero and EagleSoft then
                    // open the site details, and other products open the site list.
                    if (currentUser == null)
                    {
                        TraceLog.LogError("AdministerPresenter.Show: Invalid User, Switching to Administer Site");
                        nextView = AdministerViewType.UserList;
                        currentSite = model.LocalData.SiteData.Get(model.CommandLine.LocationId1, model.CommandLine.LocationId2);
                        if (currentSite != null)
                        {
                            // An enabled site keeps nextView at UserList; for example, an unknown
                            // user, a site that is found but not enabled, and the
                            // ProductType.EagleSoft product give SiteView.
                            if (currentSite.Enabled != true)
                            {
                                switch (model.CommandLine.Product)
                                {
                                    case ProductType.Pelnero:
                                    case ProductType.EagleSoft:
                                        nextView = AdministerViewType.SiteView;
                                        break;

                                    default:
                                        nextView = AdministerViewType.SiteList;
                                        break;
                                }
                            }
                        }
                    }
                    else
                        currentSite = model.LocalData.SiteData.Get(currentUser.LocalSiteId1, currentUser.LocalSiteId2);

                    // Both branches can reach here with null: an unknown user with an unknown
                    // location, or a known user whose site id does not resolve.
                    if (currentSite == null)
                    {
                        TraceLog.LogError("AdministerPresenter.Show: Invalid Site");
                        MessageBox.Show(string.Format("The {0} is invalid.  Cancelling ePrescribe",
                            model.CommandLine.Product.GetLocationDescriptor(false)), "ePrescribe");
                    }
                    else
                    {
                        // As in the single-site case, the site list is hidden directly because
                        // ChangeViewType starts from None.
                        HideView(AdministerViewType.SiteList);
                        ChangeViewType(nextView);
                        showDialog = true;
                    }
                    break;
            }

            // Runs on every path, including those that never show the window.
            SetVersion();

            if (showDialog)
                this.view.ShowDialog();
        }
        #region Event Handlers
        /// <summary>
        /// Handles the list's SitesClicked. For ProductType.PMSPracticeId and ProductType.PMChoice,
        /// central administrators go to the full site list and others go to details of currentSite;
        /// any product without a case ignores the click.
        /// </summary>
        private void userListPresenter_LocationsClicked(object sender, EventArgs e)
        {
            switch (this.model.CommandLine.Product)
            {
                case ProductType.PMSPracticeId:
                case ProductType.PMChoice:
                    if (model.CommandLine.CentralAdministrator)
                        ChangeViewType(AdministerViewType.SiteList);
                    else
                        ChangeViewType(AdministerViewType.SiteView);
                    break;

                case ProductType.Pelnero:
                case ProductType.EagleSoft:
                    // Practice Administrators go immediately to the Site View
                    ChangeViewType(AdministerViewType.SiteView);
                    break;

                default:
                    break;
            }
        }
        private void userListPresenter_ViewClicked(object sender, UserEventArgs u)
        {
            // The user carried by the event becomes the selection that UserPresenter.ShowView
            // receives.
            this.currentUser = u.User;
            ChangeViewType(AdministerViewType.UserView);
        }
        private void userListPresenter_AddClicked(object sender, EventArgs e)
        {
            // Clearing the selection makes UserPresenter.ShowView receive a null user, which is
            // the only difference between the add path and the view path here.
            this.currentUser = null;
            ChangeViewType(AdministerViewType.UserView);
        }

        private void siteListPresenter_SiteUsersClicked(object sender, SiteEventArgs e)
        {
            // The chosen site becomes currentSite, so the user list is filled for that site.
            this.currentSite = e.Site;
            ChangeViewType(AdministerViewType.UserList);
        }
        private void siteListPresenter_SiteViewClicked(object sender, SiteEventArgs e)
        {
            this.currentSite = e.Site;
            ChangeViewType(AdministerViewType.SiteView);
        }
        private void siteListPresenter_SiteEnabledClicked(object sender, SiteEventArgs e)
        {
            this.currentSite = e.Site;
            ChangeViewType(AdministerViewType.SiteView);
        }

        /// <summary>
        /// Closing site details ends the session unless a central administrator launched from a
        /// product other than Pelnero or EagleSoft, who returns to the site list.
        /// </summary>
        private void sitePresenter_Closing(object sender, EventArgs e)
        {
            switch (this.model.CommandLine.Product)
            {
                case ProductType.EagleSoft:
                case ProductType.Pelnero:
                    view.CloseWindow();
                    break;

                default:
                    // In the default branch, a central administrator returns to the site list,
                    // where another site can be picked; anyone else closes the window.
                    if (model.CommandLine.CentralAdministrator)
                        ChangeViewType(AdministerViewType.SiteList);
                    else
                        view.CloseWindow();
                    break;
            }
        }

        private void sitePresenter_UsersClicked(object sender, EventArgs e)
        {
            // currentSite is left as it is, so the user list shows users of the site whose details
            // were open.
            ChangeViewType(AdministerViewType.UserList);
        }
        private void userPresenter_Closing(object sender, EventArgs e)
        {
            // currentSite has not changed while the user screen was open, so the list returns to
            // the same site.
            ChangeViewType(AdministerViewType.UserList);
        }
        private void view_CloseClicked(object sender, EventArgs e)
        {
            this.view.CloseWindow();
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// Each sub-presenter shares the one model and drives exactly one child view of the window.
        /// </summary>
        private void CreateSubPresenters()
        {
            this.siteListPresenter = new SiteListPresenter(this.model, this.view.SiteListView);
            this.sitePresenter = new SitePresenter(this.model, this.view.SiteView);
            this.userListPresenter = new UserListPresenter(this.model, this.view.UserListView);
            this.userPresenter = new UserPresenter(this.model, this.view.UserView);
        }
        /// <summary>
        /// The old screen is hidden before the new one is shown, and the header and close button
        /// are set first. Calling this with the current type hides and reshows the same screen,
        /// refreshing it with the current selection.
        /// </summary>
        private void ChangeViewType(AdministerViewType newViewType)
        {
            previousViewtype = this.currentViewType;
            this.currentViewType = newViewType;
            HideView(previousViewtype);
            this.view.HeaderText = GetViewTypeHeader(this.currentViewType);
            this.ShowHideCloseButton(this.currentViewType);
            ShowView(this.currentViewType);
        }
        /// <summary>
        /// Site headers come from the product's location descriptor, called with true for the list,
        /// and with false plus " Details" for one site; None gives an empty header.
        /// </summary>
        private string GetViewTypeHeader(AdministerViewType viewType)
        {
            string viewHeader = "";
            switch (viewType)
            {
                case AdministerViewType.SiteList:
                    viewHeader = model.CommandLine.Product.GetLocationDescriptor(true);
                    break;
                case AdministerViewType.SiteView:
                    viewHeader = model.CommandLine.Product.GetLocationDescriptor(false);
                    viewHeader += " Details";
                    break;
                case AdministerViewType.UserList:
                    viewHeader = "Users";
                    break;
                case AdministerViewType.UserView:
                    viewHeader = "User Details";
                    break;
            }
            return viewHeader;
        }
        /// <summary>
        /// None matches no case, so hiding it does nothing.
        /// </summary>
        private void HideView(AdministerViewType viewType)
        {
            switch (viewType)
            {
                case AdministerViewType.SiteList:
                    this.siteListPresenter.HideView();
                    break;
                case AdministerViewType.SiteView:
                    this.sitePresenter.HideView();
                    break;
                case AdministerViewType.UserList:
                    this.userListPresenter.HideView();
                    break;
                case AdministerViewType.UserView:
                    this.userPresenter.HideView();
                    break;
            }
        }
        /// <summary>
        /// The site list takes no selection, site details and the user list take currentSite, and
        /// user details take both currentSite and currentUser, which may be null.
        /// </summary>
        private void ShowView(AdministerViewType viewType)
        {
            switch (viewType)
            {
                case AdministerViewType.SiteList:
                    this.siteListPresenter.ShowView();
                    break;
                case AdministerViewType.SiteView:
                    this.sitePresenter.ShowView(currentSite);
                    break;
                case AdministerViewType.UserList:
                    this.userListPresenter.ShowView(currentSite);
                    break;
                case AdministerViewType.UserView:
                    this.userPresenter.ShowView(currentSite, currentUser);
                    break;
            }
        }
        /// <summary>
        /// Only the two list screens show the close button; on the detail screens, leaving goes
        /// through the sub-presenters' Closing events handled above.
        /// </summary>
        private void ShowHideCloseButton(AdministerViewType viewType)
        {
            switch (viewType)
            {
                case AdministerViewType.SiteList:
                    this.view.ShowCloseButton();
                    break;
                case AdministerViewType.SiteView:
                    this.view.HideCloseButton();
                    break;
                case AdministerViewType.UserList:
                    this.view.ShowCloseButton();
                    break;
                case AdministerViewType.UserView:
                    this.view.HideCloseButton();
                    break;
            }
        }
        /// <summary>
        /// The version shown is the file version of the calling assembly's file, and it stays empty
        /// when Location is null.
        /// </summary>
        private void SetVersion()
        {
            string releaseVersion = "";
            string location = Assembly.GetCallingAssembly().Location;
            if (location != null)
            {
                releaseVersion = FileVersionInfo.GetVersionInfo(location).FileVersion;
            }
            this.view.VersionText = releaseVersion;
        }
        #endregion

    }// End of Class
}// End of Namespace
