/*
 * Shows objects from an ISimpleListDataProvider in one sortable column and identifies each object
 * by a property whose name the provider supplies, read by reflection. Setting DataSourceProvider
 * records that property name, builds the column and loads the rows. Every selection method then
 * matches rows by the reflected id, either by value or by its ToString text. Selections convert to
 * and from id lists and comma-separated strings, with ALL standing for the all-checked state.
 */
namespace Rallato.Controls.Core.List {

    #region

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;

    using Rallato.Common.Controls.Core;
    using Rallato.Controls.Welvavel;

    #endregion

    public class SimpleAllListControl : AllListControl {

        private ISimpleListDataProvider _dataSourceProvider;

        private string _identityName;
        private OLVColumn _theColumn;

        public SimpleAllListControl() {
            // Groups are turned off and multi-row selection turned on before the designer setup
            // runs.
            this._welvavelControl.ShowGroups = false;
            this._welvavelControl.MultiRowSelect = true;
            this.InitializeComponent();
        }

        private void CreateTheColumn(string description, string aspectName) {
            // Both column collections are emptied first, so the control ends with exactly this one
            // column, which also becomes the primary sort column.
            this.Columns.Clear();
            this._welvavelControl.AllColumns.Clear();
            this._theColumn = new OLVColumn {
                CellPadding = null,
                FillsFreeSpace = true,
                IsEditable = true,
                MinimumWidth = 3,
                Text = description,
                Width = this._welvavelControl.Width - 2,
                AspectName = aspectName,
                Groupable = false,
                Hideable = false,
                Sortable = true
            };
            this.Columns.Add(this._theColumn);
            this._welvavelControl.AllColumns.Add(this._theColumn);
            this._welvavelControl.PrimarySortColumn = this._theColumn;
        }

        private object ReflectId(Object sourceObject) {
            object retVal = null;

            // Returns null when there is no object or no identity name. If the property does not
            // exist, GetProperty returns null, and the exception that follows is caught, written
            // to the console, and null is returned.
            if (null != sourceObject && null != this._identityName)
                try {
                    retVal = sourceObject.GetType().GetProperty(this._identityName).GetValue(sourceObject, null);
                }
                catch (Exception ex) {
                    Console.WriteLine("There was an error reflecting the id : " + ex.Message);
                }

            return retVal;
        }

        //Only deals with the first item, use SelectedIds to get all.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object SelectedId {
            get {
                object retVal = null;
                // _theColumn is set only once a data source has been assigned, so before that no
                // id is reported and setting has no effect.
                if (null != this._theColumn) {
                    if (null != this.SelectedObject) retVal = this.ReflectId(this.SelectedObject);
                }
                return retVal;
            }
            set {
                if (null != this._theColumn) {
                    // The single value goes through SelectedIds, so the old selection is cleared
                    // and every row whose id equals the value is selected.
                    this.SelectedIds = new[] { value };
                }
            }
        }

