/*
 * Supplies a Func<object, string, bool> as a XAML markup extension, so a control can take its
 * filter function straight from markup. The function tells whether a billing type view model
 * matches typed filter text.
 */
namespace ProviderCreditBalancesManager.Views
{
    using System;
    using System.Windows.Markup;

    public class BillingTypeFilter : MarkupExtension
    {
        // Fields
        private Func<object, string, bool> _filter;


        // Constructors
        public BillingTypeFilter()
        {
            _filter = Filter;
        }

        // Methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this._filter;
        }

        private bool Filter(object filterObject, string filterText)
        {
            return Filter(filterObject as ViewModels.IBillingTypeViewModel, filterText);
        }
        private bool Filter(ViewModels.IBillingTypeViewModel filterObject, string filterText)
        {
            if (filterObject == null || string.IsNullOrWhiteSpace(filterText))
                return true;

            string description = filterObject.Description;
            string displayString = filterObject.DisplayString;
            // Blank text, a non-billing-type item, or a blank description or display string all
            // pass. Otherwise a case-insensitive substring of either one matches, e.g. "care"
            // accepts Description "Medicare".
            if (string.IsNullOrWhiteSpace(description) || string.IsNullOrWhiteSpace(displayString)) return true;
            else return (description.ToLower().Contains(filterText.ToLower()) || displayString.ToLower().Contains(filterText.ToLower()));
        }
    }
}
