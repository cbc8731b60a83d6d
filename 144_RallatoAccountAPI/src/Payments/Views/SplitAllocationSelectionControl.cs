/*
 * Presents the provider, patient and split-method choices of a payment allocation and passes each
 * user change to the presenter through the ISplitAllocationSelectionView events. A committed
 * choice in the provider, patient or split-method selector raises its own event and then
 * AllocationDataChanged, while the inactive-provider toggle raises only its own event. The
 * properties read and write the child controls directly instead of keeping copies, and the
 * inactive-provider flag is the only value kept through the settings engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.SettingsEngine;
using Rallato.AccountAPI.Properties;


namespace Rallato.AccountAPI.Payments.Views
{
    public partial class SplitAllocationSelectionControl : UserControlView, ISplitAllocationSelectionView, ISettingEngineAware
    {
        #region Constants

        /// <summary>
        /// Key under which GetSaveSettings stores the inactive-provider flag and ApplySavedSettings
        /// reads it back; both must use the same string or the saved state is not found.
        /// </summary>
        private const string CheckInactiveSettingsKey = "CheckInactive";

        #endregion Constants

        #region Constructor

        public SplitAllocationSelectionControl()
        {
            InitializeComponent();
            // Binding the label's Visible to the split-method control shows and hides the caption
            // with its selector; the designer starts the selector hidden, so the label stays
            // hidden until CanChangeSplitMethod is set to true.
            _splitMethodlabel.DataBindings.Add("Visible", _splitPaymentMethodControl, "Visible");
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Backing delegates for the explicit interface events below, so subscribers reach them
        /// only through ISplitAllocationSelectionView.
        /// </summary>
        private event ViewEventHandler _showInactiveProvidersStateChanged;

        private event ViewEventHandler _patientSelectionChanged;

        private event ViewEventHandler _providerSelectionChanged;

        private event ViewEventHandler _splitMethodSelectionChanged;

        /// <summary>
        /// One subscription covers every committed allocation input; each handler raises it after
        /// the matching specific view event.
        /// </summary>
        public event EventHandler AllocationDataChanged;

        event ViewEventHandler ISplitAllocationSelectionView.ShowInactiveProvidersStateChanged
        {
            add { _showInactiveProvidersStateChanged += value; }
            remove { _showInactiveProvidersStateChanged -= value; }
        }


        event ViewEventHandler ISplitAllocationSelectionView.PatientSelectionChanged
        {
            add { _patientSelectionChanged += value; }
            remove { _patientSelectionChanged -= value; }
        }


        event ViewEventHandler ISplitAllocationSelectionView.ProviderSelectionChanged
        {
            add { _providerSelectionChanged += value; }
            remove { _providerSelectionChanged -= value; }
        }


        event ViewEventHandler ISplitAllocationSelectionView.SplitMethodSelectionChanged
        {
            add { _splitMethodSelectionChanged += value; }
            remove { _splitMethodSelectionChanged -= value; }
        }


        #endregion Events

        #region Properties

        #region Public

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         EditorBrowsable(EditorBrowsableState.Always),
         DefaultValue(TransactionDialogType.Payments),
         Bindable(true)]
        public TransactionDialogType DialogType
        {
            // The split-method control formats the text of each method with this value.
            get { return _splitPaymentMethodControl.DialogType; }
            set { _splitPaymentMethodControl.DialogType = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<IPatientDisplayData> FamilyMembers
        {
            // Returns null when nothing is bound or when the bound source is not an IList of
            // patient display data.
            get { return _familyComboBox.DataSource as IList<IPatientDisplayData>; }
            set { SetFamilyMembers(value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<IProviderDisplayData> Providers
        {
            get { return _specificProvidersCombo.DataSource as IList<IProviderDisplayData>; }
            set { SetProviders(value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IProviderDisplayData SelectedProvider
        {
            get { return _specificProvidersCombo.SelectedItem as IProviderDisplayData; }
            set { _specificProvidersCombo.SelectedItem = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPatientDisplayData SelectedFamilyMember
        {
            get { return _familyComboBox.SelectedItem as IPatientDisplayData; }
            set { _familyComboBox.SelectedItem = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        EPaymentSplitMethod ISplitAllocationSelectionView.PaymentSplitMethod
        {
            get { return _splitPaymentMethodControl.PaymentSplitMethod; }
            set { _splitPaymentMethodControl.PaymentSplitMethod = value; }
        }

        /// <summary>
        /// A plain stored value with no control behind it; nothing in this class reads it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EPaymentAllocationType PaymentAllocationType { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IncludeInactiveProviders
        {
            get { return _includeInactiveProvidersRB.Checked; }
            set { _includeInactiveProvidersRB.Checked = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanSelectProvider
        {
            get { return _specificProvidersCombo.Enabled; }
            set
            {
                // The inactive-provider toggle is enabled and disabled together with the combo,
                // but the getter reports only the combo's state.
                _specificProvidersCombo.Enabled = value;
                _includeInactiveProvidersRB.Enabled = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanChangeSplitMethod
        {
            get { return _splitPaymentMethodControl.Enabled; }
            set
            {
                // Enabled and Visible change together, which also hides the Split Method label
                // through the constructor's binding; the getter reads Enabled only.
                _splitPaymentMethodControl.Enabled = value;
                _splitPaymentMethodControl.Visible = value;
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanSelectFamilyMember
        {
            get { return _familyComboBox.Enabled; }
            set { _familyComboBox.Enabled = value; }
        }

        #endregion Public

        #endregion Properties

        #region Methods

        #region Private

        private void SetProviders(IList<IProviderDisplayData> providers)
        {
            // The commit handler is detached while the list is swapped and reattached afterwards;
            // the designer's Leave subscription to the same handler stays in place.
            _specificProvidersCombo.SelectionChangeCommitted -= SpecificProvidersCombo_SelectionChangeCommitted;

            // Clearing the source first drops the old binding before the new list is attached;
            // DisplayMember is set after binding so each item shows its DisplayName.
            _specificProvidersCombo.DataSource = null;
            _specificProvidersCombo.DataSource = providers;
            _specificProvidersCombo.DisplayMember = "DisplayName";
            _specificProvidersCombo.SelectionChangeCommitted += SpecificProvidersCombo_SelectionChangeCommitted;
        }

        private void SetFamilyMembers(IList<IPatientDisplayData> familyMembers)
        {
            // Rebinding can change the selected index, which runs OnPatientComboboxValueChanged
            // and updates the guarantor tooltip, while no allocation event fires because that path
            // listens only to user commits.
            _familyComboBox.DataSource = null;
            _familyComboBox.DataSource = familyMembers;
            _familyComboBox.DisplayMember = "DisplayName";
        }

        /// <summary>
        /// The designer wires this to both SelectionChangeCommitted and Leave, so moving focus out
        /// of the provider combo also reports a provider change and AllocationDataChanged even when
        /// the selection did not change.
        /// </summary>
        private void SpecificProvidersCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _providerSelectionChanged?.Invoke(this, ViewEventArgs.Empty);
            OnAllocationDataChanged();
        }

        private void IncludeInactiveProvidersRB_CheckedChanged(object sender, EventArgs e)
        {
            // Only the interface event is raised here; AllocationDataChanged is not.
            _showInactiveProvidersStateChanged?.Invoke(this, ViewEventArgs.Empty);
        }

        private void OnFamilyComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            _patientSelectionChanged?.Invoke(this, ViewEventArgs.Empty);
            OnAllocationDataChanged();
        }

        private void OnSplitPaymentMethodControlSelectionChangeCommitted(object sender, EventArgs e)
        {
            _splitMethodSelectionChanged?.Invoke(this, ViewEventArgs.Empty);
            OnAllocationDataChanged();
        }

        private void OnAllocationDataChanged()
        {
            AllocationDataChanged?.Invoke(this, ViewEventArgs.Empty);
        }

        private void OnPatientComboboxValueChanged(object sender, EventArgs e)
        {
            // With no ValueMember set, SelectedValue is the selected item itself; the
            // null-conditional test treats an empty selection or a non-patient item as not a
            // guarantor.
            if ((_familyComboBox.SelectedValue as IPatientDisplayData)?.IsGuarantor == true)
            {
                _guarantorToolTip.SetToolTip(_familyComboBox, Resources.GuarantorToolTipString);
            }
            else
            {
                // Passing null removes the tooltip, so it does not stay behind after switching
                // from a guarantor to another member.
                _guarantorToolTip.SetToolTip(_familyComboBox, null);
            }
        }

        #endregion Private

        #region Public

        public SettingsArray GetSaveSettings()
        {
            var ret = new SettingsArray();
            // Only the inactive-provider flag is saved; the provider, patient and split-method
            // choices are not stored here.
            ret.AddItem(CheckInactiveSettingsKey, IncludeInactiveProviders);
            return ret;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // The settings engine applies the toggle's control state before the keyed flag is
            // read.
            settings.ApplyControlState(_includeInactiveProvidersRB);

            bool include = false;
            settings.TryGetItem(CheckInactiveSettingsKey, ref include);
            // Only a stored true is applied: a stored false or a missing key leaves the toggle as
            // it was, so this method never unchecks it.
            if (include)
            {
                IncludeInactiveProviders = include;
            }
        }

        #endregion Public

        #endregion Methods
    }
}
