/*
 * Shows a user list beside a permissions panel, so an operator can pick a user, edit that user's
 * permissions, apply a permission template or copy permissions from another user, and then save. A
 * caller assigns the view model through View or ViewModeless, and Load then restores the saved
 * window settings and calls Bind, which wires the events and data bindings. Selecting a row pushes
 * the user into the view model and re-checks the panel. The view model's PropertyChanged events
 * flow back into the list, the Active Directory text box and its validation icon. Closing can be
 * vetoed by the view model, writes the window settings and detaches the handlers.
 */
using Pelnero.Common.Entities;
using Rallato.Common.Security;
using Rallato.Controls.Welvavel;
using Rallato.Security.Management.UI;
using Rallato.SettingsEngine;
using Brivino.Gui.Mvvm;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Security.Management.UI
{
    public partial class ManageUserPermissionsForm : Form, 
        IView<ISetupUserPermissionsViewModel>, 
        ISettingEngineAware {
        /// <summary>
        /// Set only by View or ViewModeless; Load calls Bind, which dereferences it, so it must be
        /// assigned before the form is shown.
        /// </summary>
        public ISetupUserPermissionsViewModel ViewModel { get; private set; }

        public ManageUserPermissionsForm()
        {
            this.InitializeComponent();
        }

        ~ManageUserPermissionsForm() {
            this.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
            this.olvColumnMustChange.ValueChanged -= this.ExpiredPassword_ValueChanged;
        }

        /// <summary>
        /// Upon loading, create all bindings
        /// </summary>
        private void ManageUserPermissionsForm_Load(object sender, EventArgs e)
        {
            // Restores user-level form settings under the key "ManageUserPerms"; the closing
            // handler writes the same key, so the two strings must stay equal.
            SettingsEngine.SettingsEngine.ApplySettingFile(this, "ManageUserPerms", ESettingFileType.User, "");
            this.Bind();
        }

        public void CloseView()
        {
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The view model is null if the form closes without View or ViewModeless having run,
            // hence the check; the column handler is detached in either case.
            if (this.ViewModel != null)
                this.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
            this.olvColumnMustChange.ValueChanged -= this.ExpiredPassword_ValueChanged;
            base.OnFormClosed(e);
        }

        public void ExecuteOrInvoke(Action method)
        {
            // When called off the UI thread, Invoke marshals the action and blocks until the UI
            // thread has run it; otherwise it runs inline.
            if (this.InvokeRequired)
                this.Invoke(new Action(method));
            else
                method();
        }

        /// <summary>
        /// View the form as a dialog.
        /// </summary>
        public void View(ISetupUserPermissionsViewModel vm)
        {
            // The view model is assigned before ShowDialog because showing raises Load, which
            // binds against it; ShowDialog then blocks until the form closes.
            this.ViewModel = vm;
            this.ShowDialog();
        }

        /// <summary>
        /// View the form modeless.
        /// </summary>
        public void ViewModeless(ISetupUserPermissionsViewModel vm)
        {
            this.ViewModel = vm;
            this.Show();
        }

        /// <summary>
        /// Meant to run once per load: the event subscriptions are added without being removed
        /// first, while each Binding is preceded by a DataBindings.Clear.
        /// </summary>
        public void Bind() {
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.olvColumnMustChange.ValueChanged += this.ExpiredPassword_ValueChanged;

            this.providerListControl.AddObjects(this.ViewModel.Users);
            this.providerListControl.Sort(this.olvColumnRscId, SortOrder.Ascending);
            // Attached only after the objects are added and sorted, so filling the list does not
            // push selections into the view model.
            this.providerListControl.SelectionChanged += this.ProviderListControl_SelectionChanged;

            this.buttonSave.DataBindings.Clear();
            // Save stays disabled until the view model reports IsDirty as true.
            this.buttonSave.DataBindings.Add(new Binding("Enabled", this.ViewModel, "IsDirty"));

            BindingHelper.CreateBinding(this.ButtonExternalStaffState.DataBindings, "Visible",
                this.ViewModel, "StaffLimitFeatureFlipperEnabled");

            this.labelProvider.DataBindings.Clear();
            this.labelProvider.DataBindings.Add(new Binding("Text", this.ViewModel, "ProviderId"));

            this.labelProviderName.DataBindings.Clear();
            this.labelProviderName.DataBindings.Add(new Binding("Text", this.ViewModel, "ProviderName"));

            this.labelError.DataBindings.Clear();
            this.labelError.DataBindings.Add(new Binding("Text", this.ViewModel, "ErrorMessage"));

            this._setPermissionsControl.Bind(this.ViewModel);

            // Selects the first row in ID order, then applies the view model's current permissions
            // to the panel.
            this.providerListControl.SelectedIndex = 0;
            this.SelectUserRights(true);

            SetupActiveDirectoryControls();

            this.PopulateTemplateComboBox();
        }

        private void PopulateTemplateComboBox()
        {
            // Nulling the data source first makes the combo box reload even when AvailableThemes
            // returns the same list instance that the templates dialog edited.
            this._templateComboBox.DataSource = null;
            this._templateComboBox.DataSource = this.ViewModel.ThemeManager.AvailableThemes;
            this._templateComboBox.DisplayMember = "DisplayName";

            // With no templates the selection is left empty; otherwise the start-up template is
            // chosen, or the first item when there is none.
            if (this._templateComboBox.Items.Count > 0)
            {
                if (this.ViewModel.ThemeManager.GetStartUpThemeToSelect() == null)
                {
                    this._templateComboBox.SelectedIndex = 0;
                }
                else
                {
                    this._templateComboBox.SelectedItem = this.ViewModel.ThemeManager.GetStartUpThemeToSelect();
                }
            }
        }


        /// <summary>
        /// Respond to the view model's property changes.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedUser":
                    // The cast to object forces a reference comparison, so the list is only
                    // reselected when it shows a different object; re-assigning the same user
                    // would raise SelectionChanged again.
                    if ((object)this.ViewModel.SelectedUser != this.providerListControl.SelectedObject) {
                        this.providerListControl.SelectedObject = this.ViewModel.SelectedUser;
                    }
                    break;
                case "ExternalName":
                    this.cueTextBoxActDirUserName.Text = this.ViewModel.ExternalName;
                    break;
                case "ValidationMessage":
                    this.rallatoErrorProvider.SetError(this.cueTextBoxActDirUserName, this.ViewModel.ValidationMessage);
                    this.pictureBoxActDirUserValid.Visible = this.ViewModel.ShowUserValidationIcon;
                    break;
                case "AdminPermissionSet":
                    // Refreshes the selected row so its Admin text updates. If the view model's
                    // user is a different object, that user's row is refreshed too, found by
                    // index, and -1 means it is not listed.
                    if (this.providerListControl.SelectedItem != null) {
                        this.providerListControl.RefreshItem(this.providerListControl.SelectedItem);

                        if ((object)this.ViewModel.SelectedUser != this.providerListControl.SelectedItem.RowObject) {
                            var selectedUserIndex = this.providerListControl.IndexOfObject(this.ViewModel.SelectedUser);

                            if (selectedUserIndex != -1) {
                                this.providerListControl.RefreshItem((OLVListItem)this.providerListControl.GetItemAt(selectedUserIndex));
                            }
                        }
                    }
                    break;
                case "ExternalUsersAreVisible":
                    // SetObjects replaces every row with the view model's current Users, and the
                    // re-sort restores ascending ID order.
                    this.providerListControl.SetObjects(this.ViewModel.Users);
                    this.providerListControl.Sort(this.olvColumnRscId, SortOrder.Ascending);
                    break;
            }
        }

        private void ProviderListControl_SelectionChanged(object sender, EventArgs e)
        {
            // SelectedObject is null when no row is selected, which sets SelectedUser to null.
            // Setting the text box raises TextChanged, which triggers Active Directory validation.
            this.ViewModel.SelectedUser = (User)this.providerListControl.SelectedObject;
            this.cueTextBoxActDirUserName.Text = this.ViewModel.ExternalName;
            this.SelectUserRights(true);
        }

        /// <summary>
        /// Check Cbs on the form corresponding to the User's permissions.
        /// </summary>
        private void SelectUserRights(bool anotherUserWasSelected)
        {
            //first, uncheck any checked cbs:
            foreach (var right in this.ViewModel.AllPermissions) {
                // Every flag is cleared before the user's permissions are re-checked, so nothing
                // from the previously shown user survives.
                right.Checked = false;
            }

            //re-apply selected UserRights:
            var userPerms = this.ViewModel.Permissions;
            // Example: AllPermissions {A, B, C} and user permissions {C, A} give [A, C], in
            // AllPermissions order, checked and sent to the panel.
            var ViewPermissions = this.ViewModel.AllPermissions.Where(p => userPerms.Contains(p)).ToList();

            var permissions = new List<EPermission>();

            foreach (var p in ViewPermissions)
            {
                //set UI and underlying ViewModel checked property:
                p.Checked = true;
                permissions.Add(p.Permission);
            }

            // The flag is true when the displayed user changed and false after a copy.
            this._setPermissionsControl.CheckEnums(permissions, anotherUserWasSelected);
        }

        private void ButtonPwdOptions_Click(object sender, EventArgs e)
        {
            this.ViewModel.ChangePassword();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            this.ViewModel.Save();
        }

        /// <summary>
        /// Close the form.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            // A true result from ModifiedUserCheck keeps the form open.
            if (this.ViewModel.ModifiedUserCheck()) return;

            this.Close();
        }

        private void ManageUserPermissionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled only when OkEnabled is false and DisablePasswordsPrompt also
            // returns false. The settings file is written even when the close is cancelled.
            if (!this.ViewModel.OkEnabled && !this.ViewModel.DisablePasswordsPrompt())
            {
                e.Cancel = true;
            }

            SettingsEngine.SettingsEngine.GenerateSettingFile(this, "ManageUserPerms", ESettingFileType.User, "");
        }
        
        /// <summary>
        /// Triggers validation when user updates Active Directory username.
        /// </summary>
        private void CueTextBox_TextChanged(object sender, EventArgs e)
        {
            // Also fires when the text is set from code, such as on a selection change or an
            // ExternalName update, so validation runs for each displayed user.
            this.ViewModel.ValidateAdUser(this.cueTextBoxActDirUserName.Text);
        }

        /// <summary>
        /// Shows the Active Directory controls and hides the password options when Active Directory is on, and the reverse otherwise.
        /// </summary>  
        private void SetupActiveDirectoryControls()
        {
            if (this.ViewModel.AreActiveDirectoryControlsOn) 
            {
                this.labelAdUserName.Visible = true;
                this.cueTextBoxActDirUserName.Visible = true;
                this.cueTextBoxActDirUserName.Enabled = true;

                this.buttonPwdOptions.Visible = false;
                this.buttonPwdOptions.Enabled = false;

                // The Pwd Expired column is removed from both collections, so it is neither shown
                // nor kept among the list's available columns.
                this.providerListControl.Columns.Remove(this.olvColumnMustChange);
                this.providerListControl.AllColumns.Remove(this.olvColumnMustChange);
            }
            else
            {
                this.labelAdUserName.Visible = false;
                this.cueTextBoxActDirUserName.Visible = false;
                this.cueTextBoxActDirUserName.Enabled = false;

                this.buttonPwdOptions.Visible = true;
                this.buttonPwdOptions.Enabled = true;
            }
        }

        private void ExpiredPassword_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The column is a checkbox bound to MustChange, so NewValue is a bool and ModelObject
            // is the row's user.
            this.ViewModel.SaveMustChange((User)e.ModelObject, (bool)e.NewValue);
        }

        private void ButtonCopyPermissions_Click(object sender, EventArgs e)
        {
            // The panel is re-checked only when the copy reports success.
            if (this.ViewModel.CopyFromUser()) {
                this.SelectUserRights(false);
            }
        }

        private void ManageTemplateButton_Click(object sender, EventArgs e)
        {
            // Clears the selected user before opening the template manager, then reloads the combo
            // box so added or renamed templates appear.
            this.ViewModel.SelectedUser = null;
            this.SelectUserRights(true);

            PermissionTemplatesForm.Launch(this.ViewModel.ThemeManager);

            this.PopulateTemplateComboBox();
        }

        private void ApplyTemplateButton_Click(object sender, EventArgs e) {
            PermissionTemplate selectedPermissionTemplate = this._templateComboBox.SelectedItem as PermissionTemplate;

            if (selectedPermissionTemplate != null)
            {
                // Only the panel's checks change here, after which the admin status and the
                // panel's list are refreshed from the new checks.
                _setPermissionsControl.CheckEnums(selectedPermissionTemplate.PermissionIds, false);
                
                //refresh from and based on selected rights. 
                this.ViewModel.RefreshAdminStatus();
                this._setPermissionsControl.RefreshWelvavelControl();
            }
            else
            {
                MessageBox.Show("A Permission Template needs to be selected.");
            }
        }

        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();

            // The form's own info is the only setting stored; ApplySavedSettings restores it.
            settings.AddFormInfo(this, true, false);

            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }

        private void ButtonExternalStaffState_CheckedChanged(object sender, EventArgs e) {
            // Flips the view model flag regardless of the button's state; when the view model
            // raises ExternalUsersAreVisible, the list is reloaded and re-sorted.
            this.ViewModel.ExternalUsersAreVisible = !this.ViewModel.ExternalUsersAreVisible;
        }
    }
}
