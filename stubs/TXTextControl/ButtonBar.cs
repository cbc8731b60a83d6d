// Stand-in for TX Text Control's formatting tool bar (TXTextControl.ButtonBar): bold, italic and
// underline buttons for the editor that names it as its ButtonBar.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
    public enum ButtonStyle
    {
        Standard,
        XP,
    }

    public class ButtonBar : ToolStrip
    {
        public ButtonBar()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Items.Add(StyleButton("B", FontStyle.Bold));
            Items.Add(StyleButton("I", FontStyle.Italic));
            Items.Add(StyleButton("U", FontStyle.Underline));
        }

        public ButtonStyle ButtonStyle { get; set; }

        private ToolStripButton StyleButton(string text, FontStyle style)
        {
            var button = new ToolStripButton(text) { Font = new Font(Font, style) };
            button.Click += (s, e) => Toggle(style);
            return button;
        }

        /// <summary>Turns the style on or off for the selection of the editor that uses this bar.</summary>
        private void Toggle(FontStyle style)
        {
            TextControl editor = FindEditor(Parent);
            if (editor?.SelectionFont == null)
                return;
            Font font = editor.SelectionFont;
            editor.SelectionFont = new Font(font, font.Style ^ style);
        }

        private TextControl FindEditor(Control parent)
        {
            if (parent == null)
                return null;
            foreach (Control c in parent.Controls)
            {
                if (c is TextControl t && t.ButtonBar == this)
                    return t;
            }
            return null;
        }
    }
}
