/*
 * Caption formatter for providers that reports "all providers" when every active provider is
 * selected, even if some inactive ones are not.
 */
using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;

namespace Report.Common.ReportBase.Formatters
{
    public class SelectedProvidersStringFormatter : SelectedItemsStringFormatter
    {
        private readonly IEnumerable<Provider> _providers;

        public SelectedProvidersStringFormatter(IEnumerable<Provider> providers) : 
            base("all providers", "providers", "provider")
        {
            _providers = providers;
        }

        public override string Format(IEnumerable<string> selectedItems, IEnumerable<string> allItems)
        {
            var allItems1 = allItems;

            var filterProviders = _providers.Where(p => !p.IsInactive);
            // Only when all active ids are selected is allItems replaced with those ids. Otherwise
            // the caller's list is passed on unchanged.
            if (filterProviders.All(p => selectedItems.Contains(p.Id))) allItems1 = filterProviders.Select(p => p.Id);

            return base.Format(selectedItems, allItems1);
        }
    }
}
