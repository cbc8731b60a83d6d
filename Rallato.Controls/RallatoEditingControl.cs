using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>
    /// A text box with a small Enter button at its right end (the grid's money and text cells
    /// edit through it). The button or the Enter key ends the edit (OnDoneEditing), Escape
    /// cancels it (OnCancelEditing); a derived control decides what ending means.
    /// </summary>
    public class RallatoEditingControl : UserControl
    {
        protected TextBox textBox;
        private readonly Button _enter;

        public RallatoEditingControl()
        {
            textBox = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
            _enter = new Button { Text = "Enter", Dock = DockStyle.Right, Width = 50, TabStop = false };
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { e.Handled = true; OnDoneEditing(EventArgs.Empty); }
                else if (e.KeyCode == Keys.Escape) { e.Handled = true; OnCancelEditing(EventArgs.Empty); }
            };
            textBox.TextChanged += (s, e) => OnTextChanged(e);
            _enter.Click += (s, e) => OnDoneEditing(EventArgs.Empty);
            Controls.Add(textBox);
            Controls.Add(_enter);
        }

        protected virtual void OnDoneEditing(EventArgs e)
        {
        }

        protected virtual void OnCancelEditing(EventArgs e)
        {
        }
    }
}
