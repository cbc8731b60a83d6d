/*
 * Sorts a ListView's ListCollectionView when a column header is clicked, and manages GridView
 * column widths. Attach hooks the bubbling button Click and Loaded events on the ListView. On its
 * first Loaded it subscribes each header's SizeChanged, hooks the vertical scrollbar's first size
 * change, and spreads the remaining width over auto-width columns. The sort property, direction
 * and column are kept between clicks, so a repeat click on a column reverses the order. Header
 * size changes apply the minimum-width and fixed-width rules read from each column.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Rallato.Controls.WPF.Custom.Helpers;

public class GridViewHeaderHandler
{
    /// <summary>
    /// Padding added to the measured header content width when computing a minimum column width.
    /// </summary>
    private const double MinAllowedColumnWidthDelta = 10;
    /// <summary>
    /// Fallback minimum used when no header content can be measured.
    /// </summary>
    private const double MinAllowedColumnWidth = 15;
    /// <summary>
    /// Subtracted from the viewport width before it is shared among auto-width columns.
    /// </summary>
    private const double AutoColumnWidthMargin = 5;

    private const string VerticalScrollBarName = "PART_VerticalScrollBar";
    private const string HeaderContentPresenterName = "HeaderContent";

    public ListView AttachedListView { get; private set; }

    public GridViewColumn CurrentColumn { get; private set; }

    /// <summary>
    /// Starts as Ascending, the default enum value, and is not reset when the sort property
    /// changes.
    /// </summary>
    public ListSortDirection CurrentSortDirection { get; private set; }

    public string CurrentSortProperty { get; private set; }

    public void Attach(ListView listView)
    {
        AttachedListView = listView;
        // GridViewColumnHeader is a ButtonBase, so its clicks bubble up to this ListView-level
        // handler.
        AttachedListView?.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnClick));
        AttachedListView?.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnAttachedElementLoaded));
    }

    public void Detach()
    {
        if (AttachedListView != null)
        {
            AttachedListView.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnColumnClick));
            UnsubscribeColumnsHeaderSizeChanged();
        }
    }

    public void AttachColumn(GridViewColumn column)
    {
        // Finds the header whose Column is this column; if none has been created yet, nothing is
        // subscribed.
        var header =
            AttachedListView.GetVisualChildren<GridViewColumnHeader>().FirstOrDefault(h => h.Column == column);
        if (header != null)
        {
            SubscribeColumnHeaderSizeChanged(header);
        }
    }

    private void OnColumnClick(object sender, RoutedEventArgs e)
    {
        // OriginalSource filters out clicks from other buttons inside the list.
        if (e.OriginalSource is GridViewColumnHeader header)
        {
            Sort(header.Column);
        }
    }

    private void OnVerticalScrollBarSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (sender is ScrollBar scrollBar)
        {
            // One-shot: only the scrollbar's first size change recalculates the auto widths.
            scrollBar.RemoveHandler(FrameworkElement.SizeChangedEvent,
                new SizeChangedEventHandler(OnVerticalScrollBarSizeChanged));
            SetColumnsWidth();
        }
    }

    private void OnAttachedElementLoaded(object sender, RoutedEventArgs e)
    {
        // Removed at once, so header subscription and width setup run once per Attach.
        AttachedListView.RemoveHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnAttachedElementLoaded));

        SubscribeColumnsHeaderSizeChanged();

        // Looks up the first ScrollBar named PART_VerticalScrollBar; if none exists, only the
        // initial width pass runs.
        AttachedListView.GetVisualChildren<ScrollBar>(VerticalScrollBarName).FirstOrDefault()?
            .AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnVerticalScrollBarSizeChanged));

        SetColumnsWidth();
    }

    /// <summary>
    /// Static, so delegates built from it compare equal, and any instance can remove a subscription
    /// another added.
    /// </summary>
    private static void OnHeaderSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (e.Handled)
        {
            return;
        }

        var header = sender as GridViewColumnHeader;
        var fixedWidth = (double?)header?.Column?.GetValue(GridViewHeader.FixedWidthProperty);
        var fixMinWidth = header?.Column?.GetValue(GridViewHeader.FixMinWidthProperty) as bool?;
        // The minimum-width rule runs before the fixed width, so the fixed width wins: with fixed
        // 50 and a content minimum of 80, Width is set to 80 and then to 50.
        if (fixMinWidth.GetValueOrDefault().Equals(true))
        {
            FixMinWidth(header);
            e.Handled = true;
        }

        // A null or NaN width makes this comparison false, so no fixed width is applied.
        if (fixedWidth >= 0d)
        {
            ApplyFixedWidth(header, fixedWidth.Value);
            e.Handled = true;
        }
    }

    private void SetColumnsWidth()
    {
        var scrollContentPresenter = AttachedListView.GetVisualChildren<ScrollContentPresenter>().FirstOrDefault();
        var columnHeaders = AttachedListView.GetVisualChildren<GridViewColumnHeader>().ToList();

        if (scrollContentPresenter != null)
        {
            var columnWidthTotal = 0d;
            // Example: a 405-wide presenter gives 400; fixed columns of 100 and 80 leave 220, so
            // two auto columns get 110 each.
            var viewWidth = scrollContentPresenter.ActualWidth - AutoColumnWidthMargin;

            // With no auto columns the quotient below is not a finite number, but the loop assigns
            // it to no column.
            var autosizedColumnsCount = columnHeaders.Count(h => h.Column != null && GridViewHeader.GetIsAutoWidth(h.Column));
            columnHeaders.Where(h => h.Column != null && !GridViewHeader.GetIsAutoWidth(h.Column)).ToList()
                .ForEach(h => columnWidthTotal += double.IsNaN(h.Column.Width) ? h.Column.ActualWidth : h.Column.Width);

            var newAutoColumnWidth = (viewWidth - columnWidthTotal) / autosizedColumnsCount;
            // When fixed columns already exceed the view, the negative share is clamped to zero.
            newAutoColumnWidth = Math.Max(newAutoColumnWidth, 0);

            foreach (var gridViewColumnHeader in columnHeaders)
            {
                if (gridViewColumnHeader.Column != null && GridViewHeader.GetIsAutoWidth(gridViewColumnHeader.Column))
                {
                    ApplyFixedWidth(gridViewColumnHeader, newAutoColumnWidth);
                }
            }
        }
    }

    private void SubscribeColumnsHeaderSizeChanged()
    {
        var columnHeaders = AttachedListView.GetVisualChildren<GridViewColumnHeader>();
        foreach (var header in columnHeaders)
        {
            SubscribeColumnHeaderSizeChanged(header);
        }
    }

    private void UnsubscribeColumnsHeaderSizeChanged()
    {
        var columnHeaders = AttachedListView.GetVisualChildren<GridViewColumnHeader>();
        foreach (var header in columnHeaders)
        {
            UnsubscribeColumnHeaderSizeChanged(header);
        }
    }

    public void SubscribeColumnHeaderSizeChanged(GridViewColumnHeader header)
    {
        // Removing before adding keeps a header from getting the handler twice.
        header.RemoveHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnHeaderSizeChanged));
        header.AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnHeaderSizeChanged));
    }

    public void UnsubscribeColumnHeaderSizeChanged(GridViewColumnHeader header)
    {
        header.RemoveHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnHeaderSizeChanged));
    }

    public void Sort(GridViewColumn column)
    {
        // Only a ListCollectionView source is sorted; other sources and a null column return with
        // no change.
        if (AttachedListView.ItemsSource is not ListCollectionView dataView || column == null)
        {
            return;
        }

        var sortBy = GridViewHeader.GetSortProperty(column);

        if (string.IsNullOrWhiteSpace(sortBy))
        {
            return;
        }

        // Cleared in both branches, so at most one SortDescription (this column's) remains.
        dataView.SortDescriptions.Clear();

        // Example: the first click on Name keeps Ascending, the second switches to Descending, and
        // the third switches back. Clicking another column keeps the current direction.
        if (sortBy == CurrentSortProperty)
        {
            CurrentSortDirection =
                CurrentSortDirection == ListSortDirection.Ascending
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;
        }
        else
        {
            CurrentSortProperty = sortBy;
        }

        var comparer = GridViewHeader.GetCustomComparer(column);

        if (comparer != null)
        {
            // The column's comparer instance is changed in place and then installed as the view's
            // comparer.
            comparer.SortDirection = CurrentSortDirection;

            dataView.CustomSort = comparer;
        }
        else
        {
            dataView.SortDescriptions.Add(new SortDescription(CurrentSortProperty, CurrentSortDirection));
        }

        // Refresh re-applies the sort to the view.
        dataView.Refresh();

        // Called before CurrentColumn is updated, because it needs the previously sorted column.
        ApplyHeaderTemplate(column);

        CurrentColumn = column;
    }

    private void ApplyHeaderTemplate(GridViewColumn column)
    {
        // The previously sorted column loses its header template entirely, not only the sort
        // indicator.
        if (CurrentColumn != null && CurrentColumn != column)
        {
            CurrentColumn.HeaderTemplate = null;
        }

        // Both templates come from the ListView, so every column shares the same indicators.
        column.HeaderTemplate = CurrentSortDirection == ListSortDirection.Ascending
            ? GridViewHeader.GetSortedAscendingHeaderTemplate(AttachedListView)
            : GridViewHeader.GetSortedDescendingHeaderTemplate(AttachedListView);
    }

    public static void ApplyFixedWidth(GridViewColumnHeader header, double fixedWidth)
    {
        // Skips the write when the header already has the target width.
        if (!header.ActualWidth.Equals(fixedWidth))
        {
            header.Column.Width = fixedWidth;
        }
    }

    public static void FixMinWidth(GridViewColumnHeader header)
    {
        var contentPresenter =
            header.GetVisualChildren<ContentPresenter>(HeaderContentPresenterName).FirstOrDefault();

        // A stretched presenter's ActualWidth is the header's width, not the content's, so the
        // code falls back to the first TextBlock.
        var contentMinWidth = contentPresenter?.HorizontalAlignment == HorizontalAlignment.Stretch
            ? null
            : contentPresenter?.ActualWidth + MinAllowedColumnWidthDelta;

        var visualContent = contentMinWidth == null
            ? header.GetVisualChildren<TextBlock>().FirstOrDefault()
            : null;
        // A stretched TextBlock's ActualWidth also follows the header, so its desired size is used
        // instead.
        var visualContentWidth = visualContent?.HorizontalAlignment == HorizontalAlignment.Stretch
            ? visualContent?.DesiredSize.Width
            : visualContent?.ActualWidth;

        var visualContentMinWidth = visualContentWidth + MinAllowedColumnWidthDelta;

        // Example: a left-aligned presenter 60 wide gives 70; with no presenter or TextBlock, the
        // fallback of 15 is used.
        var minColumnWidth = contentMinWidth ?? visualContentMinWidth ?? MinAllowedColumnWidth;

        // Only widens the column; a column already wider than the minimum is left alone.
        if (minColumnWidth > header.Column.ActualWidth)
        {
            header.Column.Width = minColumnWidth;
        }
    }
}
