/*
 * Lays out a settings dialog on top of its view model: the constructor embeds the merchant
 * settings view, and Bind ties the receipt, printer, signature and payment-type controls to view
 * model properties. When the view model raises ValidationChanges, the dialog colours the invalid
 * panels light pink and either switches to the tab that holds the errors or marks the other tab
 * pink through owner-drawn tab headers. The invalidTab field is shared between validation and
 * drawing: ValidateTabControl sets it, tabControl_DrawItem reads it, and a tab change clears it.
 * Save first copies the payment-agreement combo choice into the view model and then runs
 * OkCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.Controls.Welvavel;
using Rallato.PORep.Misc;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Gui.WinForms.Controls;
using IBrivinoPaymentType = Brivino.Pos.Entities.IPaymentType;

namespace Pelnero.DorroRix.Gui.WinForms
{
    public partial class SettingsView : PosBaseView<SettingsViewModel>,
        ISettingsView
    {
        private readonly IMerchantSettingsView merchantSettingsView;
        private readonly ISettingsTabPresenter settingsTabPresenter;
        private TabPage invalidTab;

        /// <summary>
        /// InitializeComponent has to run first, because panelMerchantAccountSettings is created
        /// there; the embedded view is then added to that panel.
        /// </summary>
        public SettingsView(IMerchantSettingsView merchantSettingsView)
        {
            this.merchantSettingsView = merchantSettingsView;
            InitializeComponent();

            panelMerchantAccountSettings.Controls.Add(merchantSettingsView.GetView());

            var factory = new SettingsTabPresenterFactory();
            settingsTabPresenter = factory.Make();
        }

        #region Override Methods

        /// <summary>
        /// Order matters here. The payment-agreement combo is filled after the payment-type list
        /// has been filtered, and the Features tab visibility is applied last, once the other
        /// bindings exist.
        /// </summary>
        protected override void Bind()
        {
            merchantSettingsView.Bind(ViewModel.GetMerchantSettingsViewModel());
            BindCustomReceiptFooter();
            BindAvailablePrinters();
            BindPrintOptions();
            BindPaymentTypes();
            BindSignSignatureCheckBox();
            BindPaymentAgreementPaymentTypeComboBox();
            BindMerchantButtonImage();

            // Shows or hides the signature-device warning label as the view model's
            // ShowEPadWarning flag changes.
            CreateBinding(
                this.signatureDeviceWarningLabel.DataBindings,
                "Visible",
                ViewModel,
                "ShowEPadWarning",
                true, DataSourceUpdateMode.OnPropertyChanged);

            // From here on, every validation result from the view model recolours the panels and
            // tab headers through ViewModelValidationChanges.
            ViewModel.ValidationChanges += ViewModelValidationChanges;

            BindFeaturesTabVisibility();
        }

        private void BindSignSignatureCheckBox()
        {
            // OnPropertyChanged pushes the tick to the view model at once, so the warning-label
            // binding above can react without waiting for focus to leave the box.
            CreateBinding(signTransactionCheckBox.DataBindings,
                "Checked",
                ViewModel,
                "SignTransaction",
                true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// The text box's Enabled follows the same PrintCustomReceiptFooter flag as the check box,
        /// so clearing the check box greys out the footer text. The check box binding updates on
        /// property change, so the text box toggles as soon as it is clicked.
        /// </summary>
        private void BindCustomReceiptFooter()
        {
            CreateBinding(this.checkBoxPrintCustomReceiptFooter.DataBindings, "Checked",
                ViewModel, "PrintCustomReceiptFooter",
                true, DataSourceUpdateMode.OnPropertyChanged);

            CreateBinding(this.textBoxCustomReceiptFooter.DataBindings, "Text",
                ViewModel, "CustomReceiptFooter");

            CreateBinding(this.textBoxCustomReceiptFooter.DataBindings, "Enabled",
                ViewModel, "PrintCustomReceiptFooter");
        }

        /// <summary>
        /// The combo shows each printer's Description but stores its Name, and SelectedValue (that
        /// Name) is bound to ReceiptPrinter.
        /// </summary>
        private void BindAvailablePrinters()
        {
            var bindingSource = new BindingSource { DataSource = ViewModel.AvailablePrinters };
            comboBoxAvailablePrinters.DataSource = bindingSource.DataSource;
            comboBoxAvailablePrinters.DisplayMember = "Description";
            comboBoxAvailablePrinters.ValueMember = "Name";
            CreateBinding(this.comboBoxAvailablePrinters.DataBindings, "SelectedValue",
                ViewModel, "ReceiptPrinter");
        }

        /// <summary>
        /// Each entry shows its Description, and its PrintOption value is written to
        /// SelecetdPrintOption as soon as the selection changes.
        /// </summary>
        private void BindPrintOptions()
        {
            var bindingSource = new BindingSource { DataSource = ViewModel.PrintOptions };
            comboBoxPrintOptions.DataSource = bindingSource.DataSource;
            comboBoxPrintOptions.DisplayMember = "Description";
            comboBoxPrintOptions.ValueMember = "PrintOption";
            CreateBinding(this.comboBoxPrintOptions.DataBindings, "SelectedValue",
                ViewModel, "SelecetdPrintOption",
                true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindPaymentTypes()
        {
            // The list's check boxes read and write DorroRixPayment directly on each payment type
            // object, so ticking a row changes the view model's entry at once, not only on OK.
            paymentTypeListBox.BooleanCheckStateGetter = delegate(Object rowObject)
            {
                return ((IBrivinoPaymentType)rowObject).DorroRixPayment;
            };
            paymentTypeListBox.BooleanCheckStatePutter = delegate(Object rowObject, Boolean newValue)
            {
                ((IBrivinoPaymentType)rowObject).DorroRixPayment = newValue;

                // Ticking a row clears any pink validation colour on the surrounding panel.
                // Unticking leaves the colour unchanged.
                SetPaymentTypesPanelBackground(newValue);

                // The returned value is the check state the list then shows for the row.
                return newValue;
            };

            // Filtering happens before SetObjects so the excluded type never appears as a row.
            RemoveCareCreditPaymentType(ViewModel.PaymentTypes);

            paymentTypeListBox.SetObjects(ViewModel.PaymentTypes);
        }

        /// <summary>
        /// Reads a payment type id from an options record. If the value is null or empty, the list
        /// is left as is. Otherwise every entry whose Id equals the value converted to a byte is
        /// removed. For example, a value of "7" removes each entry with Id 7.
        /// </summary>
        private void RemoveCareCreditPaymentType(List<IBrivinoPaymentType> paymentTypeList)
        {
            OptionsRecord optionRecord = new OptionsRecord(
                "CareCredit", "PaymentType", "");

            string value = optionRecord.Optionvalue;

            if (!string.IsNullOrEmpty(value))
            {
                paymentTypeList.RemoveAll((item) => (item.Id == Convert.ToByte(value)));
            }
        }

        /// <summary>
        /// Each combo item keeps the payment type Id as its key, which
        /// SetPaymentAgreementPaymentTypeInViewModel later converts back to a short. If no Id
        /// matches the stored value, nothing is selected and SelectedIndex stays -1.
        /// </summary>
        private void BindPaymentAgreementPaymentTypeComboBox()
        {
            var paymentTypes = ViewModel.PaymentTypes;
            short selectedPaymentAgreementPaymentTypeId = ViewModel.PaymentAgreementPaymentType;

            foreach (IBrivinoPaymentType paymentType in paymentTypes)
            {
                ComboBoxCustom.CustomComboBoxItem comboBoxItem = new ComboBoxCustom.CustomComboBoxItem(paymentType.Id, paymentType.Description);

                paymentAgreeementPaymentTypeComboBox.Items.Add(comboBoxItem);

                if (paymentType.Id == selectedPaymentAgreementPaymentTypeId)
                {
                    paymentAgreeementPaymentTypeComboBox.SelectedItem = comboBoxItem;
                }
            }
        }

        /// <summary>
        /// Only a true value changes the colour, to transparent. This undoes the pink set by
        /// ValidatePanel once a type is ticked.
        /// </summary>
        private void SetPaymentTypesPanelBackground(bool checkBoxValue)
        {
            if (checkBoxValue)
            {
                paymentTypesPanel.BackColor = Color.Transparent;
            }
        }

        private void BindMerchantButtonImage()
        {
            buttonLoadMonerisSite.Image = ViewModel.ButtonImage;
        }

        /// <summary>
        /// The presenter decides this. The Contains checks in the two helpers let the call run
        /// repeatedly without adding the tab twice or removing a tab that is absent.
        /// </summary>
        private void BindFeaturesTabVisibility()
        {
            if (settingsTabPresenter.IsFeaturesTabVisible)
            {
                DisplayFeaturesTab();
            }
            else
            {
                HideFeaturesTab();
            }
        }
        #endregion

        #region Private Methods

        private void HideFeaturesTab()
        {
            if (PayFeatureTabControl.TabPages.Contains(FeaturesTab))
            {
                PayFeatureTabControl.TabPages.Remove(FeaturesTab);
            }
        }

        private void DisplayFeaturesTab()
        {
            if (!PayFeatureTabControl.TabPages.Contains(FeaturesTab))
            {
                // TabPages.Add appends, so a re-shown Features tab always ends up as the last tab.
                PayFeatureTabControl.TabPages.Add(FeaturesTab);
            }
        }

        /// <summary>
        /// Each required setting is tested separately. Both panels are recoloured on every event,
        /// so settings that have become valid lose their pink.
        /// </summary>
        private void ViewModelValidationChanges(object sender, InvalidSettingsEventArgs e)
        {
            ValidatePanel(
                paymentTypesPanel,
                IsInvalid(e.InvalidSettings, InvalidSettingsEventArgs.RequiredSettings.PaymentTypes));
            ValidatePanel(
                paymentAgreementPaymentTypePanel,
                IsInvalid(e.InvalidSettings, InvalidSettingsEventArgs.RequiredSettings.PaymentAgreementPaymentType));
            ValidateTabControl(e.InvalidSettings);
        }

        private void ValidatePanel(Panel invalidPanel, bool isNotValid)
        {
            // Passing false restores the default control colour, which clears an earlier pink.
            invalidPanel.BackColor = isNotValid ? Color.LightPink : Control.DefaultBackColor;
        }

        /// <summary>
        /// Example: on the Account tab with only PaymentTypes invalid, the Account tab has no
        /// errors, so the selection moves to the Ledger tab and invalidTab stays null. With
        /// MerchantAccount invalid as well, the selection stays put and the Ledger tab is marked
        /// pink instead. When the Features tab is selected, neither branch runs and nothing is
        /// marked.
        /// </summary>
        private void ValidateTabControl(InvalidSettingsEventArgs.RequiredSettings invalidSettings)
        {
            // Reset first, so a mark from an earlier validation does not survive when the current
            // result no longer calls for one.
            invalidTab = null;

            if (PayFeatureTabControl.SelectedTab == AccountAndDeviceTab)
            {
                if (AccountAndDeviceTabHasInvalidSettings(invalidSettings))
                {
                    // We should not switch tabs if the AccountAndDevice tab got invalid values.
                    // Instead display that the tab contains issues that need to be resolved.
                    if (LedgerPostingTabHasInvalidSettings(invalidSettings))
                    {
                        invalidTab = LedgerPostingOptionsTab;
                    }
                }
                else if (LedgerPostingTabHasInvalidSettings(invalidSettings))
                {
                    // We need to switch to the Ledger Posting Options tab because the AccountAndDevice tab
                    // do not contains any errors.
                    // The users need to fix errors on the Ledger Posting Options tab.
                    PayFeatureTabControl.SelectedTab = LedgerPostingOptionsTab;
                }
            }
            else if (PayFeatureTabControl.SelectedTab == LedgerPostingOptionsTab)
            {
                if (LedgerPostingTabHasInvalidSettings(invalidSettings))
                {
                    // We should not switch tabs if Ledger Posting tab got invalid values.
                    // Instead display that the tab contains issues that need to be resolved.
                    if (AccountAndDeviceTabHasInvalidSettings(invalidSettings))
                    {
                        invalidTab = AccountAndDeviceTab;
                    }
                }
                else if (AccountAndDeviceTabHasInvalidSettings(invalidSettings))
                {
                    // We need to switch to the Account and Device tab because the Ledger Posting Options tab
                    // do not contains any errors.
                    // The users need to fix errors on the Account and Device tab.
                    PayFeatureTabControl.SelectedTab = AccountAndDeviceTab;
                }
            }

            // The tab headers are owner-drawn, so a repaint is needed for tabControl_DrawItem to
            // show the new invalidTab.
            PayFeatureTabControl.Invalidate();
        }

        private bool AccountAndDeviceTabHasInvalidSettings(InvalidSettingsEventArgs.RequiredSettings invalidSettings)
        {
            return IsInvalid(invalidSettings, InvalidSettingsEventArgs.RequiredSettings.MerchantAccount);
        }

        private bool LedgerPostingTabHasInvalidSettings(InvalidSettingsEventArgs.RequiredSettings invalidSettings)
        {
            return IsInvalid(invalidSettings, InvalidSettingsEventArgs.RequiredSettings.PaymentTypes) ||
                   IsInvalid(invalidSettings, InvalidSettingsEventArgs.RequiredSettings.PaymentAgreementPaymentType);
        }

        /// <summary>
        /// A flags test: it is true only when every bit of requiredSetting is set. For example,
        /// PaymentTypes | MerchantAccount tested against PaymentTypes gives true, while tested
        /// against PaymentAgreementPaymentType it gives false.
        /// </summary>
        private bool IsInvalid(
            InvalidSettingsEventArgs.RequiredSettings invalidSettings,
            InvalidSettingsEventArgs.RequiredSettings requiredSetting)
        {
            return (invalidSettings & requiredSetting) == requiredSetting;
        }

        /// <summary>
        /// Runs for each header, because the designer sets the tab control to OwnerDrawFixed. The
        /// pink background marks invalidTab. The text is shifted 1 pixel right, and moved 2 pixels
        /// up when the tab is selected or 1 pixel down otherwise.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage page = PayFeatureTabControl.TabPages[e.Index];

            e.Graphics.FillRectangle(invalidTab == page ? Brushes.LightPink : new SolidBrush(Control.DefaultBackColor), e.Bounds);

            Rectangle paddedBounds = e.Bounds;
            int yOffset = (e.State == DrawItemState.Selected) ? -2 : 1;
            paddedBounds.Offset(1, yOffset);
            TextRenderer.DrawText(e.Graphics, page.Text, Font, paddedBounds, page.ForeColor);
        }
        #endregion

        #region Event Handlers

#pragma warning disable SA1009
        /// <summary>
        /// The combo choice is copied into the view model before OkCommand runs, so the command
        /// works with the current selection rather than the value loaded at Bind.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            SetPaymentAgreementPaymentTypeInViewModel();
            // Hooks the list-selection and tab-change handlers that clear validation colouring,
            // each time Save is clicked.
            BindValidationRules();
            ViewModel.OkCommand.Execute(this);
        }
#pragma warning restore SA1009

        private void SetPaymentAgreementPaymentTypeInViewModel()
        {
            // With SelectedIndex at -1 nothing is chosen, and the view model keeps its previous
            // value.
            if (IsValidPaymentAgreementPaymentTypeSelected())
            {
                short selectedValue = Convert.ToInt16(
                    ((ComboBoxCustom.CustomComboBoxItem)paymentAgreeementPaymentTypeComboBox.SelectedItem).Key);
                ViewModel.PaymentAgreementPaymentType = selectedValue;
            }
        }

        private bool IsValidPaymentAgreementPaymentTypeSelected()
        {
            return -1 != paymentAgreeementPaymentTypeComboBox.SelectedIndex;
        }

        private void BindValidationRules()
        {
            CreateBorderForPaymentPanelBinding(paymentTypeListBox);
            CreateTabControlBinding(PayFeatureTabControl);
        }

        private void CreateBorderForPaymentPanelBinding(WelvavelControl paymentTypes)
        {
            paymentTypes.SelectionChanged += new EventHandler(PaymentType_SelectionChangeCommitted);
        }

        private void PaymentType_SelectionChangeCommitted(Object sender, EventArgs e)
        {
            // Changing the selection in the payment-type list returns the panel to the default
            // colour, whether or not anything is ticked.
            paymentTypesPanel.BackColor = Control.DefaultBackColor;
        }

        private void CreateTabControlBinding(TabControl tabControl)
        {
            tabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);
        }

        /// <summary>
        /// Switching tabs drops the pink header mark, and the repaint redraws all headers without
        /// it.
        /// </summary>
        private void TabControl_SelectedIndexChanged(Object sender, EventArgs e)
        {
            invalidTab = null;
            PayFeatureTabControl.Invalidate();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ViewModel.CancelCommand.Execute(this);
        }

        private void buttonLoadMonerisSite_Click(object sender, EventArgs e)
        {
            ViewModel.LoadMerchantSiteCommand.Execute(this);
        }

        private void signTransactionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only ticking the box runs the signature-pad check. Unticking does nothing here.
            if (signTransactionCheckBox.Checked)
            {
                ViewModel.ValidateEPadCommand.Execute(this);
            }
        }
        /// <summary>
        /// Toggles the feature: it reads the current availability, stores the opposite, and then
        /// shows the view model's updated button text.
        /// </summary>
        private void EnableInsurancePayButton_Click(object sender, EventArgs e)
        {
            bool isAvailable = ViewModel.IsPayFeatureAvailable(GetInsurancePayFeatureId());
            ViewModel.SetPayFeatureAvailableTo(GetInsurancePayFeatureId(), !isAvailable);
            EnableInsurancePayButton.Text = ViewModel.InsurancePayButtonText;
        }

        /// <summary>
        /// Whenever the Features tab becomes selected, the availability query runs and the button
        /// text is re-read from the view model.
        /// </summary>
        private void PayFeatureTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PayFeatureTabControl.SelectedTab == FeaturesTab)
            {
                ViewModel.IsPayFeatureAvailable(GetInsurancePayFeatureId());
                EnableInsurancePayButton.Text = ViewModel.InsurancePayButtonText;
            }
        }

        /// <summary>
        /// A new id object, named "InsurancePay", is built on each call rather than cached.
        /// </summary>
        private InsurancePayDataId GetInsurancePayFeatureId()
        {
            return new InsurancePayDataId { PayFeatureName = "InsurancePay" };
        }

        #endregion
    }
}
