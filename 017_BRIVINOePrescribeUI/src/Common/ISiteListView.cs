/*
 * Contract for the site list screen. Clicks and selection changes arrive as argument-free events,
 * and SelectedSite supplies the row they apply to. Per-button setters let the handler enable only
 * the actions that fit that row.
 */
using BRIVINO.ePrescribe.Data.Common;
using System.Windows;
using EventHandler = System.EventHandler;

namespace BRIVINO.ePrescribe.UI.Common
{
    public interface ISiteListView
    {
        event EventHandler EnableClicked;
        event EventHandler DisableClicked;
        event EventHandler ViewClicked;
        event EventHandler UsersClicked;
        event EventHandler EnableAllClicked;
        event EventHandler DisableAllClicked;
        event EventHandler SelectedSiteChanged;
        event EventHandler EulaLinkClicked;

        void SetSiteDataGridSource(System.Collections.Generic.List<SiteListItem> siteList);

        void SetLicense(License license);

        void ShowView();

        void HideView();

        SiteListItem SelectedSite
        {
            get;
        }

        void SetEnableButtonEnabled(bool enabled);

        void SetDisableButtonEnabled(bool enabled);

        void SetViewButtonEnabled(bool enabled);

        void SetUsersButtonEnabled(bool enabled);

        void SetProduct(ProductType productType);

        /// <summary>
        /// Gives callers a Window to pass as the parent of dialogs, such as the ShowDialog(Window)
        /// methods of the picker views.
        /// </summary>
        Window ParentWindow { get; }
    }
}
