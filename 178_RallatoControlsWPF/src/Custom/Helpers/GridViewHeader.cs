/*
 * Attached properties that set up sorting and width rules for a ListView with a GridView, and
 * route them to one GridViewHeaderHandler per ListView. Width, sort and comparer settings are read
 * from each GridViewColumn, while the sorted-header templates are read from the ListView itself.
 * The handler is created lazily and cached in a private attached property on the ListView. Setting
 * IsHeaderLogicEnabled to true or false attaches the handler to the ListView or detaches it. Sort
 * and EnableHeaderLogicFor use that same cached handler, so sort state is shared with header
 * clicks.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rallato.Controls.WPF.Custom.Helpers;

public static class GridViewHeader
{
    /// <summary>
    /// The default NaN means no fixed width: the handler only applies values that are zero or
    /// greater, and NaN never compares as greater than or equal to zero.
    /// </summary>
    public static readonly DependencyProperty FixedWidthProperty =
        DependencyProperty.RegisterAttached("FixedWidth", typeof(double), typeof(GridViewHeader),
            new PropertyMetadata(double.NaN));

    /// <summary>
    /// Defaults to true, so every subscribed header enforces a content-based minimum width unless
    /// the column turns this off.
    /// </summary>
    public static readonly DependencyProperty FixMinWidthProperty =
        DependencyProperty.RegisterAttached("FixMinWidth", typeof(bool), typeof(GridViewHeader),
            new PropertyMetadata(true));

    /// <summary>
    /// Columns set to true share the view width left over after all other columns are counted.
    /// </summary>
    public static readonly DependencyProperty IsAutoWidthProperty =
        DependencyProperty.RegisterAttached("IsAutoWidth", typeof(bool), typeof(GridViewHeader),
            new PropertyMetadata(false));

    /// <summary>
    /// Read from the ListView, not the column, and assigned to the sorted column's HeaderTemplate
    /// when the direction is descending.
    /// </summary>
    public static readonly DependencyProperty SortedDescendingHeaderTemplateProperty =
        DependencyProperty.RegisterAttached("SortedDescendingHeaderTemplate", typeof(DataTemplate),
            typeof(GridViewHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty SortedAscendingHeaderTemplateProperty =
        DependencyProperty.RegisterAttached("SortedAscendingHeaderTemplate", typeof(DataTemplate), typeof(GridViewHeader),
            new PropertyMetadata(null));

    /// <summary>
    /// When set on a column, the comparer receives the sort direction and becomes the view's
    /// CustomSort in place of a SortDescription.
    /// </summary>
    public static readonly DependencyProperty CustomComparerProperty =
        DependencyProperty.RegisterAttached("CustomComparer", typeof(IGridViewComparer), typeof(GridViewHeader),
            new PropertyMetadata(null));

    /// <summary>
    /// Property path sorted on; a null or whitespace value leaves the column unsortable.
    /// </summary>
    public static readonly DependencyProperty SortPropertyProperty =
        DependencyProperty.RegisterAttached("SortProperty", typeof(string), typeof(GridViewHeader),
            new PropertyMetadata(null));

    /// <summary>
    /// Private cache that keeps the handler for the ListView it is set on, so all calls share its
    /// sort state.
    /// </summary>
    private static readonly DependencyProperty GridViewHandlerProperty =
        DependencyProperty.RegisterAttached("GridViewHandler", typeof(GridViewHeaderHandler), typeof(GridViewHeader),
            new PropertyMetadata(null));

    /// <summary>
    /// The change callback only acts when the target is a ListView.
    /// </summary>
    public static readonly DependencyProperty IsHeaderLogicEnabledProperty =
        DependencyProperty.RegisterAttached("IsHeaderLogicEnabled", typeof(bool), typeof(GridViewHeader),
            new PropertyMetadata(false, OnIsColumnSortingEnabledChangedCallback));

    public static double GetFixedWidth(DependencyObject obj)
    {
        return (double)obj.GetValue(FixedWidthProperty);
    }

    public static void SetFixedWidth(DependencyObject obj, double value)
    {
        obj.SetValue(FixedWidthProperty, value);
    }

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

    public static bool GetIsHeaderLogicEnabled(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsHeaderLogicEnabledProperty);
    }

    public static void SetIsHeaderLogicEnabled(DependencyObject obj, bool value)
    {
        obj.SetValue(IsHeaderLogicEnabledProperty, value);
    }

    private static GridViewHeaderHandler GetGridViewHandler(DependencyObject obj)
    {
        return (GridViewHeaderHandler)obj.GetValue(GridViewHandlerProperty);
    }

    private static void SetGridViewHandler(DependencyObject obj, GridViewHeaderHandler value)
    {
        obj.SetValue(GridViewHandlerProperty, value);
    }

    public static string GetSortProperty(DependencyObject obj)
    {
        return (string)obj.GetValue(SortPropertyProperty);
    }

    public static void SetSortProperty(DependencyObject obj, string value)
    {
        obj.SetValue(SortPropertyProperty, value);
    }

    public static IGridViewComparer GetCustomComparer(DependencyObject obj)
    {
        return (IGridViewComparer)obj.GetValue(CustomComparerProperty);
    }

    public static void SetCustomComparer(DependencyObject obj, IGridViewComparer value)
    {
        obj.SetValue(CustomComparerProperty, value);
    }

    public static DataTemplate GetSortedAscendingHeaderTemplate(DependencyObject obj)
    {
        return (DataTemplate)obj.GetValue(SortedAscendingHeaderTemplateProperty);
    }

    public static void SetSortedAscendingHeaderTemplate(DependencyObject obj, DataTemplate value)
    {
        obj.SetValue(SortedAscendingHeaderTemplateProperty, value);
    }

    public static DataTemplate GetSortedDescendingHeaderTemplate(DependencyObject obj)
    {
        return (DataTemplate)obj.GetValue(SortedDescendingHeaderTemplateProperty);
    }

    public static void SetSortedDescendingHeaderTemplate(DependencyObject obj, DataTemplate value)
    {
        obj.SetValue(SortedDescendingHeaderTemplateProperty, value);
    }

    /// <summary>
    /// Uses the same handler as header clicks, so calling it twice for one column toggles the
    /// direction.
    /// </summary>
    public static void Sort(ListView listView, GridViewColumn column)
    {
        GetCurrentHeaderHandler(listView).Sort(column);
    }

    /// <summary>
    /// Subscribes only a header that already exists in the visual tree; with no such header this
    /// does nothing.
    /// </summary>
    public static void EnableHeaderLogicFor(ListView listView, GridViewColumn column)
    {
        GetCurrentHeaderHandler(listView).AttachColumn(column);
    }

    private static void OnIsColumnSortingEnabledChangedCallback(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        var listView = d as ListView;
        if (listView == null)
        {
            return;
        }

        var headerHandler = GetCurrentHeaderHandler(listView);
        // Reads the current value, which matches e.NewValue inside the change callback.
        if (GetIsHeaderLogicEnabled(listView))
        {
            headerHandler.Attach(listView);
        }
        else
        {
            headerHandler.Detach();
        }
    }

    /// <summary>
    /// Creates the handler on first use and stores it, so later calls return the same instance.
    /// </summary>
    private static GridViewHeaderHandler GetCurrentHeaderHandler(DependencyObject listView)
    {
        var headerHandler = GetGridViewHandler(listView);

        if (headerHandler == null)
        {
            headerHandler = new GridViewHeaderHandler();

            SetGridViewHandler(listView, headerHandler);
        }

        return headerHandler;
    }
}
