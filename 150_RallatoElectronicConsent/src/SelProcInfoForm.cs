/*
 * Lets the user choose which procedure fields appear on the consent form, shown as checked list
 * items plus an "All" box. On load, each item's check state is read from the shared
 * ConsentProcedureInfoOptions instance by the item's key. OK writes every item's state back under
 * the same key, and Cancel writes nothing. A flag is raised around each check change made in code,
 * so the All box handler and the item handler do not set each other off.
 */
using System;
using System.Windows.Forms;
using Rallato.POAssist.Progress.TxCases;
using Infragistics.Win.UltraWinListView;

namespace Rallato.ElectronicConsent
{
    public partial class SelProcInfoForm

    {

        private void SelProcInfoForm_Load(object sender, System.EventArgs e)
        {
            var isAllChecked = true;
            // Raised so the item changes below do not update the All box one by one; the box is
            // set once, after the loop.
            _changingCheckStateProgramitically = true;
            foreach (UltraListViewItem item in OptionsListView.Items)
            {
                if (ConsentProcedureInfoOptions.TheInstance.IsInfoIncluded(item.Key))
                    item.CheckState = CheckState.Checked;
                else
                    item.CheckState = CheckState.Unchecked;
                if (item.CheckState == CheckState.Unchecked)
                    isAllChecked = false;
            }

            // For example, if eight of the nine keys are included, isAllChecked ends false and All
            // stays unchecked.
            AllCheckBox.Checked = isAllChecked;
            _changingCheckStateProgramitically = false;
        }

        private void AllCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // When the item handler sets All, the flag skips this loop, so the other items keep
            // their own states.
            if (!_changingCheckStateProgramitically)
            {
                _changingCheckStateProgramitically = true;
                foreach (UltraListViewItem item in OptionsListView.Items)
                {
                    item.CheckState = AllCheckBox.CheckState;
                }
                _changingCheckStateProgramitically = false;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Any item state other than Checked is saved as not included.
            foreach (UltraListViewItem item in OptionsListView.Items)
                ConsentProcedureInfoOptions.TheInstance.SetOptionState(item.Key, item.CheckState == CheckState.Checked);
        }

        private void OptionsListView_ItemCheckStateChanged(object sender, ItemCheckStateChangedEventArgs e)
        {
            var isAllChecked = true;
            if (!_changingCheckStateProgramitically)
            {
                // Unchecking an item clears All at once. Checking an item sets All only when a
                // scan finds no unchecked item left.
                if (e.Item.CheckState == CheckState.Unchecked)
                {
                    _changingCheckStateProgramitically = true;
                    AllCheckBox.Checked = false;
                    _changingCheckStateProgramitically = false;
                }
                else
                {
                    foreach (UltraListViewItem item in OptionsListView.Items)
                    {
                        if (item.CheckState == CheckState.Unchecked)
                            isAllChecked = false;
                    }
                    if (isAllChecked)
                    {
                        _changingCheckStateProgramitically = true;
                        AllCheckBox.Checked = true;
                        _changingCheckStateProgramitically = false;
                    }
                }
            }
        }
    }
}
