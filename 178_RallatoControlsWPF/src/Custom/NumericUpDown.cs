/*
 * An integer entry control with a templated text box and up/down commands. Number is a nullable
 * int that binds two-way by default. Typed input is filtered in PreviewTextInput so the result
 * stays digits that do not exceed MaxValue and can still reach MinValue by typing more digits.
 * Pasted text has every character except digits and dots stripped. UpCommand and DownCommand step
 * Number by one and are enabled only while it stays inside MinValue and MaxValue.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom
{
    public class NumericUpDown : Control
    {
        private TextBox _partTextBox;

        /// <summary>
        /// The template must contain a TextBox with this name for the input filtering to attach.
        /// </summary>
        public static readonly string PartTextBoxKey = "PART_TextBox";

        public NumericUpDown()
        {
            CommandBindings.Add(new CommandBinding(UpCommand, OnUpCommandExecute, OnUpCommandCanExecute));
            CommandBindings.Add(new CommandBinding(DownCommand, OnDownCommandExecute, OnDownCommandCanExecute));
        }

        static NumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(NumericUpDown)));
            // Local tab navigation makes Tab cycle through the template's parts before leaving the
            // control.
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(KeyboardNavigationMode.Local));
        }

        public static readonly RoutedCommand UpCommand = new RoutedCommand("Up", typeof(NumericUpDown));
        public static readonly RoutedCommand DownCommand = new RoutedCommand("Down", typeof(NumericUpDown));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(int), typeof(NumericUpDown), new PropertyMetadata(1));
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(int), typeof(NumericUpDown), new PropertyMetadata(999999));

        /// <summary>
        /// Defaults to 1, which equals the default MinValue.
        /// </summary>
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(int?), typeof(NumericUpDown), new FrameworkPropertyMetadata { DefaultValue = 1, BindsTwoWayByDefault = true });

        public int? Number { get { return GetValue(NumberProperty) as int?; } set { SetValue(NumberProperty, value); } }
        public int MinValue { get { return (int)GetValue(MinValueProperty); } set { SetValue(MinValueProperty, value); } }
        public int MaxValue { get { return (int)GetValue(MaxValueProperty); } set { SetValue(MaxValueProperty, value); } }

        public override void OnApplyTemplate()
        {
            // Detaching from the previous template's text box before the new one is looked up
            // keeps the old box from still filtering input.
            if (_partTextBox != null)
            {
                _partTextBox.PreviewTextInput -= OnPreviewTextInput;
            }

            base.OnApplyTemplate();

            _partTextBox = GetTemplateChild(PartTextBoxKey) as TextBox;

            if (_partTextBox != null)
            {
                _partTextBox.PreviewTextInput += OnPreviewTextInput;
                _partTextBox.TextChanged += OnTextBoxTextChanged;

                DataObject.AddPastingHandler(_partTextBox, OnTextBoxPaste);
            }
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text is replaced with an empty string, so blank input reads as
            // empty.
            if (string.IsNullOrWhiteSpace(_partTextBox.Text))
            {
                _partTextBox.Text = string.Empty;
            }
        }

        private void OnTextBoxPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (!e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
            {
                return;
            }

            var text = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
            var dataObject = new DataObject();

            // The filtered copy is stored as plain Text, and replacing e.DataObject makes the
            // paste use it; "a1.2b" pastes as "1.2".
            dataObject.SetData(DataFormats.Text, Regex.Replace(text, "[^0-9.]", ""));

            e.DataObject = dataObject;
            e.Handled = true;
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The candidate value is the current text, with the selected text removed via Replace
            // when there is a selection, followed by the typed characters.
            string intText = (string.IsNullOrEmpty(_partTextBox.SelectedText) ? _partTextBox.Text : _partTextBox.Text.Replace(_partTextBox.SelectedText, ""))
                     + e.Text;

            bool parseSuccess = int.TryParse(intText, out int newValue);

            Regex regex = new Regex("[^0-9]+");
            // Rejects any non-digit character, and any result that parses but exceeds MaxValue or
            // cannot reach the limits by typing more digits; with MaxValue 999999, typing a seventh
            // digit after "999999" is blocked.
            e.Handled = regex.IsMatch(e.Text) || (parseSuccess && (newValue > MaxValue || !CanReachRange(newValue)));
        }

        /// <summary>
        /// Tests whether typing more digits after prefix could give a value of at least MinValue
        /// without the smallest such value passing MaxValue. Each extra digit widens the range to
        /// [low*10, high*10+9]. With MinValue 100 and prefix 5: 5, then 50..59, then 500..599,
        /// where 599 &gt;= 100 returns true. With prefix 0 and MinValue 1, low stays 0 while high
        /// becomes 9, so it also returns true. A prefix already above MaxValue returns false at
        /// once.
        /// </summary>
        private bool CanReachRange(long prefix)
        {
            for (long low = prefix, high = prefix; low <= MaxValue; low *= 10, high = high * 10 + 9)
            {
                if (high >= MinValue)
                {
                    return true;
                }
            }

            return false;
        }

        private void OnUpCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            // The lifted comparison on int? is false when Number is null, so both commands are
            // disabled for an empty value.
            e.CanExecute = Number < MaxValue;
        }

        private void OnUpCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // Incrementing a null int? leaves it null.
            Number++;
        }

        private void OnDownCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = Number > MinValue;
        }

        private void OnDownCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            Number--;
        }
    }
}
