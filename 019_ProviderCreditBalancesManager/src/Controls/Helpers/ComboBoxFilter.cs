/*
 * Adds type-to-filter behaviour to an editable ComboBox through attached properties. Setting
 * IsEnabled to true creates one ComboBoxFilter per combo box and stores it in the private
 * FilterHandler property; setting it to false detaches and drops it. The instance installs a
 * predicate on the items view that tests each item against the editable text box's text, using the
 * attached Filter delegate when present and a case-insensitive substring match otherwise. Text,
 * key, focus and drop-down events then open the list, narrow it, remember the last chosen item and
 * restore or pick an item when the user leaves, escapes or confirms.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProviderCreditBalancesManager.Controls.Helpers
{
    /// <summary>
    /// Handles filtering in a <see cref="ComboBox"/>
    /// </summary>
    public class ComboBoxFilter
    {
        #region Dependency Properties

        public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.RegisterAttached(
            "IsEnabled", typeof(bool), typeof(ComboBoxFilter),
            new PropertyMetadata(false, new PropertyChangedCallback(OnIsEnabledChanged)));

        /// <summary>
        /// Private attached storage for the handler instance, so later changes to IsEnabled or
        /// Filter find the same object.
        /// </summary>
        private static readonly DependencyProperty FilterHandlerProperty =
            DependencyProperty.RegisterAttached(
                "FilterHandler", typeof(ComboBoxFilter), typeof(ComboBoxFilter),
                new PropertyMetadata(null));

        /// <summary>
        /// Optional custom test taking an item and the current text and returning whether to show
        /// the item.
        /// </summary>
        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.RegisterAttached("Filter", typeof(Func<object, string, bool>), typeof(ComboBoxFilter),
                new PropertyMetadata(null, new PropertyChangedCallback(OnCustomFilterChanged)));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        private static ComboBoxFilter GetFilterHandler(DependencyObject obj)
        {
            return (ComboBoxFilter)obj.GetValue(FilterHandlerProperty);
        }

        private static void SetFilterHandler(DependencyObject obj, ComboBoxFilter value)
        {
            obj.SetValue(FilterHandlerProperty, value);
        }

        public static Func<object, string, bool> GetFilter(DependencyObject obj)
        {
            return (Func<object, string, bool>)obj.GetValue(FilterProperty);
        }

        public static void SetFilter(DependencyObject obj, Func<object, string, bool> value)
        {
            obj.SetValue(FilterProperty, value);
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A false or non-bool value takes the else branch and detaches any existing handler.
            if ((e.NewValue as bool?) == true)
            {
                InitializeFilterHandler(d);
            }
            else
            {
                ComboBoxFilter handler = GetFilterHandler(d);

                if (handler != null)
                {
                    handler.Detach();
                    SetFilterHandler(d, null);
                }
            }
        }

        private static void OnCustomFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxFilter handler = GetFilterHandler(d);

            if (handler != null)
            {
                // Updates the live handler so a new delegate takes effect on the next filter pass;
                // before IsEnabled is set, Attach reads the value instead.
                handler._customFilter = e.NewValue as Func<object, string, bool>;
            }
        }

        private static void InitializeFilterHandler(DependencyObject d)
        {
            ComboBoxFilter handler = GetFilterHandler(d);

            // Enabling twice reuses the stored handler rather than attaching a second one.
            if (handler == null)
            {
                handler = new ComboBoxFilter(d as ComboBox);
                SetFilterHandler(d, handler);
            }
        }
        #endregion

        #region Properties & Fields

        private ComboBox _comboBox;
        private TextBox _textBox;
        private Func<object, string, bool> _customFilter;
        /// <summary>
        /// Guard set while OnTextBoxTextChanged changes the selection and text itself, so the
        /// TextChanged events it causes are ignored.
        /// </summary>
        private bool _isFiltering;
        private string _filterText;
        /// <summary>
        /// Set by SelectionChanged when an item is chosen, so the text update that follows the
        /// selection is not treated as typing.
        /// </summary>
        private bool _isNewItemSelected;
        /// <summary>
        /// The item that was selected before the user started typing; Escape and focus loss restore
        /// it, and drop-down close checks it.
        /// </summary>
        private object _cachedItem;
        /// <summary>
        /// True only during OnComBoxDropDownClosed, so text changes raised there do not reopen the
        /// list.
        /// </summary>
        private bool _isDropDownClosing;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="ComboBoxFilter"/>
        /// </summary>
        /// <param name="comboBox"></param>
        public ComboBoxFilter(ComboBox comboBox)
        {
            Attach(comboBox);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Attaches to the specified <see cref="ComboBox"/>
        /// </summary>
        /// <param name="comboBox"></param>
        private void Attach(ComboBox comboBox)
        {
            _comboBox = comboBox;
            _customFilter = GetFilter(comboBox);

            // The filter is installed before the text box is found; until then _textBox is null,
            // _textBox.Text throws and FilterPredicate's catch shows every item.
            _comboBox.Items.Filter = new Predicate<object>(FilterPredicate); // Set the default filter

            RetrieveTextBox();

            // Events are subscribed at once when the text box is found straight away, otherwise
            // in the Loaded handler.
            if (_textBox == null)
            {
                // The template may not be applied yet, so the text box lookup and event wiring
                // wait for Loaded.
                _comboBox.Loaded += new RoutedEventHandler(OnComboBoxLoaded);
            }
            else
            {
                SubscribeComboBox();
            }
        }

        /// <summary>
        /// Detaches from the <see cref="ComboBox"/>
        /// </summary>
        private void Detach()
        {
            UnsubscribeComboBox();
            // Clearing the filter shows all items again once the handler is gone.
            _comboBox.Items.Filter = null;
        }

        /// <summary>
        /// Retrieve the containing <see cref="TextBox"/>
        /// </summary>
        private void OnComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the lookup and wiring run only once even if Loaded fires
            // again.
            _comboBox.Loaded -= new RoutedEventHandler(OnComboBoxLoaded);

            RetrieveTextBox();

            SubscribeComboBox();
        }

        /// <summary>
        /// Retrieve the <see cref="ComboBox"/>'s containing <see cref="TextBox"/>
        /// </summary>
        private void RetrieveTextBox()
        {
            if (_comboBox.Template != null)
            {
                // If the template has no part with this name, or it is not a TextBox, _textBox
                // stays null.
                _textBox = _comboBox.Template.FindName("PART_EditableTextBox", _comboBox) as TextBox;
            }
        }

        /// <summary>
        /// Subscribes and handles events
        /// </summary>
        private void SubscribeComboBox()
        {
            _comboBox.SelectionChanged += new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            _comboBox.LostFocus += new RoutedEventHandler(OnComboBoxLostFocus);
            _comboBox.PreviewKeyDown += new KeyEventHandler(OnComboBoxPreviewKeyDown);
            _comboBox.DropDownClosed += new EventHandler(OnComBoxDropDownClosed);

            if (_textBox != null)
            {
                _textBox.TextChanged += new TextChangedEventHandler(OnTextBoxTextChanged);
            }
        }

        /// <summary>
        /// Unsubscribes from events
        /// </summary>
        private void UnsubscribeComboBox()
        {
            _comboBox.SelectionChanged -= new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            _comboBox.LostFocus -= new RoutedEventHandler(OnComboBoxLostFocus);
            _comboBox.PreviewKeyDown -= new KeyEventHandler(OnComboBoxPreviewKeyDown);
            _comboBox.DropDownClosed -= new EventHandler(OnComBoxDropDownClosed);
            _comboBox.Loaded -= new RoutedEventHandler(OnComboBoxLoaded);
            if (_textBox != null)
            {
                _textBox.TextChanged -= new TextChangedEventHandler(OnTextBoxTextChanged);
            }
        }

        /// <summary>
        /// Method to determine if the filter checks with <paramref name="value"/>
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool FilterPredicate(object value)
        {
            try
            {
                // Reads the text box at evaluation time, so every refresh of the items view tests
                // against what is typed right now.
                return _customFilter != null ? _customFilter(value, _textBox.Text) : DefaultFilter(value, _textBox.Text);
            }
            catch (Exception)
            {
                // Default to showing the item.
                return true;
            }
        }

        /// <summary>
        /// Handles lost focus event, ensures SelectionBox is correct.
        /// </summary>
        private void OnComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (this._comboBox.SelectedItem == null)
            {
                // Leaving with no item chosen undoes the typing and puts back the item selected
                // before it.
                ResetToCachedItem();
            }
        }

        /// <summary>
        /// Handles selection changed event, tracks new item selected
        /// </summary>
        private void OnComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any non-null selection, from the mouse, keys or code, marks the next text change as
            // coming from the selection.
            _isNewItemSelected = _comboBox.SelectedItem != null;
        }

        /// <summary>
        /// Handles text changed event, sets or resets filter
        /// </summary>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isFiltering)
            {
                return;
            }

            if (_isNewItemSelected)
            {
                // The flag is consumed by one text change, after which typing filters again.
                _isNewItemSelected = false;
                e.Handled = true;
                return;
            }

            try
            {
                _isFiltering = true;
                // The typed text is captured first so it can be written back after the selection
                // is cleared.
                _filterText = _textBox.Text;

                if (_comboBox.SelectedItem != null)
                {
                    // Cache the selected item
                    _cachedItem = _comboBox.SelectedItem;
                    // Typing over a selected item remembers that item in _cachedItem and drops the
                    // selection so the text box holds only the typed text.
                    _comboBox.SelectedItem = null;
                    _textBox.Text = _filterText;
                }
                if (string.IsNullOrWhiteSpace(_filterText))
                {
                    // Blank text shows every item: the list is closed, unfiltered and reopened
                    // unless the drop-down is already closing.
                    _comboBox.IsDropDownOpen = false;
                    _comboBox.Items.Filter = null;

                    if (!_isDropDownClosing)
                    {
                        _comboBox.IsDropDownOpen = true;
                    }
                }
                else
                {
                    _comboBox.IsDropDownOpen = true;
                    _textBox.Select(_filterText.Length, 0); // Keep cursor at end of textbox
                    // Assigning a new predicate makes the items view re-run it against the current
                    // text.
                    _comboBox.Items.Filter = new Predicate<object>(FilterPredicate);
                    _comboBox.SelectedItem = null;
                }
            }
            finally
            {
                // Reset in finally so an exception cannot leave all later text changes ignored.
                _isFiltering = false;
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event
        /// </summary>
        private void OnComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Enter)
            {
                // Enter with nothing selected picks the first item still passing the filter and
                // marks the key handled.
                if (_comboBox.SelectedItem == null)
                {
                    SelectFirstItem();
                    e.Handled = true;
                }
            }

            // Escape only restores when nothing is selected; with a selection the combo box
            // handles the key as usual.
            if (e.Key == Key.Escape && _comboBox.SelectedItem == null)
            {
                ResetToCachedItem();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the DropDownClosed event
        /// </summary>
        private void OnComBoxDropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // Set for the whole handler and cleared in finally, including after the early
                // return.
                _isDropDownClosing = true;

                // With no selection and nothing cached, the first item is chosen so the box is not
                // left empty.
                if (_comboBox.SelectedItem == null && _cachedItem == null)
                {
                    SelectFirstItem();
                    return;
                }

                _textBox?.Select(_textBox.Text.Length, 0); // Keep cursor at end of textbox
                _comboBox.Items.Filter = null;
            }
            finally
            {
                _isDropDownClosing = false;
            }
        }

        /// <summary>
        /// Selects the first item in the ComboBox
        /// </summary>
        private void SelectFirstItem()
        {
            // SelectedIndex is set while the filter is still active, so index 0 is the first
            // matching item; the filter is cleared afterwards.
            _comboBox.SelectedIndex = 0;
            _comboBox.Items.Filter = null; // Cancel the filter
        }

        /// <summary>
        /// Resets the combobox to it's initial state
        /// </summary>
        private void ResetToCachedItem()
        {
            _comboBox.Items.Filter = null; // Cancel the filter
            _comboBox.Text = string.Empty;
            // A non-null cached item raises SelectionChanged, which sets _isNewItemSelected so the
            // text change from selecting it is not filtered.
            _comboBox.SelectedItem = _cachedItem;
            _comboBox.IsDropDownOpen = false;
        }

        /// <summary>
        /// Determine if the <paramref name="filterItem"/> contains the <paramref name="searchTerm"/>.
        /// </summary>
        /// <remarks>
        /// This uses a case-insensitive comparison.
        /// </remarks>
        /// <param name="filterItem"></param>
        /// <param name="searchTerm"></param>
        /// <returns></returns>
        private bool DefaultFilter(object filterItem, string searchTerm)
        {
            // A null item or blank search term matches, so an empty box shows everything.
            if (filterItem == null || string.IsNullOrWhiteSpace(searchTerm))
            {
                return true;
            }

            // Example: item text "North Region" and search term "REG" lowercase to "north region"
            // and "reg", which it contains, so the item is shown.
            return filterItem.ToString().ToLowerInvariant().Contains(searchTerm.ToLowerInvariant());
        }
        #endregion
    }
}
