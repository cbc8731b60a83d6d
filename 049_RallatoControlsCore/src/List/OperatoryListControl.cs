using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;

namespace Rallato.Controls.Core.List
{
    /// <summary>
    /// Operatory list that allows the user to view and select operatories
    /// </summary>
    public class OperatoryListControl : AllListControl, ISettingEngineAware
    {
        #region Variables

        private OLVColumn _operatoryNameColumn;
        private OLVColumn _titleColumn;
        private List<IOperatoryControlData> _operatories;
        private bool _hideTitleColumn;

        #endregion Variables 

        #region Constructor

        /// <summary>
        /// Construct the control
        /// </summary>
        public OperatoryListControl()
        {
            InitializeComponent();

            // Sort by the column bound to OperatoryId, so rows come up in ascending id order
            // before any header click.
            _welvavelControl.PrimarySortColumn  = _operatoryNameColumn;
            _welvavelControl.PrimarySortOrder   = SortOrder.Ascending;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Initialize the control's design components
        /// </summary>
        private void InitializeComponent()
        {
            _operatoryNameColumn = new Controls.Welvavel.OLVColumn();
            _titleColumn = new Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _welvavelControl
            // 
            _welvavelControl.AllColumns.Add(_operatoryNameColumn);
            _welvavelControl.AllColumns.Add(_titleColumn);
            _welvavelControl.Columns.AddRange(new ColumnHeader[] {
            _operatoryNameColumn,
            _titleColumn});
            // 
            // _operatoryNameColumn
            // 
            _operatoryNameColumn.CellPadding = null;
            _operatoryNameColumn.IsEditable = false;
            _operatoryNameColumn.MinimumWidth = 3;
            _operatoryNameColumn.Text = "ID";
            _operatoryNameColumn.AspectName = "OperatoryId";
            _operatoryNameColumn.Groupable = false;
            _operatoryNameColumn.Sortable = true;
            // 
            // _titleColumn
            // 
            _titleColumn.CellPadding = null;
            _titleColumn.IsEditable = false;
            _titleColumn.MinimumWidth = 3;
            _titleColumn.Text = "Title";
            _titleColumn.AspectName = "Title";
            _titleColumn.FillsFreeSpace = true;
            // 
            // ProviderListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ProviderListControl";
           
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When set, populate the control with the provided data
        /// </summary>
        public IOperatoryDataProvider DataSourceProvider
        {
            set
            {
                // Clear the rows first, so assigning null leaves the list empty; the old operatory
                // list is kept, though, and SelectItemByOperatoryId can still match against it.
                SetObjects(null);
                if (value != null)
                {
                    _operatories = value.GetData();                    
                    Populate();
                    // Raise the idle event at once so idle-time handlers run against the new rows
                    // without waiting for the message loop to go idle.
                    Application.RaiseIdle( new System.EventArgs() );
                }
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets title column is hidded or not
        /// </summary>
        [Category( "Selection" )]
        [DefaultValue( false )]
        public bool HideTitleColumn
        {
            get
            {
                return _hideTitleColumn;
            }
            set
            {
                _hideTitleColumn = value;

                // Columns must be removed from both AllColumns and Columns; taking a column out of
                // only one list leaves the control's column sets out of step.
                if (_hideTitleColumn)
                {
                    _welvavelControl.AllColumns.Remove( _titleColumn );
                    _welvavelControl.Columns.Remove( _titleColumn );
                }
                else if (!_welvavelControl.Columns.Contains( _titleColumn ))
                {
                    _welvavelControl.AllColumns.Add( _titleColumn );
                    _welvavelControl.Columns.Add( _titleColumn );
                }
            }


        }

        /// <summary>
        /// Gets or sets the first selected operatory in the list
        /// </summary>
        public string SelectedOperatoryId
        {
            get
            {
                // Only the first selected row is reported; with several rows selected, the others
                // are ignored.
                if ( _welvavelControl.SelectedObject is IOperatoryControlData )
                    return ( _welvavelControl.SelectedObject as IOperatoryControlData ).OperatoryId;
                return null;
            }
            set
            {
                // Setting the id replaces the whole selection, and null just clears it.
                ClearSelectedItems();
                
                if ( value != null )
                    SelectItemByOperatoryId( value );
            }
        }

        /// <summary>
        /// Returns the selected items in Id strings
        /// </summary>
        /// <returns>String of selected operatories id, example 0001,0005,....</returns>
        public string SelectedItemsAsString()
        {
            // When the all box is checked, the ALL marker stands for the whole list in place of
            // the individual ids.
            if ( AllChecked )
                return ALL;

            string s = string.Empty;
            foreach ( IOperatoryControlData t in SelectedObjects )
            {
                // The first id is written without a comma and later ones with a leading comma, so
                // ids "0001" and "0005" become "0001,0005".
                if ( s == string.Empty )
                    s = string.Format( "{0:4}", t.OperatoryId );
                else
                    s += string.Format( ",{0:4}", t.OperatoryId );
            }

            return s;
        }

        /// <summary>
        /// Returns the selected items in a string list
        /// </summary>
        /// <returns>List of selected operatory ids, example 0001,0005,....</returns>
        public List<string> GetSelectedOperatoryIds()
        {
            List<string> list = new List<string>();
            if ( AllChecked )
                list.Add( ALL );
            else
                list.AddRange( SelectedItemsAsString().Split( ',' ) );

            return list;
        }

        /// <summary>
        /// Sets what should be selected from Id strings
        /// </summary>
        /// <param name="selection">String of selected operatories id, example 0001,0005,A==All for example </param>
        public void SetSelectedItemsFromString(string selection)
        {
            // Null, empty or whitespace input leaves the current selection untouched rather than
            // clearing it.
            if ( !string.IsNullOrWhiteSpace( selection ) )
            {
                if ( selection == ALL )
                    AllChecked = true;
                else
                {
                    // Ids are split on commas exactly as written; spaces around an id are kept and
                    // that id will then fail to match.
                    string[] selected = selection.Split( ',' );
                    ClearSelectedItems();
                    SetSelectedItemsFromIdList( selected );
                }
            }
        }

        /// <summary>
        /// Sets what should be selected from a string array of ids
        /// </summary>
        /// <param name="selectionIds">String Array of Operatory Ids, [0001,0005,A==All for example]</param>
        public void SetSelectedItemsFromIdList( string[] selectionIds )
        {
            if (selectionIds != null)
            {
                // ALL counts as the all marker only when it is the single entry; inside a longer
                // array it is treated as an ordinary id.
                if ( selectionIds.Length == 1 && selectionIds[0] == ALL )
                    AllChecked = true;
                else
                {
                    ClearSelectedItems();
                    foreach (string s in selectionIds)
                        SelectItemByOperatoryId( s );
                }
            }
        }

        /// <summary>
        /// When all other top controls are hidden, this method will determine
        /// if the select all/none check box should be hidden as well
        /// </summary>
        /// <returns></returns>
        protected override bool AllTopControlsHidden()
        {
            return base.AllTopControlsHidden( );
        }

        /// <summary>
        /// Select a operatory by operatory Id, and optionally, clear current selections
        /// </summary>
        /// <param name="operatoryId">The operatory id to select</param>
        /// <param name="clearSelection">Specify true to clear all other operatory selections</param>
        public void SelectItemByOperatoryId( string operatoryId, bool clearSelection = false )
        {
            if ( clearSelection )
                _welvavelControl.ClearSelectedItems( );


            // New matches are appended to the current selection, so earlier selections stay unless
            // clearSelection is true.
            var selectedGuys = _welvavelControl.SelectedObjects;
            // Before any data source is set, selecting by id does nothing.
            if ( null != _operatories )
            {
                AddToListIfFound( operatoryId, ref selectedGuys, _operatories );
                // Force operatories to be selected
                _welvavelControl.SelectedObjects = (IList) selectedGuys;
                // Scroll into view only when exactly one row is selected, so a multi-row selection
                // does not jump.
                if ( selectedGuys.Count == 1 )
                    _welvavelControl.EnsureVisible( SelectedIndex );
            }
        }
        /// <summary>
        /// Adds to selected guys list helper method
        /// </summary>
        /// <param name="operatoryId">The Operatory Id to search for</param>
        /// <param name="selectedGuys">Selected guys list</param>
        /// <param name="searchMeList">List of guys to search through</param>
        private void AddToListIfFound( string operatoryId, ref IList selectedGuys, List<IOperatoryControlData> searchMeList )
        {
            foreach ( var o in searchMeList )
            {
                // Only the first row with a matching id is considered, and ids are compared
                // case-sensitively.
                if ( o.OperatoryId == operatoryId )
                {
                    if ( selectedGuys.Contains( o ) )
                        break;
                        selectedGuys.Add( o );
                    return;
                }
            }
        }
        /// <summary>
        /// Populate, using the current filter selection
        /// </summary>
        private void Populate()
        {
           
                SetObjects( _operatories );
         
          
        }

        /// <summary>
        /// Returns the list of operatory control data that are selected in the UI
        /// </summary>
        /// <returns>The list of all operatory control data, as determined by the current UI</returns>
        public List<IOperatoryControlData> GetSelectedItems( )
        {
            // The items are cast, so SelectedObjects must hold only IOperatoryControlData objects.
            var providers = new List<IOperatoryControlData>( );

            foreach ( var item in SelectedObjects )
            {
                providers.Add( (IOperatoryControlData) item );
            }

            return providers;
        }

        /// <summary>
        /// Another special event called, when the Welvavel Control's double click event is raised
        /// </summary>
        [Category("Selection")]
        [Description("This event is triggered on Welvavel Control double click")]
        public event MouseEventHandler WelvavelControlMouseDoubleClick
        {
            add { _welvavelControl.MouseDoubleClick += value; }
            remove { _welvavelControl.MouseDoubleClick -= value; }
        }

        /// <summary>
        ///  Gets the saved settings for this control
        /// </summary>
        /// <returns>SettingsArray</returns>
        public SettingsArray GetSaveSettings()
        {
            // This control saves no settings of its own and always returns an empty array.
            return new SettingsArray();
        }

        /// <summary>
        /// Applies the settings saved previously
        /// </summary>
        /// <param name="info">SettingInfo</param>
        /// <param name="settings">SettingsArray</param>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
        }

        #endregion Properties

    }
}
