/*
 * Contract for a dialog that displays an HTML string, with settable size, title and version text,
 * shown alone or over a parent window.
 */
using System;
using System.Windows;

namespace BRIVINO.ePrescribe.UI.Common {
    public interface IBrowserView {
        event EventHandler Closed;
        event RoutedEventHandler Loaded;
        Nullable<bool> ShowDialog();
        Nullable<bool> ShowDialog(Window parentWindow);
        void NavigateTo(string html);
        string VersionText { set; }

        void SetWindowSize(int newWidth, int newHeight);
        void SetTitle(string newTitle);
    }
}
