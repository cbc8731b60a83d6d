/*
 * Contract for the user list screen. User actions come in as argument-free events, and
 * SelectedUser gives the row they refer to. Setters adjust button state, button captions and the
 * shown site name.
 */
using BRIVINO.ePrescribe.Data.Common;
using System.Windows;

namespace BRIVINO.ePrescribe.UI.Common
{
    public interface IUserListView
    {
        event System.EventHandler AddClicked;
        event System.EventHandler ViewClicked;
        event System.EventHandler DisableClicked;
        event System.EventHandler SitesClicked;
        event System.EventHandler UserSelectionChanged;
        event System.EventHandler ConfirmClicked;
        event System.EventHandler UnregisterClicked;
        event System.EventHandler EulaLinkClicked;

        void ShowView();

        void HideView();

        /// <summary>
        /// Unlike the picker views, which take a ListCollectionView, this view takes a plain List
        /// of rows.
        /// </summary>
        void SetUserDataGridSource(System.Collections.Generic.List<UserListItem> userList);

        void SetProduct(ProductType productType);

        void SetSiteNameContent(string content);

        void SetLicense(License license);

        UserListItem SelectedUser
        {
            get;
        }

        void SetSitesButtonContent(string content);

        void SetDisableButtonEnabled(bool enabled);

        void SetViewButtonEnabled(bool enabled);

        void SetAddButtonEnabled(bool enabled);

        Window ParentWindow
        {
            get;
        }
    }
}
