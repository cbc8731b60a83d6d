/*
 * Shows a modal dialog that lists the attachments for one target and passes every user action to a
 * ManageAttachmentViewModel. Launch builds an AttachmentBroker, optionally registers an entity
 * with it, wraps it in the view model and shows the form. The model reports additions and
 * deletions through OnAdded and OnDeleted, and the form mirrors them into the list control. During
 * Load the settings engine restores window layout, view mode and the chosen source, and Close
 * writes them back. A flag keeps source-combo changes made during Load from launching the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using Rallato.SettingsEngine;
using Rallato.Controls.Welvavel;
using Rallato.POAssist.DTOObjects;
using Rallato.Controls.Core.Buttons;
using Rallato.Common.PartnerComponents;

namespace Rallato.AttachmentAPI.UI
{
    public partial class ManageAttachmentsForm : Form, ISettingEngineAware
    {
         #region Fields (5) 

        /// <summary>
        /// ApplySavedSettings reads back the values that GetSaveSettings stores under these two
        /// keys, so both methods must use the same names.
        /// </summary>
        private const string VIEW_SELECTION_KEY = "ViewSelection"; 
        private const string ATTACHFROM_SELECTION_KEY = "AttachFrom";
        private readonly ManageAttachmentViewModel _model; 

        /// <summary>
        /// Starts true so that combo selections made during Load only set the active provider. Load
        /// clears it as its last step, and after that a user's source change also calls
        /// SubmitLaunchRequest.
        /// </summary>
        private bool supressLaunchOnSelection = true;

        /// <summary>
        /// Only Launch creates the form. InitializeComponent must run first, because every later
        /// line configures controls it creates.
        /// </summary>
        private ManageAttachmentsForm( ManageAttachmentViewModel model )
        {
            InitializeComponent();
            SetWelvavelControlToCustomRender();

            _welvavelControl.SetPreviewControl( new PreviewAttachmentControl( model ) );

            HookupNoteImage();

            // Rows sort by acquired date, and ties sort by description. The description column
            // cannot be used for grouping.
            _descriptionColumn.Groupable = false;
            _welvavelControl.PrimarySortColumn = _dateAcquired;
            _welvavelControl.SecondarySortColumn = _descriptionColumn;

            _model = model;
            // These handlers keep the list in step with the model, so an add or remove made by the
            // model appears without reloading the list.
            _model.OnAdded += Model_OnAdded;
            _model.OnDeleted += Model_OnDeleted;

            model.BoundForm = this;

            // When the model's flag is false, each of these buttons is both hidden and disabled.
            _exportButton.Enabled = _exportButton.Visible = _model.ShowExportButton;
            _autoAttachButton.Enabled = _autoAttachButton.Visible = _model.AllowAutoAttachments;
        }

        private void HookupNoteImage()
        {
            // The aspect is the HasNote flag, but the text is blanked so that only the image
            // shows. With a note the column shows image 0 of _imageList, and without one it shows
            // image 1.
            _noteIndicatorColumn.AspectGetter = x => ( (IAttachmentDisplayInfo)x ).HasNote;
            _noteIndicatorColumn.AspectToStringConverter = x => String.Empty;
            _noteIndicatorColumn.ImageGetter = x => ( (IAttachmentDisplayInfo)x ).HasNote ? 0 : 1;
        }

        private void Model_OnDeleted( IAttachmentDisplayInfo data )
        {
            _welvavelControl.RemoveObject( data );
        }

        private void Model_OnAdded( IAttachmentDisplayInfo data )
        {
            // Selecting the new item raises SelectionChanged once Load has hooked the handler,
            // which enables the remove and info buttons.
            _welvavelControl.AddObject( data );
            _welvavelControl.SelectedObject = data;
        }

        /// <summary>
        /// An entityType of zero means no entity. Any other value sends its upper-cased string
        /// value to the broker as a TargetData Add request before the form opens. ShowDialog blocks
        /// until the form closes.
        /// </summary>
        public static void Launch( ElectronicAttachmentTarget targetType, int targetId, EAttachmentEntityType entityType, string entityId )
        {
            AttachmentBroker broker = new AttachmentBroker( targetType, targetId );
            if ( entityType != 0 )
            {
                AttachmentEntityIdentifier entity = new AttachmentEntityIdentifier
                {
                    EntityType = entityType.StringValue().ToUpperInvariant(),
                    EntityId = entityId
                };
                broker.MakeRequest( broker, "TargetData", "Add", entity.ToXML() );
            }

            ManageAttachmentsForm form = new ManageAttachmentsForm( new ManageAttachmentViewModel( broker ) );
            form.ShowDialog();
        }

        public void ApplySavedSettings( SettingInfo info, SettingsArray settings )
        {
            settings.ApplyFormInfo( this );
            // If the view key is missing, index stays 0 and the view is left alone. If only the
            // AttachFrom key is missing, TryGetItem returns false and the source combo is not
            // touched.
            int index = 0;
            // The view index is applied without a range check. Setting SelectedIndex in code does
            // not raise SelectionChangeCommitted, so the handler is called directly to switch the list view.
            if ( settings.TryGetItem<int>( VIEW_SELECTION_KEY, ref index ) )
            {
                _viewComboBox.SelectedIndex = index;
                ViewComboBox_SelectionChangeCommitted( _viewComboBox, EventArgs.Empty );
            }

            if (settings.TryGetItem<int>(ATTACHFROM_SELECTION_KEY, ref index) &&
                index < _attachSourceProvCombo.Items.Count)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which makes that provider
                // active. supressLaunchOnSelection is still true during Load, so no launch request
                // is sent.
                _attachSourceProvCombo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Saves the window info plus both combo indices for ApplySavedSettings to read back next
        /// time.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo( this, true, false );
            settings.AddItem( VIEW_SELECTION_KEY, _viewComboBox.SelectedIndex, false );
            settings.AddItem( ATTACHFROM_SELECTION_KEY, _attachSourceProvCombo.SelectedIndex, false );

            return settings;
        }
        #endregion Methods 

        #region Event Handlers (17) 

        // ********************************************************************************
        /// <summary>
        /// When you click this, the form is saving the current state and closing
        /// </summary>
        private void CloseButton_Click( object sender, EventArgs e )
        {
            // The model can veto closing. The form then stays open and no settings are written.
            if ( _model.ShouldPreventClose() )
            {
                return;
            }

            // Settings are written before Close so that the current layout and selections are
            // captured.
            Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile( this, "ManageAttachments", ESettingFileType.User, "" );
            Close();
        }

        // ********************************************************************************
        /// <summary>
        /// At initialization, populate our dropdown and arm the listview selection handler
        /// </summary>
        private void ManageAttachmentsForm_Load( object sender, EventArgs e )
        {
            // Adding items does not select one, so the provider is chosen below: by the restored
            // setting, or otherwise the first item.
            _attachSourceProvCombo.Items.AddRange( _model.GetAttachmentSources() );
            _attachSourceProvCombo.DisplayMember = "Title";

            // Setting the index in code does not raise SelectionChangeCommitted, so the view stays
            // at the designer's Details view unless the saved settings change it.
            _viewComboBox.SelectedIndex = 0;

            _welvavelControl.SetObjects( _model.GetAttachments() );

            Rallato.SettingsEngine.SettingsEngine.ApplySettingFile( this, "ManageAttachments", ESettingFileType.User, "" );
            // The handler is hooked only after the objects are loaded and the settings applied.
            // Until the first selection change, the remove and info buttons keep their designer
            // state.
            _welvavelControl.SelectionChanged += WelvavelControl_SelectionChanged;
            if ( _attachSourceProvCombo.SelectedItem == null && _attachSourceProvCombo.Items.Count > 0 )
            {
                _attachSourceProvCombo.SelectedItem = _attachSourceProvCombo.Items[0];
            }

            UpdateUIComponentsForTargetType();
            // Cleared only now, so neither the restored source nor the defaulted source triggered
            // a launch.
            supressLaunchOnSelection = false;
        }

        private void UpdateUIComponentsForTargetType()
        {
            // Visible is always bound, but the requirement text and color are bound only when
            // claim controls are enabled at load time. A second call would bind the same
            // properties again, which WinForms rejects.
            claimAttachRequirementsControl.DataBindings.Add( "Visible", _model, "EnableClaimControls" );
            if ( _model.EnableClaimControls )
            {
                claimAttachRequirementsControl.DataBindings.Add( "Requirements", _model, "ReqClaimAttachText" );
                claimAttachRequirementsControl.DataBindings.Add( "ForeColor", _model, "AttachmentForeColor" );
            }
        }

        #region Post Cleanup Methods

        private void WelvavelControl_SelectionChanged( object sender, EventArgs e )
        {
            // The remove and info buttons are enabled exactly when at least one object is
            // selected.
            if ( _welvavelControl.SelectedObjects.Count > 0 )
            {
                _removeAttachmentButton.Enabled = true;
                _attachInfoButton.Enabled = true;
            }
            else
            {
                _removeAttachmentButton.Enabled = false;
                _attachInfoButton.Enabled = false;
            }
        }

        private void LaunchButton_Click( object sender, EventArgs e )
        {
            _model.SubmitLaunchRequest();
        }

        private void SettingsButton_Click( object sender, EventArgs e )
        {
            _contextMenuStrip.Show( Cursor.Position );
        }

        private void AttachSourceProvCombo_SelectedIndexChanged( object sender, EventArgs e )
        {
            // If the selection is cleared, SelectedItem is null and the active provider becomes
            // null.
            _model.ActiveAttachmentProvider = (IAttachmentProvider)_attachSourceProvCombo.SelectedItem;

            if( !supressLaunchOnSelection )
            {
                _model.SubmitLaunchRequest();
            }
        }

        private void ViewComboBox_SelectionChangeCommitted( object sender, EventArgs e )
        {
            // Index 0 means Details. Any other index switches to Tile view at 350 by 120.
            // BuildList then rebuilds the items for the new view.
            if ( _viewComboBox.SelectedIndex == 0 )
            {
                _welvavelControl.View = View.Details;
            }
            else
            {
                _welvavelControl.TileSize = new Size( 350, 120 );
                _welvavelControl.View = View.Tile;
            }

            _welvavelControl.BuildList();
        }

        private void SetWelvavelControlToCustomRender()
        {
            // TileRender draws each item. This tile size replaces the 0 by 0 that the designer
            // sets.
            _welvavelControl.ItemRenderer = new TileRender();
            _welvavelControl.TileSize = new Size( 350, 120 );
        }

        private void AttachInfoButton_Click( object sender, EventArgs e )
        {
            _model.SubmitAttachmentInfoRequest( (IAttachmentDisplayInfo)_welvavelControl.SelectedObject );
        }

        private void RemoveButton_Click( object sender, EventArgs e )
        {
            if( _welvavelControl.SelectedObject != null )
            {
                // The same null check guards double-click activation below. Either path sends the
                // selected item to the model.
                _model.SubmitRemoveAttachmentRequest( (IAttachmentDisplayInfo)_welvavelControl.SelectedObject );
            }
        }

        private void WelvavelControl_ItemActivate( object sender, EventArgs e )
        {
            if( _welvavelControl.SelectedObject != null )
            {
                _model.SubmitAttachmentInfoRequest( (IAttachmentDisplayInfo)_welvavelControl.SelectedObject );
            }
        }

        private void AutoAttachButton_Click( object sender, EventArgs e )
        {
            // With an empty list the confirmation is skipped because of short-circuit evaluation.
            // Otherwise DoAutoCreate runs only after the user answers Yes.
            if (_welvavelControl.GetObjectCount() == 0 ||
                MessageBox.Show( "All current attachments will be removed in the process, are you sure you want to continue?", "Pelnero Dental Systems", MessageBoxButtons.YesNo ) == DialogResult.Yes )
            {
                _model.DoAutoCreate();
            }
        }

        private void Exports_Click( object sender, EventArgs e )
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            // Export runs only when the user confirms a folder. Cancelling does nothing.
            if ( folderBrowserDialog.ShowDialog() == DialogResult.OK )
            {
                _model.ExportAttachments( folderBrowserDialog.SelectedPath );
            }
        }

        #endregion

        #endregion Event Handlers 

        private void AttachmentRequirementSetupToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // The two context-menu items, shown at the cursor by the settings button, pass
            // straight through to the model.
            _model.SubmitSettingsRequest();
        }

        private void ManageAttachmentSourcesToolStripMenuItem_Click( object sender, EventArgs e )
        {
            _model.LaunchManageSourcesForm();
        }
    }
}
