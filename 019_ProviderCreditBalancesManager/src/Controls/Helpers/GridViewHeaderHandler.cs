/*
 * Carries out the header behaviour for one ListView: click-to-sort on a ListCollectionView, and
 * column widths held to a fixed value, to at least the header's content, or to an even share of
 * the spare space. Attach hooks routed Click, Loaded and Unloaded events on the list. Once the
 * list loads, every column header is subscribed to SizeChanged and the auto widths are computed,
 * and they are computed once more when the vertical scroll bar first changes size. Sort state
 * lives in CurrentSortProperty, CurrentSortDirection and CurrentColumn, which each Sort call reads
 * and then updates.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ProviderCreditBalancesManager.Controls.Helpers
{
    public class GridViewHeaderHandler
    {
        // Adjuster to allow some visual padding beyond the content size.
        private const double minAllowedColumnWidthDelta = 10;

        // The default size of a column if it has no width or is empty.
        private const double minAllowedColumnWidth = 15;

        // Pad the auto-widths a little since sometimes they end up being
        // just a tiny bit out and cause a scroll bar to show.
        private const double autoColumnWidthMargin = 5;
        /// <summary>
        /// Template part names matched against Name in the visual tree; the scroll bar name is
        /// looked up under the ListView, the presenter name under each header.
        /// </summary>
        private const string VerticalScrolBarName = "PART_VerticalScrollBar";
        private const string HeaderContentPresenterName = "HeaderContent";

        public ListView AttachedListView
        {
            get;
            private set;
        }

        public GridViewColumn CurrentColumn
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts as Ascending, the enum's default value, so the first sort of any column is
        /// ascending.
        /// </summary>
        public ListSortDirection CurrentSortDirection
        {
            get;
            private set;
        }

        public string CurrentSortProperty
        {
            get;
            private set;
        }

        public void Attach(ListView listView)
        {
            AttachedListView = listView;
            if (AttachedListView != null)
            {
                // Column header clicks bubble up as ButtonBase.Click, so one handler on the list
                // covers every header, including headers generated later.
                AttachedListView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnClick));
                AttachedListView.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnAttachedElementLoaded));
                AttachedListView.AddHandler(FrameworkElement.UnloadedEvent, new RoutedEventHandler(OnAttachedElementUnloaded));
            }
        }

        public void Detach()
        {
            if (AttachedListView != null)
            {
                // RemoveHandler matches by target and method, so a new delegate instance removes
                // the one added in Attach.
                AttachedListView.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnClick));
                UnsubscribeColumnsHeaderSizeChanged();
            }
        }

        public void AttachColumn (GridViewColumn column)
        {
            // Searches the list's whole visual tree, so it finds nothing before the headers are
            // generated.
            GridViewColumnHeader header = AttachedListView.GetVisualChildren<GridViewColumnHeader> (null).Where (h => h.Column == column).FirstOrDefault();

            if (header != null) 
            {
                SubscribeColumnHeaderSizeChanged (header);
            }
        }

        private void OnColumnClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                Sort(headerClicked.Column);
            }
        }

        private void OnVerticalScrollBarSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollBar verticalScrollBar = sender as ScrollBar;
            if (verticalScrollBar != null)
            {
                // Removed on first firing, so only the first size change of the scroll bar after
                // load, such as the bar appearing, recomputes the auto widths.
                verticalScrollBar.RemoveHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnVerticalScrollBarSizeChanged));
                SetColumnsWidth();
            }
        }

        private void OnAttachedElementLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself, so the setup below runs once per handler and not on each later
            // Loaded event.
            AttachedListView.RemoveHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnAttachedElementLoaded));

            // We need to set the root scroll viewer size only after the ListView is loaded.
            // Until now ScrollViewer can return some wrong values.
            SubscribeColumnsHeaderSizeChanged();
            ScrollBar verticalScrollBar = AttachedListView.GetVisualChildren<ScrollBar>(VerticalScrolBarName).FirstOrDefault();

            if (verticalScrollBar != null)
            {
                verticalScrollBar.AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnVerticalScrollBarSizeChanged));
            }

            SetColumnsWidth();
        }

        private void OnAttachedElementUnloaded(object sender, RoutedEventArgs e)
        {
            Detach();
        }

        private void OnHeaderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            GridViewColumnHeader header = sender as GridViewColumnHeader;
            if (header.Column != null)
            {
                double fixedWidth = (double)header.Column.GetValue(GridViewHeader.FixedWidthProperty);

                bool? fixMinWidth = header.Column.GetValue(GridViewHeader.FixMinWidthProperty) as bool?;

                // Both checks can apply; the fixed width runs second, so when FixedWidth is 0 or
                // more it overrides the minimum just set.
                if(fixMinWidth == true)
                {
                    FixMinWidth(header);
                    e.Handled = true;
                }

                // The default NaN fails this test, so columns without a FixedWidth keep their own
                // width.
                if (fixedWidth >= 0)
                {
                    ApplyFixedWidth(header, fixedWidth);
                    e.Handled = true;
                }
            }
        }

        private void SetColumnsWidth()
        {
            var scrollContentPresenter = AttachedListView.GetVisualChildren<ScrollContentPresenter>(null).FirstOrDefault();

            var headerCollection = AttachedListView.GetVisualChildren<GridViewColumnHeader>(null).ToList();
            if (scrollContentPresenter != null && headerCollection != null)
            {
                // Example: a presenter 605 wide gives 600; with non-auto columns of 100 and 150
                // and two auto columns, each auto column gets (600 - 250) / 2 = 175.
                double actualWidth = scrollContentPresenter.ActualWidth - autoColumnWidthMargin;
                int autoWidthsCount = headerCollection.Where(h => h.Column != null && GridViewHeader.GetIsAutoWidth(h.Column)).Count();

                double columWidthTotal = 0;
                headerCollection.Where(h => h.Column != null && !GridViewHeader.GetIsAutoWidth(h.Column)).ToList().ForEach(h => columWidthTotal += h.Column.Width);

                // With no auto-width columns this divides by zero, but the loop below then applies
                // nothing, so the result goes unused.
                double autoWidth = (actualWidth - columWidthTotal) / autoWidthsCount;
                // A negative share, which happens when the other columns already exceed the
                // visible width, is clamped to 0.
                autoWidth = Math.Max(autoWidth, 0);

                foreach (GridViewColumnHeader header in headerCollection)
                {
                    // Guard to disregard the expander column.
                    if (header.Column != null)
                    {
                        bool isFixedWidthNaN = Double.IsNaN(GridViewHeader.GetFixedWidth(header.Column));
                        bool isAutoWidth = GridViewHeader.GetIsAutoWidth(header.Column);

                        // Each auto-width column gets the shared width, whatever its FixedWidth
                        // value.
                        if (isAutoWidth || (isAutoWidth && isFixedWidthNaN))
                        {
                            ApplyFixedWidth(header, autoWidth);
                        }
                    }
                }
            }
        }

        private void SubscribeColumnsHeaderSizeChanged()
        {
            foreach (GridViewColumnHeader header in AttachedListView.GetVisualChildren<GridViewColumnHeader>(null))
            {
                SubscribeColumnHeaderSizeChanged(header);
            }
        }

        private void UnsubscribeColumnsHeaderSizeChanged()
        {
            foreach (GridViewColumnHeader header in AttachedListView.GetVisualChildren<GridViewColumnHeader>(null))
            {
                UnsubscribeColumnHeaderSizeChanged(header);
            }
        }

        public void SubscribeColumnHeaderSizeChanged(GridViewColumnHeader header)
        {
            // Removing first keeps a header from getting two subscriptions when both the load-time
            // loop and AttachColumn reach it.
            header.RemoveHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnHeaderSizeChanged));
            header.AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnHeaderSizeChanged));
        }

        public void UnsubscribeColumnHeaderSizeChanged(GridViewColumnHeader header)
        {
            header.RemoveHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnHeaderSizeChanged));
        }

        public void Sort(GridViewColumn column)
        {
            ListCollectionView collectionView = AttachedListView.ItemsSource as ListCollectionView;

            // Sorting needs a collection to sort first.
            if (collectionView == null || column == null)
            {
                return;
            }
            
            string sortBy = GridViewHeader.GetSortProperty(column);

            // Can't sort if this column doesn't have the bound property attribute set.
            if (String.IsNullOrWhiteSpace(sortBy))
            {
                return;
            }
            
            // Always start from scratch!!
            collectionView.SortDescriptions.Clear();

            // If we had a previous sort column and direction
            // the next sort is the opposite of the previous.
            if (sortBy == CurrentSortProperty) 
            {
                // The same property as last time flips the direction, while a new property keeps
                // the previous direction: after sorting Name ascending and then descending, a
                // click on Date sorts Date descending.
                CurrentSortDirection = CurrentSortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }
            else
            {
                CurrentSortProperty = sortBy;
            }
            
            IGridViewComparer customComparer = GridViewHeader.GetCustomComparer(column);
            if (customComparer != null) 
            {
                // The comparer is handed the direction itself because CustomSort carries no
                // SortDescription.
                customComparer.SortDirection = CurrentSortDirection;
                collectionView.CustomSort = customComparer;
            } 
            else
            {
                collectionView.SortDescriptions.Add(new SortDescription(CurrentSortProperty, CurrentSortDirection));
            }

            // Refresh re-applies the sort; CurrentColumn is updated only after
            // ApplyHeaderTemplate, which needs the previous column in order to clear its template.
            collectionView.Refresh();
            ApplyHeaderTemplate(column);
            CurrentColumn = column;
        }

        private void ApplyHeaderTemplate(GridViewColumn column)
        {
            // Setting null removes whatever HeaderTemplate the previous column had, not only a
            // sort template.
            if (CurrentColumn != null && CurrentColumn != column)
            {
                CurrentColumn.HeaderTemplate = null;
            }

            if (CurrentSortDirection == ListSortDirection.Ascending)
            {
                column.HeaderTemplate = GridViewHeader.GetSortedAscendingHeaderTemplate(AttachedListView);
            }
            else
            {
                column.HeaderTemplate = GridViewHeader.GetSortedDescendingHeaderTemplate(AttachedListView);
            }
        }

        public static void ApplyFixedWidth(GridViewColumnHeader header, double fixedWidth)
        {
            // Writing only when the sizes differ stops the SizeChanged raised by the new width
            // from leading to another write of the same value.
            if (!header.ActualWidth.Equals(fixedWidth))
            {
                header.Column.Width = fixedWidth;
            }
        }

        public static void FixMinWidth(GridViewColumnHeader header)
        {
            // Use the width of the header content presenter, else that of the first
            // TextBlock, padded a little; without either fall back to the default minimum.
            double minHeaderHeight = header
                .GetVisualChildren<ContentPresenter>(HeaderContentPresenterName)
                .FirstOrDefault()?.ActualWidth + minAllowedColumnWidthDelta ??
                header.GetVisualChildren<TextBlock>()
                .FirstOrDefault()?.ActualWidth + minAllowedColumnWidthDelta ??
                minAllowedColumnWidth;

            // Example: header content 60 wide gives a minimum of 70; a column 50 wide is widened
            // to 70, while one 90 wide is left alone, so this only ever grows a column.
            if (minHeaderHeight > header.Column.ActualWidth)
            {
                header.Column.Width = minHeaderHeight;
            }
        }
    }
}
