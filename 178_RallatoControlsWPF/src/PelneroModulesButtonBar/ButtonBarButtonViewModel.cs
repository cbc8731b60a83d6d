/*
 * Holds the display data for one button-bar button: name, tooltip, command, image URI, orientation
 * and width. Setters are protected, and a parameterless protected constructor lets subclasses fill
 * the values themselves.
 */
using System;
using System.Windows.Input;

namespace Rallato.Controls.WPF.PelneroModulesButtonBar;

public class ButtonBarButtonViewModel
{
    /// <summary>
    /// null! only silences nullability; these properties stay null until a constructor assigns
    /// them.
    /// </summary>
    public string Name { get; protected set; }
        = null!;

    public string Tooltip { get; protected set; }
        = null!;

    public ICommand Command { get; protected set; }
        = null!;

    public Uri Image { get; protected set; }
        = null!;

    public ButtonOrientation Orientation { get; protected set; }

    public ushort Width { get; protected set; }

    protected ButtonBarButtonViewModel()
    {
    }

    public ButtonBarButtonViewModel(
        string name,
        string tooltip,
        ICommand command,
        ButtonOrientation orientation,
        ushort width,
        Uri image)
    {
        Name = name;
        Tooltip = tooltip;
        Command = command;
        Orientation = orientation;
        Width = width;
        Image = image;
    }
}
