/*
 * Code-behind for choosing a start and end insurance carrier range, either dental or medical. A
 * parent sets the public IsDentalCarrier, and a private proxy carries it two-way to the data
 * context's IsDentalCarrier. A private flag tells the data context, through a one-way-to-source
 * binding, while the carrier picker is open. Each range button opens the shared picker seeded with
 * its text box's text and writes back the formatted name of a valid pick. Changing the type clears
 * both range boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Report.Common.ReportBase.Formatters;

using Rallato.POAssist.Insurance;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for SelectInsurancePlanView.xaml
    /// </summary>
    public partial class SelectInsurancePlanView : UserControl
    {
        public static readonly DependencyProperty IsDentalCarrierProperty =
            DependencyProperty.Register(nameof(IsDentalCarrier),
                typeof(bool),
                typeof(SelectInsurancePlanView),
                new PropertyMetadata(true, OnDentalCarrierTypeChanged));

        /// <summary>
        /// The private proxy holds the binding to the data context, so the public property stays
        /// free for a parent to set or bind.
        /// </summary>
        private static readonly DependencyProperty IsDentalCarrierProxyProperty =
            DependencyProperty.Register(nameof(IsDentalCarrierProxy),
                typeof(bool),
                typeof(SelectInsurancePlanView),
                new PropertyMetadata(true));

        private static readonly DependencyProperty IsManualSearchProperty =
            DependencyProperty.Register(nameof(IsManualSearch),
                typeof(bool),
                typeof(SelectInsurancePlanView),
                new PropertyMetadata(false));

        public bool IsDentalCarrier
        {
            get => (bool)GetValue(IsDentalCarrierProperty);
            set => SetValue(IsDentalCarrierProperty, value);
        }

        private bool IsDentalCarrierProxy
        {
            get => (bool)GetValue(IsDentalCarrierProxyProperty);
            set => SetValue(IsDentalCarrierProxyProperty, value);
        }

        private bool IsManualSearch
        {
            get => (bool)GetValue(IsManualSearchProperty);
            set => SetValue(IsManualSearchProperty, value);
        }

        public SelectInsurancePlanView()
        {
            InitializeComponent();

            // Neither binding has a Source, so both resolve against the DataContext.
            // OneWayToSource means the view only writes IsManualSearch there and never reads it.
            var isManualSearchBinding = new Binding("IsManualSearch")
                                            {
                                                Mode = BindingMode.OneWayToSource
                                            };

            SetBinding(IsManualSearchProperty, isManualSearchBinding);

            var isTypeBinding = new Binding(nameof(IsDentalCarrier))
                                    {
                                        Mode = BindingMode.TwoWay
                                    };

            SetBinding(IsDentalCarrierProxyProperty, isTypeBinding);
        }

        private static void OnDentalCarrierTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as SelectInsurancePlanView;

            // The comparison skips the update when the proxy already holds the new value. On a
            // real change, both range boxes are emptied so no carrier of the previous type stays
            // in the range.
            if (view != null && view.IsDentalCarrierProxy != view.IsDentalCarrier)
            {
                view.IsDentalCarrierProxy = view.IsDentalCarrier;
                view.RangeStartTextBox.Text = String.Empty;
                view.RangeEndTextBox.Text = String.Empty;
            }
        }

        #region Event Handlers

        private void OnSelectStartCarrier(object sender, ExecutedRoutedEventArgs e)
        {
            SelectInsuranceCarrier(ref RangeStartTextBox);
        }

        private void OnSelectEndCarrier(object sender, ExecutedRoutedEventArgs e)
        {
            SelectInsuranceCarrier(ref RangeEndTextBox);
        }

        #endregion Event Handlers

        #region Helpers

        private void SelectInsuranceCarrier(ref TextBox textBox)
        {
            try
            {
                IsManualSearch = true;

                var carrier = GetCarrierObject();

                // The picker receives the carrier by ref and uses the box's current text as its
                // starting search. If the carrier is not valid afterward, the box is left
                // unchanged.
                Rallato.Shared.Forms.SelectInsuranceCarrier.Launch(
                    ref carrier,
                    GetSearchFlavor(),
                    textBox.Text);

                if (carrier.IsValid)
                {
                    textBox.Text = InsuranceCarrierFormatter.FormatName(carrier);

                    var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                    // TextBox.Text normally pushes to its source only on lost focus, so the new
                    // name is pushed explicitly here.
                    bindingExpression?.UpdateSource();
                }
            }
            finally
            {
                // The flag is reset in finally, so it clears even if the picker throws.
                IsManualSearch = false;
            }
        }

        /// <summary>
        /// Returns a dental carrier unless IsDentalCarrier is false. GetSearchFlavor uses the same
        /// test, so the carrier object and the search type always agree.
        /// </summary>
        private InsuranceCarrier GetCarrierObject()
        {
            if (!IsDentalCarrier)
            {
                return new MedicalCarrier();
            }

            return new DentalCarrier();
        }

        private EInsuranceFindFlavor GetSearchFlavor()
        {
            if (!IsDentalCarrier)
            {
                return EInsuranceFindFlavor.MedicalCarrier;
            }

            return EInsuranceFindFlavor.DentalCarrier;
        }

        #endregion Helpers
    }
}
