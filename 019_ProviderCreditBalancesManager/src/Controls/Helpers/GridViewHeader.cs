/*
 * Declares WPF attached properties that configure sortable, self-sizing GridView columns on a
 * ListView, and keeps one GridViewHeaderHandler per ListView to act on them. Setting
 * IsHeaderLogicEnabled on a ListView attaches or detaches that handler. The width, sort-property
 * and comparer values are read from each GridViewColumn, while the sorted header templates are
 * read from the ListView itself. The static Sort and EnableHeaderLogicFor methods reach the same
 * stored handler, so programmatic sorts and header clicks share one sort state.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ProviderCreditBalancesManager.Controls.Helpers
{
    public class GridViewHeader
    {
        public static double GetFixedWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(FixedWidthProperty);
        }

        public static void SetFixedWidth(DependencyObject obj, double value)
        {
            obj.SetValue(FixedWidthProperty, value);
        }

        /// <summary>
        /// NaN marks a column with no fixed width: the handler applies a fixed width only when the
        /// value is 0 or more, and NaN fails that comparison.
        /// </summary>
        public static readonly DependencyProperty FixedWidthProperty =
            DependencyProperty.RegisterAttached("FixedWidth", typeof(double), typeof(GridViewHeader), new PropertyMetadata(double.NaN));

        public static bool GetFixMinWidth(DependencyObject obj)
        {
            return (bool)obj.GetValue(FixMinWidthProperty);
        }

        public static void SetFixMinWidth(DependencyObject obj, bool value)
        {
            obj.SetValue(FixMinWidthProperty, value);
        }

        public static bool GetIsAutoWidth(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAutoWidthProperty);
        }

        public static void SetIsAutoWidth(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAutoWidthProperty, value);
        }

        /// <summary>
        /// Defaults to true, so every column grows to fit its header content unless this is set to
        /// false on that column.
        /// </summary>
        public static readonly DependencyProperty FixMinWidthProperty =
            DependencyProperty.RegisterAttached("FixMinWidth", typeof(bool), typeof(GridViewHeader), new PropertyMetadata(true));

        /// <summary>
        /// Auto-width columns share the width that the other columns leave free in the list's
        /// visible area; see SetColumnsWidth in the handler.
        /// </summary>
        public static readonly DependencyProperty IsAutoWidthProperty =
            DependencyProperty.RegisterAttached("IsAutoWidth", typeof(bool), typeof(GridViewHeader), new PropertyMetadata(false));

        public static bool GetIsHeaderLogicEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsHeaderLogicEnabledProperty);
        }

        public static void SetIsHeaderLogicEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsHeaderLogicEnabledProperty, value);
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so setting false on a list that
        /// never had true does nothing; only ListView targets react.
        /// </summary>
        public static readonly DependencyProperty IsHeaderLogicEnabledProperty =
            DependencyProperty.RegisterAttached("IsHeaderLogicEnabled", typeof(bool), typeof(GridViewHeader), new PropertyMetadata(false, OnIsColumnSortingEnabledChangedCallback));

        private static GridViewHeaderHandler GetGridViewHandler(DependencyObject obj)
        {
            return (GridViewHeaderHandler)obj.GetValue(GridViewHandlerProperty);
        }

        private static void SetGridViewHandler(DependencyObject obj, GridViewHeaderHandler value)
        {
            obj.SetValue(GridViewHandlerProperty, value);
        }

        /// <summary>
        /// Private per-ListView slot for the lazily created handler, so every caller for one list
        /// reaches the same instance and its sort state.
        /// </summary>
        private static readonly DependencyProperty GridViewHandlerProperty =
            DependencyProperty.RegisterAttached("GridViewHandler", typeof(GridViewHeaderHandler), typeof(GridViewHeader), new PropertyMetadata(null));

        public static DataTemplate GetSortedDescendingHeaderTemplate(DependencyObject obj)
        {
            return (DataTemplate)obj.GetValue(SortedDescendingHeaderTemplateProperty);
        }

        public static void SetSortedDescendingHeaderTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(SortedDescendingHeaderTemplateProperty, value);
        }

        public static DataTemplate GetSortedAscendingHeaderTemplate(DependencyObject obj)
        {
            return (DataTemplate)obj.GetValue(SortedAscendingHeaderTemplateProperty);
        }

        public static void SetSortedAscendingHeaderTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(SortedAscendingHeaderTemplateProperty, value);
        }
        
        /// <summary>
        /// Read from the ListView rather than the column, so one pair of templates serves every
        /// column; the previously sorted column's HeaderTemplate is reset to null when another
        /// column is sorted.
        /// </summary>
        public static readonly DependencyProperty SortedDescendingHeaderTemplateProperty =
            DependencyProperty.RegisterAttached("SortedDescendingHeaderTemplate", typeof(DataTemplate), typeof(GridViewHeader), new PropertyMetadata(null));

        public static readonly DependencyProperty SortedAscendingHeaderTemplateProperty =
            DependencyProperty.RegisterAttached("SortedAscendingHeaderTemplate", typeof(DataTemplate), typeof(GridViewHeader), new PropertyMetadata(null));

        public static string GetSortProperty(DependencyObject obj)
        {
            return (string)obj.GetValue(SortPropertyProperty);
        }

        public static void SetSortProperty(DependencyObject obj, string value)
        {
            obj.SetValue(SortPropertyProperty, value);
        }

        /// <summary>
        /// Read from the column; a null or whitespace value makes sorting on that column do
        /// nothing, and the value is also the property name used in the SortDescription.
        /// </summary>
        public static readonly DependencyProperty SortPropertyProperty =
            DependencyProperty.RegisterAttached("SortProperty", typeof(string), typeof(GridViewHeader), new PropertyMetadata(null));

        public static IGridViewComparer GetCustomComparer(DependencyObject obj)
        {
            return (IGridViewComparer)obj.GetValue(CustomComparerProperty);
        }

        public static void SetCustomComparer(DependencyObject obj, IGridViewComparer value)
        {
            obj.SetValue(CustomComparerProperty, value);
        }

        /// <summary>
        /// When set on a column, the comparer receives the current direction and becomes the view's
        /// CustomSort in place of a SortDescription on SortProperty.
        /// </summary>
        public static readonly DependencyProperty CustomComparerProperty =
            DependencyProperty.RegisterAttached("CustomComparer", typeof(IGridViewComparer), typeof(GridViewHeader), new PropertyMetadata(null));
    
        // launch a sort on the specified column
        public static void Sort(ListView listView, GridViewColumn column)
        {
            // Uses the stored handler, so calling this twice for the same column flips the
            // direction exactly as two header clicks would.
            GridViewHeaderHandler currentGridViewHeader = GetCurrentHeaderHandler(listView);
            currentGridViewHeader.Sort(column);
        }

        /// <summary>
        /// This method enables the automatic resizing of a column based on the information in the column.
        /// </summary>
        /// <param name="listView">The list view that the column belongs to.</param>
        /// <param name="column">The column should have it's SortProperty value set before calling this method.</param>
        public static void EnableHeaderLogicFor(ListView listView, GridViewColumn column)
        {
            // Only a header already present in the visual tree is subscribed to size changes; if
            // the header has not been generated yet, the call has no effect.
            GridViewHeaderHandler currentGridViewHeader = GetCurrentHeaderHandler(listView);
            currentGridViewHeader.AttachColumn (column);
        }

        private static void OnIsColumnSortingEnabledChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListView listView = d as ListView;
            if (listView == null)
            {
                return;
            }

            // The handler is fetched or created even when the value turns false, so Detach always
            // has an instance to work on.
            GridViewHeaderHandler currentGridViewHeader = GetCurrentHeaderHandler(listView);

            if ((bool)e.NewValue == true)
            {
                currentGridViewHeader.Attach(listView);
            }
            else
            {
                currentGridViewHeader.Detach();
            }
        }

        private static GridViewHeaderHandler GetCurrentHeaderHandler(ListView listView)
        {
            // Creates and stores a handler on first use; later calls for the same list return that
            // stored instance.
            GridViewHeaderHandler currentGridViewHeader = GetGridViewHandler(listView);
            if (currentGridViewHeader == null)
            {
                currentGridViewHeader = new GridViewHeaderHandler();
                SetGridViewHandler(listView, currentGridViewHeader);
            }

            return currentGridViewHeader;
        }
    }
}
