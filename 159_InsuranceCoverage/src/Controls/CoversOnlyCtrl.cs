/*
 * Lists every ToothType value as a checkable item and pre-checks items from the CoversOnly flags
 * of the InsException passed to the constructor. GetCoversFlag then folds the checked items back
 * into one 16-bit value. Items are only added in the Load handler, so GetCoversFlag returns 0
 * until the control has loaded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Insurance;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Controls
{
    public partial class CoversOnlyCtrl : UserControl
    {
        /// <summary>
        /// May be null; when null, the list loads with nothing checked.
        /// </summary>
        private InsException _exception;
        public CoversOnlyCtrl(InsException exception)
        {
            _exception = exception;
            InitializeComponent();
        }

        /// <summary>
        /// Unchecks every item; the items themselves stay in the list.
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, false);
            }
        }

        private void CoversOnlyCtrl_Load(object sender, EventArgs e)
        {
            foreach (ToothType tooth in Enum.GetValues(typeof(ToothType)))
            {
                checkedListBox1.Items.Add(tooth);
            }

            // The fixed positions 0 to 9 assume ToothType yields at least ten values, in the order
            // listed here. With fewer values, SetItemChecked throws.
            if (_exception != null)
            {
                checkedListBox1.SetItemChecked(0, _exception.CoversOnlyPrimary);
                checkedListBox1.SetItemChecked(1, _exception.CoversOnlyPermanent);
                checkedListBox1.SetItemChecked(2, _exception.CoversOnlyMaxillary);
                checkedListBox1.SetItemChecked(3, _exception.CoversOnlyMandibular);
                checkedListBox1.SetItemChecked(4, _exception.CoversOnlyAnterior);
                checkedListBox1.SetItemChecked(5, _exception.CoversOnlyPosterior);
                checkedListBox1.SetItemChecked(6, _exception.CoversOnlyIncisors);
                checkedListBox1.SetItemChecked(7, _exception.CoversOnlyCanines);
                checkedListBox1.SetItemChecked(8, _exception.CoversOnlyPremolars);
                checkedListBox1.SetItemChecked(9, _exception.CoversOnlyMolars);
            }

            checkedListBox1.DisplayMember = "Description";
            checkedListBox1.Focus(); // Ensures Home, End, arrows, and Tab go to checkedListbox controls while this control is open.
            // Starts keyboard selection on the first row; this throws if ToothType has no values.
            checkedListBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// ORs the numeric value of each checked item into the result. For example, checked items
        /// with values 1 and 4 give 5. If nothing is checked, the result is 0.
        /// </summary>
        public Int16 GetCoversFlag()
        {
            Int16 flag = 0;
            foreach (var item in checkedListBox1.CheckedItems)
            {
                flag |= (Int16)((ToothType)item);
            }
            return flag;
        }
    }
}
