/*
 * Blocks typed text in a TextBox unless the text matches the pattern in the Expresion attached
 * property. Setting a non-blank pattern creates a filter instance, stores it in a private attached
 * property and hooks PreviewTextInput. Setting a blank pattern unhooks the stored instance. While
 * the box is unloaded the hooks are removed, and they are restored on its next Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom.Helpers;

public class RegExFilter
{
    private static readonly DependencyProperty FilterProperty =
        DependencyProperty.RegisterAttached("Filter", typeof(RegExFilter), typeof(RegExFilter));

    public static readonly DependencyProperty ExpresionProperty =
        DependencyProperty.RegisterAttached("Expresion", typeof(string), typeof(RegExFilter),
            new PropertyMetadata(null, OnExpresionChangedCallback));

    private readonly TextBox _textBox;

    private RegExFilter(TextBox textBox)
    {
        _textBox = textBox;
    }

    private static void Attach(TextBox textBox)
    {
        if (textBox == null)
        {
            return;
        }

        // A new filter replaces any earlier one on each pattern change; the old instance is
        // unsubscribed first.
        Detach(textBox);
        var filter = new RegExFilter(textBox);
        SetFilter(textBox, filter);
        filter.Subscribe();
    }

    private static void Detach(TextBox textBox)
    {
        if (textBox == null)
        {
            return;
        }

        var filter = GetFilter(textBox);
        filter?.Unsubscribe();
    }

    private static RegExFilter GetFilter(DependencyObject obj)
    {
        return (RegExFilter)obj.GetValue(FilterProperty);
    }

    private static void SetFilter(DependencyObject obj, RegExFilter value)
    {
        obj.SetValue(FilterProperty, value);
    }

    public static string GetExpresion(DependencyObject obj)
    {
        return (string)obj.GetValue(ExpresionProperty);
    }

    public static void SetExpresion(DependencyObject obj, string value)
    {
        obj.SetValue(ExpresionProperty, value);
    }

    private static void OnExpresionChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var tb = d as TextBox;
        // Null, empty or whitespace patterns remove filtering; the old instance stays stored but
        // is unsubscribed.
        if (string.IsNullOrWhiteSpace(e.NewValue?.ToString()))
        {
            Detach(tb);
        }
        else
        {
            Attach(tb);
        }
    }

    private void Subscribe()
    {
        // Removing first keeps repeated Loaded events from adding the handlers twice.
        Unsubscribe();
        _textBox.PreviewTextInput += OnPreviewTextInput;
        _textBox.Unloaded += OnUnloaded;
    }

    private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        var regex = new System.Text.RegularExpressions.Regex(GetExpresion(_textBox));
        // A new Regex is built from the current pattern on each input and tested against e.Text,
        // the newly typed chunk, not the whole box. Unanchored patterns accept the text if they
        // match anywhere in it. Setting Handled to true rejects the input.
        e.Handled = !regex.IsMatch(e.Text);
    }

    private void Unsubscribe()
    {
        _textBox.PreviewTextInput -= OnPreviewTextInput;
        _textBox.Unloaded -= OnUnloaded;
        // Also drops any pending Loaded hook, so Subscribe leaves only the active handlers.
        _textBox.Loaded -= OnLoaded;
    }

    /// <summary>
    /// Unloading removes the handlers, and reloading adds them back.
    /// </summary>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Unsubscribe();
        // Loaded is hooked only while unloaded, so reloading resubscribes once.
        _textBox.Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Subscribe();
    }
}
