/*
 * Shows an insurance carrier's contact details and editable plan settings by data-binding WinForms
 * controls to an IInsurancePlanViewModel. Bind must run before the other methods that read
 * _viewModel: it clears old bindings, fills the enum combo boxes, then ties each input's Enabled
 * to IsEditMode and its value to a view model property. The claim deadline inputs are enabled only
 * when edit mode is on and the wait-period checkbox is ticked; a Format handler combines the two,
 * and the checkbox's CheckedChanged re-reads those bindings. Outside edit mode, RefreshViewMode
 * shows the participating provider list and hides the selection button; it runs on Load and after
 * each provider reload.
 */
using Rallato.Common.Insurance;
using Rallato.Controls;
using Rallato.Controls.Welvavel;
using Brivino.Gui.Mvvm.WinForms;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace InsuranceCoverage.Views
{
    public partial class CarrierInfoCtrl : UserControl
    {
        /// <summary>
        /// Set only by Bind; stays null until then, which RefreshViewMode checks before reading it.
        /// </summary>
        private IInsurancePlanViewModel _viewModel;
        /// <summary>
        /// Becomes true after the first Bind, so the view model's DateFormat is applied once per
        /// control instance; later Binds keep that first format.
        /// </summary>
        private bool dateFormatApplied;

        public CarrierInfoCtrl()
        {
            InitializeComponent();
            TurnOffColumnHeaderMenuOnRightClick(ParticipatingWelvavelControl);
            // Subscribed before any binding exists; RefreshDeadlineEnabled copes with that because
            // its binding lookups use null-conditional calls.
            checkBoxWaitPeriod.CheckedChanged += RefreshDeadlineEnabled;
        }

        /// <summary>
        /// Receives the IsEditMode value on its way to the Enabled property and replaces it.
        /// Example: edit mode true with the checkbox unticked gives false; edit mode true with it
        /// ticked gives true; a non-bool value gives false.
        /// </summary>
        private void DeadlineEnabled_Format(object sender, ConvertEventArgs e)
        {
            e.Value = e.Value is bool editMode && editMode && checkBoxWaitPeriod.Checked;
        }

        /// <summary>
        /// Makes both deadline Enabled bindings read IsEditMode again, so DeadlineEnabled_Format
        /// reruns with the current checkbox state.
        /// </summary>
        private void RefreshDeadlineEnabled(object sender, EventArgs e)
        {
            DeadlineCB.DataBindings["Enabled"]?.ReadValue();
            DeadlineValue.DataBindings["Enabled"]?.ReadValue();
        }


        /// <summary>
        /// Turns off the filter, command and column-selection menus that right-clicking the list
        /// would otherwise open.
        /// </summary>
        private void TurnOffColumnHeaderMenuOnRightClick(WelvavelControl davControl)
        {
            davControl.ShowFilterMenuOnRightClick = false;
            davControl.ShowCommandMenuOnRightClick = false;
            davControl.SelectColumnsOnRightClick = false;
            davControl.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;
        }

        /// <summary>
        /// Fills the combo with one anonymous item per enum member, carrying its
        /// DescriptionAttribute text and the value itself. Every member needs a
        /// DescriptionAttribute; without one, the 'as' cast gives null and reading Description
        /// throws.
        /// </summary>
        public void BindEnumToCombobox(ComboBox cbo, Type sourceEnum)
        {
            // Items are ordered by the enum's underlying value, not by declaration order or by
            // description.
            cbo.DataSource =
                Enum.GetValues(sourceEnum)
                .Cast<Enum>()
                .Select(
                    value =>
                    new
                    {
                        (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute))
                            as DescriptionAttribute)
                        .Description,
                        value
                    }).OrderBy(item => item.value).ToList();
            cbo.DisplayMember = "Description";
            cbo.ValueMember = "Value";
        }

        /// <summary>
        /// Replaces each combo's DataSource with a fresh list on every call. BlankYesNo is used by
        /// two combos, but each gets its own list, so their selections stay separate.
        /// </summary>
        public void BindComboBoxEnums()
        {
            BindEnumToCombobox(CoverageLevelCB, typeof(EligibilityCoverageLevel));
            BindEnumToCombobox(RenewalCB, typeof(RenewalMonths));

            BindEnumToCombobox(PlanTypeCB, typeof(PlanType));
            BindEnumToCombobox(OutOfNetworkCB, typeof(BlankYesNo));
            BindEnumToCombobox(CoordinationOfBenefitsCB, typeof(CoordinationOfBenefits));


            BindEnumToCombobox(DeadlineCB, typeof(ClaimDeadline));

            BindEnumToCombobox(MissingToothCB, typeof(BlankYesNo));

            BindEnumToCombobox(PaidOnCB, typeof(PaidOn));
        }

        public void Bind(IInsurancePlanViewModel vm)
        {
            // Every control's bindings are cleared before the combo's DataSource is replaced with
            // the view model's staff list.
            ContactedByCB.DataBindings.Clear();
            // Covers every control bound below, so a second Bind does not leave bindings to the
            // previous view model or add duplicate Enabled or Text bindings.
            foreach (Control control in new Control[] { LastContactDTP, RepresentativeTB, CoverageLevelCB, RenewalCB, PlanTypeCB,
                participatingProviderButtonPB, OutOfNetworkCB, CoordinationOfBenefitsCB, DeadlineValue, DeadlineCB, WaitingPeriodTB,
                MaxAgeTB, MissingToothCB, PaidOnCB, checkBoxWaitPeriod, CarrierTextLbl, GroupPlanTextLbl, GroupNumTextLbl, PhoneTextLbl,
                ExtTextLbl, labelFax, ContactTextLbl, WebPageTextLbl, labelEmail, labelCoordinateBenefits, ParticipatingProviderLbl })
            {
                control.DataBindings.Clear();
            }
            ContactedByCB.DataSource = vm.ProvStaffList;
            _viewModel = vm;
            BindComboBoxEnums();

            // Changes the picker's display format only on the first Bind; the designer's M/d/yyyy
            // applies until then.
            if (!dateFormatApplied)
            {
                LastContactDTP.CustomFormat = _viewModel.DateFormat;
                dateFormatApplied = true;
            }

            label14.Visible = _viewModel.IsOutOfNetworkAvailable;  // label14 is Participating Providers, label15 is Out-Of-Network Benefits
            // These visibilities are set once per Bind from IsOutOfNetworkAvailable and are not
            // bound, so a later change to that property shows only after the next Bind.
            participatingProviderButtonPB.Visible = _viewModel.IsOutOfNetworkAvailable;
            ParticipatingProviderLbl.Visible = _viewModel.IsOutOfNetworkAvailable;
            label15.Visible = _viewModel.IsOutOfNetworkAvailable;
            OutOfNetworkCB.Visible = _viewModel.IsOutOfNetworkAvailable;

            // ContactedBy is bound to Text here and to SelectedValue further down, so both
            // properties of this combo follow it.
            BindingHelper.CreateBinding(ContactedByCB.DataBindings, "Text", _viewModel, "ContactedBy");
            // Each Enabled binding follows IsEditMode and refreshes on the view model's
            // property-change notification.
            BindingHelper.CreateBinding(LastContactDTP.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(ContactedByCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(RepresentativeTB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(CoverageLevelCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(RenewalCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(PlanTypeCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(participatingProviderButtonPB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(participatingProviderButtonPB.DataBindings, "Visible", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(OutOfNetworkCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(CoordinationOfBenefitsCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(DeadlineValue.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(DeadlineCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(WaitingPeriodTB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(MaxAgeTB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(MissingToothCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(PaidOnCB.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(checkBoxWaitPeriod.DataBindings, "Enabled", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);

            // Besides being disabled, the deadline number box is hidden whenever the view model is
            // not in edit mode.
            BindingHelper.CreateBinding(DeadlineValue.DataBindings, "Visible", _viewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);

            // Read-only carrier details shown as label text; these labels have mnemonics turned
            // off in the designer, so an '&' in the data shows as written.
            BindingHelper.CreateBinding(CarrierTextLbl.DataBindings, "Text", _viewModel, "CarrierName", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(GroupPlanTextLbl.DataBindings, "Text", _viewModel, "Group", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(GroupNumTextLbl.DataBindings, "Text", _viewModel, "GroupNum", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(PhoneTextLbl.DataBindings, "Text", _viewModel, "Phone", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(ExtTextLbl.DataBindings, "Text", _viewModel, "Ext", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(labelFax.DataBindings, "Text", _viewModel, "Fax", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(ContactTextLbl.DataBindings, "Text", _viewModel, "Contact", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(WebPageTextLbl.DataBindings, "Text", _viewModel, "WebPage", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(labelEmail.DataBindings, "Text", _viewModel, "Email", true, DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.CreateBinding(LastContactDTP.DataBindings, "Value", _viewModel, "LastContacted", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(ContactedByCB.DataBindings, "SelectedValue", _viewModel, "ContactedBy", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(RepresentativeTB.DataBindings, "Text", _viewModel, "Representative", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(CoverageLevelCB.DataBindings, "SelectedValue", _viewModel, "CoverageLevel", true, DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.CreateBinding(RenewalCB.DataBindings, "SelectedValue", _viewModel, "RenewalMonth", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(PlanTypeCB.DataBindings, "SelectedValue", _viewModel, "PlanType", true, DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.CreateBinding(OutOfNetworkCB.DataBindings, "SelectedValue", _viewModel, "OonBenefits", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(CoordinationOfBenefitsCB.DataBindings, "SelectedValue", _viewModel, "Cob", true, DataSourceUpdateMode.OnPropertyChanged);
            // Visibility of the coordination-of-benefits row comes from CobVisible, with
            // formatting turned off for this binding.
            BindingHelper.CreateBinding(CoordinationOfBenefitsCB.DataBindings, "Visible", _viewModel, "CobVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(labelCoordinateBenefits.DataBindings, "Visible", _viewModel, "CobVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(WaitingPeriodTB.DataBindings, "Text", _viewModel, "WaitingPeriod", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(MaxAgeTB.DataBindings, "Text", _viewModel, "MaxAge", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(MissingToothCB.DataBindings, "SelectedValue", _viewModel, "MissingToothClause", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(PaidOnCB.DataBindings, "SelectedValue", _viewModel, "PaidOn", true, DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.CreateBinding(LastContactDTP.DataBindings, "Checked", _viewModel, "LastContactedIsChecked", true, DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.CreateBinding(ParticipatingProviderLbl.DataBindings, "Text", _viewModel, "ParticipatingProviderText", true, DataSourceUpdateMode.OnPropertyChanged);

            // The order matters here. The checkbox binding is created first; Format handlers are
            // then attached to the Enabled bindings made above; the explicit refresh re-reads
            // them. Those bindings had already pushed plain IsEditMode, so without the re-read the
            // deadline inputs would start enabled in edit mode even with the box unticked. The
            // indexer finds the Enabled bindings only because they were created earlier in this
            // method.
            BindingHelper.CreateBinding(checkBoxWaitPeriod.DataBindings, "Checked", _viewModel, "ClaimDeadlineChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            DeadlineCB.DataBindings["Enabled"].Format += DeadlineEnabled_Format;
            DeadlineValue.DataBindings["Enabled"].Format += DeadlineEnabled_Format;
            RefreshDeadlineEnabled(this, EventArgs.Empty);
            BindingHelper.CreateBinding(DeadlineCB.DataBindings, "SelectedValue", _viewModel, "ClaimDeadlineType", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(DeadlineValue.DataBindings, "Value", _viewModel, "ClaimDeadlineValue", true, DataSourceUpdateMode.OnPropertyChanged);

            // Runs after all bindings, so the picker's checkbox finally reflects whether
            // LastContacted has a value, whatever LastContactedIsChecked pushed.
            LastContactDTP.Checked = _viewModel.LastContacted.HasValue;
        }

        /// <summary>
        /// Handles the first display; by then Bind may or may not have run, and RefreshViewMode
        /// does nothing if it has not.
        /// </summary>
        private void CarrierInfoCtrl_Load(object sender, EventArgs e)
        {
            RefreshViewMode();
        }

        /// <summary>
        /// Changes visibility only in view mode; in edit mode it returns at once and leaves the
        /// list and button as they are.
        /// </summary>
        private void RefreshViewMode()
        {
            if (_viewModel is null || _viewModel.IsEditMode)
            {
                return;
            }

            // The list and its heading appear only when ProviderParticipation is true.
            ParticipatingProvidersLabel.Visible = _viewModel.ProviderParticipation;
            ParticipatingWelvavelControl.Visible = _viewModel.ProviderParticipation;

            // disable editing!
            participatingProviderButtonPB.Visible = false;
            participatingProviderButtonPB.Enabled = false;
        }

        /// <summary>
        /// Copies the picker's checkbox state into the view model each time ValueChanged fires; it
        /// reads _viewModel, so the event must not fire before Bind.
        /// </summary>
        private void LastContactDTP_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.LastContactedIsChecked = LastContactDTP.Checked;
        }

        /// <summary>
        /// Only digits and control characters such as Backspace reach the box; any other key press
        /// is swallowed.
        /// </summary>
        private void DigitOnlyTB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only a truly empty box gets "0"; TextLength counts spaces, so a box holding a space is
        /// left as it is.
        /// </summary>
        private void InsertZeroForBlank(TextBox textbox)
        {
            if (textbox.TextLength == 0)
            {
                textbox.Text = "0";
            }
        }

        private void WaitingPeriodTB_Leave(object sender, EventArgs e)
        {
            // The designer attaches this handler only to WaitingPeriodTB, so the cast yields that
            // TextBox.
            InsertZeroForBlank(sender as TextBox);
        }

        private void MaxAgeTB_Leave(object sender, EventArgs e)
        {
            // The designer attaches this handler only to MaxAgeTB, so the cast yields that
            // TextBox.
            InsertZeroForBlank(sender as TextBox);
        }

        private void participatingProviderButtonPB_Click(object sender, EventArgs e)
        {
            // The image acts as a button only in edit mode; this control is passed to the command
            // as its parameter.
            if (_viewModel.IsEditMode)
                _viewModel.LaunchParticipatingProviderViewCommand.Execute(this);
        }

        private void ParticipatingWelvavelControl_Load(object sender, EventArgs e)
        {
            // The list loads its providers when its own Load event fires.
            LoadParticipatingProviders();
        }

        // if the EditMode or the carrier changes then ParticipatingWelvavelControl needs refreshed as well.
        public void LoadParticipatingProviders()
        {
            // Builds a controller through its factory and fetches the participating providers for
            // the view model's current CarrierId.
            List<ParticipatingProvider> _colCacheItems = ParticipatingProviderController.Factory.Make().ExecuteParticipatingOnly(_viewModel.CarrierId);
            // Clearing the list first means the new set replaces the old one instead of being
            // added to it.
            ParticipatingWelvavelControl.ClearObjects();
            ParticipatingWelvavelControl.SetObjects(_colCacheItems);
            // Applies the view-mode visibility rules again after the list changes.
            RefreshViewMode();
        }
    }
}
