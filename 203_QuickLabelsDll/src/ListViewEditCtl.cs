using System;

using System.Drawing;
using System.Windows.Forms;

namespace QuickLabelsDll
{
    public class ListViewEditCtl : ListView
    {
        #region Constructor and Destructor.
        public ListViewEditCtl()
        {
            //
            // List View Settings.
            //
            FullRowSelect = true;
            View = View.Details;
            // MouseUp records the row and x position that the double-click handler later reads, so
            // it has to be wired before any editing can start.
            MouseUp += ListViewEditCtlMouseUp;
            DoubleClick += ListViewEditCtlDoubleClick;
            ItemDeselecting += ListViewEditCtl_ItemDeselecting;

            //
            // Create the TextBox.
            //
            _editBox.Size = new Size(0, 0);
            _editBox.Location = new Point(0, 0);
            // The editor is a child of the list, so the cell coordinates worked out on
            // double-click serve directly as its location.
            Controls.AddRange(new Control[] { _editBox });
            _editBox.KeyPress += ListViewEditCtlKeyPress;
            _editBox.Validating += EditBox_Validating;
            _editBox.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular, GraphicsUnit.Point, 0);
            _editBox.BackColor = Color.LightYellow;
            _editBox.BorderStyle = BorderStyle.Fixed3D;
            // Two characters plus the digit filter keep the entry in the range 0 to 99;
            // ValidateEditCtl rejects 0 and an empty field.
            _editBox.MaxLength = 2;
            _editBox.Hide();      // Hide the text control.
            _editBox.Text = string.Empty;
        }
        #endregion

        #region Constants
        private const int WM_USER = 1024;
        private const int WM_NOTIFY = 78;
        private const int OCM_BASE = 8192;
        private const int OCM_NOTIFY = 8270;
        private const int LVN_FIRST = -100;
        private const int LVN_ITEMCHANGING = -100;
        private const int LVIF_STATE = 8;
        private const int LVIS_UNSELECTED = 0;
        private const int LVIS_SELECTED = 2;
        private const int LVIS_SELECTED_FOCUSED = 3;
        #endregion

        #region Private Variables
        private bool _cancel = false;
        private string _editBoxValue;
        private bool _enterPressed = false;
        private ListViewItem _lvi;
        private int _x;
        private string _subItemText;            // Contains the Text value of the selected subitem
        private int _subItemSelected;           // Subitem index
        private readonly TextBox _editBox = new TextBox();
        private bool _editMode = false;
        #endregion

        #region Protected Members

        /// <summary>
        /// Raise the ItemDeselecting event.
        /// </summary>
        /// <param name="e"><see cref="ItemChangingEventArgs"/>That contains the event data.</param>
        protected virtual void OnItemDeselecting(ItemChangingEventArgs e)
        {
            ItemDeselecting?.Invoke(this, e);
        }
        /// <summary>
        /// Main message handler.
        /// </summary>
        /// <param name="m"><see cref="Message"/>Message.</param>
        protected override void WndProc(ref Message m)
        {
            // Check for Window message.
            if (m.Msg == OCM_NOTIFY)
            {
                // The header is read first so that only LVN_ITEMCHANGING pays for marshalling the
                // larger NMLISTVIEW from the same pointer.
                NMHDR nm = (NMHDR)m.GetLParam(typeof(NMHDR));

                switch (nm.code)
                {
                    case LVN_ITEMCHANGING:
                        var nmlv = (NMLISTVIEW)m.GetLParam(typeof(NMLISTVIEW));
                        ItemStateChanging(ref m, ref nmlv);
                        break;
                }

            }
            // The base handler still runs after the result is set, so the list view receives the
            // refusal together with normal processing.
            base.WndProc(ref m);
        }

