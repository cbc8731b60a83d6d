/*
 * Contract for an administration window that hosts site and user list and detail views, reports
 * close clicks, sets header and version text, and is shown with ShowDialog.
 */
using System;
using BRIVINO.ePrescribe.UI.Default;

namespace BRIVINO.ePrescribe.UI.Common {
    public interface IAdministerView {
        event EventHandler CloseClicked;
        SiteListView SiteListView { get; }
        SiteView SiteView { get; }
        UserListView UserListView { get; }
        UserView UserView { get; }
        Nullable<bool> ShowDialog();
        void CloseWindow();
        void HideCloseButton();
        void ShowCloseButton();
        string HeaderText { set; }
        string VersionText { set; }
    }
}
