/*
 * Contract for a modal dialog that lists logon users for selection. Its events carry no data, so a
 * listener reads IdText or SelectedLogonUser back from the view after each one fires.
 */
using System;
using System.Windows;
using System.Windows.Data;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Common
{
    public interface ISelectLogonUserView
    {
        event EventHandler IdTextChanged;
        event EventHandler LogonUserSelectionChanged;

        void SetLogonUserDataGridSource(ListCollectionView logonUserList);

        LogonUser SelectedLogonUser
        {
            get;
        }

        string IdText
        {
            get;
        }

        bool? ShowDialog(Window parentWindow);

        void SetSelectButtonEnabled(bool enabled);
    }
}
