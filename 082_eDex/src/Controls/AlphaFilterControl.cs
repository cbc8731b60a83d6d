using System.Drawing;
using System.Windows.Forms;

namespace eDex
{
    /// <summary>
    /// The column of letter buttons beside the directory list: a click on a letter shows it pressed
    /// and asks the list to jump to the first entry with that letter.
    /// </summary>
    public class AlphaFilterControl : UserControl
    {
        public delegate void AlphaFilterButtonPress(char filterChar);

        public event AlphaFilterButtonPress OnFilterRequest;

        private const string LETTERS = "#ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Margin = Padding.Empty };

        public AlphaFilterControl()
        {
            foreach (char c in LETTERS)
            {
                Button button = new Button { Text = c.ToString(), Size = new Size(26, 19), Margin = Padding.Empty, FlatStyle = FlatStyle.Flat, Font = new Font(Font.FontFamily, 7f), Tag = c };
                button.FlatAppearance.BorderSize = 0;
                button.Click += (s, e) => PressButton((char)((Button)s).Tag);
                _panel.Controls.Add(button);
            }
            Controls.Add(_panel);
        }

        /// <summary>When false, PressButton only shows the letter pressed and asks for no jump.</summary>
        public bool ApplyFilter { get; set; } = true;

        /// <summary>Presses the letter's button; any character that is no letter presses '#'.</summary>
        public void PressButton(char letter)
        {
            letter = char.ToUpperInvariant(letter);
            if (LETTERS.IndexOf(letter) < 1)
                letter = '#';
            foreach (Button button in _panel.Controls)
            {
                bool pressed = (char)button.Tag == letter;
                button.BackColor = pressed ? SystemColors.Highlight : SystemColors.Control;
                button.ForeColor = pressed ? SystemColors.HighlightText : SystemColors.ControlText;
            }
            if (ApplyFilter && OnFilterRequest != null)
                OnFilterRequest(letter);
        }

    }
}
