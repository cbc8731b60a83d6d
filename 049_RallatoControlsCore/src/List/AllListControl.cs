/*
 * Wraps a Welvavel list with a search bar and a toggle button that selects every row. Objects come
 * in through SetObjects, and the selection is then kept non-empty unless AllowNoItemSelection is
 * set. The list's SelectionChanged re-syncs the toggle through UpdateAllCheckedStatus. Toggling
 * the button selects all rows after saving the current selection in _previouslySelectedObjects, or
 * restores that saved selection when unchecked. While the code changes the selection or the toggle
 * itself, it detaches its own handler so the two handlers do not trigger each other. Hiding both
 * the search bar and the toggle lets the list grow upward into the freed top row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Core.Buttons;
using System.ComponentModel;

namespace Rallato.Controls.Core.List
{

    public partial class AllListControl : System.Windows.Forms.UserControl, Rallato.Common.WelvavelControl.IWelvavelComppositeBaseControl
    {		
        public const string ALL = "<ALL>";
        /// <summary>
        /// Set when AccommodateSpaceForSearchBar has stretched the list over the top row. The next
        /// call uses it to shrink the list back once, so repeated calls never shrink it twice.
        /// </summary>
        private bool _needToRestoreSpaceForSearchBar = false;
		/// <summary>
		/// Backing field for AllowNoItemSelection. While false, an empty selection is replaced by
		/// the first visible row.
		/// </summary>
		private bool _allowNoSelection = false;

		/// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		
		#region Control Declarations

		/// <summary>
		/// The hosting Welvavel Object.
		/// </summary>
        protected Rallato.Controls.Welvavel.WelvavelControl _welvavelControl;
        private Rallato.Controls.Welvavel.SearchBar _searchBar;
        protected Rallato.Controls.Core.Buttons.AllStateButton _allCheckBox;
        private bool _showAll = true;
        private bool _showSearch = true;
		protected System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Snapshot of the selection taken just before the toggle is checked. It is restored when
		/// the toggle is unchecked, and emptied by ClearPreviousSelection.
		/// </summary>
		private List<object> _previouslySelectedObjects = new List<object>();
			
		#endregion

        public AllListControl()
        {
           	InitializeComponent();
            // Runs after InitializeComponent, so it overrides the designer's
            // ClearSelectionOnSearch = true.
            _searchBar.ClearSelectionOnSearch = false;
            _welvavelControl.CellEditActivation = global::Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
        }
		
		
		#region Control Value Properties
		
		public object GetWelvavelControl()
		{
	       	return _welvavelControl;
		}
        /// <summary>
        /// After loading, a checked toggle selects every row so it stays consistent. Otherwise the
        /// first row is selected unless an empty selection is allowed. An empty object list leaves
        /// nothing selected.
        /// </summary>
        public void SetObjects(IEnumerable objects)
        {
            _welvavelControl.SetObjects(objects);
            if (_allCheckBox.Checked)
            {
                _welvavelControl.SelectAll();
            }
            else
            {
                if (!this.AllowNoItemSelection)
                {
                    SelectZeroIndexItem();
                }
            }
        }
		
		/// <summary>
		/// Read only in OnLoad, so changing it after the control has loaded has no effect.
		/// </summary>
		[Category("Misc"),DefaultValue(false)]
		public bool UseDefautTabOrder
		{
			set;
			get;
		}
		#region WELVAVEL CONTROL!!!
		[Category("WelvavelControl")]
		public bool AllowGroups
		{
			get {return _welvavelControl.ShowGroups;}
			set {_welvavelControl.ShowGroups = value;}
		}
        [Category("Misc"), DefaultValue("Search")]
        public string CueText
        {
            get { return _searchBar.CueText; }
            set { _searchBar.CueText = value; }
        }
        private void SelectZeroIndexItem()
        {
            // Checks the total object count, while IfNoSelectionSelectFirstItem checks the visible
            // item count.
            if (_welvavelControl.GetObjectCount() > 0)
            {
                _welvavelControl.SelectedIndex = 0;
            }
        }

        [Category("WelvavelControl")]
        public ImageList SmallImageList
        {
            get { return _welvavelControl.SmallImageList; }
            set { _welvavelControl.SmallImageList = value; }
        }
		#endregion

		#region All CHECKBOX
		[Category("Selection"), DefaultValue(false), 
        Bindable(true, BindingDirection.TwoWay)]
        public bool AllChecked
        {
            get { return _allCheckBox.Checked; }
            set
            {
                // The control's own handler is detached and then called directly, so it runs
                // exactly once per change. Subscribers added through SelectAllChanged stay
                // attached and still fire. RaiseIdle raises Application.Idle at once, so idle-time
                // handlers see the new selection before the handler is reattached.
                if(_allCheckBox.Checked != value)
                {
                    _allCheckBox.CheckedChanged -= new System.EventHandler(this.AllCheckBox_CheckedChanged);
                    _allCheckBox.Checked = value;
                    this.AllCheckBox_CheckedChanged(this, new System.EventArgs());
                    Application.RaiseIdle(new System.EventArgs());
                    _allCheckBox.CheckedChanged += new System.EventHandler(this.AllCheckBox_CheckedChanged);
                }    
            }
        }
		
        protected override void OnLoad(EventArgs e)
        {
            if (this.UseDefautTabOrder)
            {
                _searchBar.TabIndex = 0;
                _allCheckBox.TabIndex = 1;
                _welvavelControl.TabIndex = 2;
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// After this, unchecking the toggle has nothing to restore and falls back to selecting the
        /// first row.
        /// </summary>
        public void ClearPreviousSelection()
        {
            _previouslySelectedObjects.Clear();
        }
		#endregion
		#endregion

		#region Control Appearance Properties

        /// <summary>
        /// Hides all top controls
        /// </summary>
        protected virtual bool AllTopControlsHidden()
        {
            // True only when both the toggle and the search bar are hidden. Derived classes may
            // override this.
            bool hidden = false;
            if (!this.ShowAll && !this.ShowSearch)
            {
                hidden = true;
            }
            return hidden;
        }

        /// <summary>
        /// With the designer layout (search bar at y 5, height 25; list at y 49, height 342),
        /// hiding both top controls moves the list to y 5 with height 367. Showing either control
        /// again shrinks the list back to height 342 and places it at y 5 + 25 + 3 = 33. This runs
        /// only when ShowAll or ShowSearch actually changes value.
        /// </summary>
        private void AccommodateSpaceForSearchBar()
        {
            if (this.AllTopControlsHidden())
            {
                _welvavelControl.Size = new Size(_welvavelControl.Size.Width, _welvavelControl.Size.Height + _searchBar.Height);
                _welvavelControl.Location = new Point(_welvavelControl.Location.X, _searchBar.Location.Y);
                _needToRestoreSpaceForSearchBar = true;
            }
            else if (_needToRestoreSpaceForSearchBar)
            {
                _needToRestoreSpaceForSearchBar = false;
                _welvavelControl.Size = new Size(_welvavelControl.Size.Width, _welvavelControl.Size.Height - _searchBar.Height);
                _welvavelControl.Location = new Point(_welvavelControl.Location.X, _searchBar.Location.Y + _searchBar.Height + 3);

            }
        }
        [Category("misc"),
        Description("Defines the way that column headers work")]
        public ColumnHeaderStyle ShowHeaders
        {
            get { return this._welvavelControl.HeaderStyle; }
            set
            {
                _welvavelControl.HeaderStyle = value;
            }
        }
        [Category("Selection"), DefaultValue(true)]
        public bool MultiRowSelect
        {
            get { return _welvavelControl.MultiRowSelect; }
            set
            {
                if (value != _welvavelControl.MultiRowSelect)
                {
                    _welvavelControl.MultiRowSelect = value;
                    // Turning multi-row selection off also hides and disables the toggle. Turning
                    // it back on does not show the toggle again.
                    if (!value)
                    {
                        this.ShowAll = value;
                    }
                }
            }
        }
		#region NEW APPEARANCE PROPERTIES
        [Category("Misc"), DefaultValue(true)]
        public bool ShowAll
        {
            get { return _showAll; }
            set
            {
                if (_showAll != value)
                {
                    _showAll = value;
                    // The toggle is both disabled and hidden, so it cannot be reached by keyboard
                    // while invisible.
                    _allCheckBox.Enabled = value;
                    _allCheckBox.Visible = value;
                    this.AccommodateSpaceForSearchBar();
                }
            }
        }

        [Category("Misc"), DefaultValue(true)]
        public bool ShowSearch
        {
            get { return _showSearch; }
            set
            {
                if (_showSearch != value)
                {
                    _showSearch = value;
                    // Any search text is cleared on every change, so hiding the bar also drops its
                    // filter.
                    _searchBar.ClearSearch();
                    _searchBar.Enabled = value;
                    _searchBar.Visible = value;
                    this.AccommodateSpaceForSearchBar();
                }
            }
        }
		
		[Category("Misc"), DefaultValue(false)]		
        public bool AllowNoItemSelection
        {
			get { return _allowNoSelection; }
			set
			{
				// Only stores the flag. The current selection is not changed until SetObjects runs
				// or the next selection change.
				if (_allowNoSelection != value)
				{
					_allowNoSelection = value;
				}
			}
        }
		
		#endregion

        #endregion

		#region Control Events
		#region SETTERS
		/// <summary>
		/// Handlers attach to the inner list directly, so they are not detached during
		/// AllCheckBox_CheckedChanged. They also fire for the SelectAll and restore steps.
		/// </summary>
		[Category("Selection"),
        Description("This event is triggered once per user action that changes the selection state of one or more rows.")]
        public event EventHandler SelectionChanged
        {
            add
            {
                this._welvavelControl.SelectionChanged += value;
            }
            remove
            {
                this._welvavelControl.SelectionChanged -= value;
            }

        }

        /// <summary>
        /// Bound to the button's CheckedChanged, so it also fires when UpdateAllCheckedStatus or
        /// SearchBar_CueTextChanged set the toggle from code.
        /// </summary>
        [Category("Selection"),
        Description("This event triggers when the select all button state is toggled.")]
        public event EventHandler SelectAllChanged
        {
            add
            {
                this._allCheckBox.CheckedChanged += value;
            }
            remove
            {
                this._allCheckBox.CheckedChanged -= value;
            }
        }


        [Category("Activation"),
        Description("This event is meant to be hooked up for double click.")]
        public event CellEditEventHandler CellEditStarting
        {
            add
            {
                this._welvavelControl.CellEditStarting += value;
            }
            remove
            {
                this._welvavelControl.CellEditStarting -= value;
            }
        }
        #endregion
		#endregion
		#region SETTERS
		
		[Description("Gets or sets a pneumonic for the all button."),
		RefreshProperties(RefreshProperties.All),Bindable(true),
		DefaultValue('s')
		]
		public char AllPneumonic
		{
			get {return _allCheckBox.Pneumonic;}
			set {_allCheckBox.Pneumonic = value;}
		}
		
		[Category("Misc"),
		Description("How does the user indicate that they want to edit a cell?"),
		DefaultValue(global::Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick)]
		public global::Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode CellEditActivation
		{
			set {_welvavelControl.CellEditActivation = value;}
			get {return _welvavelControl.CellEditActivation;}
		}
		#endregion
		#region GETTERS
		
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedObject
		{
			set {_welvavelControl.SelectedObject = value;}
			get {return _welvavelControl.SelectedObject;}
		}
			
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IList SelectedObjects
		{
			set {_welvavelControl.SelectedObjects = value;}
			get {return _welvavelControl.SelectedObjects;}
		}
		
		/// <summary>
		/// Exposes the inner list's column collection, so the designer serializes its contents
		/// through the Welvavel column editor.
		/// </summary>
		[
		Editor("Rallato.Controls.Welvavel.Design.OLVColumnCollectionEditor", "System.Drawing.Design.UITypeEditor"), 
		Localizable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ListView.ColumnHeaderCollection Columns
		{
			get {return _welvavelControl.Columns;}
		}
		
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public int SelectedIndex
		{
			get {return _welvavelControl.SelectedIndex;}
			set {_welvavelControl.SelectedIndex = value;}
		}
		
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanUseApplicationIdle
		{
			get {return _welvavelControl.CanUseApplicationIdle;}
			set {_welvavelControl.CanUseApplicationIdle = value;}
		}
		#endregion
		#region METHODS
        public void ClearSelectedItems()
        {
            _welvavelControl.ClearSelectedItems();
        }
        #endregion
		#region Control Events

        /// <summary>
        /// Example: 10 objects, all visible, with 9 selected gives false. The same 10 objects with
        /// 10 selected gives true.
        /// </summary>
        private bool AllItemsAreSelected
        {
            // Counts as all selected only when no filter hides rows; a filtered list with every
            // visible row selected leaves "all" unchecked. An empty list keeps "all" as it is.
            get { return this.NoItemsFiltered && (_welvavelControl.GetItemCount() == 0 ? _allCheckBox.Checked : _welvavelControl.SelectedObjects.Count == _welvavelControl.GetItemCount()); }
        }

        private bool NoItemsFiltered
        {
            // Equal counts mean no search filter is hiding any object.
            get { return _welvavelControl.GetItemCount() == _welvavelControl.GetObjectCount(); }
        }

        private void WelvavelControl_SelectionChanged(object sender, EventArgs e)
        {
            // The toggle is synced first, then an empty selection is refilled with the first row.
            this.UpdateAllCheckedStatus();
            this.IfNoSelectionSelectFirstItem();
        }

        public void UpdateAllCheckedStatus()
        {
            // The toggle is set without running AllCheckBox_CheckedChanged, so syncing never
            // triggers a select-all or a restore.
            _allCheckBox.CheckedChanged -= new System.EventHandler(this.AllCheckBox_CheckedChanged);
            _allCheckBox.CheckedChanged -= new System.EventHandler(this.AllCheckBox_CheckedChanged);
            _allCheckBox.Checked = this.AllItemsAreSelected;
            _allCheckBox.CheckedChanged += new System.EventHandler(this.AllCheckBox_CheckedChanged);
        }

        private void IfNoSelectionSelectFirstItem()
        {
            // Does nothing when an empty selection is allowed, when something is already selected,
            // or when no row is visible.
            if (!_allowNoSelection && _welvavelControl.SelectedObjects.Count == 0 && _welvavelControl.GetItemCount() > 0)
            {
                _welvavelControl.SelectedIndex = 0;
                Application.RaiseIdle(new System.EventArgs());
            }
        }
        #region SUB
        /// <summary>
        /// Checked: the search is cleared so SelectAll covers every object. The current selection
        /// is then saved, and all rows are selected with the sync handler detached. Unchecked: the
        /// selection is cleared, the saved selection is put back if it qualifies, and the first row
        /// is selected if the result is empty.
        /// </summary>
        private void AllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_allCheckBox.Checked)
            {
                _searchBar.ClearSearch();
                _previouslySelectedObjects.Clear();
                foreach (var item in this.SelectedObjects)
                {
                    _previouslySelectedObjects.Add(item);
                }
                _welvavelControl.SelectionChanged -= new System.EventHandler(this.WelvavelControl_SelectionChanged);
                _welvavelControl.SelectAll();
                Application.RaiseIdle(new System.EventArgs());
                _welvavelControl.SelectionChanged += new System.EventHandler(this.WelvavelControl_SelectionChanged);
            }
            else
            {   
                _welvavelControl.SelectionChanged -= new System.EventHandler(this.WelvavelControl_SelectionChanged);
                _welvavelControl.ClearSelectedItems();
                if (_previouslySelectedObjects.Count > 0)
                {
                    _welvavelControl.SelectionChanged -= new System.EventHandler(this.WelvavelControl_SelectionChanged);
                    _welvavelControl.ClearSelectedItems();
                    // Restores only a saved selection smaller than the visible row count. For
                    // example, 3 of 10 rows are restored, but a saved 10 of 10 leaves the list
                    // cleared.
                    if (_previouslySelectedObjects.Count < _welvavelControl.GetItemCount())
                    {
                        _welvavelControl.SelectedObjects = _previouslySelectedObjects;
                    }
                }
                Application.RaiseIdle(new System.EventArgs());
                _welvavelControl.SelectionChanged += new System.EventHandler(this.WelvavelControl_SelectionChanged);
                this.IfNoSelectionSelectFirstItem();
            }
        }
        private void SearchBar_CueTextChanged(object sender, EventArgs e)
        {
            // When a filter hides rows, the toggle is unchecked. Its handler is attached here, so
            // AllCheckBox_CheckedChanged runs and restores the saved selection.
            if (!NoItemsFiltered)
            {
                _allCheckBox.Checked = false;
            }
            // With search text present, an empty filtered selection gets its first visible row
            // selected.
            if (_searchBar.Text != string.Empty)
            {
                IfNoSelectionSelectFirstItem();
            }
        }
        #endregion

		#endregion 
   	}
	}
