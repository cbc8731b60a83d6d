/*
 * Attached properties that mirror a ListView's multi-selection into a bound collection and back,
 * and copy every item of the ListView into an ActualValues list. They also select an item by index
 * and can stop the user from deselecting the last selected item. Setting SelectedValues,
 * ActualValues or DenyUnselectLastItem to a non-null value creates a single helper per ListView,
 * kept in a private attached property; null detaches it. The helper listens through weak events to
 * the bound collection, the Items collection and SelectionChanged. Selection handlers detach
 * themselves while they change SelectedItems, so their own changes do not come back as new events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Rallato.Controls.WPF.Custom.Helpers;

public class ListViewHelper
{
    private readonly ListView _listView;
    /// <summary>
    /// The SelectedValues collection, or null when it does not implement INotifyCollectionChanged.
    /// </summary>
    private INotifyCollectionChanged? _selectedValues;
    
    public ListViewHelper(ListView listView)
    {
        _listView = listView;
    }

    /// <summary>
    /// Typed as object. It takes part in syncing only if it implements INotifyCollectionChanged,
    /// and changes are written back to it only if it is also an IList.
    /// </summary>
    public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.RegisterAttached("SelectedValues",
        typeof(object),
        typeof(ListViewHelper),
        new PropertyMetadata(null, PropertyChangedCallback));

    public static object GetSelectedValues(DependencyObject obj) => obj.GetValue(SelectedValuesProperty);

    public static void SetSelectedValues(DependencyObject obj, object value) => obj.SetValue(SelectedValuesProperty, value);

    
    /// <summary>
    /// Cleared and refilled with every ListView item whenever Items changes.
    /// </summary>
    public static readonly DependencyProperty ActualValuesProperty = DependencyProperty.RegisterAttached("ActualValues",
        typeof(IList),
        typeof(ListViewHelper),
        new PropertyMetadata(null, PropertyChangedCallback));

    public static IList GetActualValues(DependencyObject obj) => (IList)obj.GetValue(ActualValuesProperty);

    public static void SetActualValues(DependencyObject obj, IList value) => obj.SetValue(ActualValuesProperty, value);
    
    private static readonly DependencyProperty ListViewHelperProperty = DependencyProperty.RegisterAttached("ListViewHelper",
        typeof(ListViewHelper),
        typeof(ListViewHelper));

    private static ListViewHelper? GetListViewHelper(DependencyObject obj) => (ListViewHelper?)obj.GetValue(ListViewHelperProperty);

    private static void SetListViewHelper(DependencyObject obj, ListViewHelper value) => obj.SetValue(ListViewHelperProperty, value);
    
    private static readonly DependencyProperty DenyUnselectLastItemProperty = DependencyProperty.RegisterAttached("DenyUnselectLastItem",
        typeof(bool),
        typeof(ListViewHelper),
        new PropertyMetadata(false, PropertyChangedCallback));

    public static bool GetDenyUnselectLastItem(DependencyObject obj) => (bool)obj.GetValue(DenyUnselectLastItemProperty);

    public static void SetDenyUnselectLastItem(DependencyObject obj, bool value) => obj.SetValue(DenyUnselectLastItemProperty, value);
    
    /// <summary>
    /// Values above -1 select the item at that position, and an index past the end selects null.
    /// Example: with three items, index 1 selects the second item and index 5 clears the selection.
    /// </summary>
    public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.RegisterAttached("SelectedIndex", 
        typeof(int), 
        typeof(ListViewHelper), 
        new PropertyMetadata(-1, SelectedIndexChangedCallback));

    public static int GetSelectedIndex(DependencyObject obj) => (int)obj.GetValue(SelectedIndexProperty);

    public static void SetSelectedIndex(DependencyObject obj, int value) => obj.SetValue(SelectedIndexProperty, value);
    
    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ListView listView) 
            return;
        
        // Defaults do not raise this callback, so the helper exists only after one of the
        // properties is set.
        if (e.NewValue != null)
            Attach(listView);
        else
            Detach(listView);
    }

    private static void SelectedIndexChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ListView listView) 
            return;
        
        if (e.NewValue is int newIndex and > -1)
            listView.SelectedItem = listView.Items.OfType<object>().ElementAtOrDefault(newIndex);
    }
    private static void Attach(ListView? listView)
    {
        if (listView == null)
            return;

        var helper = GetListViewHelper(listView);
        if (helper == null)
        {
            helper = new ListViewHelper(listView);
            SetListViewHelper(listView, helper);
            // The bound collection is read only here, when the helper is first created.
            helper._selectedValues = GetSelectedValues(listView) as INotifyCollectionChanged;
            // Selection is copied before subscribing so these adds are not written back into the
            // collection being enumerated.
            helper.InitValues();
            helper.Subscribe();
        }
    }

    private static void Detach(DependencyObject listView)
    {
        if (listView == null)
            return;

        var helper = GetListViewHelper(listView);
        helper?.Unsubscribe();
        // Clearing the slot lets a later Attach build a fresh helper.
        listView.ClearValue(ListViewHelperProperty);
    }
    
    private void Subscribe()
    {
        // Removing first keeps repeated calls from registering handlers twice.
        Unsubscribe();
        
        if (_selectedValues != null)
            WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
                .AddHandler(_selectedValues, nameof(_selectedValues.CollectionChanged), OnSelectedValuesCollectionChanged);

        WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
            .AddHandler(_listView.Items, "CollectionChanged", OnListViewItemsCollectionChanged);
        WeakEventManager<ListView, SelectionChangedEventArgs>
            .AddHandler(_listView, nameof(_listView.SelectionChanged), OnListViewSelectionChanged);
    }

    private void InitValues()
    {
        if (_selectedValues is IList selectedValues)
        {
            _listView.SelectedItems.Clear();
            foreach (var item in selectedValues)
                _listView.SelectedItems.Add(item);
        }

        // Fills ActualValues once at start; the handler ignores its arguments.
        OnListViewItemsCollectionChanged(null, null);
    }
    
    private void Unsubscribe()
    {
        if (_selectedValues != null)
            WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
                .RemoveHandler(_selectedValues, nameof(_selectedValues.CollectionChanged), OnSelectedValuesCollectionChanged);

        WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
            .RemoveHandler(_listView.Items, "CollectionChanged", OnListViewItemsCollectionChanged);
        WeakEventManager<ListView, SelectionChangedEventArgs>
            .RemoveHandler(_listView, nameof(_listView.SelectionChanged), OnListViewSelectionChanged);
    }
    
    private void OnListViewItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        var actual = GetActualValues(_listView);
        if (actual is null) return;
        actual.Clear();
        foreach (var item in _listView.Items)
            actual.Add(item);
    }
    
    private void OnSelectedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // A Reset carries no item lists, so it only clears the selection. For other actions, new
        // items are selected unless already present and old items are deselected.
        if (e.Action == NotifyCollectionChangedAction.Reset)
            _listView.SelectedItems.Clear();
        
        foreach (var item in e.NewItems ?? Array.Empty<object>())
        {
            if (!_listView.SelectedItems.Contains(item))
                _listView.SelectedItems.Add(item);
        }

        foreach (var item in e.OldItems ?? Array.Empty<object>())
            _listView.SelectedItems.Remove(item);
    }
    
    private void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Each check stores its result in e.Handled; when either applies, the bound collection is
        // not updated for this event.
        if (e.Handled = HandleDuplicateSelection(e.AddedItems))
            return;
        
        if (e.Handled = HandleLastItemUnselect(e.RemovedItems))
            return;

        if (_selectedValues is not IList selectedValues)
            return;
        
        // Added items are appended to the bound collection only if missing, so it holds no
        // repeats.
        foreach (var item in e.AddedItems ?? Array.Empty<object>())
        {
            if (!selectedValues.Contains(item))
                selectedValues.Add(item);
        }
        
        foreach (var item in e.RemovedItems ?? Array.Empty<object>())
            selectedValues.Remove(item);
    }
    
    private bool HandleLastItemUnselect(IList removedItems)
    {
        var handled = false;
        // Runs only when the option is on, the selection has just become empty and something was
        // removed. The first removed item is selected again if it is still in Items. Otherwise the
        // first item, or null for an empty list, is selected, and handled stays false so the
        // removal still reaches the bound collection.
        if (GetDenyUnselectLastItem(_listView) && _listView.SelectedItems.Count == 0 && removedItems.Count > 0)
        {
            // The handler is detached so the reselection does not re-enter this method.
            WeakEventManager<ListView, SelectionChangedEventArgs>
                .RemoveHandler(_listView, nameof(_listView.SelectionChanged), OnListViewSelectionChanged);
            if (_listView.Items.Contains(removedItems[0]))
            {
                _listView.SelectedItem = removedItems[0];
                handled = true;
            }
            else _listView.SelectedItem = _listView.Items.OfType<object>().FirstOrDefault();
            WeakEventManager<ListView, SelectionChangedEventArgs>
                .AddHandler(_listView, nameof(_listView.SelectionChanged), OnListViewSelectionChanged);
        }

        return handled;
    }
    
    private bool HandleDuplicateSelection(IList addedItems)
    {
        bool handled = false;
        foreach (var item in addedItems != null ? addedItems : Array.Empty<object>())
        {
            // Counts matches by reference; more than one means the same instance was added again,
            // so the extra entry is removed with the handler detached.
            int selectedItemCount = _listView.SelectedItems.OfType<object>().Count(i => i == item);
        
            if (selectedItemCount > 1) 
            {
                WeakEventManager<ListView, SelectionChangedEventArgs>
                    .RemoveHandler(_listView, nameof(_listView.SelectionChanged), OnListViewSelectionChanged);
                _listView.SelectedItems.Remove(item);
                WeakEventManager<ListView, SelectionChangedEventArgs>
                    .AddHandler(_listView, nameof(_listView.SelectionChanged), OnListViewSelectionChanged);

                handled = true;
            }
        }

        return handled;
    }
}
