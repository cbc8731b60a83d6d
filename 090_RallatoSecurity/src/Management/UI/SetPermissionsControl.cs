/*
 * A user control that shows IUserRightEntry permissions as a checkable list grouped by category,
 * backed by an ISetupPermissionViewModel. Bind must run before any handler fires, since every
 * handler reads ViewModel. Checking a row calls AddPermission and unchecking calls
 * RemovePermission. The group task and the Check All and Uncheck All buttons only flip item check
 * states, so they reach the view model through that same ItemChecked handler. CheckEnums works the
 * other way: it applies a permission set through the view model, then ResetCheckStates rebuilds
 * the checkboxes from ViewModel.Permissions with the handler detached.
 */
using Rallato.Common.Security;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Welvavel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Security.Management.UI
{
    public class SetPermissionsControl : UserControl
    {
        private IContainer components;
        private OLVColumn olvColumnChecked;
        private OLVColumn olvColumnCategory;
        private OLVColumn olvColumnDescription;
        private SearchBar searchBarPermissions;
        private WelvavelControl _welvavelControlPermissions;
        private CheckAllButton _checkAllButton;
        private UnCheckAllButton _unCheckAllButton;
        private ToolTip toolTip1;
        private ExpandAllButton _expandAllButton;
        private CollapseAllButton _collapseAllButton;

        public SetPermissionsControl()
        {
            InitializeComponent();
        }
        public ISetupPermissionViewModel ViewModel { get; private set; }
        public void Bind(ISetupPermissionViewModel viewModel)
        {
            ViewModel = viewModel;
            // The grouping column is set before objects are added, so AboutToCreateGroups sees a
            // grouping column named Category.
            _welvavelControlPermissions.AlwaysGroupByColumn = olvColumnCategory;
            _welvavelControlPermissions.AddObjects(ViewModel.AllPermissions);
            _welvavelControlPermissions.Sort(olvColumnDescription);
        }
        private void WelvavelControlPermissions_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The row index is mapped back to its IUserRightEntry so that the view model receives
            // the entry object, not the list item.
            var permission = _welvavelControlPermissions.GetObjectAt(e.Item.Index) as IUserRightEntry;
            if (e.Item.Checked)
            {
                ViewModel.AddPermission(permission);
                // Checking EditSpecificWebsites also ticks the ViewSpecificWebsites row when it
                // exists and is unchecked. Setting that item's Checked raises ItemChecked again,
                // so this same handler adds the view permission.
                if (permission.Permission == EPermission.EditSpecificWebsites)
                {
                    // the EditSpecificWebsites may need the ViewSpecificWebsites permission
                    var webViewPermission = ViewModel.AllPermissions.FirstOrDefault(p => p.Permission == EPermission.ViewSpecificWebsites);
                    if (webViewPermission != null && !webViewPermission.Checked)
                    {
                        var webItem = _welvavelControlPermissions.IndexOfObject(webViewPermission);
                        // IndexOfObject returns -1 when the entry is not in the list, and then
                        // nothing is ticked.
                        if (webItem != -1)
                        {
                            ((OLVListItem)_welvavelControlPermissions.GetItemAt(webItem)).Checked = true;
                        }
                    }
                }
            }
            else
            {
                // Unchecking EditSpecificWebsites leaves ViewSpecificWebsites checked, so the
                // pairing only applies when checking.
                ViewModel.RemovePermission(permission);
            }
        }
        private void WelvavelControlPermissions_GroupTaskClicked(object sender, GroupTaskClickedEventArgs e)
        {
            // The finally block restores the cursor even if a check handler throws partway through
            // the group.
            Cursor originalCursor = Cursor.Current;
            try
            {
                Cursor = Cursors.WaitCursor;
                // Acts as a toggle. If every entry is checked, all are cleared. If even one is
                // unchecked, for example 3 of 4, all 4 become checked.
                if (AreAllItemsInGroupSelected(e.Group))
                {
                    foreach (OLVListItem listItem in e.Group.Items)
                    {
                        listItem.Checked = false;
                    }
                }
                else
                {
                    foreach (OLVListItem listItem in e.Group.Items)
                    {
                        listItem.Checked = true;
                    }
                }

            }
            finally
            {
                Cursor = originalCursor;
            }
        }
        private void WelvavelControlPermissions_AboutToCreateGroups(object sender, CreateGroupsEventArgs e)
        {
            // String.Compare here is case-sensitive, so the group task is added only when grouping
            // by exactly "Category".
            bool groupByCategory = string.Compare(e.Parameters.GroupByColumn.AspectName, "Category") == 0;
            foreach (OLVGroup group in e.Groups)
            {
                // Only the first item's row type is tested, so it decides for the whole group.
                OLVListItem selectedItem = group.Items.FirstOrDefault();
                if (selectedItem.RowObject is IUserRightEntry)
                {
                    if (groupByCategory)
                    {
                        group.Task = "Select/Clear All";
                    }
                }
            }
        }
        private bool AreAllItemsInGroupSelected(OLVGroup group)
        {
            // Counts use each entry's Checked property, not the list item's state. An empty group
            // gives 0 == 0, which counts as all selected.
            return group.Items.Count == group.Items.Count(x => ((IUserRightEntry)x.RowObject).Checked);
        }

        internal void RefreshWelvavelControl()
        {
            ResetCheckStates();
            _welvavelControlPermissions.Refresh();
        }

        /// <summary>
        /// Each item change raises ItemChecked, so the view model is updated one row at a time
        /// before the final refresh.
        /// </summary>
        private void CheckAllButton_Click(object sender, EventArgs e)
        {
            foreach (OLVListItem item in _welvavelControlPermissions.ListViewItems)
            {
                item.Checked = true;
            }

            _welvavelControlPermissions.Refresh();
        }
        private void UnCheckAllButton_Click(object sender, EventArgs e)
        {
            foreach (OLVListItem item in _welvavelControlPermissions.ListViewItems)
            {
                item.Checked = false;
            }

            _welvavelControlPermissions.Refresh();
        }

        private void ResetCheckStates()
        {
            // The handler is detached so that syncing the checkboxes from ViewModel.Permissions
            // does not call AddPermission or RemovePermission back on the view model. It is
            // reattached afterwards.
            _welvavelControlPermissions.ItemChecked -= WelvavelControlPermissions_ItemChecked;
            foreach (OLVListItem item in _welvavelControlPermissions.ListViewItems)
            {
                item.Checked = ViewModel.Permissions.Contains(_welvavelControlPermissions.GetObjectAt(item.Index));
            }
            _welvavelControlPermissions.ItemChecked += WelvavelControlPermissions_ItemChecked;
        }
        internal void CheckEnums(List<EPermission> permissionIds, bool anotherUserWasSelected)
        {
            var template = new List<IUserRightEntry>();
            // A null or empty ID list skips the scan, so ApplyPermissions receives an empty
            // template.
            if (permissionIds?.Count > 0)
            {
                foreach (IUserRightEntry item in _welvavelControlPermissions.Objects)
                {
                    if (permissionIds.Contains(item.Permission))
                    {
                        template.Add(item);
                    }
                }
            }
            // The view model is updated first, so RefreshWelvavelControl reads the new
            // ViewModel.Permissions when it resets the checkboxes.
            ViewModel.ApplyPermissions(template, anotherUserWasSelected);
            RefreshWelvavelControl();
        }

        private void CollapseAllButton_Click(object sender, EventArgs e)
        {
            foreach (OLVGroup item in _welvavelControlPermissions.OLVGroups)
            {
                if (!item.Collapsed)
                    item.Collapsed = true;
            }
        }
        private void ExpandAllButton_Click(object sender, EventArgs e)
        {
            foreach (OLVGroup item in _welvavelControlPermissions.OLVGroups)
            {
                item.Collapsed = false;
            }
        }
        #region Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// The three list handlers are wired here, so they are live from construction, before Bind
        /// has set ViewModel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var cellEditKeyEngine = new CellEditKeyEngine();
            searchBarPermissions = new Rallato.Controls.Welvavel.SearchBar();
            _welvavelControlPermissions = new Rallato.Controls.Welvavel.WelvavelControl();
            olvColumnChecked = new Rallato.Controls.Welvavel.OLVColumn();
            olvColumnCategory = new Rallato.Controls.Welvavel.OLVColumn();
            olvColumnDescription = new Rallato.Controls.Welvavel.OLVColumn();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            _unCheckAllButton = new UnCheckAllButton();
            _checkAllButton = new CheckAllButton();
            _expandAllButton = new ExpandAllButton();
            _collapseAllButton = new CollapseAllButton();
            ((System.ComponentModel.ISupportInitialize)_welvavelControlPermissions).BeginInit();
            this.SuspendLayout();
            // 
            // searchBarPermissions
            // 
            searchBarPermissions.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            searchBarPermissions.BoundControl = _welvavelControlPermissions;
            searchBarPermissions.ClearSelectionOnSearch = true;
            searchBarPermissions.CueText = "Search Permissions";
            searchBarPermissions.Location = new System.Drawing.Point(0, 4);
            searchBarPermissions.Name = "searchBarPermissions";
            searchBarPermissions.Size = new System.Drawing.Size(256, 20);
            searchBarPermissions.TabIndex = 0;
            // 
            // _welvavelControlPermissions
            // 
            _welvavelControlPermissions.AllColumns.Add(olvColumnChecked);
            _welvavelControlPermissions.AllColumns.Add(olvColumnCategory);
            _welvavelControlPermissions.AllColumns.Add(olvColumnDescription);
            _welvavelControlPermissions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _welvavelControlPermissions.CellEditEnterChangesRows = true;
            _welvavelControlPermissions.CellEditKeyEngine = cellEditKeyEngine;
            _welvavelControlPermissions.CheckBoxes = true;
            _welvavelControlPermissions.CheckedAspectName = "Checked";
            _welvavelControlPermissions.FocusedItem = null;
            _welvavelControlPermissions.FullRowSelect = true;
            _welvavelControlPermissions.GrandTotalTextDefault = null;
            _welvavelControlPermissions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            _welvavelControlPermissions.Location = new System.Drawing.Point(0, 30);
            _welvavelControlPermissions.LowLevelScroll = new System.Drawing.Point(0, 0);
            _welvavelControlPermissions.MultiRowSelect = true;
            _welvavelControlPermissions.Name = "_welvavelControlPermissions";
            _welvavelControlPermissions.RowHeight = -1;
            _welvavelControlPermissions.ShowCommandMenuOnRightClick = true;
            _welvavelControlPermissions.ShowGroups = true;
            _welvavelControlPermissions.Size = new System.Drawing.Size(399, 762);
            _welvavelControlPermissions.SubTotalTextDefault = null;
            _welvavelControlPermissions.TabIndex = 5;
            _welvavelControlPermissions.TileSize = new System.Drawing.Size(0, 0);
            _welvavelControlPermissions.View = System.Windows.Forms.View.Details;
            _welvavelControlPermissions.ItemChecked += WelvavelControlPermissions_ItemChecked;
            _welvavelControlPermissions.GroupTaskClicked += WelvavelControlPermissions_GroupTaskClicked;
            _welvavelControlPermissions.AboutToCreateGroups += WelvavelControlPermissions_AboutToCreateGroups;
            // 
            // olvColumnChecked
            // 
            olvColumnChecked.AspectName = "Checked";
            olvColumnChecked.CheckBoxes = true;
            olvColumnChecked.Groupable = false;
            olvColumnChecked.Hideable = false;
            olvColumnChecked.IsEditable = false;
            olvColumnChecked.MinimumWidth = 3;
            olvColumnChecked.Searchable = false;
            olvColumnChecked.Text = "Selected";
            // 
            // olvColumnCategory
            // 
            olvColumnCategory.AspectName = "Category";
            olvColumnCategory.Hideable = false;
            olvColumnCategory.IsEditable = false;
            olvColumnCategory.MinimumWidth = 3;
            olvColumnCategory.Text = "Category";
            olvColumnCategory.Width = 100;
            // 
            // olvColumnDescription
            // 
            olvColumnDescription.AspectName = "Description";
            olvColumnDescription.FillsFreeSpace = true;
            olvColumnDescription.Groupable = false;
            olvColumnDescription.IsEditable = false;
            olvColumnDescription.MinimumWidth = 3;
            olvColumnDescription.Text = "Description";
            olvColumnDescription.Width = 235;
            // 
            // _expandAllButton
            // 
            _expandAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _expandAllButton.Location = new System.Drawing.Point(311, 3);
            _expandAllButton.Margin = new Padding(0);
            _expandAllButton.Name = "_expandAllButton";
            _expandAllButton.Size = new System.Drawing.Size(26, 24);
            _expandAllButton.TabIndex = 2;
            _expandAllButton.UseVisualStyleBackColor = true;
            toolTip1.SetToolTip(this._expandAllButton, "Expand All Groups");
            _expandAllButton.Click += new System.EventHandler(ExpandAllButton_Click);
            // 
            // _collapseAllButton
            // 
            _collapseAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _collapseAllButton.Location = new System.Drawing.Point(282, 3);
            _collapseAllButton.Margin = new Padding(0);
            _collapseAllButton.Name = "_collapseAllButton";
            _collapseAllButton.Size = new System.Drawing.Size(26, 24);
            _collapseAllButton.TabIndex = 1;
            _collapseAllButton.UseVisualStyleBackColor = true;
            toolTip1.SetToolTip(this._collapseAllButton, "Collapse All Groups");
            _collapseAllButton.Click += new System.EventHandler(CollapseAllButton_Click);
            // 
            // _checkAllButton
            // 
            _checkAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _checkAllButton.Location = new System.Drawing.Point(342, 3);
            _checkAllButton.Margin = new Padding(0);
            _checkAllButton.Name = "_checkAllButton";
            _checkAllButton.Size = new System.Drawing.Size(26, 24);
            _checkAllButton.TabIndex = 3;
            _checkAllButton.Text = "&A";
            _checkAllButton.UseVisualStyleBackColor = true;
            toolTip1.SetToolTip(this._checkAllButton, "Check All Permissions");
            _checkAllButton.Click += new System.EventHandler(CheckAllButton_Click);
            // 
            // _unCheckAllButton
            // 
            _unCheckAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _unCheckAllButton.Location = new System.Drawing.Point(371, 3);
            _unCheckAllButton.Margin = new Padding(0);
            _unCheckAllButton.Name = "_unCheckAllButton";
            _unCheckAllButton.Size = new System.Drawing.Size(26, 24);
            _unCheckAllButton.TabIndex = 4;
            _unCheckAllButton.Text = "_&U";
            _unCheckAllButton.UseVisualStyleBackColor = true;
            toolTip1.SetToolTip(this._unCheckAllButton, "Clear All Permissions");
            _unCheckAllButton.Click += new System.EventHandler(UnCheckAllButton_Click);
            // 
            // SetPermissionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_collapseAllButton);
            this.Controls.Add(_expandAllButton);
            this.Controls.Add(_unCheckAllButton);
            this.Controls.Add(_checkAllButton);
            this.Controls.Add(searchBarPermissions);
            this.Controls.Add(_welvavelControlPermissions);
            this.Name = "SetPermissionsControl";
            this.Size = new System.Drawing.Size(400, 793);
            ((System.ComponentModel.ISupportInitialize)_welvavelControlPermissions).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
