/*
 * Shows the site list with its license and product, keeps the Enable, Disable, View and Users
 * buttons in step with the selected site, and turns button clicks into presenter events. Enable,
 * View and Users load the full Site by its two local ids and raise SiteEnableClicked,
 * SiteViewClicked or SiteUsersClicked for a subscriber to act on. Disable is handled here by
 * saving the site with Enabled set to false and reloading the grid. The EULA link opens a license
 * agreement dialog over the view's parent window.
 */
using System;
using System.Collections.Generic;

using BRIVINO.ePrescribe.UI;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.UI.Default;

namespace BRIVINO.ePrescribe.Presenters
{
    /// <summary>
    /// Carries the fully loaded Site to subscribers of the presenter's three site events.
    /// </summary>
    public class SiteEventArgs : EventArgs
    {
        public Site Site;
    }

    class SiteListPresenter
    {
        private PrescribeData model;
        private ISiteListView view;

        public event EventHandler<SiteEventArgs> SiteEnableClicked;
        public event EventHandler<SiteEventArgs> SiteViewClicked;
        public event EventHandler<SiteEventArgs> SiteUsersClicked;

        public SiteListPresenter(PrescribeData tempModel, ISiteListView tempView)
        {
            model = tempModel;
            view = tempView;
            view.EnableClicked += new EventHandler(view_EnableClicked);
            view.ViewClicked += new EventHandler(view_ViewClicked);
            view.DisableClicked += new EventHandler(view_DisableClicked);
            view.UsersClicked += new EventHandler(view_UsersClicked);

            view.SelectedSiteChanged += new EventHandler(view_SelectedSiteChanged);
            view.EulaLinkClicked += new EventHandler(view_EulaLinkClicked);
         }

        private void view_SelectedSiteChanged(object sender, EventArgs e)
        {
            SiteListItem selectedSite = null;

            selectedSite = view.SelectedSite;

            if (selectedSite != null)
            {
                // An enabled site may be disabled, viewed or have its users opened; any other site
                // may only be enabled. With nothing selected, all four buttons are off.
                if (selectedSite.Enabled == true)
                {
                    view.SetEnableButtonEnabled(false);
                    view.SetDisableButtonEnabled(true);
                    view.SetViewButtonEnabled(true);
                    view.SetUsersButtonEnabled(true);
                }
                else
                {
                    view.SetEnableButtonEnabled(true);
                    view.SetDisableButtonEnabled(false);
                    view.SetViewButtonEnabled(false);
                    view.SetUsersButtonEnabled(false);
                }
            }
            else
            {
                view.SetEnableButtonEnabled(false);
                view.SetDisableButtonEnabled(false);
                view.SetViewButtonEnabled(false);
                view.SetUsersButtonEnabled(false);
            }
        }
        public void ShowView()
        {
            // The site grid, license and product are reloaded from the model each time the view is
            // shown.
            LoadDataIntoView();
            view.ShowView();
        }

        public void HideView()
        {
            view.HideView();
        }

        private void LoadDataIntoView()
        {
            List<SiteListItem> sites = model.LocalData.SiteData.GetList();
            License license = model.LocalData.LicenseData.Get();

            view.SetSiteDataGridSource(sites);
            view.SetLicense(license);
            view.SetProduct(model.CommandLine.Product);
        }

        private void view_UsersClicked(object sender, EventArgs e)
        {
            SiteListItem selectedSite = view.SelectedSite;

            if (selectedSite != null)
            {
                // This is checked again even though the button is disabled for such sites; only a
                // value equal to true lets the event fire.
                if (selectedSite.Enabled == true)
                {
                    SiteEventArgs siteEventArgs = new SiteEventArgs();
                    siteEventArgs.Site = model.LocalData.SiteData.Get(selectedSite.LocalSiteId1, selectedSite.LocalSiteId2);

                    OnSiteUsersClicked(siteEventArgs);
                }
            }
        }

        private void view_DisableClicked(object sender, EventArgs e)
        {
            SiteListItem selectedSite = view.SelectedSite;

            if (selectedSite != null)
            {
                if (selectedSite.Enabled == true)
                {
                    Site site = model.LocalData.SiteData.Get(selectedSite.LocalSiteId1, selectedSite.LocalSiteId2);
                    // Only when Save returns true is the change logged and the grid reloaded. When
                    // it returns false, nothing is logged, the grid is not reloaded and no message
                    // is shown.
                    site.Enabled = false;

                    if (model.LocalData.SiteData.Save(site))
                    {
                        TraceLog.LogAny(System.Diagnostics.TraceLevel.Info, "SiteListPresenter: Site Disabled");
                        LoadDataIntoView();
                    }
                }
            }
        }
        private void view_ViewClicked(object sender, EventArgs e)
        {
            SiteListItem selectedSite = view.SelectedSite;

            if (selectedSite != null)
            {
                if (selectedSite.Enabled == true)
                {
                    SiteEventArgs siteEventArgs = new SiteEventArgs();
                    siteEventArgs.Site = model.LocalData.SiteData.Get(selectedSite.LocalSiteId1, selectedSite.LocalSiteId2);

                    OnSiteViewClicked(siteEventArgs);
                }
            }
        }

        private void view_EnableClicked(object sender, EventArgs e)
        {
            SiteListItem selectedSite = view.SelectedSite;

            // Unlike View and Users, Enable makes no Enabled check; it relies on the button state
            // set in view_SelectedSiteChanged.
            if (selectedSite != null)
            {
                SiteEventArgs siteEventArgs = new SiteEventArgs();
                siteEventArgs.Site = model.LocalData.SiteData.Get(selectedSite.LocalSiteId1, selectedSite.LocalSiteId2);

                OnSiteEnabledClicked(siteEventArgs);
            }
        }
        private void view_EulaLinkClicked(object sender, EventArgs e)
        {
            LicenseAgreementView licenseAgreementView = new LicenseAgreementView();
            licenseAgreementView.ShowDialog(true, view.ParentWindow);
        }
        protected virtual void OnSiteEnabledClicked(SiteEventArgs s)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation. The other two raisers
            // use the same pattern.
            EventHandler<SiteEventArgs> handler = this.SiteEnableClicked;
            if (handler != null)
            {
                handler(this, s);
            }
        }
        protected virtual void OnSiteViewClicked(SiteEventArgs s)
        {
            EventHandler<SiteEventArgs> handler = this.SiteViewClicked;
            if (handler != null)
            {
                handler(this, s);
            }
        }
        protected virtual void OnSiteUsersClicked(SiteEventArgs s)
        {
            EventHandler<SiteEventArgs> handler = this.SiteUsersClicked;
            if (handler != null)
            {
                handler(this, s);
            }
        }
    }
}
