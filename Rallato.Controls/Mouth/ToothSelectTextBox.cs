using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Mouth;

namespace Rallato.Controls.ToothSelectTextBox
{
    /// <summary>
    /// Where teeth are typed: one box ("3", "3,5", "3-5", "A-J") or, split, a from and a thru box.
    /// ToothNationality ("US" or "INTERNATIONAL", kept upper-case) says how the numbers read;
    /// GetTeeth gives the teeth typed, ranges expanded in chart order.
    /// </summary>
    public class ToothSelectTextBox : UserControl
    {
        private readonly RichTextBox _single = new RichTextBox { Multiline = false, Dock = DockStyle.Fill };
        private readonly RichTextBox _left = new RichTextBox { Multiline = false };
        private readonly RichTextBox _right = new RichTextBox { Multiline = false };
        private readonly Label _dash = new Label { Text = "-", Width = 10, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private bool _split = true;
        private string _nationality = "US";

        public ToothSelectTextBox()
        {
            Controls.Add(_single);
            Controls.Add(_left);
            Controls.Add(_dash);
            Controls.Add(_right);
            Layout += (s, e) => LayOut();
            LayOut();
        }

        /// <summary>The patient's mouth (the designer sets null); the typed teeth are not checked against it.</summary>
        public object LivePatientMouth { get; set; }

        public bool SplitTextBox
        {
            get { return _split; }
            set { _split = value; LayOut(); }
        }

        public string ToothNationality
        {
            get { return _nationality; }
            set { _nationality = (value ?? "US").ToUpperInvariant(); }
        }

        public string ToothSelectionTextboxText
        {
            get { return _single.Text; }
            set { _single.Text = value ?? string.Empty; }
        }

        public string ToothSelectionTextboxSplitLeftText
        {
            get { return _left.Text; }
            set { _left.Text = value ?? string.Empty; }
        }

        public string ToothSelectionTextboxSplitRightText
        {
            get { return _right.Text; }
            set { _right.Text = value ?? string.Empty; }
        }

        /// <summary>Puts the caret at the position (-1 or past the end: at the end) and the focus in the box.</summary>
        public void ToothSelectionTextboxCarrot(int position) { PlaceCaret(_single, position); }

        public void ToothSelectionTextboxSplitLeftCarrot(int position) { PlaceCaret(_left, position); }

        public void ToothSelectionTextboxSplitRightCarrot(int position) { PlaceCaret(_right, position); }

        /// <summary>The box that has the focus (the from box when none has).</summary>
        public RichTextBox ToothSelectionActiveTextbox()
        {
            if (!_split)
                return _single;
            return _right.Focused ? _right : _left;
        }

        public ERallatoToothNumber[] GetTeeth
        {
            get
            {
                EToothNumberingSystem system = _nationality == "INTERNATIONAL" ? EToothNumberingSystem.International : EToothNumberingSystem.US;
                string text = _split ? _left.Text.Trim() + (_right.Text.Trim().Length > 0 ? "-" + _right.Text.Trim() : string.Empty) : _single.Text;
                var teeth = new List<ERallatoToothNumber>();
                foreach (string part in text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] ends = part.Split('-');
                    ERallatoToothNumber from = ends[0].ParseToothNumberString(system);
                    if (from == ERallatoToothNumber.Mouth)
                        continue;
                    if (ends.Length < 2 || ends[1].Trim().Length == 0)
                    {
                        teeth.Add(from);
                        continue;
                    }
                    ERallatoToothNumber thru = ends[1].ParseToothNumberString(system);
                    if (thru == ERallatoToothNumber.Mouth)
                        continue;
                    int step = thru >= from ? 1 : -1;
                    for (int tooth = (int)from; ; tooth += step)
                    {
                        teeth.Add((ERallatoToothNumber)tooth);
                        if (tooth == (int)thru)
                            break;
                    }
                }
                return teeth.ToArray();
            }
        }

        private static void PlaceCaret(RichTextBox box, int position)
        {
            box.Focus();
            box.SelectionStart = position < 0 || position > box.TextLength ? box.TextLength : position;
            box.SelectionLength = 0;
        }

        private void LayOut()
        {
            _single.Visible = !_split;
            _left.Visible = _right.Visible = _dash.Visible = _split;
            int half = Math.Max(10, (ClientSize.Width - _dash.Width) / 2);
            _left.SetBounds(0, 0, half, ClientSize.Height);
            _dash.SetBounds(half, 0, _dash.Width, ClientSize.Height);
            _right.SetBounds(half + _dash.Width, 0, half, ClientSize.Height);
        }
    }
}
