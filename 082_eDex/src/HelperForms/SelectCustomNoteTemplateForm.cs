using System;
using System.Windows.Forms;
using eDex.DataRecords;

namespace eDex.HelperForms
{
    /// <summary>
    /// Picks a note template (admin.edex_notetemplates) whose text goes into a note; templates can
    /// be added, edited and deleted from here (AddNoteTemplateForm).
    /// </summary>
    public class SelectCustomNoteTemplateForm : Form
    {
        private readonly ListBox _templates = new ListBox { Dock = DockStyle.Fill };
        private readonly Button _insert = new Button { Text = "&Insert", DialogResult = DialogResult.OK };
        private readonly Button _new = new Button { Text = "&New..." };
        private readonly Button _edit = new Button { Text = "&Edit..." };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public SelectCustomNoteTemplateForm()
        {
            Text = "Note Templates";
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _insert, _new, _edit, _cancel });
            Controls.Add(_templates);
            Controls.Add(buttons);
            AcceptButton = _insert;
            CancelButton = _cancel;
            _new.Click += (s, e) => { if (AddNoteTemplateForm.Launch() != null) LoadTemplates(); };
            _edit.Click += (s, e) => { if (_templates.SelectedItem is PelneroEDexNoteTemplate t) { AddNoteTemplateForm.Launch(t); LoadTemplates(); } };
            _templates.DoubleClick += (s, e) => { if (_templates.SelectedItem != null) { DialogResult = DialogResult.OK; Close(); } };
            LoadTemplates();
        }

        private void LoadTemplates()
        {
            _templates.Items.Clear();
            foreach (PelneroEDexNoteTemplate template in PelneroConnection.GetNoteTemplates())
                _templates.Items.Add(template);
        }

        /// <summary>The chosen template's text (RTF); null when none was chosen.</summary>
        public static string Launch()
        {
            using (SelectCustomNoteTemplateForm form = new SelectCustomNoteTemplateForm())
            {
                if (form.ShowDialog() == DialogResult.OK && form._templates.SelectedItem is PelneroEDexNoteTemplate template)
                    return template.Text;
                return null;
            }
        }
    }
}