        public List<T> SelectedIdsAsType<T>() {
            var retVal = new List<T>();
            if (null != this._theColumn) {
                foreach (Object o in this.SelectedObjects) {
                    object val = this.ReflectId(o);
                    // Ids not of type T, and null ids, are skipped, so for integer ids
                    // SelectedIdsAsType<string>() returns an empty list.
                    if (val is T) {
                        retVal.Add((T)val);
                    }
                }
            }
            return retVal;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IList SelectedIds {
            get {
                return this.SelectedIdsAsType<object>();
            }
            set {
                // The selection is cleared even when value is null.
                this.ClearSelectedItems();

                if (null != value && null != this._theColumn) {
                    var vals = new List<Object>();
                    foreach (Object o in this._welvavelControl.Objects) {
                        // Matching uses the list's Contains, so ids must be equal in value and
                        // type: a boxed 5 does not match the string "5".
                        if (value.Contains(this.ReflectId(o)))
                            vals.Add(o);
                    }
                    this.SelectedObjects = vals;
                }
            }
        }

        internal String SelectedItemText => this._welvavelControl.SelectedItem.Text;

        public List<string> GetSelectedStrings() {
            var retVal = new List<string>();
            if (null != this._theColumn) {
                foreach (Object o in this.SelectedObjects) {
                    object val = this.ReflectId(o);
                    // Rows whose id is null are left out, so the result can be shorter than the
                    // selection.
                    if (null != val) {
                        retVal.Add(val.ToString());
                    }
                }
            }
            return retVal;
        }

        private List<String> StringToList(string selectedItemsString) {
            var selectedItemsList = new List<string>();

            if (null != selectedItemsString) {
                // The split does not trim, so "a, b" yields "a" and " b". A null string gives an
                // empty list.
                selectedItemsList = selectedItemsString.Split(new[] { ',' }).ToList();
            }

            return selectedItemsList;
        }

        public void SelectItemsInString(String selectedItemsString) {

            var parsedList = this.StringToList(selectedItemsString);

            // Ids are compared by their ToString text, and matching rows are added in row order. A
            // null or unmatched string leaves nothing selected.
            IList newSelectedObjectList = this._welvavelControl.SelectedObjects;
            newSelectedObjectList.Clear();

            foreach (object objectItem in this._welvavelControl.Objects) {
                object val = this.ReflectId(objectItem);
                if (null != val) {
                    string valAsString = val.ToString();
                    if (parsedList.Contains(valAsString))
                        newSelectedObjectList.Add(objectItem);
                }
            }

            //Unfortunately you cannot just append them to Welvavel controls selected objects.
            //You must pass in a new collection
            this._welvavelControl.SelectedObjects = newSelectedObjectList;
        }

        public void SetSelectedItemsFromIdList(string[] selectionIds) {
            // A null array leaves the selection untouched. Unlike in SetSelectedItemsFromString,
            // ALL here is looked up as an ordinary id.
            if (null != selectionIds) {
                this.ClearSelectedItems();
                foreach (string item in selectionIds) {
                    this.SelectItemBySelectionId(item, false);
                }
            }
        }

        public void SelectItemBySelectionId(String selectionId, bool clearSelection = false) {
            if (clearSelection)
                this._welvavelControl.ClearSelectedItems();

            // The current selection is extended and assigned back, so earlier picks stay unless
            // clearSelection is true.
            IList selectedGuys = this._welvavelControl.SelectedObjects;
            this.AddToListIfFound(selectionId, ref selectedGuys);

            this._welvavelControl.SelectedObjects = selectedGuys;
        }

        public void SetSelectedItemsFromString(string selection) {
            if (String.IsNullOrWhiteSpace(selection))
                return;

            // ALL checks every row. Blank input changes nothing.
            if (selection == ALL) {
                this.AllChecked = true;
                return;
            }

            var selectedIds = selection.Split(new[] { ',' });
            this.ClearSelectedItems();
            this.SetSelectedItemsFromIdList(selectedIds);
        }

        public string SelectedItemsAsString() {
            var selectedItems = string.Empty;

            // When every row is checked, ALL replaces the ids. Otherwise ids are joined with
            // commas, so 3 and 7 give "3,7", which SetSelectedItemsFromString turns back into the
            // same selection.
            if (this.AllChecked) {
                selectedItems = ALL;
            }
            else {
                List<string> selectedStrings = this.GetSelectedStrings();
                foreach (string id in selectedStrings) {
                    if (selectedItems.Length > 0) {
                        selectedItems += ",";
                    }
                    selectedItems += id;
                }
            }
            return selectedItems;
        }

        private void AddToListIfFound(string searchId, ref IList selectedGuys) {
            string id = string.Empty;
            // Adds the first row whose id text equals searchId, with a null id counted as an empty
            // string. If that row is already selected, the search ends without adding a duplicate.
            foreach (object item in this._welvavelControl.Objects) {
                id = string.Empty;
                object test = this.ReflectId(item);
                if (test != null)
                    id = test.ToString();

                //Compare strings for searchId and id(reflective prop)
                if (string.Equals(id, searchId)) {
                    if (selectedGuys.Contains(item))
                        break;
                    selectedGuys.Add(item);
                    return;
                }
            }
        }

        public ISimpleListDataProvider DataSourceProvider{
            get { return _dataSourceProvider; }
            set {
            _dataSourceProvider = value;
                // Rows are cleared and the identity name reset first, so a null provider leaves an
                // empty list. The identity name is set before the column and rows are built, so
                // the reflection methods can use it as soon as data arrives.
                this.SetObjects(null);
            this._identityName = null;
            if (null != value) {
                this._identityName = value.IdentiferName;
                this.CreateTheColumn(value.ColumnName, value.AspectName);
                this.SetObjects(value.GetData());
            }
        }
        }

        private void InitializeComponent() {
            this._welvavelControl.BeginInit();
            this.SuspendLayout();
            this._welvavelControl.CellEditActivation = ObjectListView.CellEditActivateMode.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CellEditActivation = ObjectListView.CellEditActivateMode.None;
            this.Name = "SimpleAllListControl";
            this._welvavelControl.EndInit();
            this.ResumeLayout(false);
        }
    }
}