        /// <summary>
        /// This method is responsible to handle the selected / unselected state of items
        /// </summary>
        /// <param name="m">Pass the Message object</param>
        /// <param name="nmlv">Pass Notification object</param>
        private void ItemStateChanging(ref Message m, ref NMLISTVIEW nmlv)
        {
            // item's state has changed.
            if ((nmlv.uChanged & LVIF_STATE) == LVIF_STATE)
            {
                // item deselected.
                if (nmlv.uOldState == LVIS_SELECTED || nmlv.uNewState == LVIS_UNSELECTED)
                {
                    if (_cancel)
                    {
                        // A non-zero result to LVN_ITEMCHANGING tells the list view to refuse the
                        // change, so the deselection never happens.
                        m.Result = new IntPtr(1);
                        _cancel = false;
                    }
                    else
                    {
                        var e = new ItemChangingEventArgs(nmlv.iItem, Items[nmlv.iItem]);
                        OnItemDeselecting(e);
                        if (e.Cancel)
                        {
                            m.Result = new IntPtr(1);
                            // Cancelling the deselection leaves a pending select notification for
                            // another row; this flag makes the next one be refused too, so the
                            // selection stays put.
                            _cancel = true;
                        }
                    }
                }
                // The item has transitioned to the selected state.
                else if ((nmlv.uOldState == LVIS_UNSELECTED) || (nmlv.uNewState == LVIS_SELECTED)
                                                                 || (nmlv.uNewState == LVIS_SELECTED_FOCUSED))
                {
                    // This is the select half of a refused move: it is refused once and the flag
                    // is cleared so later clicks work again.
                    if (_cancel)
                    {
                        m.Result = new IntPtr(1);
                        _cancel = false;
                    }
                }
            }
        }

        #endregion

        #region Native Structures

        public struct NMHDR
        {
            public IntPtr hwndFrom;
            public int idFrom;
            public int code;
        }

        public struct POINT
        {
            public int x;
            public int y;
        }

        // This structure contains information about an item in a list-view control. 
        // This structure is identical to the LVITEM structure, but, unlike LVITEM, it uses 
        // signed rather than unsigned integers to represent negative values for lParam and iIndent.
        public struct NMLISTVIEW
        {
            public NMHDR hdr;
            public int iItem;
            public int iSubItem;
            public int uNewState;
            public int uOldState;
            public int uChanged;
            public POINT ptAction;
            public int lParam;
        }
        #endregion
        #region New Events
        public delegate void ItemDeselectingEventHandler(object sender, ItemChangingEventArgs e);
        public event ItemDeselectingEventHandler ItemDeselecting;
        #endregion

        #region Edit Handling

        private void ListViewEditCtl_ItemDeselecting(Object sender, ItemChangingEventArgs e)
        {
            // While editing, every deselection is cancelled, so the row tied to _lvi cannot change
            // under the open editor.
            if (_editMode)
            {
                e.Cancel = true;
            }
        }

        // Check allowable value for the edition.
        private void ListViewEditCtlKeyPress(Object sender, KeyPressEventArgs e)
        {
            // Check for the Enter key press.
            if (e.KeyChar == '\r')
            {
                // The flag stops the Validating handler, which can fire when the message box takes
                // focus, from checking and saving a second time.
                _enterPressed = true;
                if (ValidateEditCtl())
                {
                    _lvi.SubItems[_subItemSelected].Text = _editBox.Text;
                    SaveCopyCountToDb(Convert.ToInt16(_editBox.Text));

                    _editBox.Hide();
                    _editMode = false;
                }
                else
                {
                    _editBox.SelectAll();
                    _editBox.Focus();
                    _editMode = true;
                }
                return;
            }
            // Check for the Escape key press.
            if (e.KeyChar == (char)27)
            {
                // Restoring the text before hiding means Validating does not see the half-typed
                // value. Escape does not clear _enterPressed, so if focus leaves afterwards,
                // validation can still run on that value.
                _editBox.Text = _editBoxValue;
                _editBox.Hide();
                _editMode = false;
                return;
            }

            // Back and Delete are let through so the user can erase digits; every other non-digit
            // key is swallowed.
            if (char.IsPunctuation(e.KeyChar) || !char.IsDigit(e.KeyChar) &&
                e.KeyChar != Convert.ToChar(Keys.Back) && e.KeyChar != Convert.ToChar(Keys.Delete))
            {
                e.Handled = true;
            }
        }

