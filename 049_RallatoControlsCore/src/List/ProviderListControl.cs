/*
 * Shows a list of provider records, splits them into active and inactive groups, and shows the
 * inactive group only while the include-inactive button is checked. Setting DataSourceProvider
 * splits the provider's data and calls Populate. Populate rebuilds the rows, restores the previous
 * selection by provider id, and sets the button's tooltip word from the provider types shown.
 * Toggling the button or InactiveChecked runs Populate again over the same stored lists.
 * Selections convert to and from provider id lists and comma-separated strings, with the ALL value
 * standing for the all-checked state.
 */
namespace Rallato.Controls.Core.List {
    #region

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using Controls.Core.Buttons;

    using Rallato.Common.Controls.Core;
    using Rallato.Common.Progress;

    using SettingsEngine;

    using Rallato.Controls.Welvavel;

    #endregion

    public class ProviderListControl : AllListControl, ISettingEngineAware {
        private OLVColumn _provIdColumn;

        private OLVColumn _statusColumn;

        private OLVColumn _nameColumn;

        private OLVColumn _titleColumn;

        /// <summary>
        /// SeperateOutActiveAndInactiveProviders fills this list. Both lists stay null until a data
        /// source is set, and the display and selection methods skip them while they are null.
        /// </summary>
        private List<IProviderControlData> _activeProviders;

        private List<IProviderControlData> _inactiveProviders;

        /// <summary>
        /// The include-inactive toggle. Its Checked state decides whether inactive providers are
        /// shown and searched when selecting, and its CheckedChanged event repopulates the list.
        /// </summary>
        protected Core.Buttons.InactiveProviderStateButton _includeInactiveProvidersRB;

        private bool _hideTitleColumn;

