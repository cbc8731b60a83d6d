/*
 * User control that lists the contacts produced by a Filter in a searchable list, with a letter
 * strip beside it. SetFilter subscribes to the filter's change and load events. Category and
 * contact changes are applied to the filter and the list is rebound, while completed loads rebind
 * the list and restore a selection. Typing in the search box restarts a debounce timer whose tick
 * asks the filter to narrow its loaded items. Selection changes go out through
 * SelectedIndexChanged, and RequestingClear is raised when the selected contact or a category's
 * contacts leave the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExtendedListBoxControl;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.Common;
using System.Drawing;
using eDex.DataRecords;
using eDex.HelperForms;

namespace eDex
{
    public class RolodexControl : UserControl
    {
        private Filter _filter;
        /// <summary>
        /// One-shot target: the next completed load selects this item and resets it to null.
        /// </summary>
        private IRoloListDisplayable _selectMeOnNextLoad;
        /// <summary>
        /// Debounce timer for the search box. The 300 ms set in the constructor is replaced on
        /// every text change.
        /// </summary>
        private Timer _searchTimer = new Timer();
        private bool _searchTBFocused;

        private System.ComponentModel.IContainer components;
        private AlphaFilterControl alphaControl;
        private ExtendedListBoxControl.ExtendedListBoxControl dataListBox;
        private TextBox searchTextBox;
        private Label label1;
        private Label searchByLabelText;
        private Label searchLbl;

        public string FilterText
        {
            get { return searchByLabelText.Text; }
            set { searchByLabelText.Text = value; }
        }

        public event EventHandler RequestingClear;

        public RolodexControl()
        {
            InitializeComponent();

            // Builds large 64-pixel and small 16-pixel image lists for the list box's two display
            // sizes.
            this.dataListBox.LargeImageList = HelperFunction.GenerateList(new Size(64, 64));
            this.dataListBox.SmallImageList = HelperFunction.GenerateList(new Size(16, 16));
            searchTextBox.Focus();

            _searchTimer.Tick += new EventHandler(SearchTimer_Tick);
            _searchTimer.Interval = 300;
        }


        /// <summary>
        /// Handlers are detached from the previous filter first, so its events stop updating this
        /// list once it is replaced. Both load events feed the same handler, so a full load and a
        /// search result rebuild the list in the same way.
        /// </summary>
        public void SetFilter(Filter filter)
        {
            if (_filter != null)
            {
                this._filter.OnFilterChanged -= new FilterChanged(Filter_OnFilterChanged);
                this._filter.OnLoadCompleted -= new LoadCompleted(Filter_OnLoadCompleted);
                this._filter.DataFitlerCompleted -= new LoadCompleted(Filter_OnLoadCompleted);
            }

            this._filter = filter;
            this.FilterText = filter.ToString();

            if (_filter != null)
            {
                this._filter.ThreadLoadItems();
                this._filter.OnFilterChanged += new FilterChanged(Filter_OnFilterChanged);
                this._filter.OnLoadCompleted += new LoadCompleted(Filter_OnLoadCompleted);
                this._filter.DataFitlerCompleted += new LoadCompleted(Filter_OnLoadCompleted);
            }
        }

        /// <summary>
        /// Each modified object is applied to the filter first, then the list is rebound once at
        /// the end, selecting goToObject. When several contacts are added or modified, the last one
        /// wins.
        /// </summary>
        private void Filter_OnFilterChanged(List<object> modifiedObjects, EChangeReason sReason)
        {
            IRoloListDisplayable goToObject = null;

            foreach (object o in modifiedObjects)
            {
                if (o != null)
                {
                    if (o is ContactCategory)
                    {
                        switch (sReason)
                        {
                            case EChangeReason.Add:
                                ContactCategory c = (ContactCategory)o;
                                // A newly added category is always included in searches before it
                                // is handed to the filter.
                                c.IncludeInSearches = true;
                                this._filter.AddNewCategory(c);
                                break;

                            // Reasons other than Add and Delete are handled as Modify. An included
                            // category is removed and re-added to refresh it; an excluded one is
                            // removed after RequestingClear is raised.
                            case EChangeReason.Modify:
                            default:
                                if ((o as ContactCategory).IncludeInSearches)
                                {
                                    this._filter.RemoveCategory((ContactCategory)o);
                                    this._filter.AddCategory((ContactCategory)o);
                                }
                                else
                                {
                                    //this category is no longer included in the search, so we must remove it's contacts from the filter
                                    RequestingClear?.Invoke(null, null);
                                    this._filter.RemoveCategory((ContactCategory)o);
                                }
                                break;

                            case EChangeReason.Delete:
                                this._filter.DeleteCategory((ContactCategory)o);
                                break;
                        }
                    }
                    else if (o is PelneroEDexContact)
                    {
                        int index;

                        switch (sReason)
                        {
                            case EChangeReason.Add:
                                // A new contact enters the list, and becomes the selection, only
                                // if its category is currently included in searches.
                                if (this._filter.CategoryIncludedInSearch((o as IRoloListDisplayable).CType as ContactCategory))
                                {
                                    this._filter.AddItem((IRoloListDisplayable)o);
                                    goToObject = (IRoloListDisplayable)o;
                                }
                                break;

                            case EChangeReason.Modify:
                            default:
                                index = dataListBox.SelectedIndex;

                                // If the modified contact is the selected one, matched by DBID, it
                                // is removed at the selected index. It is re-added below only
                                // while its category is still searched, so an edit that moves it
                                // out of a searched category drops it from the list.
                                if (dataListBox.SelectedItem != null
                                    && dataListBox.SelectedItem is PelneroEDexContact
                                    && dataListBox.SelectedItem.DBID == (o as PelneroEDexContact).DBID)
                                {
                                    this._filter.RemoveItem(index);

                                    if (this.RequestingClear != null)
                                    {
                                        this.RequestingClear(null, null);
                                    }
                                }

                                if (this._filter.CategoryIncludedInSearch((o as IRoloListDisplayable).CType as ContactCategory))
                                {
                                    this._filter.AddItem((IRoloListDisplayable)o);
                                    goToObject = (IRoloListDisplayable)o;
                                }
                                break;

                            case EChangeReason.Delete:
                                int loc = dataListBox.SelectedIndex;

                                if (dataListBox.SelectedItem != null
                                    && dataListBox.SelectedItem.DBID == (o as PelneroEDexContact).DBID)
                                {

                                    this._filter.RemoveItem(loc);
                                    if (this.RequestingClear != null)
                                    {
                                        this.RequestingClear(null, null);
                                    }
                                }

                                // After a removal the selection stays at the same index, stepping
                                // back one when that index is past the end. For example, with 5
                                // items and index 4 selected, removing it leaves 4 items, so index
                                // 3 is selected.
                                if (loc >= this._filter.Items.Count)
                                {
                                    dataListBox.SetSelected(loc - 1, true);
                                }
                                else
                                {
                                    dataListBox.SetSelected(loc, true);

                                }
                                break;
                        }
                    }
                }
            }

            dataListBox.SetDataSource(_filter.Items, goToObject as IRoloListDisplayable);
            FilterText = _filter.ToString();
            // Clearing the search box fires TextChanged, which restarts the timer and schedules a
            // search for empty text.
            this.searchTextBox.Text = string.Empty;
        }

        public void SelectEntityOnNextDataLoad(IRoloListDisplayable selectMe)
        {
            _selectMeOnNextLoad = selectMe;
        }

        public void Filter_OnLoadCompleted(List<IRoloListDisplayable> data)
        {
            // The pending item is taken and cleared at once, so it affects only this one load.
            IRoloListDisplayable goTo = _selectMeOnNextLoad;
            _selectMeOnNextLoad = null;

            //if selectMeOnNextLoad is null, we use the currently selected item
            if (goTo == null)
            {
                goTo = this.SelectedItem;
            }

            dataListBox.SetDataSource(data, goTo);

            if (goTo == null)
            {
                // When nothing can be selected, a click with no item is simulated so that
                // SelectedIndexChanged listeners learn the selection is empty.
                DataListBox_ListItemClick(this, new ExtendedListBoxControl.XLBIEventArgs(null, false));
            }

            if (goTo != null)
            {
                // Items with a null or empty name leave the letter strip unchanged.
                if (goTo.Name != null && goTo.Name.Length >= 1)
                {
                    //press the letter of the selected item without applying the filter, so we don't change the selected item
                    this.alphaControl.ApplyFilter = false;
                    this.alphaControl.PressButton(goTo.Name[0]);
                    // ApplyFilter is restored so that later letter presses jump the list again.
                    this.alphaControl.ApplyFilter = true;
                }
            }

            FilterText = _filter.ToString();
            this.searchTextBox.Focus();
        }

        public IRoloListDisplayable SelectedItem
        {
            get { return dataListBox.SelectedItem; }
        }

        /// <summary>
        /// Detaching the handler around PressButton highlights a letter without GotoLeteredItem
        /// moving the list.
        /// </summary>
        private void PressAlphaButtonDoNotTriggerEvent(char buttonText)
        {
            this.alphaControl.OnFilterRequest -= new AlphaFilterControl.AlphaFilterButtonPress(AlphaControl_OnFilterRequest);
            this.alphaControl.PressButton(buttonText);
            this.alphaControl.OnFilterRequest += new AlphaFilterControl.AlphaFilterButtonPress(AlphaControl_OnFilterRequest);
        }

        public event EventHandler SelectedIndexChanged;

        private void AlphaControl_OnFilterRequest(char filterChar)
        {
            dataListBox.GotoLeteredItem(filterChar);
        }

        private void FilterButton_Click(object sender, EventArgs e)
        {
            FilterForm.Launch(this._filter);
        }

        private void SearchTextBox_Enter(object sender, EventArgs e)
        {
            base.OnEnter(e);
            // Entering with no mouse button held means keyboard or code focus; a mouse entry sets
            // the flag on the next mouse-up instead. Entering also hides the "Search" placeholder
            // label that overlays the box.
            if (Control.MouseButtons == MouseButtons.None)
                _searchTBFocused = true;

            searchLbl.Visible = false;
        }

        private void SearchTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);
        
            if (!_searchTBFocused)
                _searchTBFocused = true;
        }

        private void SearchTextBox_Leave(object sender, EventArgs e)
        {
            base.OnLeave(e);
            _searchTBFocused = false;
            // The placeholder reappears only when the box is left empty or blank.
            if (String.IsNullOrWhiteSpace(searchTextBox.Text))
                searchLbl.Visible = true;
        }

        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Stopping first restarts the wait on each keystroke, so a search runs only after a
            // pause in typing.
            _searchTimer.Stop();

            // Lists under 1000 items use short waits: 150 ms past three characters, 250 ms
            // otherwise. Larger lists wait longer for shorter text, from 500 ms at zero or one
            // character down to 250 ms at four or more. For example, typing "ab" into a 5000-item
            // list searches 400 ms after the last keystroke.
            if (dataListBox.Items.Count < 1000)
            {
                if (searchTextBox.Text.Length > 3)
                    _searchTimer.Interval = 150;
                else
                    _searchTimer.Interval = 250;
            }
            else
            {
                switch (searchTextBox.Text.Length)
                {
                    case 0:
                    case 1:
                        _searchTimer.Interval = 500;
                        break;
                    case 2:
                        _searchTimer.Interval = 400;
                        break;
                    case 3:
                        _searchTimer.Interval = 300;
                        break;
                    default:
                        _searchTimer.Interval = 250;
                        break;
                }
            }
            _searchTimer.Start();
        }

        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            // Trailing spaces are trimmed, so "ab " searches the same as "ab".
            _filter.ThreadFilterLoadedItems(searchTextBox.Text.TrimEnd());

            // Raised with a null sender and null args after each search.
            SelectedIndexChanged?.Invoke(null, null);

            // Stopping the timer here makes each pause produce exactly one search.
            this._searchTimer.Stop();
            searchTextBox.Focus();
        }

        private void SearchLbl_Click(object sender, EventArgs e)
        {
            this.searchTextBox.Focus();
        }

        public void ResetSearchText()
        {
            // Also fires TextChanged, so a search for empty text follows when the timer ticks.
            this.searchTextBox.Text = String.Empty;
        }

        private void DataListBox_ListItemClick(object sender, ExtendedListBoxControl.XLBIEventArgs e)
        {
            // Forwards list clicks, including the simulated empty one from a load, to
            // SelectedIndexChanged subscribers.
            SelectedIndexChanged?.Invoke(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.searchTextBox = new TextBox();
            this.label1 = new Label();
            this.searchByLabelText = new Label();
            this.searchLbl = new Label();
            this.dataListBox = new ExtendedListBoxControl.ExtendedListBoxControl();
            this.alphaControl = new AlphaFilterControl();
            this.SuspendLayout();
            // 
            // searchTextBox
            // 
            this.searchTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.searchTextBox.Location = new Point(6, 28);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new Size(322, 20);
            this.searchTextBox.TabIndex = 3;
            this.searchTextBox.TextChanged += new EventHandler(this.SearchTextBox_TextChanged);
            this.searchTextBox.Enter += new EventHandler(this.SearchTextBox_Enter);
            this.searchTextBox.Leave += new EventHandler(this.SearchTextBox_Leave);
            this.searchTextBox.MouseUp += new MouseEventHandler(this.SearchTextBox_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Filtering by:";
            // 
            // searchByLabelText
            // 
            this.searchByLabelText.AutoEllipsis = true;
            this.searchByLabelText.Location = new Point(61, 8);
            this.searchByLabelText.Name = "searchByLabelText";
            this.searchByLabelText.Size = new Size(270, 17);
            this.searchByLabelText.TabIndex = 13;
            this.searchByLabelText.Text = "All";
            // 
            // searchLbl
            // 
            this.searchLbl.AutoSize = true;
            this.searchLbl.BackColor = SystemColors.Window;
            this.searchLbl.Cursor = Cursors.IBeam;
            this.searchLbl.Location = new Point(9, 31);
            this.searchLbl.Name = "searchLbl";
            this.searchLbl.Size = new Size(41, 13);
            this.searchLbl.TabIndex = 14;
            this.searchLbl.Text = "Search";
            this.searchLbl.Click += new EventHandler(this.SearchLbl_Click);
            // 
            // dataListBox
            // 
            this.dataListBox.DrawMode = DrawMode.OwnerDrawVariable;
            this.dataListBox.FormattingEnabled = true;
            this.dataListBox.LargeImageList = null;
            this.dataListBox.Location = new Point(27, 51);
            this.dataListBox.Name = "dataListBox";
            this.dataListBox.ScrollAlwaysVisible = true;
            this.dataListBox.Size = new Size(301, 524);
            this.dataListBox.SmallImageList = null;
            this.dataListBox.TabIndex = 1;
            this.dataListBox.ListItemClick += new ExtendedListBoxControl.ExtendedListBoxControl.ListItemClickEventHandler(this.DataListBox_ListItemClick);
            // 
            // alphaControl
            // 
            this.alphaControl.AutoSize = true;
            this.alphaControl.Location = new Point(3, 53);
            this.alphaControl.Name = "alphaControl";
            this.alphaControl.Size = new Size(29, 522);
            this.alphaControl.TabIndex = 0;
            this.alphaControl.OnFilterRequest += new AlphaFilterControl.AlphaFilterButtonPress(this.AlphaControl_OnFilterRequest);
            // 
            // RolodexControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.searchLbl);
            this.Controls.Add(this.searchByLabelText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.dataListBox);
            this.Controls.Add(this.alphaControl);
            this.Name = "RolodexControl";
            this.Size = new Size(334, 578);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