        private void EditBox_Validating(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono validates the hidden editor too when the form closes; only a shown editor holds a value.
            if (!_editBox.Visible)
                return;

            // Check to see if the enter pressing key event was fired.
            if (!_enterPressed)
            {
                // Allow for selecting other rows.
                if (ValidateEditCtl())
                {
                    _lvi.SubItems[_subItemSelected].Text = _editBox.Text;
                    SaveCopyCountToDb(Convert.ToInt16(_editBox.Text));

                    _editBox.Hide();
                    _editMode = false;
                }
                else
                {
                    _editBox.SelectAll();
                    _editBox.Focus();
                    _editMode = true;
                }
                // Reset here too, so that the next loss of focus is checked even though
                // ValidateEditCtl already cleared it.
                _enterPressed = false;

            }
        }
        private bool ValidateEditCtl()
        {
            var bReturn = true;
            var val = 0;

            // Cleared first, because the message box shown below moves focus and raises
            // Validating, which must then run its own check rather than skip it.
            _enterPressed = false;

            //  val field is only if there is a value.
            if (_editBox.Text.Length > 0)
            {
                // Only digits can be typed and at most two, so the conversion gets at most "99".
                // Empty text is skipped here and rejected below.
                val = Convert.ToInt16(_editBox.Text);
            }

            if (val > 99 || val < 1 || _editBox.Text.Length == 0)
            {
                MessageBox.Show("The number of copies must be between 1 and 99", "Quick Labels", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                bReturn = false;
                // Editing stays on after a failure so that deselection is still blocked while the
                // user corrects the value.
                _editMode = true;
            }

            return bReturn;
        }

        public void ListViewEditCtlDoubleClick(Object sender, EventArgs e)
        {
            int nLeft, nRight;

            // _x is the x position of the last mouse-up outside edit mode. It is measured in
            // client coordinates, so the columns are assumed not to be scrolled sideways.
            nRight = _x;
            nLeft = 0;

            // Figure out which cell in the list the point x falls in.
            int right = Columns[0].Width;

            // This walks the column edges. Example: widths 120 and 60 with x = 150 give nLeft 120
            // and right 180, so column 1 is picked. If x falls on an edge or past the last column,
            // the index from the previous double-click is kept.
            for (int i = 0; i < Columns.Count; i++)
            {
                if (nRight > nLeft && nRight < right)
                {
                    _subItemSelected = i;
                    break;
                }
                nLeft = right;
                right += (i + 1 < Columns.Count) ? Columns[i + 1].Width : 0;
            }

            // Only the copy-count column, index 1, can be edited.
            var bEditable = (_subItemSelected == 1);
            if (bEditable)
            {
                _subItemText = _lvi.SubItems[_subItemSelected].Text;
                // compute the possible size.
                _editBox.Size = new Size(right - nLeft, (_lvi.Bounds.Bottom - _lvi.Bounds.Top));
                _editBox.Location = new Point(nLeft, _lvi.Bounds.Y);
                _editBox.Show();
                _editBoxValue = _subItemText;
                _editBox.Text = _subItemText;       // Add the restore value on escape.
                _editBox.SelectAll();
                _editBox.Focus();
                _editMode = true;
            }            
        }

        #endregion

        public void ListViewEditCtlMouseUp(Object sender, MouseEventArgs e)
        {
            // The row is frozen while editing, so the save always goes to the row where editing
            // began.
            if (!_editMode)
            {
                _lvi = GetItemAt(e.X, e.Y);       // Get the selected item.
                _x = e.X;
            }
        }

        #region Helper

        private void SaveCopyCountToDb(short iCopyCount)
        {
            // edit the item text.
            var rec = (Rallato.PORep.QuickLabel.QuickLabelRecord)_lvi.Tag;
            rec.NumberCopies = iCopyCount;
            ((Rallato.Persist.Persistent)rec).Update();
        }

        #endregion
    }

    public class ItemChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public ItemChangingEventArgs(Int32 index, ListViewItem item)
        {
            Index = index;
            Item = item;
        }
        public Int32 Index { get; }
        public ListViewItem Item { get; }
    }
}
