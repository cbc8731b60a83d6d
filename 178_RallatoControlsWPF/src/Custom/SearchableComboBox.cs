/*
 * A Control wrapping a templated ComboBox and a TextBlock used as a placeholder. The placeholder
 * shows while the combo box's text is blank. Focus and typing hide it. When focus leaves, text
 * that matches no item and selects nothing is cleared and the placeholder returns. The
 * DisplayMemberPath, ItemsSource, SelectedItem, Text and IsTextSearchEnabled properties have no
 * callbacks and are only stored for whatever reads them.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom
{
    public class SearchableComboBox : Control
    {
        private ComboBox _comboBox;
        private TextBlock _textBlock;

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(SearchableComboBox), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(SearchableComboBox), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(SearchableComboBox), new PropertyMetadata(null));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SearchableComboBox), new PropertyMetadata(null));
        public static readonly DependencyProperty IsTextSearchEnabledProperty = DependencyProperty.Register("IsTextSearchEnabled", typeof(bool), typeof(SearchableComboBox), new PropertyMetadata(false));

        static SearchableComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchableComboBox), new FrameworkPropertyMetadata(typeof(SearchableComboBox)));
        }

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
            get { return (bool)GetValue(IsTextSearchEnabledProperty); }
            set { SetValue(IsTextSearchEnabledProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are found by name; the event hookups below need the template to supply a
            // ComboBox named PART_ComboBox and a TextBlock named PART_TextBlock.
            _comboBox = GetTemplateChild("PART_ComboBox") as ComboBox;
            _textBlock = GetTemplateChild("PART_TextBlock") as TextBlock;

            _comboBox.GotFocus += OnComboBoxGotFocus;
            _comboBox.LostFocus += OnComboBoxLostFocus;
            _comboBox.PreviewTextInput += OnComboBoxTextInput;

            // The placeholder's first state follows the combo box's initial text.
            _textBlock.Visibility = string.IsNullOrWhiteSpace(_comboBox.Text) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Starts from the blank-or-not rule, which the mismatch check below may override.
            Visibility textBlockVisibility = string.IsNullOrWhiteSpace(_comboBox.Text) ? Visibility.Visible : Visibility.Collapsed;

            // Text that matches no item (nor an item's DisplayMemberPath text) and selects none is
            // cleared on leaving focus, and the placeholder returns; matching text or a selected
            // item keeps the placeholder hidden.
            if (!string.IsNullOrWhiteSpace(_comboBox.Text) && _comboBox.SelectedItem == null && !_comboBox.Items.Contains(_comboBox.Text) && !ItemsContainText(_comboBox.Text))
            {
                _comboBox.Text = string.Empty;
                textBlockVisibility = Visibility.Visible;
            }

            _textBlock.Visibility = textBlockVisibility;
        }

        /// <summary>
        /// Compares text with each item's display value, found by following DisplayMemberPath
        /// through public properties by reflection.
        /// </summary>
        private bool ItemsContainText(string text)
        {
            foreach (object item in _comboBox.Items)
            {
                object value = item;
                // Each dot-separated segment reads one property: with "Address.City" an item
                // yields item.Address.City. A missing property or a null along the path gives
                // null, which never equals the text.
                foreach (string name in (_comboBox.DisplayMemberPath ?? string.Empty).Split('.'))
                    value = value?.GetType().GetProperty(name)?.GetValue(value);
                if (value?.ToString() == text)
                    return true;
            }
            return false;
        }

        private void OnComboBoxTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing whitespace shows the placeholder again; any other input hides it.
            _textBlock.Visibility = string.IsNullOrWhiteSpace(e.Text) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnComboBoxGotFocus(object sender, RoutedEventArgs e)
        {
            // Hidden on focus so the user can type.
            _textBlock.Visibility = Visibility.Collapsed;
        }
    }
}