        public ProviderListControl() {
            this.InitializeComponent();
            // Rows start sorted by provider id, ascending.
            this._welvavelControl.PrimarySortColumn = this._provIdColumn;
            this._welvavelControl.PrimarySortOrder = SortOrder.Ascending;

            // The ID cell text is built here instead of read straight from ProviderId, so an
            // inactive provider with id 1234 shows as <I>1234 while active ids show unchanged.
            this._provIdColumn.AspectGetter = x => {
                                                  var data = x as IProviderControlData;
                                                  if (data.Inactive) return "<I>" + (x as IProviderControlData).ProviderId;
                                                  return (x as IProviderControlData)?.ProviderId;
                                              };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IProviderDataProvider DataSourceProvider {
            get=> null;
            set {
                // Rows are cleared first, so a null value leaves the list empty. The active and
                // inactive lists from an earlier source are kept, and Populate is not called.
                this.SetObjects(null);
                if (value != null) {
                    this.SeperateOutActiveAndInactiveProviders(value.GetData());
                    this.Populate();
                }
            }
        }

        /// <summary>
        /// Each call rebuilds both lists from scratch and keeps the input order within each, so no
        /// provider from an earlier source survives.
        /// </summary>
        protected void SeperateOutActiveAndInactiveProviders(List<IProviderControlData> providers) {
            _activeProviders = new List<IProviderControlData>();
            _inactiveProviders = new List<IProviderControlData>();
            foreach (IProviderControlData o in providers) {
                if (o.Inactive)
                    _inactiveProviders.Add(o);
                else
                    _activeProviders.Add(o);
            }
        }

        /// <summary>
        /// Active providers always come first, followed by inactive ones only while the toggle is
        /// checked. Before any data source is set the result is empty.
        /// </summary>
        protected virtual List<IProviderControlData> GetListOfProvidersToDisplay() {
            var providersToDisplay = new List<IProviderControlData>();
            if (null != _inactiveProviders && null != _activeProviders) {
                providersToDisplay.AddRange(_activeProviders);
                if (_includeInactiveProvidersRB.Checked && _inactiveProviders.Count > 0) {
                    providersToDisplay.AddRange(_inactiveProviders);
                }
            }
            return providersToDisplay;
        }

        [Category("Misc")]
        [DefaultValue(true)]
        public bool ShowInactiveProviderButton {
            get { return this._includeInactiveProvidersRB.Visible; }
            set {
                // Hiding the button also disables it, so the user cannot switch inactive providers
                // back on.
                _includeInactiveProvidersRB.Visible = value;
                _includeInactiveProvidersRB.Enabled = value;

                //Clear out inactive guys because I'm not showing them, and i don't want
                //side effects later.
                if (false == value) {
                    this.InactiveChecked = false;
                }
            }
        }

        [Category("Misc")]
        [DefaultValue("Providers")]
        public string SetUserTypeForToolTip {
            get { return _includeInactiveProvidersRB.UserTypeForToolTip; }
            set { _includeInactiveProvidersRB.UserTypeForToolTip = value; }
        }

        [Category("Selection")]
        [DefaultValue(false)]
        public bool InactiveChecked {
            get { return this._includeInactiveProvidersRB.Checked; }
            set {
                // Repopulating only on a real change avoids rebuilding the rows and reapplying the
                // selection when the value is unchanged.
                if (this.InactiveChecked != value) {
                    this._includeInactiveProvidersRB.Checked = value;
                    this.Populate();
                }
            }
        }

        [Category("Selection")]
        [DefaultValue(false)]
        public bool HideTitleColumn {
            get { return _hideTitleColumn; }
            set {
                _hideTitleColumn = value;
                if (_hideTitleColumn) {
                    // The title column is removed from both AllColumns and Columns, so it leaves
                    // the visible columns and the full column set.
                    this._welvavelControl.AllColumns.Remove(this._titleColumn);
                    this._welvavelControl.Columns.Remove(this._titleColumn);
                }
                else {
                    // The Contains check keeps a repeated false from adding the column twice. A
                    // re-added title column is appended, so it then follows the Status column.
                    if (false == this._welvavelControl.Columns.Contains(this._titleColumn)) {
                        this._welvavelControl.AllColumns.Add(this._titleColumn);
                        this._welvavelControl.Columns.Add(this._titleColumn);
                    }
                }
            }
        }

        public string SelectedItemsAsString() {
            // When every row is checked, the single ALL value is returned instead of the ids.
            if (this.AllChecked) return ALL;

            var kString = new StringBuilder();
            // Ids are joined in selection order with commas and no spaces, so selected ids 12 and
            // 34 give "12,34". No selection gives an empty string.
            foreach (IProviderControlData item in SelectedObjects) {
                if (kString.Length != 0)
                    kString.Append(',');
                kString.Append(string.Format("{0:4}", item.ProviderId));
            }

            return kString.ToString();
        }

        public List<string> GetSelectedProviderIds() {
            var ids = new List<string>();
            if (this.AllChecked)
                ids.Add(ALL);
            else if (SelectedObjects.Count > 0)
                ids.AddRange(SelectedItemsAsString().Split(new[] { ',' }));
            return ids;
        }

        [Obsolete("This was extended for backward compatibility use GetSelectedProviderIds when possible.")]
        public List<string> GetSelectedProviderIdsExplict() {
            var ids = new List<string>();
            foreach (IProviderControlData item in SelectedObjects) {
                ids.Add(item.ProviderId);
            }
            return ids;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> AllVisibleProviderIds {
            get {
                var ids = new List<string>();
                // FilteredObjects is used, so providers hidden by the list's filter are left out.
                foreach (IProviderControlData item in _welvavelControl.FilteredObjects) {
                    ids.Add(item.ProviderId);
                }
                return ids;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedProviderId {
            get { return (this.SelectedObject as IProviderControlData)?.ProviderId; }
            set {
                // A null id is ignored and keeps the current selection. Any other id replaces the
                // selection with the matching provider, or with nothing if no provider has that
                // id.
                if (value != null) {
                    ClearPreviousSelection();
                    SetSelectedItemsFromIdList(new[] { value });
                }
            }
        }

        public void SetSelectedItemsFromString(string selection) {
            if (String.IsNullOrWhiteSpace(selection))
                return;

            // The ALL value checks every row instead of selecting by id. Blank input changes
            // nothing.
            if (selection == ALL) {
                AllChecked = true;
                return;
            }

            // The split does not trim, so "12, 34" looks up " 34", which matches no provider id.
            var selectedproviderIds = selection.Split(new[] { ',' });
            ClearSelectedItems();
            SetSelectedItemsFromIdList(selectedproviderIds);
        }

        public void SetSelectedItemsFromIdList(string[] selectionIds) {
            if (selectionIds == null) return;

            // ALL counts as the all-checked value only when it is the sole entry. Mixed with other
            // ids, it is looked up like any other id.
            if (selectionIds.Length == 1 && selectionIds[0] == ALL) {
                AllChecked = true;
                return;
            }

            ClearSelectedItems();

            foreach (string item in selectionIds) {
                SelectItemByProviderId(item);
            }

            // After selecting, the list scrolls the row at SelectedIndex into view. A value of -1
            // means nothing matched.
            if (this.SelectedIndex != -1) {
                _welvavelControl.EnsureVisible(this.SelectedIndex);
            }
        }


        protected override Boolean AllTopControlsHidden() {
            // The top area counts as hidden only when the base controls are hidden and the
            // include-inactive button is hidden too.
            return base.AllTopControlsHidden() && !this._includeInactiveProvidersRB.Visible;
        }




        public void SelectItemByProviderId(string providerId) {
            this.SelectItemByProviderId(providerId, false);
        }

        public void SelectItemByProviderId(string providerId, bool clearSelection) {
            if (clearSelection)
                _welvavelControl.ClearSelectedItems();
            // The current selection list is fetched, extended and assigned back, so earlier
            // selections stay unless clearSelection is true.
            var selectedGuys = _welvavelControl.SelectedObjects;
            if (null != _inactiveProviders && null != _activeProviders) {
                // Inactive providers are searched only while the toggle is checked, because they
                // are not among the shown rows otherwise.
                if (_includeInactiveProvidersRB.Checked)
                    AddToListIfFound(providerId, ref selectedGuys, _inactiveProviders);
                AddToListIfFound(providerId, ref selectedGuys, _activeProviders);

                _welvavelControl.SelectedObjects = selectedGuys;
            }
        }

        /// <summary>
        /// Adds at most one provider, the first whose id is exactly equal. If that provider is
        /// already selected, the search ends with nothing added, so a repeated id never creates a
        /// duplicate.
        /// </summary>
        private void AddToListIfFound(string providerId, ref IList selectedGuys, List<IProviderControlData> searchMeList) {
            foreach (IProviderControlData item in searchMeList) {
                if (item.ProviderId == providerId) {
                    if (selectedGuys.Contains(item))
                        break;

                    selectedGuys.Add(item);
                    return;
                }
            }
        }


        protected void Populate() {
            // The selected ids are read before SetObjects replaces the rows and are then applied
            // to the new rows. A selection therefore survives a toggle wherever its ids are still
            // among the shown rows.
            List<String> ids = this.GetSelectedProviderIds();
            List<IProviderControlData> items = GetListOfProvidersToDisplay();
            SetObjects(items);
            // When every row is checked, the ids list holds only ALL, so no restoring by id is
            // attempted.
            if (!this.AllChecked && ids != null && ids.Count > 0)
                SetSelectedItemsFromIdList(ids.ToArray());

            // The tooltip word is recomputed from the rows just shown, which overwrites any value
            // set through SetUserTypeForToolTip.
            SetUpToolTipTextForInactiveButton(items);
        }

        private void SetUpToolTipTextForInactiveButton(List<IProviderControlData> items) {
            List<IGrouping<EProviderType, IProviderControlData>> toolTipTextQuery = items.GroupBy(x => x.Type).ToList();

            // One type maps to its own word. With two types: Staff plus Non_Staff gives Staff,
            // Staff plus any other type gives User, and any pair without Staff gives Provider, as
            // with PrimaryProvider and FormerPrimaryProvider rows. No rows, or three or more
            // types, give User.
            switch (toolTipTextQuery.Count) {
                case 1:
                    switch (toolTipTextQuery[0].Key) {
                        case EProviderType.Staff:
                        case EProviderType.Non_Staff:
                            _includeInactiveProvidersRB.UserTypeForToolTip = "Staff";
                            break;
                        case EProviderType.PrimaryProvider:
                        case EProviderType.FormerPrimaryProvider:
                            _includeInactiveProvidersRB.UserTypeForToolTip = "Primary Provider";
                            break;
                        default:
                            _includeInactiveProvidersRB.UserTypeForToolTip = "User";
                            break;
                    }
                    break;
                case 2:
                    if (toolTipTextQuery.Count(x => x.Key == EProviderType.Staff) == 1) {
                        if (toolTipTextQuery.Count(x => x.Key == EProviderType.Non_Staff) == 1) {
                            _includeInactiveProvidersRB.UserTypeForToolTip = "Staff";
                        }
                        else {
                            _includeInactiveProvidersRB.UserTypeForToolTip = "User";
                        }
                    }
                    else {
                        _includeInactiveProvidersRB.UserTypeForToolTip = "Provider";
                    }
                    break;
                default:
                    _includeInactiveProvidersRB.UserTypeForToolTip = "User";
                    break;
            }
        }

        /// <summary>
        /// This handler is wired to the button's CheckedChanged in InitializeComponent, so each
        /// toggle rebuilds the rows.
        /// </summary>
        private void IncludeInactiveProvidersRB_CheckedChanged(object sender, EventArgs e) {
            Populate();
        }

        #region Selected Item Members

        public List<IProviderControlData> GetSelectedItems() {
            var selectedItems = new List<IProviderControlData>();

            foreach (var selectedObject in SelectedObjects) {
                // Each selected object is cast directly, so a selected row that is not an
                // IProviderControlData throws InvalidCastException.
                selectedItems.Add((IProviderControlData)selectedObject);
            }

            return selectedItems;
        }

        #endregion


        #region Event Handeling

        [Category("Selection")]
        [Description("This event is triggered on Welvavel Control double click")]
        public event MouseEventHandler WelvavelControlMouseDoubleClick {
            // Handlers are attached to and detached from the inner list itself, so the sender they
            // receive is that list, not this control.
            add { this._welvavelControl.MouseDoubleClick += value; }

            remove { this._welvavelControl.MouseDoubleClick -= value; }
        }

        #endregion

        #region ISettingEngineAware Members

        public SettingsArray GetSaveSettings() {
            SettingsArray settings = new SettingsArray();
            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings) {
        }

        #endregion

        /// <summary>
        /// Columns are added as ID, Name, Title, Status in both collections.
        /// SimpleProviderListControl removes columns by these positions, so changing the order
        /// changes which column it keeps.
        /// </summary>
        private void InitializeComponent() {
            this._includeInactiveProvidersRB = new Rallato.Controls.Core.Buttons.InactiveProviderStateButton();
            this._provIdColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._statusColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._nameColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._titleColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._welvavelControl.BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            this._welvavelControl.AllColumns.Add(this._provIdColumn);
            this._welvavelControl.AllColumns.Add(this._nameColumn);
            this._welvavelControl.AllColumns.Add(this._titleColumn);
            this._welvavelControl.AllColumns.Add(this._statusColumn);
            this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._provIdColumn,
            this._nameColumn,
            this._titleColumn,
            this._statusColumn});

            this.panel1.Controls.Add(this._includeInactiveProvidersRB);
            this.panel1.Controls.SetChildIndex(this._includeInactiveProvidersRB, 0);
            this.panel1.Controls.SetChildIndex(this._allCheckBox, 0);
            this.panel1.Controls.SetChildIndex(this._welvavelControl, 0);
            // 
            // _includeInactiveProvidersRB
            // 
            this._includeInactiveProvidersRB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._includeInactiveProvidersRB.Location = new System.Drawing.Point(406, 2);
            this._includeInactiveProvidersRB.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this._includeInactiveProvidersRB.Name = "_includeInactiveProvidersRB";
            this._includeInactiveProvidersRB.Size = new System.Drawing.Size(40, 37);
            this._includeInactiveProvidersRB.TabIndex = 3;
            this._includeInactiveProvidersRB.CheckedChanged += new System.EventHandler(this.IncludeInactiveProvidersRB_CheckedChanged);
            // 
            // _provIdColumn
            // 
            this._provIdColumn.AspectName = "ProviderId";
            this._provIdColumn.Groupable = false;
            this._provIdColumn.IsEditable = false;
            this._provIdColumn.MinimumWidth = 3;
            this._provIdColumn.Text = "ID";
            // 
            // _statusColumn
            // 
            this._statusColumn.AspectName = "StatusString";
            this._statusColumn.IsEditable = false;
            this._statusColumn.MinimumWidth = 3;
            this._statusColumn.Text = "Status";
            // 
            // _nameColumn
            // 
            this._nameColumn.AspectName = "Name_LFM";
            this._nameColumn.FillsFreeSpace = true;
            this._nameColumn.Groupable = false;
            this._nameColumn.IsEditable = false;
            this._nameColumn.MinimumWidth = 3;
            this._nameColumn.Text = "Name";
            this._nameColumn.Width = 303;
            // 
            // _titleColumn
            // 
            this._titleColumn.AspectName = "Title";
            this._titleColumn.IsEditable = false;
            this._titleColumn.MinimumWidth = 3;
            this._titleColumn.Text = "Title";
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "ProviderListControl";
            this._welvavelControl.EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
