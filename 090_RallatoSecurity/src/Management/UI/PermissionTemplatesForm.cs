/*
 * A themed dialog for managing permission templates. Launch builds a ManageTemplatesViewModel over
 * an ActiveDirectoryDao and shows the form modally, and the constructor binds the embedded
 * SetPermissionsControl to that view model. The base dialog's overrides move templates in both
 * directions: ApplyThemeToDialog pushes a PermissionTemplate's IDs into the control, and
 * GetThemeFromDialog builds a new template from the checked entries.
 */
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Interfaces.Settings;
using Rallato.Security.Management.ViewModel;
using Rallato.ThemeEngine;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Security.Management.UI
{
    public class PermissionTemplatesForm : ThemeBaseDialog
    {
        private System.ComponentModel.IContainer components;
        private SetPermissionsControl _selectPermissionsControl;
        public PermissionTemplatesForm(IThemeManager manager, ManageTemplatesViewModel viewModel)
        : base(manager)
        {
            InitializeComponent();
            ViewModel = viewModel;
            // Bind must come after InitializeComponent, because the permissions control is only
            // created there.
            _selectPermissionsControl.Bind(ViewModel);
        }
        private ManageTemplatesViewModel ViewModel { get; }
        public static void Launch(IThemeManager manager)
        {
            var viewModel = new ManageTemplatesViewModel(new ActiveDirectoryDao(), manager);
            try
            {
                var f = new PermissionTemplatesForm(manager, viewModel);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure while building or showing the form is only written to the console, and
                // the caller gets no error.
                Console.WriteLine("[E]Unable to launch Permission Template Form: " + ex.Message);
            }
        }
        public override void ApplyThemeToDialog(Common.Interfaces.Settings.IThemeEngineTheme theThemeToApply)
        {
            // Themes of any other type are ignored and leave the checkboxes unchanged.
            if (theThemeToApply is PermissionTemplate template)
            {
                _selectPermissionsControl.CheckEnums(template.PermissionIds, anotherUserWasSelected: false);
            }
        }
        public override ThemeManager ReloadThemeManager()
        {
            _manager.GetThemes<PermissionTemplate>();
            return _manager;
        }
        public override IThemeEngineTheme GetThemeFromDialog()
        {
            // Only checked entries are kept, so a template saved with nothing checked has an empty
            // PermissionIds list.
            return new PermissionTemplate { PermissionIds = ViewModel.AllPermissions.Where(p => p.Checked).Select(p => p.Permission).ToList() };
        }
        #region Designer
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
            this._selectPermissionsControl = new Rallato.Security.Management.UI.SetPermissionsControl();
            this.SuspendLayout();
            // 
            // comboBoxThemes
            // 
            this.comboBoxThemes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxThemes.Location = new System.Drawing.Point(108, 6);
            this.comboBoxThemes.Size = new System.Drawing.Size(258, 21);
            this.comboBoxThemes.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(317, 589);
            this.btnOK.TabIndex = 5;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(236, 589);
            this.saveButton.TabIndex = 4;
            // 
            // _settingsButton
            // 
            this._settingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._settingsButton.Location = new System.Drawing.Point(371, 4);
            this._settingsButton.TabIndex = 2;
            this._settingsButton.ToolTipText = "Delete and Rename Templates";
            // 
            // labelSelectTheme
            // 
            this.labelSelectTheme.Location = new System.Drawing.Point(12, 9);
            this.labelSelectTheme.Size = new System.Drawing.Size(90, 13);
            this.labelSelectTheme.TabIndex = 0;
            this.labelSelectTheme.Text = "&Select Template :";
            // 
            // _selectPermissionsControl
            // 
            this._selectPermissionsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._selectPermissionsControl.Location = new System.Drawing.Point(9, 33);
            this._selectPermissionsControl.Name = "_selectPermissionsControl";
            this._selectPermissionsControl.Size = new System.Drawing.Size(383, 550);
            this._selectPermissionsControl.TabIndex = 3;
            // 
            // PermissionTemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 620);
            this.Controls.Add(this._selectPermissionsControl);
            this.MaximumSize = new System.Drawing.Size(420, 1190);
            this.MinimumSize = new System.Drawing.Size(420, 300);
            this.Name = "PermissionTemplatesForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Permission Templates";
            this.Controls.SetChildIndex(this.comboBoxThemes, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this._settingsButton, 0);
            this.Controls.SetChildIndex(this.labelSelectTheme, 0);
            this.Controls.SetChildIndex(this._selectPermissionsControl, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
