/*
 * Code-behind for a dental or medical plan choice. IsDentalInsurancePlan mirrors the dental radio
 * button so a parent can bind to the choice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for SelectInsurancePlanTypeView.xaml
    /// </summary>
    public partial class SelectInsurancePlanTypeView : UserControl
    {
        public static readonly DependencyProperty IsDentalInsurancePlanProperty =
            DependencyProperty.Register(nameof(IsDentalInsurancePlan), typeof(bool),
                typeof(SelectInsurancePlanTypeView),
                new PropertyMetadata(true));

        public bool IsDentalInsurancePlan
        {
            get => (bool)GetValue(IsDentalInsurancePlanProperty);
            set => SetValue(IsDentalInsurancePlanProperty, value);
        }

        public SelectInsurancePlanTypeView()
        {
            InitializeComponent();

            // The binding runs one way from the radio button's IsChecked, so the property follows
            // the button. Setting IsDentalInsurancePlan locally would replace this binding, and
            // its default of true applies only until the binding first reads the button.
            var isDentalInsurancePlanBinding = new Binding("IsChecked")
                                                  {
                                                      Source = DentalPlanRadioButton, Mode = BindingMode.OneWay
                                                  };

            SetBinding(IsDentalInsurancePlanProperty, isDentalInsurancePlanBinding);
        }
    }
}
