/*
 * Defines Close and Cancel routed commands, owned by DialogCommands, for dialog content to bind.
 */
using System.Windows.Input;

namespace Rallato.Controls.WPF.Dialogs;

public static class DialogCommands
{
    public static readonly RoutedCommand Close =
        new ("Close", typeof (DialogCommands));

    public static readonly RoutedCommand Cancel =
        new ("Cancel", typeof (DialogCommands));
}
