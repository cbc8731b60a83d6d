using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Selection
{
    /// <summary>
    /// An editable code box with a drop-down of choices grouped by a member (procedure codes by
    /// category), used as a grid's cell editor: the code can be typed (ComboText) or picked
    /// (SelectedValue). With DoesValidation the text turns red while it matches no choice.
    /// </summary>
    public class DropMenuSelectionTreeControl : UserControl
    {
        private readonly ComboBox _comboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
        private string _valueMember;
        private string _groupMember;
        private string _displayMember;

        public DropMenuSelectionTreeControl()
        {
            Controls.Add(_comboBox);
            Height = _comboBox.PreferredHeight;
            _comboBox.Format += (s, e) => e.Value = ItemText(e.ListItem);
            _comboBox.TextUpdate += (s, e) => UpdateValidateColor();
            _comboBox.SelectedIndexChanged += (s, e) =>
            {
                if (CloseMenuOnDoubleClick && _comboBox.DroppedDown)
                    _comboBox.DroppedDown = false;
                UpdateValidateColor();
            };
        }

        /// <summary>The smallest size of the drop-down list.</summary>
        public Size DropMinimumSize
        {
            get { return new Size(_comboBox.DropDownWidth, _comboBox.DropDownHeight); }
            set { _comboBox.DropDownWidth = Math.Max(value.Width, 1); }
        }

        public int MaxLength
        {
            get { return _comboBox.MaxLength; }
            set { _comboBox.MaxLength = value; }
        }

        public bool CloseMenuOnDoubleClick { get; set; }

        /// <summary>Whether typed text is checked against the choices (red while it matches none).</summary>
        public bool DoesValidation { get; set; } = true;

        /// <summary>While set, the text keeps its colour when it changes.</summary>
        public bool IgnoreUpdateValidateColor { get; set; }

        /// <summary>The text in the box, as typed or picked (the chosen item's value member).</summary>
        public override string Text
        {
            get { return ComboText; }
            set { _comboBox.Text = value ?? string.Empty; }
        }

        public string ComboText
        {
            get { return _comboBox.SelectedItem != null ? ReadMember(_comboBox.SelectedItem, _valueMember)?.ToString() ?? string.Empty : _comboBox.Text; }
        }

        /// <summary>The chosen item; null when the text matches none.</summary>
        public object SelectedValue
        {
            get { return _comboBox.SelectedItem; }
            set
            {
                _comboBox.SelectedItem = value;
                if (value == null)
                    _comboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Fills the drop-down with the items ordered by their group member and chooses one.
        /// </summary>
        public void SetDataSource(IList items, string valueMember, string groupMember, string displayMember, object selected = null)
        {
            _valueMember = valueMember;
            _groupMember = groupMember;
            _displayMember = displayMember;
            _comboBox.Items.Clear();
            if (items != null)
            {
                var ordered = items.Cast<object>().OrderBy(p => ReadMember(p, _groupMember)?.ToString() ?? string.Empty, StringComparer.CurrentCulture);
                _comboBox.Items.AddRange(ordered.ToArray());
            }
            SelectedValue = selected;
        }

        private void UpdateValidateColor()
        {
            if (IgnoreUpdateValidateColor || !DoesValidation)
                return;
            bool matches = _comboBox.SelectedItem != null || _comboBox.Items.Cast<object>().Any(i =>
                string.Equals(ReadMember(i, _valueMember)?.ToString(), _comboBox.Text, StringComparison.OrdinalIgnoreCase));
            _comboBox.ForeColor = matches || _comboBox.Text.Length == 0 ? SystemColors.WindowText : Color.Red;
        }

        private string ItemText(object item)
        {
            var value = ReadMember(item, _valueMember);
            var display = ReadMember(item, _displayMember);
            return display == null ? value?.ToString() : value + " - " + display;
        }

        private static object ReadMember(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
                return null;
            var property = item.GetType().GetProperty(member);
            return property?.GetValue(item, null);
        }
    }
}
