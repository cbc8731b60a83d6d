/*
 * Turns an editable ComboBox into a type-to-filter box. Setting IsEnabled true creates one handler
 * per ComboBox, kept in a private attached property, and setting it false detaches it. The handler
 * finds the template's editable TextBox, waiting for Loaded if the template is not ready, then
 * listens to text, focus, key and drop-down events. Typed text sets Items.Filter and opens the
 * list. The last non-null selection is cached so Escape, or losing focus with nothing selected,
 * can restore it. Flags mark the handler's own text and selection changes so they are not taken as
 * typing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom.Helpers;

public class ComboBoxFilter
{
    public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", 
        typeof(bool), 
        typeof(ComboBoxFilter), 
        new PropertyMetadata(false, OnIsEnabledChanged));
    
    private static readonly DependencyProperty FilterHandlerProperty = DependencyProperty.RegisterAttached("FilterHandler", 
        typeof(ComboBoxFilter), 
        typeof(ComboBoxFilter));

    /// <summary>
    /// Optional predicate taking an item and the current text; when it is null, DefaultFilter is
    /// used. It may be set before or after IsEnabled, since Attach reads it and the change callback
    /// updates a live handler.
    /// </summary>
    public static readonly DependencyProperty FilterProperty = DependencyProperty.RegisterAttached("Filter",
        typeof(Func<object, string, bool>),
        typeof(ComboBoxFilter),
        new PropertyMetadata(null, OnCustomFilterChanged));

    public ComboBoxFilter(ComboBox comboBox) => Attach(comboBox);
    
    private ComboBox? _comboBox;
    private TextBox? _textBox;
    private Func<object, string, bool>? _customFilter;
    private bool _isFiltering;
    private string? _filterText;
    
    /// <summary>
    /// Last non-null selection, refreshed on focus and after the drop-down closes.
    /// </summary>
    private object? _cachedItem;
    /// <summary>
    /// These flags are raised around the handler's own changes; IsNotUserChanges checks them so the
    /// TextChanged events those changes raise are ignored.
    /// </summary>
    private bool _isDropDownClosing;
    private bool _isComboBoxLostFocus;

    public static bool GetIsEnabled(DependencyObject obj) => (bool)obj.GetValue(IsEnabledProperty);
    
    public static void SetIsEnabled(DependencyObject obj, bool value) => obj.SetValue(IsEnabledProperty, value);

    private static ComboBoxFilter? GetFilterHandler(DependencyObject obj) => (ComboBoxFilter)obj.GetValue(FilterHandlerProperty);
    
    private static void SetFilterHandler(DependencyObject obj, ComboBoxFilter? value) => obj.SetValue(FilterHandlerProperty, value);

    public static Func<object, string, bool>? GetFilter(DependencyObject obj) => (Func<object, string, bool>?)obj.GetValue(FilterProperty);
    
    public static void SetFilter(DependencyObject obj, Func<object, string, bool> value) => obj.SetValue(FilterProperty, value);
    
    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is true)
        {
            InitializeFilterHandler(d);
        }
        else
        {
            var filterHandler = GetFilterHandler(d);
            if (filterHandler != null)
            {
                filterHandler.Detach();
                SetFilterHandler(d, null);
            }
        }
    }
    
    private static void OnCustomFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var filterHandler = GetFilterHandler(d);
        if (filterHandler != null)
            filterHandler._customFilter = e.NewValue as Func<object, string, bool>;
    }

    private static void InitializeFilterHandler(DependencyObject d)
    {
        var filterHandler = GetFilterHandler(d);
        if (filterHandler == null)
        {
            filterHandler = new ComboBoxFilter(d as ComboBox);
            SetFilterHandler(d, filterHandler);
        }
    }

    private void Attach(ComboBox comboBox)
    {
        _comboBox = comboBox;
        _customFilter = GetFilter(comboBox);
        
        RetrieveTextBox();
        
        // Before the template is applied the TextBox part is not found, so subscription waits for
        // Loaded.
        if (_textBox == null)
            _comboBox.Loaded += OnComboBoxLoaded;
        else
            SubscribeComboBox();
    }
    
    private void Detach() => UnsubscribeComboBox();

    private void OnComboBoxLoaded(object sender, RoutedEventArgs e)
    {
        // Unhooked at once so the lookup and subscription run a single time.
        _comboBox!.Loaded -= OnComboBoxLoaded;
        RetrieveTextBox();
        SubscribeComboBox();
    }

    private void RetrieveTextBox()
    {
        if (_comboBox!.Template is not null)
            _textBox = _comboBox.Template.FindName("PART_EditableTextBox", _comboBox) as TextBox;
    }

    private void SubscribeComboBox()
    {
        _comboBox!.LostFocus    += OnComboBoxLostFocus;
        _comboBox.GotFocus      += OnComboBoxGotFocus;
        _comboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
        _comboBox.DropDownClosed += OnComBoxDropDownClosed;
        if (_textBox != null)
            _textBox.TextChanged += OnTextBoxTextChanged;
    }
    
    private void OnComboBoxGotFocus(object sender, RoutedEventArgs e)
    {
        // Built-in text search is switched off so it does not complete the text the user is typing
        // as a filter.
        if (_comboBox!.IsTextSearchEnabled)
            _comboBox.IsTextSearchEnabled = false;
        
        CacheCurrentItem();
    }
    
    private void UnsubscribeComboBox()
    {
        _comboBox!.LostFocus    -= OnComboBoxLostFocus;
        _comboBox.GotFocus      -= OnComboBoxGotFocus;
        _comboBox.PreviewKeyDown -= OnComboBoxPreviewKeyDown;
        _comboBox.DropDownClosed -= OnComBoxDropDownClosed;
        _comboBox.Loaded        -= OnComboBoxLoaded;
        if (_textBox != null)
            _textBox.TextChanged -= OnTextBoxTextChanged;
    }
    private void OnComboBoxLostFocus(object sender, RoutedEventArgs e)
    {
        try
        {
            _isComboBoxLostFocus = true;
            // Leaving with nothing selected, for example after typing text that matches no item,
            // puts back the cached item.
            if (_comboBox!.SelectedItem is null)
                ResetToCachedItem();
        }
        finally { _isComboBoxLostFocus = false; }
    }
    
    private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
    {
        
        if (IsNotUserChanges() || IsUserNavigating()) 
            return;
        
        try
        {
            _isFiltering = true;
            _filterText = _textBox!.Text;

            // Clearing the selection can rewrite the text, so the typed text is written back
            // afterwards.
            if (_comboBox!.SelectedItem != null)
            {
                _comboBox.SelectedItem = null;
                _textBox.Text = _filterText;
            }
            
            if (string.IsNullOrWhiteSpace(_filterText))
            {
                _comboBox!.IsDropDownOpen = false;
                _comboBox.Items.Filter = null;

                if (!_isDropDownClosing)
                    _comboBox.IsDropDownOpen = _textBox.IsFocused;
            }
            else
            {
                _comboBox!.IsDropDownOpen = _textBox!.IsFocused;
                // Example: typing "ab" filters Items to entries containing "ab" and highlights the
                // first match through SelectedIndex 0. Because the selection change overwrites the
                // text, "ab" is then restored and the caret moves after it.
                _comboBox.Items.Filter = FilterPredicate;
                _comboBox.SelectedIndex = 0;
                _textBox.Text = _filterText;
                _textBox.Select(_filterText.Length, 0);
            }
        }
        finally { _isFiltering = false; }
    }

    private bool IsUserNavigating() => 
        (bool)_comboBox!.GetValue(ComboBox.IsUserNavigatingProperty);

    /// <summary>
    /// True for any change the handler caused itself or that happened while the TextBox was not
    /// focused.
    /// </summary>
    private bool IsNotUserChanges() => 
        _isFiltering || _isDropDownClosing || _isComboBoxLostFocus || !_textBox!.IsFocused;

    private void OnComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Only Escape with no selection is taken over; marking it handled keeps the ComboBox's own
        // Escape handling from running.
        if (e.Key != Key.Escape || _comboBox!.SelectedItem is not null) 
            return;
        
        ResetToCachedItem();
        e.Handled = true;
    }
    
    private void OnComBoxDropDownClosed(object? sender, EventArgs e)
    {
        try
        {
            _isDropDownClosing = true;
            
            // With no selection and nothing cached, the first item is chosen. Otherwise the caret
            // moves to the end and the filter is cleared, leaving the full list.
            if (_comboBox!.SelectedItem == null && _cachedItem is null)
                SelectFirstItem();
            else
            {
                _textBox?.Select(_textBox.Text.Length, 0);
                _comboBox.Items.Filter = null;
            }

            CacheCurrentItem();
        }
        finally { _isDropDownClosing = false; }
    }
    
    private void SelectFirstItem()
    {
        _comboBox!.SelectedIndex = 0;
        _comboBox.Items.Filter = null;
    }
    
    private void ResetToCachedItem()
    {
        // The filter is cleared first so the cached item is back in the view before it is
        // selected.
        _comboBox!.Items.Filter = null;
        _comboBox.Text = string.Empty;
        _comboBox.SelectedItem = _cachedItem;
        _comboBox.IsDropDownOpen = false;
    }
    
    private void CacheCurrentItem()
    {
        if (_comboBox!.SelectedItem is not null)
            _cachedItem = _comboBox.SelectedItem;
    }
    
    private bool FilterPredicate(object value)
    {
        try
        {
            // A throwing filter counts as a match, so the item stays visible.
            return _customFilter?.Invoke(value, _textBox?.Text) ?? DefaultFilter(value, _textBox?.Text);
        }
        catch (Exception)
        {
            return true;
        }
    }
    
    private bool DefaultFilter(object filterItem, string searchTerm)
    {
        if (filterItem is null || string.IsNullOrWhiteSpace(searchTerm))
            return true;

        // Case-insensitive substring match on ToString: "Apple" with search "PP" gives "apple"
        // containing "pp", a match. Null items and blank search terms always pass.
        return filterItem.ToString()!.ToLowerInvariant().Contains(searchTerm.ToLowerInvariant());
    }
}
