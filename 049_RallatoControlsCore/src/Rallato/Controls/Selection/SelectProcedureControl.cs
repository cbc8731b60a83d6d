using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Selection
{
    /// <summary>
    /// Picks one procedure from a list: a drop-down of the procedures (shown as "value - display text",
    /// in the order of their group) and the chosen procedure's description beside it.
    /// </summary>
    public class SelectProcedureControl : UserControl
    {
        private readonly Label _dropLabel = new Label { Dock = DockStyle.Left, AutoSize = true, Padding = new Padding(3, 6, 0, 0) };
        private readonly ComboBox _comboBox = new ComboBox { Dock = DockStyle.Left, Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label _descriptionLabel = new Label { Dock = DockStyle.Fill, AutoEllipsis = true, Padding = new Padding(6, 6, 0, 0) };
        private string _valueMember;
        private string _displayMember;

        public SelectProcedureControl()
        {
            Controls.Add(_descriptionLabel);
            Controls.Add(_comboBox);
            Controls.Add(_dropLabel);
            _comboBox.Format += (s, e) => e.Value = ItemText(e.ListItem);
            _comboBox.SelectedIndexChanged += (s, e) =>
            {
                Description = ReadMember(_comboBox.SelectedItem, DescriptionDisplayMember) as string;
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>Raised when another procedure is chosen, by the user or by SelectedValue.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>The text before the drop-down.</summary>
        public string DropText
        {
            get { return _dropLabel.Text; }
            set { _dropLabel.Text = value; }
        }

        /// <summary>The text shown beside the drop-down (the chosen procedure's description).</summary>
        public string Description
        {
            get { return _descriptionLabel.Text; }
            set { _descriptionLabel.Text = value; }
        }

        /// <summary>The procedure member shown as the description.</summary>
        public string DescriptionDisplayMember { get; set; }

        /// <summary>The chosen procedure; null when none is chosen.</summary>
        public object SelectedValue
        {
            get { return _comboBox.SelectedItem; }
            set { _comboBox.SelectedItem = value; }
        }

        /// <summary>The value member (the ADA code) of the chosen procedure.</summary>
        public string AdaCode
        {
            get { return ReadMember(SelectedValue, _valueMember)?.ToString(); }
        }

        /// <summary>
        /// Fills the drop-down with the procedures, ordered by their group member, and chooses one.
        /// </summary>
        public void SetDataSource(IList procedures, string valueMember, string groupMember, string displayMember, object selected)
        {
            _valueMember = valueMember;
            _displayMember = displayMember;
            _comboBox.Items.Clear();
            if (procedures != null)
            {
                var ordered = procedures.Cast<object>().OrderBy(p => ReadMember(p, groupMember)?.ToString() ?? string.Empty, StringComparer.CurrentCulture);
                _comboBox.Items.AddRange(ordered.ToArray());
            }
            SelectedValue = selected;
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
