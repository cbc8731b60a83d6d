/*
 * Wraps TextBox so that a NullReferenceException raised while the base class handles keyboard
 * focus does not escape. Instead it reaches by reflection into the non-public editor and selection
 * objects of TextBoxBase and asks the selection to redraw its caret and highlight, so the box
 * still shows a caret after gaining focus.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BRIVINO.Common.Controls
{
    public class SafeTextBox : TextBox
    {
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            try
            {
                base.OnGotKeyboardFocus(e);
            }
            catch (NullReferenceException)
            {
                // _textEditor is looked up on TextBoxBase, where it is declared, rather than on
                // this instance's own type.
                object _textEditor = typeof(TextBoxBase).InvokeMember("_textEditor",
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField, null, this, null);

                object selection = _textEditor.GetType().InvokeMember("_selection",
                                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField, null, _textEditor, null);

                // ITextSelection is not public, so its type is loaded by assembly-qualified name.
                Type ITextSelection = Type.GetType("System.Windows.Documents.ITextSelection, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");

                ITextSelection.InvokeMember("RefreshCaret",
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, selection, null);

                // Runs after RefreshCaret, repainting the selection highlight around the new
                // caret.
                ITextSelection.InvokeMember("UpdateCaretAndHighlight",
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, selection, null);
            }
        }

    }
}
