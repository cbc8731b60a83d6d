/*
 * Extends the provider list so external staff can be shown on demand. Setting DataSourceProvider
 * splits the provider data three ways: active external staff, inactive external staff, and all
 * other providers. The other providers go to the base class's
 * SeperateOutActiveAndInactiveProviders, and then Populate refills the list. The override of
 * GetListOfProvidersToDisplay appends external staff when the external users toggle button is
 * checked. It also appends inactive external staff when InactiveChecked is true as well. Changing
 * the button, directly or through ExternalStaffChecked, repopulates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.Controls.Core.Buttons;
using Rallato.SettingsEngine;

namespace Rallato.Controls.Core.List
{
    /// <summary>
    /// Provider list control, including external staff
    /// </summary>
    public class ProviderAndExternalStaffListControl : ProviderListControl, ISettingEngineAware
    {
        #region Constructor

        /// <summary>
        /// Construct the control
        /// </summary>
        public ProviderAndExternalStaffListControl( )
        {
            InitializeComponent( );
        }

        #endregion Constructor

        #region Methods
        
        /// <summary>
        /// When set, populate the control with the provided data
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override IProviderDataProvider DataSourceProvider
        {
            get
            {
                return base.DataSourceProvider;
            }
            set
            {
                // The external lists are replaced rather than cleared on every set, so items from
                // an earlier data provider never remain.
                _externalProviders = new List<IProviderControlData>();
                _externalInactiveProviders = new List<IProviderControlData>();

                var list = new List<IProviderControlData>();

                // The value must not be null, because GetData is called on it unchecked.
                var data = value.GetData();

                foreach ( var item in data )
                {
                    // Only the type decides the split. An external staff item with Inactive true
                    // goes to _externalInactiveProviders, while a non-external item goes to list
                    // whatever its Inactive flag is, leaving that split to the base class.
                    if ( item.Type == EProviderType.ExternalStaff )
                    {
                        if (item.Inactive)
                        {
                            _externalInactiveProviders.Add(item);
                        }
                        else
                        {
                            _externalProviders.Add(item);
                        }
                    }
                    else
                    {
                        list.Add( item );
                    }
                }

                SeperateOutActiveAndInactiveProviders( list );

                // This runs only after all three lists are filled, so the display list is built
                // from the new external lists.
                Populate( );
            }
        }

        /// <summary>
        /// When all other top controls are hidden, this method will determine
        /// if the select all/none check box should be hidden as well
        /// </summary>
        /// <returns></returns>
        protected override bool AllTopControlsHidden( )
        {
            // The select all/none box hides only when the base top controls and the external users
            // button are all hidden.
            return base.AllTopControlsHidden( ) && !_showExternalUsersButton.Visible;
        }

        /// <summary>
        /// Gets the list of providers to display based on the filter state
        /// </summary>
        /// <returns></returns>
        protected override List<IProviderControlData> GetListOfProvidersToDisplay( )
        {
            // If the base returns null, nothing is appended and null is returned. Example: the
            // base returns 3 providers, with 2 active and 1 inactive external staff. Both toggles
            // on gives 6 items, external only gives 5, and external off leaves 3.
            var providerList = base.GetListOfProvidersToDisplay( );

            if ( providerList != null )
                if ( ExternalStaffChecked )
                {
                    providerList.AddRange(  _externalProviders );
                    // Inactive external staff need both the external toggle and the inactive
                    // toggle to be on.
                    if ( InactiveChecked )
                        providerList.AddRange(  _externalInactiveProviders );
                }

            return providerList;
        }

        /// <summary>
        /// Called when the external user button check changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowExternalUsersButton_CheckChanged( object sender, EventArgs e )
        {
            // Every check change rebuilds the list from the current toggle states.
            Populate( );
        }

        #endregion Methods

        #region Details

        /// <summary>
        /// When set to true, the external user button is made visible
        /// </summary>
        [Category( "Misc" )]
        [DefaultValue( true )]
        public bool ShowExternalUsersButton
        {
            get
            {
                return _showExternalUsersButton.Visible;
            }
            set
            {
                // Set our local visibility properties
                _showExternalUsersButton.Visible = value;
                // Visible and Enabled are set together, so a hidden button can never be toggled.
                _showExternalUsersButton.Enabled = value;

                // Clear our state, if we are set to false
                if ( !value )
                    ExternalStaffChecked = false;
            }
        }

        /// <summary>
        /// Gets the state of the external user button
        /// </summary>
        [Category( "Misc" )]
        [DefaultValue( false )]
        public bool ExternalStaffChecked
        {
            get
            {
                return _showExternalUsersButton.Checked;
            }
            set
            {
                // The comparison skips the repopulate when the value is unchanged.
                if ( ExternalStaffChecked != value )
                {
                    _showExternalUsersButton.Checked = value;
                    Populate( );
                }
            }
        }

        #endregion Details

        #region Design

        protected override void Dispose(bool disposing)
        {
            // The components container owns the tooltip created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the user control's design components
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._showExternalUsersButton = new Rallato.Controls.Core.Buttons.ExternalStaffStateButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _includeInactiveProvidersRB
            // 
            this._includeInactiveProvidersRB.Location = new System.Drawing.Point(302, 6);
            this._includeInactiveProvidersRB.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // _welvavelControl
            // 
            this._welvavelControl.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this._welvavelControl.Size = new System.Drawing.Size(388, 349);
            // 
            // _allCheckBox
            // 
            this._allCheckBox.Location = new System.Drawing.Point(353, 6);
            this._allCheckBox.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._showExternalUsersButton);
            this.panel1.Size = new System.Drawing.Size(400, 404);
            this.panel1.Controls.SetChildIndex(this._includeInactiveProvidersRB, 0);
            this.panel1.Controls.SetChildIndex(this._allCheckBox, 0);
            this.panel1.Controls.SetChildIndex(this._welvavelControl, 0);
            this.panel1.Controls.SetChildIndex(this._showExternalUsersButton, 0);
            // 
            // _showExternalUsersButton
            // 
            this._showExternalUsersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._showExternalUsersButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._showExternalUsersButton.Location = new System.Drawing.Point(255, 6);
            this._showExternalUsersButton.Margin = new System.Windows.Forms.Padding(0);
            this._showExternalUsersButton.Name = "_showExternalUsersButton";
            this._showExternalUsersButton.Pneumonic = 's';
            this._showExternalUsersButton.Size = new System.Drawing.Size(40, 37);
            this._showExternalUsersButton.TabIndex = 5;
            this.toolTip1.SetToolTip(this._showExternalUsersButton, "Show/Hide External Users");
            this._showExternalUsersButton.CheckedChanged += new System.EventHandler(this.ShowExternalUsersButton_CheckChanged);
            // 
            // ProviderAndExternalStaffListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProviderAndExternalStaffListControl";
            this.Size = new System.Drawing.Size(400, 404);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion Design

        #region Variables

        /// <summary>
        /// These are filled only by the DataSourceProvider setter and read by
        /// GetListOfProvidersToDisplay. Until the setter runs they are null.
        /// </summary>
        private List<IProviderControlData>      _externalProviders;
        private List<IProviderControlData>      _externalInactiveProviders;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The button's Checked state is the only store for ExternalStaffChecked, and its Visible
        /// state is the only store for ShowExternalUsersButton.
        /// </summary>
        private ExternalStaffStateButton _showExternalUsersButton;
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion Variables
    }
}
