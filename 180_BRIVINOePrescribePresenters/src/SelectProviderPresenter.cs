/*
 * Lets the user pick a provider in a modal dialog, in one of two modes chosen when the dialog
 * opens. For ATHENA or ALLSCRIPTS, when the site's provider count is above the configured
 * threshold, the grid stays empty until Search is clicked, and each search asks the data layer for
 * a filtered list. Otherwise the whole list is loaded at the start and the typed name and id
 * filter it in memory as they change. The forceSearch field records the mode, and every text and
 * checkbox handler checks it. After the dialog returns true, a site mismatch may need confirming
 * before the full Provider is loaded.
 */
using System;
using System.Windows;
using System.Windows.Data;
using BRIVINO.ePrescribe.UI;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    class SelectProviderPresenter
    {
        private ISelectProviderView view;
        private PrescribeData model;
        private Site currentSite;
        private ListCollectionView currentProviderList;
        /// <summary>
        /// Set to true only in ShowDialog, when search mode is chosen. While it is true, text edits
        /// and the all-clinics checkbox neither reload nor refilter the grid.
        /// </summary>
        private bool forceSearch;

        public Provider SelectedProvider { get; set; }

        public SelectProviderPresenter(ISelectProviderView tempView, PrescribeData tempModel, Site tempSite)
        {
            view = tempView;
            model = tempModel;
            currentSite = tempSite;

            view.ShowAllClinicsClicked += new System.EventHandler(view_ShowAllClinicsClicked);
            view.NameTextChanged += new EventHandler(view_NameTextChanged);
            view.IdTextChanged += new EventHandler(view_IdTextChanged);
            view.ProviderSelectionChanged += new EventHandler(view_ProviderSelectionChanged);

            view.SearchClicked += new EventHandler(view_SearchClicked);
        }

        public bool? ShowDialog(Window parentWindow)
        {
            bool? rv = false;

            if (NeedToShowSearchButton())
            {
                view.SetSearchButtonVisible(true);
                // No grid source is set here; the grid is first filled by view_SearchClicked.
                forceSearch = true;
            }
            else
            {
                view.SetSearchButtonVisible(false);
                SetDataGridSource(false);
            }
            view.SetProduct(model.CommandLine.Product);

            rv = view.ShowDialog(parentWindow);

            if (rv == true)
            {
                ProviderListItem item = view.SelectedProvider;
                if (item != null)
                {
                    bool selectionValid = false;
                    switch(model.CommandLine.Product)
                    {
                        case ProductType.ALLSCRIPTS:
                        case ProductType.ATHENA:
                            // For these two products, a provider whose default site name differs
                            // from the current site needs a Yes from the user. Answering No turns
                            // the result into false and leaves SelectedProvider as it was.
                            if (item.SiteName == currentSite.SiteName)
                            {
                                selectionValid = true;
                            }
                            else if (MessageBox.Show(String.Format("The default site for this provider, {0}, does not match the current site, {1}.\nContinue with this selection?", item.SiteName, currentSite.SiteName), "Select Provider", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                selectionValid = true;
                            }
                            break;
                        default:
                            selectionValid = true;
                            break;
                    }

                    // If the dialog returned true with no selected item, rv stays true and
                    // SelectedProvider is not assigned.
                    if (selectionValid)
                    {
                        this.SelectedProvider = model.LocalData.ProviderData.Get(item.LocalProviderId1, item.LocalProviderId2);
                    }
                    else
                    {
                        rv = false;
                    }
                }
            }
            return rv;
        }

        private void view_SearchClicked(object sender, EventArgs e)
        {
            // A search needs a name of two or more characters or an id of at least one: name "S"
            // with no id is refused, while an empty name with id "7" runs.
            if (view.NameText.Length < 2 && view.IdText.Length < 1)
            {
                MessageBox.Show("Please enter at least two characters of the name or id to search", "ePrescribe");
            }
            else
            { 
                // The all-clinics checkbox is read here at search time, because its own click
                // handler does nothing in search mode.
                SetDataGridSource(view.ShowAllClinicsChecked);
            }
        }

        private void view_ProviderSelectionChanged(object sender, EventArgs e)
        {
            ProviderListItem currentSelectedProvider = view.SelectedProvider;

            if (currentSelectedProvider == null)
            {
                view.SetSelectButtonEnabled(false);
            }
            else if (currentSelectedProvider.Enabled.HasValue)
            {
                view.SetSelectButtonEnabled(false);
            }
            else
            {
                view.SetSelectButtonEnabled(true);
            }
        }

        private void view_IdTextChanged(object sender, EventArgs e)
        {
            if (forceSearch == false)
            {
                currentProviderList.Refresh();
            }
        }

        private void view_NameTextChanged(object sender, EventArgs e)
        {
            if (forceSearch == false)
            {
                currentProviderList.Refresh();
            }
        }

        private bool MatchesFilters(object itemObject)
        {
            bool returnValue = false;
            ProviderListItem itemProvider = itemObject as ProviderListItem;
            // Both prefixes must match, ignoring case, and an empty box matches everything. So
            // name "sm" with an empty id keeps every provider whose last name starts with "Sm".
            if (itemProvider.LastName.StartsWith(view.NameText, StringComparison.CurrentCultureIgnoreCase) && itemProvider.DisplayId.StartsWith(view.IdText, StringComparison.CurrentCultureIgnoreCase))
            {
                returnValue = true;
            }
            return returnValue;
        }

        private void view_ShowAllClinicsClicked(object sender, EventArgs e)
        {
            if (forceSearch == false)
            {
                SetDataGridSource(view.ShowAllClinicsChecked);
            }
        }

        private void SetDataGridSource(bool all)
        {
            // In search mode the data layer filters by id and name text, and by site unless all is
            // true, so no in-memory Filter is set. Otherwise the unfiltered list gets
            // MatchesFilters so that later Refresh calls can narrow it.
            if (forceSearch)
            {
                if (all)
                {
                    currentProviderList = new ListCollectionView(model.LocalData.ProviderData.GetFilteredList(view.IdText, view.NameText));
                }
                else
                {
                    currentProviderList = new ListCollectionView(model.LocalData.ProviderData.GetFilteredList(view.IdText, view.NameText, currentSite.LocalSiteId1, currentSite.LocalSiteId2));
                }
            }
            else
            {
                if (all)
                {
                    currentProviderList = new ListCollectionView(model.LocalData.ProviderData.GetList());
                }
                else
                {
                    currentProviderList = new ListCollectionView(model.LocalData.ProviderData.GetList(currentSite.LocalSiteId1, currentSite.LocalSiteId2));
                }
                currentProviderList.Filter = MatchesFilters;

            }
            // Each call replaces the previous collection view, and the grid is pointed at the new
            // one.
            view.SetProviderDataGridSource(currentProviderList);
        }

        private bool NeedToShowSearchButton()
        {
            bool returnValue = false;
            switch(model.CommandLine.Product)
            {
                case ProductType.ATHENA:
                case ProductType.ALLSCRIPTS:
                    LocalSettings localSettings = LocalSettingsDAL.GetSettings();
                    // The test is strictly greater: with a threshold of 500, a site with exactly
                    // 500 providers still loads the full list. The settings are read again on
                    // every call.
                    if (model.LocalData.ProviderData.GetCount(currentSite.LocalSiteId1, currentSite.LocalSiteId2) > localSettings.providerLoadThreshold)
                    {
                        returnValue = true;
                    }
                    break;
            }
            return returnValue;
        }
    }
}
