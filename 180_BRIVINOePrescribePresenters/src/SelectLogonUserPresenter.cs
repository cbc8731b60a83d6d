/*
 * Lets the user pick a logon user from the local list in a modal dialog, filtering rows by the
 * typed id. ShowDialog builds a filtered view over the full list, each id text change re-runs the
 * filter, and each selection change decides whether Select is allowed. The chosen user is copied
 * to SelectedLogonUser only when the dialog returns true.
 */
using System;
using System.Windows.Data;
using System.Windows;

using BRIVINO.ePrescribe.UI;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    class SelectLogonUserPresenter
    {
        private ISelectLogonUserView view;
        private PrescribeData model;
        private Site currentSite;
        private ListCollectionView currentLogonUsersList;

        public SelectLogonUserPresenter(ISelectLogonUserView tempView, PrescribeData tempModel, Site tempSite)
        {
            view = tempView;
            model = tempModel;
            currentSite = tempSite;

            view.IdTextChanged += new EventHandler(view_IdTextChanged);
            view.LogonUserSelectionChanged += new EventHandler(view_LogonUserSelectionChanged);
        }

        public LogonUser SelectedLogonUser { get; set; }

        public bool? ShowDialog(Window parentWindow)
        {
            // A new collection view is built on every call, so the list and its filter reflect the
            // data at the moment the dialog opens.
            currentLogonUsersList = new ListCollectionView(model.LocalData.LogonUserData.GetList());
            currentLogonUsersList.Filter = MatchesFilters;
            view.SetLogonUserDataGridSource(currentLogonUsersList);

            bool? result = view.ShowDialog(parentWindow);

            if (result == true)
            {
                this.SelectedLogonUser = view.SelectedLogonUser;
            }

            return result;
        }

        private bool MatchesFilters(object itemObject)
        {
            bool returnValue = false;
            LogonUser itemProvider = itemObject as LogonUser;

            // This is a case-insensitive prefix match: id text "ab" keeps "ABC1" but drops "XAB",
            // and an empty id text matches every row.
            if (itemProvider.LogonUserId.StartsWith(view.IdText, StringComparison.CurrentCultureIgnoreCase))
            {
                returnValue = true;
            }

            return returnValue;
        }

        void view_LogonUserSelectionChanged(object sender, EventArgs e)
        {
            LogonUser currentSelectedProvider = view.SelectedLogonUser;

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

        void view_IdTextChanged(object sender, EventArgs e)
        {
            currentLogonUsersList.Refresh();
        }
    }
}
