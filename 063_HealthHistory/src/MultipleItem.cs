using Rallato.Common.Misc;
using Rallato.Controls.Welvavel;
using Rallato.PORep.HealthHistory;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Persist.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace HealthHistory
{
    /// <summary>
    /// Dialog for adding multiple items from the master list to the patient's Health History.
    /// </summary>
    public partial class MultipleItem : Form
    {
        #region Data Members

        /// <summary>
        /// Patient associated with the given health history.
        /// </summary>
        private Patient _pat = null;

        // *******************************************
        // Work Lists
        // *******************************************

        /// <summary>
        /// List of original health history links.
        /// </summary>
        private EntityCollection<HealthHistLinkRecord> _startLinkList = EntityCollection<HealthHistLinkRecord>.EmptyCollection();

        /// <summary>
        /// Master list of Health History Items
        /// </summary>
        private EntityCollection<HealthHistItemRecord> _fromItemList = EntityCollection<HealthHistItemRecord>.EmptyCollection();

        #endregion

        #region Construction and Destruction  

        /// <summary>
        /// Standard Constructor for MultipleItem
        /// </summary>
        /// <param name="pat">Patient associated with this health history</param>
        public MultipleItem(Patient pat)
        {
            _pat = pat;

            InitializeComponent();

            InitializeExtras();

            if (_pat != null)
            {
                // The title names the patient only when one was given.
                this.Text = "Health History - Add Multiple for " + _pat.Name_LFMP;
            }

            // Turn on grouping by type.
            ItemsFromWelvavelControl.AlwaysGroupByColumn = TypeCol;
            // Grouping uses the hidden type columns, so the lists group by kind without showing a
            // type column.
            ItemsToWelvavelControl.AlwaysGroupByColumn = ToTypeCol;
            OrigWelvavelCtrl.AlwaysGroupByColumn = OrigTypeCol;
        }

        /// <summary>
        /// Common method for initializing rest of UI.
        /// </summary>
        private void InitializeExtras()
        {
            //Setup for the new Welvavel.NET Grouping stuff..so that the grouping categories get the intended names
            String[] groupnames = new String[]{
                string.Empty, // None Group; this is for graying out purposes.
                "Medical Conditions", "Allergies", "Medications"
            };
            ItemsFromWelvavelControl.AboutToCreateGroups += (sender, args) =>
            {
                foreach (OLVGroup group in args.Groups)
                {
                    // Group keys are HHTYPE values, so the order of groupnames must follow their
                    // numeric values, with index 0 kept for the None group.
                    group.Header = groupnames[(int)(HHTYPE)group.Key];
                }
            };
            ItemsToWelvavelControl.AboutToCreateGroups += (sender, args) =>
            {
                foreach (OLVGroup group in args.Groups)
                {
                    group.Header = groupnames[(int)(HHTYPE)group.Key];
                }
            };
            OrigWelvavelCtrl.AboutToCreateGroups += (sender, args) =>
            {
                foreach (OLVGroup group in args.Groups)
                {
                    group.Header = groupnames[(int)(HHTYPE)group.Key];
                }
            };
        }
        #endregion


        /// <summary>
        /// Load event handler.
        /// </summary>
        private void MultipleItem_Load(object sender, EventArgs e)
        {
            PopulateCurrent();
            // This must come after PopulateCurrent, which is what fills _startLinkList.
            OrigWelvavelCtrl.AddObjects(_startLinkList);
        }

        /// <summary>
        /// Populate the list of current items.
        /// </summary>
        private void PopulateCurrent()
        {

            if (_pat != null)
            foreach (HealthHistLinkRecord rec in HealthHistLinkRecord.LoadByPat(_pat.PatientId))
            {
                // Only links whose Status is true count as the current history; the others neither
                // show nor hide master items.
                if (rec.Status)
                {
                    _startLinkList.Add(rec);
                }
            }
            EntityCollection<HealthHistItemRecord> currlist = EntityCollection<HealthHistItemRecord>.EmptyCollection();
            // The three kinds are loaded in this order and only active master items are offered.
            _fromItemList.AddRange(HealthHistItemRecord.LoadByType_Status(HHTYPE.Condition, true));
            _fromItemList.AddRange(HealthHistItemRecord.LoadByType_Status(HHTYPE.Allergy, true));
            _fromItemList.AddRange(HealthHistItemRecord.LoadByType_Status(HHTYPE.Medication, true));
            foreach (HealthHistLinkRecord link in _startLinkList)
            {
                foreach (HealthHistItemRecord item in _fromItemList)
                {
                    // Items are matched by Itemid, so a master item the patient already has never
                    // shows as available.
                    if (item.Itemid == link.Item.Itemid)
                    {
                        currlist.Add(item);
                    }
                }
            }
            // Removal happens in a separate pass because removing from _fromItemList while the
            // nested loop enumerates it would throw.
            foreach (HealthHistItemRecord rem in currlist)
            {
                _fromItemList.Remove(rem);
            }
            ItemsFromWelvavelControl.AddObjects(_fromItemList);
        }

        /// <summary>
        /// Click event handler to move from left list to right list.
        /// </summary>
        private void MoveRightBtn_Click(object sender, EventArgs e)
        {
            // Add the item(s) from the left list to the right list.
            ItemsToWelvavelControl.AddObjects((ItemsFromWelvavelControl.SelectedObjects));
            // The add must read the selection first, because removing the objects drops them from
            // the selection.
            ItemsFromWelvavelControl.RemoveObjects(ItemsFromWelvavelControl.SelectedObjects);
        }

        /// <summary>
        /// Do the opposite of <see cref="MoveRightBtn_Click"/>.
        /// </summary>
        private void MoveLeftBtn_Click(object sender, EventArgs e)
        {
            // Add the item(s) from the right list to the left list.
            ItemsFromWelvavelControl.AddObjects((ItemsToWelvavelControl.SelectedObjects));
            // Same order as MoveRightBtn_Click: copy the selection before removing it.
            ItemsToWelvavelControl.RemoveObjects(ItemsToWelvavelControl.SelectedObjects);
        }

        /// <summary>
        /// Click event handler to clear the to list of its items as well as update the buttons.
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            // Put the items from the right list back into the left list.
            foreach (HealthHistItemRecord item in ItemsToWelvavelControl.Objects)
            {
                // Items go back to the available list before the right list is cleared, so nothing
                // is lost.
                ItemsFromWelvavelControl.AddObject(item);
            }
            ItemsToWelvavelControl.ClearObjects();

            // Update the buttons.
            UpdateBtns(sender, e);
        }

        /// <summary>
        /// Click event handler to update the health history with the selected items and
        /// dismiss the dialog.
        /// </summary>
        private void AddBtn_Click(object sender, EventArgs e)
        {
            List<HealthHistLinkRecord> addlist = new List<HealthHistLinkRecord>();

            // Add each item in the to ListBox to the health history item list.
            foreach (HealthHistItemRecord item in ItemsToWelvavelControl.Objects)
            {
                bool found = false;
                foreach (HealthHistLinkRecord srec in _startLinkList)
                {
                    if (srec.Item == item)
                    {
                        found = true;
                        break;
                    }
                }
                // An item that already matches one of the starting links is not linked a second
                // time.
                if (!found)
                {
                    // The new link takes the item's own Critical and Popup values.
                    HealthHistLinkRecord newrec = new HealthHistLinkRecord(this._pat.PatientId, item.Itemid, System.DateTime.Now, item.Critical, item.Popup, string.Empty);
                    newrec.Startdate = System.DateTime.Now;
                    // DateTime.MaxValue marks the link as having no end date.
                    newrec.Enddate = System.DateTime.MaxValue;
                    addlist.Add(newrec);
                }
            }
            // The database is only opened when there is at least one new link.
            try
            {
                if (addlist.Count > 0) AddMultipleItemstoDB(addlist);
            }
            catch (Exception)
            {
                // Nothing was saved, so the dialog stays open instead of reporting success.
                MessageBox.Show(this, "Unable to add the health history items.", this.Text);
                return;
            }
            // Dismiss the dialog.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void AddMultipleItemstoDB(List<HealthHistLinkRecord> addlist)
        {
            Manager manager = new Manager();
            Connection connection = manager.CreateConnection();
            connection.Open();
            // All inserts share one transaction, so either every new link is saved or, after a
            // rollback, none is.
            connection.BeginTransaction();

            try
            {
                foreach (HealthHistLinkRecord rec in addlist)
                {
                    rec.Insert(connection);
                }
                // Commit happens only after every insert has succeeded.
                connection.Commit();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[W]Unalble to add Health history links : " + e.Message);
                // Any failed insert undoes all the links inserted before it.
                connection.Rollback();
                connection.Close();
                throw;
            }
            connection.Close();
        }

        /// <summary>
        /// Click event handler to dismiss the dialog without updating the health history.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Update the buttons' enabled properties on an as-needed basis.
        /// </summary>
        private void UpdateBtns(object sender, EventArgs e)
        {
            MoveRightBtn.Enabled = ItemsFromWelvavelControl.SelectedObjects.Count > 0;
            MoveLeftBtn.Enabled = ItemsToWelvavelControl.SelectedObjects.Count > 0;
            // OK and Remove All are only enabled while the right list holds at least one item.
            ClearBtn.Enabled = AddBtn.Enabled = (ItemsToWelvavelControl.GetItemCount() > 0);
        }


        /// <summary>
        /// This cancles the cell editing of the ItemsFromWelvavelControl when the "AlwaysGroupByColumn" 
        /// property is set to a Column.
        /// </summary>
        private void ItemsFromWelvavelControl_CellEditStarting(object sender, Rallato.Controls.Welvavel.CellEditEventArgs e)
        {
            // Double-click is set up as the edit trigger, so cancelling the edit turns a
            // double-click into a move to the right list.
            e.Cancel = true;
            MoveRightBtn_Click(sender, e);
        }
        private void ItemsToWelvavelControl_CellEditStarting(object sender, EventArgs e)
        {
            // This handler takes plain EventArgs, so the type is checked before the cancel and the
            // move.
            if (e.GetType() == typeof(CellEditEventArgs))
            {
                ((CellEditEventArgs)e).Cancel = true;
                // A double-click in the right list sends the item back to the left list.
                MoveLeftBtn_Click(sender, e);
            }
        }

    }
}
