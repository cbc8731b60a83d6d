/*
 * Dialog for the provider/staff audit report, bound to an IProvStaffAuditReportViewModel. Bind
 * wires the OK button's enabled state and the details check box through data bindings, and copies
 * the provider list options and date values into the controls once. Other values flow back only at
 * set moments. Each provider selection change pushes ids and flags into the view model, and OK
 * copies the date range and radio choice before asking the view model to generate the report. The
 * user's saved settings for the form and three controls are applied on load and written on close
 * under "ProvStaffAudit".
 */
namespace Rallato.Office.API.AuditReport
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Rallato.Common.Controls.Core;
    using Rallato.Common.RecurringTasks;
    using Rallato.Office.API.Forms;
    using Rallato.SettingsEngine;
    using Brivino.Gui.Mvvm.WinForms;

    public partial class ProvStaffAuditReportForm : BaseView<IProvStaffAuditReportViewModel>, ISettingEngineAware
    {
        internal ProvStaffAuditReportForm()
        {
            this.InitializeComponent();
        }

        protected override void Bind()
        {
            base.Bind();

            this._printToFileControl.BindViewModel(this.ViewModel);
            // The button only reads OK_ButtonEnabled, which the interface exposes as get-only; the
            // check box binding below also writes its value back as soon as it changes.
            this._okayButton.DataBindings.Add(
                "Enabled",
                this.ViewModel,
                "OK_ButtonEnabled",
                false,
                DataSourceUpdateMode.OnPropertyChanged);
            this._includeDetailsCB.DataBindings.Add("Checked", this.ViewModel, "IncludeDetails", false, DataSourceUpdateMode.OnPropertyChanged);            

            // Hands the form's Close method to the view model so the view model can dismiss the
            // dialog itself.
            this.ViewModel.CloseViewFunction = this.Close;
            // These list options are copied once rather than bound, so later view model changes do
            // not reach the control; the selection handler copies them back the other way.
            this._providerListControl.AllChecked = this.ViewModel.AllProviderChecked;
            this._providerListControl.InactiveChecked = this.ViewModel.InactiveIncludedChecked;
            this._providerListControl.ExternalStaffChecked = this.ViewModel.ExternalUsersIncludedChecked;
            this._providerListControl.ShowExternalUsersButton = this.ViewModel.ShowExternalStaffMembers;
            this._providerListControl.DataSourceProvider = this.ViewModel.ProviderControlProvider;
            // Subscribed so the error provider is updated whenever the view model raises a change
            // for the provider selection error text.
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;

            this._relativeDateRangeOrSpecficDateControl.SetValues(this.ViewModel);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IBaseAuditReportViewModel.ProviderSelectionErrorProviderText))
            {
                this._rallatoErrorProvider.SetError(this._providerListControl, this.ViewModel.ProviderSelectionErrorProviderText);
            }
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
            settings.ApplyControlState(this._includeDetailsCB);
            settings.ApplyControlState(this._byActivationUserRadioButton);
            settings.ApplyControlState(this._byReplacementUserRadioButton);
        }

        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, false);
            settings.AddControlState(this._includeDetailsCB);
            settings.AddControlState(this._byActivationUserRadioButton);
            settings.AddControlState(this._byReplacementUserRadioButton);
            return settings;
        }

        private void AuditBaseForm_Load(object sender, EventArgs e)
        {
            // Restored control state can override the designer defaults, including which radio
            // button is checked.
            SettingsEngine.ApplySettingFile(this, "ProvStaffAudit", ESettingFileType.User);
        }

        private void AuditBaseForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SettingsEngine.GenerateSettingFile(this, "ProvStaffAudit", ESettingFileType.User);
        }

        private void OkayButton_Click(object sender, EventArgs e)
        {
            // The date range and radio choice are not data bound, so they must be copied into the
            // view model before the generate command reads them.
            this.UpdateUnboundBits();
            this.ViewModel.ProcessReportGenerateCommand();
        }

        private void UpdateUnboundBits()
        {
            this._relativeDateRangeOrSpecficDateControl.ApplyValues(this.ViewModel);
            // A checked activation radio means true; the replacement radio is treated as its
            // opposite and is never read.
            this.ViewModel.ReportByInactivatedProvider = this._byActivationUserRadioButton.Checked;
        }

        private void ProviderListControl_SelectionChanged(object sender, EventArgs e)
        {
            // Recomputes the list's all-checked state before AllChecked is read back below.
            this._providerListControl.UpdateAllCheckedStatus();
            this.ViewModel.ProviderIds = this._providerListControl.GetSelectedProviderIds();
            this.ViewModel.AllProviderChecked = this._providerListControl.AllChecked;
            this.ViewModel.InactiveIncludedChecked = this._providerListControl.InactiveChecked;
            this.ViewModel.ExternalUsersIncludedChecked = this._providerListControl.ExternalStaffChecked;
        }
    }
}
