/*
 * Drives a user list view for one site from the PrescribeData model. The constructor subscribes to
 * the view's events. Each handler then does one of two things: it reads or changes users through
 * the model and rebuilds the display, or it raises the click again as this presenter's own event
 * for an outer controller. UpdateUI rebuilds the display by reloading the user list and the
 * license from the model, not by patching the grid. ShowView must run before any handler that
 * refreshes, because UpdateUI reads currentSite and only ShowView sets it.
 */
using System;
using System.Collections.Generic;

using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.UI.Default;

namespace BRIVINO.ePrescribe.Presenters
{
    class UserListPresenter
    {
        IUserListView view;
        PrescribeData model;

        /// <summary>
        /// The site whose users are listed; UpdateUI uses its two local ids to fetch the list and
        /// its names for the header.
        /// </summary>
        Site currentSite;

        public event EventHandler AddClicked;
        public event EventHandler<UserEventArgs> ViewClicked;
        public event EventHandler SitesClicked;

        public UserListPresenter(PrescribeData tempModel, IUserListView tempView)
        {
            this.view = tempView;
            this.model = tempModel;

            view.DisableClicked += new EventHandler(view_DisableClicked);
            view.ViewClicked += new EventHandler(view_DetailsClicked);
            view.AddClicked += new EventHandler(view_AddClicked);
            view.SitesClicked += new EventHandler(view_LocationsClicked);
            view.UserSelectionChanged += new EventHandler(view_UserSelectionChanged);
            view.ConfirmClicked += new EventHandler(view_ConfirmClicked);
            view.UnregisterClicked += new EventHandler(view_UnregisterClicked);
            view.EulaLinkClicked += new EventHandler(view_EulaLinkClicked);
        }

        /// <summary>
        /// View is enabled whenever a row is selected, but Disable only when that user is still
        /// enabled, so an already disabled user can't be disabled again; with no selection both
        /// buttons are off.
        /// </summary>
        private void view_UserSelectionChanged(object sender, EventArgs e)
        {
            UserListItem tempUser = view.SelectedUser;

            if (tempUser != null)
            {
                view.SetViewButtonEnabled(true);

                if (tempUser.Enabled)
                {
                    view.SetDisableButtonEnabled(true);
                }
                else
                {
                    view.SetDisableButtonEnabled(false);
                }
            }
            else
            {
                view.SetViewButtonEnabled(false);
                view.SetDisableButtonEnabled(false);
            }
        }

        public void ShowView(Site site)
        {
            this.currentSite = site;

            UpdateUI();
            view.ShowView();
        }

        public void HideView()
        {
            view.HideView();
        }

        private void view_LocationsClicked(object sender, EventArgs e)
        {
            OnLocationsClicked(e);
        }

        private void view_AddClicked(object sender, EventArgs e)
        {
            OnAddClicked(e);
        }

        /// <summary>
        /// The grid holds only UserListItem rows, so the full User is loaded again by its two local
        /// ids; if that lookup returns null, no ViewClicked event is raised.
        /// </summary>
        private void view_DetailsClicked(object sender, EventArgs e)
        {
            if (view.SelectedUser != null)
            {
                User user = UserDataUtility.Get(view.SelectedUser.LocalUserId1, view.SelectedUser.LocalUserId2, model);

                if (user != null)
                {
                    UserEventArgs args = new UserEventArgs(user);
                    OnDetailsClicked(args);
                }
            }
        }

        /// <summary>
        /// The grid and the button states are rebuilt only when DisableUser reports success; on
        /// failure the view stays as it was.
        /// </summary>
        private void view_DisableClicked(object sender, EventArgs e)
        {
            if (UserDataUtility.DisableUser(view.SelectedUser, model))
            {
                UpdateUI();
            }
        }

        private void view_ConfirmClicked(object sender, EventArgs e)
        {
            if (view.SelectedUser != null)
            {
                User user = UserDataUtility.Get(view.SelectedUser.LocalUserId1, view.SelectedUser.LocalUserId2, model);

                if (user != null)
                {
                    // The user is saved confirmed, as disabling saves a user, and the list is
                    // then rebuilt from the model.
                    user.Confirmed = true;
                    model.LocalData.UserData.Save(user);
                    // The rebuild reloads the list, so the confirmed state shown comes from what
                    // was just saved.
                    UpdateUI();
                }
            }
        }

        #region OnEvent methods

        protected virtual void OnLocationsClicked(EventArgs e)
        {
            // The delegate is copied to a local before the null check, so a subscriber removed
            // between the check and the call can't leave a null to invoke.
            EventHandler handler = SitesClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnAddClicked(EventArgs e)
        {
            EventHandler handler = AddClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnDetailsClicked(UserEventArgs u)
        {
            EventHandler<UserEventArgs> handler = ViewClicked;
            if (handler != null)
            {
                handler(this, u);
            }
        }
        #endregion

        #region Staff Context Menu
        /// <summary>
        /// Unregistering removes the selected user's local record by its two ids; with no selection
        /// nothing happens, and the list is rebuilt only when Delete returns true.
        /// </summary>
        private void view_UnregisterClicked(object sender, EventArgs e)
        {
            UserListItem staff = view.SelectedUser;

            if (staff == null)
            {
                return;
            }

            if (this.model.LocalData.UserData.Delete(staff.LocalUserId1, staff.LocalUserId2))
            {
                UpdateUI();
            }
        }
        #endregion

        #region EULA

        private void view_EulaLinkClicked(object sender, EventArgs e)
        {
            // The license agreement opens as a dialog owned by the view's parent window.
            new LicenseAgreementView().ShowDialog(true, this.view.ParentWindow);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Called after ShowView and after every successful change, so the grid, the product, the
        /// license, the header and the button labels all come from one fresh read of the model.
        /// </summary>
        private void UpdateUI()
        {
            List<UserListItem> tempUserList = model.LocalData.UserData.GetList(currentSite.LocalSiteId1, currentSite.LocalSiteId2);
            License tempLicense = model.LocalData.LicenseData.Get();

            view.SetUserDataGridSource(tempUserList);
            view.SetProduct(model.CommandLine.Product);
            view.SetLicense(tempLicense);

            bool isSite = false;

            // Clinic and Specialty show the bare site name. Business and Multi append the short
            // name, so a name "North" with short name "NTH" gives "North [NTH]", and there the
            // central-administrator flag chooses the location descriptor. Any other product leaves
            // the header unset and isSite false.
            switch (model.CommandLine.Product)
            {
                case ProductType.ePrescriberClinic:
                case ProductType.ePrescriberSpecialty:

                    view.SetSiteNameContent(currentSite.SiteName);
                    isSite = false;

                    break;

                case ProductType.ePrescriberBusiness:
                case ProductType.ePrescriberMulti:

                    view.SetSiteNameContent(string.Format("{0} [{1}]", currentSite.SiteName, currentSite.SiteShortName));
                    isSite = model.CommandLine.CentralAdministrator;

                    break;

            }

            string tempSiteDescriptor = ProductInformation.GetLocationDescriptor(model.CommandLine.Product, isSite);

            view.SetSitesButtonContent("_" + tempSiteDescriptor);

            UpdateAddEnabled(tempUserList);
        }

        private void UpdateAddEnabled(List<UserListItem> tempUserList)
        {
            // Add is enabled on every refresh, whatever the list holds.
            view.SetAddButtonEnabled(true);
        }

        #endregion

    }
}
