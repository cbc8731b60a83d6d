using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist.eDexEntities;
using eDex.Common;

namespace eDex.Controls
{
    /// <summary>
    /// Enters a new contact category: its description, colour, icon and whether the directory
    /// lists it. OK writes the category (admin.edex_categories).
    /// </summary>
    public class AddNewContactCategoryControl : UserControl
    {
        public event MouseEventHandler OKPress;
        public event MouseEventHandler CancelPress;

        private readonly TextBox _description = new TextBox { Width = 200, MaxLength = 19 };
        private readonly Button _color = new Button { Text = "Color...", Width = 80 };
        private readonly ImageComboBox _image = new ImageComboBox { Width = 80 };
        private readonly CheckBox _include = new CheckBox { Text = "Include in searches", AutoSize = true };
        private readonly Button _ok = new Button { Text = "OK" };
        private readonly Button _cancel = new Button { Text = "Cancel" };
        private ContactCategory _category;

        public AddNewContactCategoryControl()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(new Label { Text = "&Description", AutoSize = true });
            panel.Controls.AddRange(new Control[] { _description, _color, _image, _include, _ok, _cancel });
            Controls.Add(panel);

            _image.ImageList = HelperFunction.GenerateList(new Size(16, 16));
            for (int i = 0; i < _image.ImageList.Images.Count; i++)
                _image.Items.Add(i.ToString());
            _color.Click += Color_Click;
            _ok.MouseClick += Ok_MouseClick;
            _cancel.MouseClick += (s, e) => CancelPress?.Invoke(this, e);
        }

        public ContactCategory Category
        {
            get => _category;
            set
            {
                _category = value;
                _description.Text = value.Description;
                _color.BackColor = value.Color;
                _image.SelectedIndex = value.ImageIndex < _image.Items.Count ? value.ImageIndex : -1;
                _include.Checked = value.IncludeInSearches;
            }
        }

        private void Color_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog { Color = _color.BackColor })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    _color.BackColor = dialog.Color;
            }
        }

        private void Ok_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_description.Text))
            {
                MessageBox.Show("Please enter a description for the category.", "eDex");
                return;
            }
            _category.Description = _description.Text.Trim();
            _category.Color = _color.BackColor;
            _category.ImageIndex = Math.Max(0, _image.SelectedIndex);
            _category.IncludeInSearches = _include.Checked;
            if (!_category.UpdateRecord())
            {
                MessageBox.Show("The category could not be saved.", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            OKPress?.Invoke(this, e);
        }
    }
}
