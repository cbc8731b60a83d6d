/*
 * A templated WPF control built around a ComboBox part and a TextBlock part that is visible only
 * while the combo box text is blank. Five dependency properties expose display path, items,
 * selected item, text and a search flag for binding. OnApplyTemplate finds the parts and hooks
 * focus and text-input events on the combo box. Those handlers switch the TextBlock between
 * Visible and Collapsed, and losing focus also clears typed text that matches nothing.
 */
using ProviderCreditBalancesManager.Controls.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProviderCreditBalancesManager.Controls
{
    public class SearchableComboBox : Control
    {
        private string _oldFilter = string.Empty;
        private string _currentFilter = string.Empty;
        private ComboBox _comboBox;
        private TextBlock _textBlock;
        private TextBox _textBox;

        #region Dependency Propery fields


        public static readonly DependencyProperty DisplayMemberPathProperty;
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty IsTextSearchEnabledProperty;

        #endregion

        /// <summary>
        /// Registers the dependency properties once per type, before any instance exists.
        /// Overriding DefaultStyleKey makes WPF look for a style keyed by SearchableComboBox
        /// instead of using Control's, so that style must supply a template with the named parts.
        /// </summary>
        static SearchableComboBox()
        {
            // These four defaults are null and no change callbacks are registered, so setting them
            // only stores the value for bindings to read.
            DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(SearchableComboBox), new PropertyMetadata(null));
            ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(SearchableComboBox), new PropertyMetadata(null));
            SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(SearchableComboBox), new PropertyMetadata(null));
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SearchableComboBox), new PropertyMetadata(null));
            // The default here is false, so the property getter can unbox the value to bool
            // before a value is set.
            IsTextSearchEnabledProperty = DependencyProperty.Register("IsTextSearchEnabled", typeof(bool), typeof(SearchableComboBox), new PropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchableComboBox), new FrameworkPropertyMetadata(typeof(SearchableComboBox)));
        }

        #region CLR Properties

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return (object)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsTextSearchEnabled
        {
            get
            {
                return (bool)GetValue(IsTextSearchEnabledProperty);
            }
            set
            {
                SetValue(IsTextSearchEnabledProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// The template must contain PART_ComboBox and PART_TextBlock: each as cast yields null
        /// when its part is missing or of another type, and the lines that follow then throw
        /// NullReferenceException.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _comboBox = GetTemplateChild("PART_ComboBox") as ComboBox;
            _textBlock = GetTemplateChild("PART_TextBlock") as TextBlock;
            // The editable TextBox is searched for among the combo box's visual children;
            // FirstOrDefault leaves _textBox null when none is found.
            _textBox = _comboBox.GetVisualChildren<TextBox>("PART_EditableTextBox").FirstOrDefault();

            _comboBox.GotFocus += OnComboBoxGotFocus;
            _comboBox.LostFocus += OnComboBoxLostFocus;
            _comboBox.PreviewTextInput += OnComboBoxTextInput;
            _comboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
            // Matches the TextBlock to whatever text the combo box already has, since no focus or
            // input event has fired yet.
            _textBlock.Visibility = string.IsNullOrWhiteSpace(_comboBox.Text) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // This is computed from the text as it stands; if the block below clears the text, it
            // forces Visible to match the now empty box.
            var visibility = string.IsNullOrWhiteSpace(_comboBox.Text) ? Visibility.Visible : Visibility.Collapsed;

            // Typed text that matches no item is cleared on leaving, so free text never persists.
            // Items.Contains compares the items themselves, so non-string items never match the
            // text; a selected item is therefore kept as well.
            if (!string.IsNullOrWhiteSpace(_comboBox.Text) && _comboBox.SelectedItem == null && !_comboBox.Items.Contains(_comboBox.Text))
            {
                _comboBox.Text = string.Empty;
                visibility = Visibility.Visible;
            }

            _textBlock.Visibility = visibility;
        }

        /// <summary>
        /// Uses only the characters of this input event, not the combo box's full text: typing "a"
        /// collapses the TextBlock, while typing a single space makes it visible even if earlier
        /// text remains.
        /// </summary>
        private void OnComboBoxTextInput(object sender, TextCompositionEventArgs e)
        {
            _textBlock.Visibility = string.IsNullOrWhiteSpace(e.Text) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the TextBlock whenever the combo box gets focus, even with blank text; only a
        /// whitespace keystroke or losing focus with blank text shows it again.
        /// </summary>
        private void OnComboBoxGotFocus(object sender, RoutedEventArgs e)
        {
            _textBlock.Visibility = Visibility.Collapsed;
        }

        private void OnComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
