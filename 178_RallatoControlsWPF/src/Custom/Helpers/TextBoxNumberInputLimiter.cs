/*
 * Attached properties that keep a TextBox to numeric input in the range MinValue to MaxValue.
 * Setting any of them creates one limiter per TextBox, kept in a private attached property. The
 * limiter rejects typed characters without a digit and the space key, and strips pasted text down
 * to digits and the current culture's decimal separator. After each text change it puts back the
 * last accepted text if the parsed value falls outside the range.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom.Helpers;

public class TextBoxNumberInputLimiter
{
    private readonly TextBox _textBox;
    
    /// <summary>
    /// Last text that parsed within range; null until a value is accepted.
    /// </summary>
    private string? _previousText;
    /// <summary>
    /// Guards against re-entry, since assigning Text raises TextChanged again.
    /// </summary>
    private bool _isTextPropertyChanging;

    private TextBoxNumberInputLimiter(TextBox textBox) => _textBox = textBox;
    
    private static readonly DependencyProperty InputLimiterProperty = DependencyProperty.RegisterAttached("InputLimiter",
        typeof(TextBoxNumberInputLimiter),
        typeof(TextBoxNumberInputLimiter));
    
    private static void SetInputLimiter(DependencyObject obj, TextBoxNumberInputLimiter _newValue) => obj.SetValue(InputLimiterProperty, _newValue);
    
    private static TextBoxNumberInputLimiter GetInputLimiter(DependencyObject obj) => (TextBoxNumberInputLimiter)obj.GetValue(InputLimiterProperty);
    
    /// <summary>
    /// When false, the fraction is dropped for the range check only and the text itself is kept.
    /// Example: with max 5, text "5.7" passes as 5 when false and is reverted when true.
    /// </summary>
    public static readonly DependencyProperty ValidateFractionalPartProperty = DependencyProperty.RegisterAttached("ValidateFractionalPart",
        typeof(bool),
        typeof(TextBoxNumberInputLimiter),
        new PropertyMetadata(true, PropertyChangedCallback));

    public static bool GetValidateFractionalPart(DependencyObject obj) => (bool)obj.GetValue(ValidateFractionalPartProperty);

    public static void SetValidateFractionalPart(DependencyObject obj, bool _newValue) => obj.SetValue(ValidateFractionalPartProperty, _newValue);
    
    /// <summary>
    /// MinValue defaults to 0 and MaxValue to decimal.MaxValue, so without settings any negative
    /// value is reverted.
    /// </summary>
    public static readonly DependencyProperty MinValueProperty = DependencyProperty.RegisterAttached("MinValue",
        typeof(decimal),
        typeof(TextBoxNumberInputLimiter),
        new PropertyMetadata(0m, PropertyChangedCallback));

    public static decimal GetMinValue(DependencyObject obj) => (decimal)obj.GetValue(MinValueProperty);

    public static void SetMinValue(DependencyObject obj, object _newValue) => obj.SetValue(MinValueProperty, _newValue);

    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.RegisterAttached("MaxValue",
        typeof(decimal),
        typeof(TextBoxNumberInputLimiter), 
        new PropertyMetadata(decimal.MaxValue, PropertyChangedCallback));

    public static decimal GetMaxValue(DependencyObject obj) => (decimal)obj.GetValue(MaxValueProperty);
    
    public static void SetMaxValue(DependencyObject obj, object _newValue) => obj.SetValue(MaxValueProperty, _newValue);

    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var textBox = d as TextBox;
        // Defaults do not raise this callback, so a limiter appears only after one of the
        // properties is set explicitly.
        if (e.NewValue != null)
            Attach(textBox);
        else
            Detach(textBox);
    }

    private static void Attach(TextBox? textBox)
    {
        if (textBox == null)
            return;

        var help = GetInputLimiter(textBox);
        if (help == null)
        {
            help = new TextBoxNumberInputLimiter(textBox);
            SetInputLimiter(textBox, help);
            help.Subscribe();
        }
    }
    
    private static void Detach(TextBox? textBox)
    {
        if (textBox == null)
            return;

        var help = GetInputLimiter(textBox);
        if (help != null)
        {
            help.Unsubscribe();
            SetInputLimiter(textBox, null);
        }
    }
    
    private void Subscribe()
    {
        // Removing first keeps a second call from adding handlers twice.
        Unsubscribe();
        
        WeakEventManager<TextBox, TextChangedEventArgs>.AddHandler(_textBox, nameof(_textBox.TextChanged), OnPropertyValueChanged);

        WeakEventManager<TextBox, TextCompositionEventArgs>.AddHandler(_textBox, 
       nameof(_textBox.PreviewTextInput), 
            OnPreviewTextInput);
        WeakEventManager<TextBox, KeyEventArgs>.AddHandler(_textBox, nameof(_textBox.PreviewKeyDown), OnPreviewKeyDown);
        DataObject.AddPastingHandler(_textBox, OnTextBoxPaste);
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Space is blocked at the key stage as well.
        if (e.Key == Key.Space)
            e.Handled = true;
    }
    private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        // Input passes if it contains a digit anywhere, so a lone decimal separator or minus sign
        // typed on its own is rejected.
        if (!Regex.IsMatch(e.Text, "[0-9]"))
            e.Handled = true;
    }
    
    private void Unsubscribe()
    {
        WeakEventManager<TextBox, TextChangedEventArgs>.RemoveHandler(_textBox, nameof(_textBox.TextChanged), OnPropertyValueChanged);
        WeakEventManager<TextBox, TextCompositionEventArgs>.RemoveHandler(_textBox, nameof(_textBox.PreviewTextInput), OnPreviewTextInput);
        WeakEventManager<TextBox, KeyEventArgs>.RemoveHandler(_textBox, nameof(_textBox.PreviewKeyDown), OnPreviewKeyDown);
        DataObject.RemovePastingHandler(_textBox, OnTextBoxPaste);
    }
    
    private void OnTextBoxPaste(object sender, DataObjectPastingEventArgs e)
    {
        // Pastes without Unicode text go through unchanged.
        if (! e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
            return;

        var clipboardText = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
        var newData = new DataObject();
        // Everything but digits and the current decimal separator is removed; with "." as
        // separator, "1,234.50 kg" becomes "1234.50".
        newData.SetData(DataFormats.Text, 
            Regex.Replace(clipboardText!, 
            $"[^0-9{CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator}]", ""));
        
        // If the cleaned text ends in a separator followed by three or more digits and nothing
        // was removed, the replacement is skipped and the original paste proceeds.
        if (Regex.IsMatch((string)newData.GetData(DataFormats.Text)!, $"[{CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator}]\\d{{3,}}$")
            && clipboardText == (string)newData.GetData(DataFormats.Text)) 
            return;
        
        // The cleaned data replaces what is pasted.
        e.DataObject = newData;
        e.Handled = true;
    }
    
    private void OnPropertyValueChanged(object? sender, EventArgs e)
    {
        // Skips the limiter's own write-back and events where the text has not changed since the
        // last accepted value.
        if (_isTextPropertyChanging || _previousText == _textBox.Text)
            return;
        
        try
        {
            _isTextPropertyChanging = true;
            var pausibility = _textBox.Text;
            // Empty or unparsable text, parsed with the current culture, is left in place and not
            // recorded as accepted.
            if (string.IsNullOrEmpty(pausibility) || decimal.TryParse(pausibility, out var number) == false)
                return;

            var min = GetMinValue(_textBox);
            var max = GetMaxValue(_textBox);
            if (GetValidateFractionalPart(_textBox) == false)
                number = decimal.Truncate(number);

            // Example: min 0, max 100 and accepted text "42". Typing "5" gives "425", which is
            // above 100, so the text returns to "42".
            if (min <= number && number <= max) 
                _previousText = _textBox.Text;
            else 
                _textBox.Text = _previousText;
        }
        finally { _isTextPropertyChanging = false; }
    }
}
