/*
 * Builds and shows a modal WPF window around arbitrary content, then hands back a result taken
 * from that content. Launch creates a Window styled by Style and wraps the content in a
 * ContentControl. That wrapper's template comes either from CustomTemplate or from a resource
 * dictionary named by a TemplateDefinitionAttribute on the selected DialogTemplate enum member. A
 * ViewModelLocator is attached to the window, taken from the constructor argument or else from the
 * parent window. After ShowDialog returns true, Result is read from the content's DataContext when
 * it implements IDialogResultSource.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.Controls.WPF.MVVM;

namespace Rallato.Controls.WPF.Dialogs;

/// <summary>
/// Placed on DialogTemplate enum members and read by TryGetDialogTemplate through reflection: Uri
/// is loaded as a ResourceDictionary source and Key is looked up in it.
/// </summary>
internal class TemplateDefinitionAttribute :
    Attribute
{
    /// <summary>
    /// The short form treats dictionaryUri as absolute, so a relative string makes the Uri
    /// constructor throw when the attribute is instantiated.
    /// </summary>
    public TemplateDefinitionAttribute (
        string key,
        string dictionaryUri) :
        this (key, dictionaryUri, UriKind.Absolute)
    {
    }

    public TemplateDefinitionAttribute (
        string name,
        string dictionaryUri,
        UriKind uriKind)
    {
        // Uri throws if the string does not fit uriKind; because attributes are built inside
        // GetCustomAttributes, that exception reaches the catch in TryGetDialogTemplate.
        Uri = new (dictionaryUri, uriKind);
        Key = name;
    }

    public Uri Uri { get; }

    public string Key { get; }
}

public class Dialog : IDialog
{
    public Dialog (
        string title,
        object content) :
        this (title, content, null)
    {
    }

    public Dialog (
        string title,
        object content,
        ViewModelLocator? viewModelLocator) :
        this (null, title, content, viewModelLocator)
    {
    }

    /// <summary>
    /// Each Dialog gets its own Style instance: the window sizes to its content, keeps a normal
    /// border and cannot be resized. Assigning Style replaces all of these setters at once.
    /// </summary>
    readonly Style _defaultStyle =
        new (typeof (Window))
        {
            Setters =
            {
                new Setter (Window.SizeToContentProperty, SizeToContent.WidthAndHeight),
                new Setter (Window.WindowStyleProperty, WindowStyle.SingleBorderWindow),
                new Setter (Window.ResizeModeProperty, ResizeMode.NoResize),
                new Setter (FrameworkElement.UseLayoutRoundingProperty, true)
            }
        };

    public Dialog (
        Window? parent,
        string title,
        object content) :
        this (parent, title, content, null)
    {
    }

    /// <summary>
    /// Every other constructor chains here. With the defaults set below, the window centers on its
    /// owner when one is given, or on the screen otherwise, and a template is applied only if
    /// CustomTemplate is set.
    /// </summary>
    public Dialog (
        Window? parent,
        string title,
        object content,
        ViewModelLocator? viewModelLocator)
    {
        _parent = parent;
        _title = title;
        _content = content;
        _viewModelLocator = viewModelLocator;

        Style = _defaultStyle;
        StartOnCenterOwnerIfPossible = true;
        DialogStartupLocation = WindowStartupLocation.CenterScreen;
        DialogTemplate = DialogTemplate.Custom;
    }

    public Style Style { get; set; }

    public ControlTemplate? CustomTemplate { get; set; }

    /// <summary >
    /// Ignored when <see cref =" StartOnCenterOwnerIfPossible " />
    /// is set to true and a parent window is given.
    /// </summary>
    public WindowStartupLocation DialogStartupLocation
    {
        get;
        set;
    }

    /// <summary >
    /// Dialog will be started at the center
    /// <see cref =" _parent " />
    /// location if possible.
    /// </summary>
    public bool StartOnCenterOwnerIfPossible
    {
        get;
        set;
    }

    public object? Result { get; private set; }

    public DialogTemplate DialogTemplate { get; set; }

    public object Content => _content;

    public bool Launch ()
    {
        var windowContent =
            new ContentControl ();

        // Startup location example: with a parent and StartOnCenterOwnerIfPossible true, it is
        // CenterOwner; with a null parent it falls back to DialogStartupLocation.
        var window = new Window
        {
            Owner = _parent,
            Style = Style,
            Title = _title,
            WindowStartupLocation =
                StartOnCenterOwnerIfPossible &&
                _parent != null
                    ? WindowStartupLocation.CenterOwner
                    : DialogStartupLocation
        };

        // When no template is found, the ContentControl keeps its default template and the content
        // is shown without dialog chrome.
        if (TryGetDialogTemplate (out var dialogTemplate))
        {
            windowContent.Template = dialogTemplate;
        }

        // An explicit locator wins over the parent's. Attaching it to the new window lets a dialog
        // opened with this window as parent find it again through TryGetViewModelLocator.
        var viewModelLocator = _viewModelLocator;

        if (viewModelLocator == null &&
            TryGetViewModelLocator (_parent,
                out var parentViewModelLocator))
        {
            viewModelLocator = parentViewModelLocator;
        }

        if (viewModelLocator != null)
        {
            ViewModelLocator.SetViewModelLocator (
                window,
                viewModelLocator);
        }

        // The wrapper takes no focus and no tab stop, so focus lands on the content's own
        // controls; Continue lets arrow-key navigation pass through the wrapper instead of
        // stopping at it.
        windowContent.IsTabStop = false;
        windowContent.Focusable = false;
        windowContent.Content = _content;

        KeyboardNavigation.SetDirectionalNavigation (
            windowContent,
            KeyboardNavigationMode.Continue);

        window.Content = windowContent;

        // ShowDialog blocks until the window closes and returns a nullable bool; both false and
        // null count as cancelled, and Result is left as it was.
        if (window.ShowDialog () != true)
        {
            return false;
        }

        // Get back of the created result if window closed with true

        if (!(windowContent.Content as
                FrameworkElement is
                { } content &&
            content.DataContext is IDialogResultSource
                resultSource))
        {
            // The window closed with true, but the content is not a FrameworkElement or its
            // DataContext supplies no result, so the launch counts as success and Result is left
            // untouched.
            return true;
        }

        // The result is read only after the window has closed, so it holds whatever the view model
        // set before closing.
        Result = resultSource.Result;

        return true;
    }

    /// <summary>
    /// Reads the locator attached property from the parent; a null parent or an unset property
    /// returns false.
    /// </summary>
    bool TryGetViewModelLocator (
        DependencyObject? parent,
        out ViewModelLocator? viewModelLocator)
    {
        viewModelLocator = null;

        if (parent?.GetValue (
                ViewModelLocator.ViewModelLocatorProperty) is
            ViewModelLocator locator)
        {
            viewModelLocator = locator;

            return true;
        }

        return false;
    }

    /// <summary>
    /// The Custom value uses CustomTemplate directly, and any other value is resolved through the
    /// attribute on its enum member.
    /// </summary>
    bool TryGetDialogTemplate (
        out ControlTemplate? template)
    {
        template = null;

        if (DialogTemplate ==
            DialogTemplate.Custom)
        {
            template = CustomTemplate;

            return template != null;
        }

        try
        {
            var enumType = typeof (DialogTemplate);

            // DialogTemplate.ToString gives the member name used to find the field. An undefined
            // numeric value finds no member, so the chain throws, the catch below handles it and
            // the method returns false.
            if (enumType.GetMember (
                        DialogTemplate.ToString ())
                    .FirstOrDefault (m =>
                        m.DeclaringType == enumType)
                    .GetCustomAttributes (
                        typeof (TemplateDefinitionAttribute),
                        false)
                    .FirstOrDefault ()
                is TemplateDefinitionAttribute
                templateDefinition)
            {
                // Setting Source loads the dictionary, creating a new instance on every Launch; a
                // missing or unloadable resource throws and is caught below.
                var resourcesDictionary =
                    new ResourceDictionary
                    {
                        Source = templateDefinition.Uri
                    };

                // A missing key or a resource that is not a ControlTemplate yields null, so the
                // method reports false.
                template = resourcesDictionary[
                    templateDefinition.Key] as ControlTemplate;

                return template != null;
            }
        }
        catch (Exception error)
        {
            // Failures are written only to the console, and the dialog still opens without a
            // template.
            Console.WriteLine (
                "[E] Error retreave the dialog template: " +
                error.Message);
        }

        return false;
    }

    /// <summary >
    /// This style with respect to
    /// <see cref =" CommonDialogTemplateKey " />
    /// which is defined in the common resource
    /// dictionary provides the basement
    /// for a full fledged dialog box.
    /// </summary>

    public const string CommonDialogTemplateKey =
        "CommonDialogTemplateKey";

    public const string CommonOkDialogTemplateKey =
        "CommonOkDialogTemplateKey";

    public const string CommonCloseDialogTemplateKey =
        "CommonCloseDialogTemplateKey";

    /// <summary>
    /// These fields are set once in the constructor and read by Launch.
    /// </summary>
    readonly Window? _parent;

    readonly string _title;

    readonly object _content;

    readonly ViewModelLocator? _viewModelLocator;
}
