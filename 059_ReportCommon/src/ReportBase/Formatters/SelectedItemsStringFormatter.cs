/*
 * Builds a caption describing which items a report filter selected. It returns a fixed label when
 * the selection covers every available item, a singular label plus the item when one is selected,
 * and otherwise a plural label plus a list. Static factories preset labels for providers, billing
 * types and continuing care types; the provider factory returns a subclass that handles inactive
 * providers.
 */
using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;

namespace Report.Common.ReportBase.Formatters
{
    public class SelectedItemsStringFormatter
    {
        private readonly string _allItemsSelectedString;
        private readonly string _notAllItemsIncludedString;
        private readonly string _singleItemIncludedString;
        /// <summary>
        /// When true, items are joined only by ", " with no final "and".
        /// </summary>
        private readonly bool _isCommaOnly;

        public SelectedItemsStringFormatter(string allItemsSelectedString,
                                            string notAllItemsIncludedString,
                                            string singleItemIncludedString,
                                            bool isCommaOnly)
        {
            _allItemsSelectedString = allItemsSelectedString;
            _notAllItemsIncludedString = notAllItemsIncludedString;
            _singleItemIncludedString = singleItemIncludedString;
            _isCommaOnly = isCommaOnly;
        }

        public SelectedItemsStringFormatter(string allItemsSelectedString,
                                            string notAllItemsIncludedString,
                                            string singleItemIncludedString)
            : this(allItemsSelectedString, notAllItemsIncludedString, singleItemIncludedString, false)
        {

        }

        /// <summary>
        /// "all ..." when every item is selected, "&lt;single&gt; X" for one item, else "&lt;plural&gt; X, Y and Z"
        /// (commas only when asked for).
        /// </summary>
        public virtual string Format(IEnumerable<string> selectedItems, IEnumerable<string> allItems)
        {
            var selected = selectedItems.ToList();
            // This check comes first. An empty allItems makes All true, so the all-items label is
            // returned even for an empty selection; selected items that are not in allItems are
            // ignored.
            if (allItems.All(selected.Contains))
            {
                return _allItemsSelectedString;
            }

            if (selected.Count == 1)
            {
                return $"{_singleItemIncludedString} {selected[0]}";
            }

            // With A, B and C selected, the default gives "billing types A, B and C", while
            // comma-only gives "A, B, C". Zero selected items give the plural label followed by a
            // space.
            var list = _isCommaOnly || selected.Count < 2
                ? string.Join(", ", selected)
                : string.Join(", ", selected.Take(selected.Count - 1)) + " and " + selected.Last();
            return $"{_notAllItemsIncludedString} {list}";
        }

        public static SelectedItemsStringFormatter Providers(IEnumerable<Provider> providers)
        {
            return new SelectedProvidersStringFormatter(providers);
        }

        public static SelectedItemsStringFormatter BillingTypes()
        {
            return new SelectedItemsStringFormatter("all billing types", "billing types", "billing type");
        }

        public static SelectedItemsStringFormatter ContinuingCares()
        {
            // This overload is comma-only, whereas the constructor's default is false.
            return new SelectedItemsStringFormatter("all continuing care types", "CC types", "CC type", true);
        }

        public static SelectedItemsStringFormatter ContinuingCares(bool isCommaOnly)
        {
            return new SelectedItemsStringFormatter("all continuing care types", "CC types", "CC type", isCommaOnly);
        }
    }
}
