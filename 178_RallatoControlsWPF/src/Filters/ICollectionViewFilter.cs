namespace Rallato.Controls.WPF.Filters
{
    /// <summary>
    /// Specifies a class for filtering data contained within a <see cref="System.Windows.Data.CollectionViewSource"/> instance.
    /// </summary>
    public interface ICollectionViewFilter
    {
        /// <summary>
        /// Specifies whether or not filtering should include only items that start with your filter
        /// string, or just contain it, returning strings with differing case as matching if this
        /// property is set to false.
        /// </summary>
        bool IsStrict { get; }

        /// <summary>
        /// Determines if the specified item should be an item that appears in the filtered group view.
        /// </summary>
        /// <param name="item">The specified item to evaluate against the filter.</param>
        /// <param name="filterText">The filter text to test against the specified item.</param>
        /// <returns>
        ///     <c>true</c> if the item is an item that appears in the filtered view; otherwise, <c>false</c>.
        /// </returns>
        bool IsAccepted(object item, string filterText);
    }
}
