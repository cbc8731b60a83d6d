/*
 * Results a message box returns: cancel, copy, or save-and-copy.
 */
using System.Windows;
using CalnoVan.BaseClasses;
using CalnoVan.Model;

namespace CalnoVan.View
{
    public enum MessageBoxWithChbResult
    {
        Cancel,
        Copy,
        SaveAndCopy
    }
}
